namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The object that carries an accessible's state to the platform's accessibility layer.
	/// </summary>
	public class ATContext : GLib.Object {

		public ATContext (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_at_context_get_type ());
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_at_context_get_type();
		static d_gtk_at_context_get_type gtk_at_context_get_type = FuncLoader.LoadFunction<d_gtk_at_context_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_at_context_get_type"));
	}
}
