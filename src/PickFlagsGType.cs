/*
 * Exposes the GLib type for GTK pick flags by calling a native GTK getter.
 */
using System;
using System.Runtime.InteropServices;

namespace Gtk {
	public class PickFlagsGType {
		public static GLib.GType GType {
			get {
				return new GLib.GType (gtk_pick_flags_get_type ());
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_pick_flags_get_type();
		/// <summary>
		/// Loaded once at type initialization by looking up the exported GTK symbol by name.
		/// </summary>
		static d_gtk_pick_flags_get_type gtk_pick_flags_get_type = FuncLoader.LoadFunction<d_gtk_pick_flags_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_pick_flags_get_type"));
	}
}
