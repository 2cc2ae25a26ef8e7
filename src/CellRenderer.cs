/*
 * Wraps an existing native cell renderer by pointer and exposes its GType; it has no constructor
 * that creates a new renderer.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Draws one cell of a tree or icon view.
	/// </summary>
	public class CellRenderer : GLib.Object {

		/// <summary>
		/// Takes a pointer already obtained from native code.
		/// </summary>
		public CellRenderer (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_cell_renderer_get_type ());
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_cell_renderer_get_type();
		static d_gtk_cell_renderer_get_type gtk_cell_renderer_get_type = FuncLoader.LoadFunction<d_gtk_cell_renderer_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_cell_renderer_get_type"));
	}
}
