/*
 * Resolves the native GTK get-type function for system settings once, when the class is
 * initialised, and wraps its result in a new GLib.GType on each read of GType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Gtk {

	public class SystemSettingGType {

		public static GLib.GType GType {
			get {
				return new GLib.GType (gtk_system_setting_get_type ());
			}
		}

		static d_gtk_system_setting_get_type gtk_system_setting_get_type = FuncLoader.LoadFunction<d_gtk_system_setting_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_system_setting_get_type"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_system_setting_get_type();

	}
}
