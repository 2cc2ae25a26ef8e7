/*
 * Fetches the native GType of GTK's scroll-controller flags through a C function pointer loaded
 * once at class initialization.
 */
namespace Gtk {

	using System;
	using System.Runtime.InteropServices;

	public class EventControllerScrollFlagsGType {
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_event_controller_scroll_flags_get_type();
		static d_gtk_event_controller_scroll_flags_get_type gtk_event_controller_scroll_flags_get_type = FuncLoader.LoadFunction<d_gtk_event_controller_scroll_flags_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_event_controller_scroll_flags_get_type"));

		public static GLib.GType GType {
			get {
				// Each read calls native code again and wraps the result in a new GType.
				return new GLib.GType (gtk_event_controller_scroll_flags_get_type ());
			}
		}
	}
}
