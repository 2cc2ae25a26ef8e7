/*
 * Wraps GtkEntryBuffer. The constructor and the Text setter copy each managed string into a
 * temporary native UTF-8 copy, pass it with a length of -1, and free it after the call. The ABI
 * descriptions are computed lazily and cached in static fields.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The text that a GtkText shows and edits, which several widgets can share.
	/// </summary>
	public class EntryBuffer : GLib.Object {

		public EntryBuffer (IntPtr raw) : base (raw) {}

		/// <summary>
		/// A length of -1 tells GTK to read up to the terminating NUL, so the whole string is used.
		/// The temporary copy is freed right after the native call returns.
		/// </summary>
		public EntryBuffer (string initial_chars) : base (IntPtr.Zero)
		{
			IntPtr native_initial_chars = GLib.Marshaller.StringToPtrGStrdup (initial_chars);
			Raw = gtk_entry_buffer_new (native_initial_chars, -1);
			GLib.Marshaller.Free (native_initial_chars);
		}

		[GLib.Property ("text")]
		public string Text {
			// The returned pointer belongs to the buffer, so it is read into a managed string and
			// not freed.
			get {
				return GLib.Marshaller.Utf8PtrToString (gtk_entry_buffer_get_text (Handle));
			}
			// Replaces the whole text, following the same copy, -1 length and free pattern as the
			// constructor.
			set {
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				gtk_entry_buffer_set_text (Handle, native_value, -1);
				GLib.Marshaller.Free (native_value);
			}
		}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_entry_buffer_get_type ());
			}
		}

		static GLib.AbiStruct _class_abi = null;
		/// <summary>
		/// class_abi passes true and abi_info passes false to the same TypeSized call; each result
		/// is cached after the first read.
		/// </summary>
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = Widget.TypeSized (GType, true);
				return _class_abi;
			}
		}

		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = Widget.TypeSized (GType, false);
				return _abi_info;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_entry_buffer_new(IntPtr initial_chars, int n_initial_chars);
		static d_gtk_entry_buffer_new gtk_entry_buffer_new = FuncLoader.LoadFunction<d_gtk_entry_buffer_new>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_entry_buffer_new"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_entry_buffer_get_text(IntPtr raw);
		static d_gtk_entry_buffer_get_text gtk_entry_buffer_get_text = FuncLoader.LoadFunction<d_gtk_entry_buffer_get_text>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_entry_buffer_get_text"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_entry_buffer_set_text(IntPtr raw, IntPtr chars, int n_chars);
		static d_gtk_entry_buffer_set_text gtk_entry_buffer_set_text = FuncLoader.LoadFunction<d_gtk_entry_buffer_set_text>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_entry_buffer_set_text"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_entry_buffer_get_type();
		static d_gtk_entry_buffer_get_type gtk_entry_buffer_get_type = FuncLoader.LoadFunction<d_gtk_entry_buffer_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_entry_buffer_get_type"));
	}
}
