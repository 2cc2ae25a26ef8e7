/*
 * Wraps GtkPopover, creating a native popover either directly or as the native type registered for
 * a managed subclass.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A popup that a widget shows beside itself: the members a PopoverBin's caller needs.
	/// </summary>
	public class Popover : Widget {

		public Popover (IntPtr raw) : base (raw) {}

		/// <summary>
		/// Starts from a zero handle; one of the two branches below always creates the native
		/// object.
		/// </summary>
		public Popover () : base (IntPtr.Zero)
		{
			// A managed subclass needs an instance of its own registered native type, so it is
			// created with no construct properties instead of through gtk_popover_new.
			if (GetType () != typeof (Popover)) {
				CreateNativeObject (new string [0], new GLib.Value [0]);
				return;
			}
			Raw = gtk_popover_new ();
		}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_popover_get_type ());
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_popover_new();
		static d_gtk_popover_new gtk_popover_new = FuncLoader.LoadFunction<d_gtk_popover_new>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_popover_new"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_popover_get_type();
		static d_gtk_popover_get_type gtk_popover_get_type = FuncLoader.LoadFunction<d_gtk_popover_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_popover_get_type"));
	}
}
