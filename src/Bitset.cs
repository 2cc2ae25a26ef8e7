/*
 * Wraps GTK's reference-counted bitset of unsigned positions, so managed code can create an empty
 * set, add positions, test membership and read how many are set. Every member goes through a
 * native function pointer that is loaded when the type first initialises. The GLib.Opaque base
 * calls Copy and Free to take and drop native references.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A set of item positions, as the selection models report and take them.
	/// </summary>
	public class Bitset : GLib.Opaque {

		public Bitset (IntPtr raw) : base (raw) {}

		/// <summary>
		/// Creates a new, empty native set. The base first gets a null pointer, and the handle is
		/// assigned once the native call returns.
		/// </summary>
		public Bitset () : base (IntPtr.Zero)
		{
			Raw = gtk_bitset_new_empty ();
		}

		public static GLib.GType GType {
			get {
				return new GLib.GType (gtk_bitset_get_type ());
			}
		}

		public void Add (uint value)
		{
			gtk_bitset_add (Handle, value);
		}

		public bool Contains (uint value)
		{
			return gtk_bitset_contains (Handle, value);
		}

		/// <summary>
		/// The count is 64-bit because the native size is 64-bit; a set holding all 2^32 positions
		/// would not fit in a uint.
		/// </summary>
		public ulong Size {
			get {
				return gtk_bitset_get_size (Handle);
			}
		}

		/// <summary>
		/// Copying a wrapper takes another reference on the same native set, so both wrappers see
		/// every later Add.
		/// </summary>
		protected override IntPtr Copy (IntPtr raw)
		{
			return gtk_bitset_ref (raw);
		}

		/// <summary>
		/// Drops one reference; the native set is released when its last holder lets go.
		/// </summary>
		protected override void Free (IntPtr raw)
		{
			gtk_bitset_unref (raw);
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_bitset_new_empty();
		static d_gtk_bitset_new_empty gtk_bitset_new_empty = FuncLoader.LoadFunction<d_gtk_bitset_new_empty>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_bitset_new_empty"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_bitset_get_type();
		static d_gtk_bitset_get_type gtk_bitset_get_type = FuncLoader.LoadFunction<d_gtk_bitset_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_bitset_get_type"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_bitset_add(IntPtr raw, uint value);
		static d_gtk_bitset_add gtk_bitset_add = FuncLoader.LoadFunction<d_gtk_bitset_add>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_bitset_add"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_bitset_contains(IntPtr raw, uint value);
		static d_gtk_bitset_contains gtk_bitset_contains = FuncLoader.LoadFunction<d_gtk_bitset_contains>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_bitset_contains"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate ulong d_gtk_bitset_get_size(IntPtr raw);
		static d_gtk_bitset_get_size gtk_bitset_get_size = FuncLoader.LoadFunction<d_gtk_bitset_get_size>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_bitset_get_size"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_bitset_ref(IntPtr raw);
		static d_gtk_bitset_ref gtk_bitset_ref = FuncLoader.LoadFunction<d_gtk_bitset_ref>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_bitset_ref"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_bitset_unref(IntPtr raw);
		static d_gtk_bitset_unref gtk_bitset_unref = FuncLoader.LoadFunction<d_gtk_bitset_unref>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_bitset_unref"));
	}
}
