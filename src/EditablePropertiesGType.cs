/*
 * Exposes the GLib type id returned by the native gtk_editable_properties_get_type. The function
 * is resolved by symbol name from the Gtk library when static fields initialize, and its result is
 * wrapped in a new GType on each read.
 */
namespace Gtk {

	using System;
	using System.Runtime.InteropServices;

	public class EditablePropertiesGType {
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_editable_properties_get_type();

		static d_gtk_editable_properties_get_type gtk_editable_properties_get_type = FuncLoader.LoadFunction<d_gtk_editable_properties_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_properties_get_type"));

		public static GLib.GType GType {
			get {
				IntPtr raw_ret = gtk_editable_properties_get_type();
				var ret = new GLib.GType(raw_ret);
				return ret;
			}
		}

	}
}
