namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A named set of text attributes that a text buffer applies to ranges of its text.
	/// </summary>
	public class TextTag : GLib.Object {

		public TextTag (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_text_tag_get_type ());
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_text_tag_get_type();
		static d_gtk_text_tag_get_type gtk_text_tag_get_type = FuncLoader.LoadFunction<d_gtk_text_tag_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_text_tag_get_type"));
	}
}
