/*
 * Wraps GtkBox with only a constructor, Append and GType, each a call into a native function
 * loaded by name.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A container that places its children in one row or column: the members the example calls.
	/// </summary>
	public class Box : Widget {

		public Box (IntPtr raw) : base (raw) {}

		/// <summary>
		/// Managed subclasses are built through CreateNativeObject so that the native instance is
		/// created from the subclass's own type; gtk_box_new would always yield a plain GtkBox.
		/// That path passes only spacing as a construct property, so the orientation is set
		/// afterwards through the orientable interface. For example, new Box (Orientation.Vertical,
		/// 6) takes the gtk_box_new path.
		/// </summary>
		public Box (Gtk.Orientation orientation, int spacing) : base (IntPtr.Zero)
		{
			if (GetType () != typeof (Box)) {
				CreateNativeObject (new string [] { "spacing" }, new GLib.Value [] { new GLib.Value (spacing) });
				gtk_orientable_set_orientation (Handle, (int) orientation);
				return;
			}
			Raw = gtk_box_new ((int) orientation, spacing);
		}

		/// <summary>
		/// A null child is passed on as a null pointer rather than being rejected here.
		/// </summary>
		public void Append (Gtk.Widget child)
		{
			gtk_box_append (Handle, child == null ? IntPtr.Zero : child.Handle);
		}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_box_get_type ());
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_box_new(int orientation, int spacing);
		static d_gtk_box_new gtk_box_new = FuncLoader.LoadFunction<d_gtk_box_new>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_box_new"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_orientable_set_orientation(IntPtr raw, int orientation);
		static d_gtk_orientable_set_orientation gtk_orientable_set_orientation = FuncLoader.LoadFunction<d_gtk_orientable_set_orientation>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_orientable_set_orientation"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_box_append(IntPtr raw, IntPtr child);
		static d_gtk_box_append gtk_box_append = FuncLoader.LoadFunction<d_gtk_box_append>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_box_append"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_box_get_type();
		static d_gtk_box_get_type gtk_box_get_type = FuncLoader.LoadFunction<d_gtk_box_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_box_get_type"));
	}
}
