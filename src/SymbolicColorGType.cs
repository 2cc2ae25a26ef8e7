/*
 * Resolves the native GTK get-type function for symbolic colors once, when the class is
 * initialised, and wraps its result in a new GLib.GType on each read of GType.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Gtk {

	public class SymbolicColorGType {

		public static GLib.GType GType {
			get {
				return new GLib.GType (gtk_symbolic_color_get_type ());
			}
		}

		static d_gtk_symbolic_color_get_type gtk_symbolic_color_get_type = FuncLoader.LoadFunction<d_gtk_symbolic_color_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_symbolic_color_get_type"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_symbolic_color_get_type();

	}
}
