/*
 * Wraps the reference-counted GtkScrollInfo as an opaque value. The GLib.Opaque base calls Copy
 * when it needs its own reference and Free to release it, so both map onto the native ref and
 * unref functions.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Where a list scrolls to (GtkScrollInfo, reference counted). Available in GTK 4.12 and
	/// later.
	/// </summary>
	public class ScrollInfo : GLib.Opaque {

		public ScrollInfo (IntPtr raw) : base (raw) {}

		public static GLib.GType GType {
			get {
				return new GLib.GType (gtk_scroll_info_get_type ());
			}
		}

		/// <summary>
		/// A copy is a new reference to the same native struct, not a duplicate; a change made
		/// through one wrapper shows through every other.
		/// </summary>
		protected override IntPtr Copy (IntPtr raw)
		{
			return gtk_scroll_info_ref (raw);
		}

		protected override void Free (IntPtr raw)
		{
			// Drops one reference; each Copy must be matched by exactly one Free, or the struct
			// leaks or is freed while still in use.
			gtk_scroll_info_unref (raw);
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_scroll_info_get_type();
		static d_gtk_scroll_info_get_type gtk_scroll_info_get_type = FuncLoader.LoadFunction<d_gtk_scroll_info_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_scroll_info_get_type"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_scroll_info_ref(IntPtr raw);
		static d_gtk_scroll_info_ref gtk_scroll_info_ref = FuncLoader.LoadFunction<d_gtk_scroll_info_ref>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_scroll_info_ref"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_scroll_info_unref(IntPtr raw);
		static d_gtk_scroll_info_unref gtk_scroll_info_unref = FuncLoader.LoadFunction<d_gtk_scroll_info_unref>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_scroll_info_unref"));
	}
}
