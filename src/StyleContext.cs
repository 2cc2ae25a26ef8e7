namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The style information of a widget, which the snapshot's render calls draw with
	/// (deprecated in GTK 4.10).
	/// </summary>
	public class StyleContext : GLib.Object {

		public StyleContext (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_style_context_get_type ());
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_style_context_get_type();
		static d_gtk_style_context_get_type gtk_style_context_get_type = FuncLoader.LoadFunction<d_gtk_style_context_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_style_context_get_type"));
	}
}
