/*
 * Wraps the native event controller base. It reads the widget a controller is attached to and
 * exposes its GType and lazily cached ABI descriptions, which subclasses such as GestureSingle
 * hide with their own.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The base of the objects that handle a widget's input events; Widget.AddController attaches one.
	/// </summary>
	public class EventController : GLib.Object {

		public EventController (IntPtr raw) : base (raw) {}

		/// <summary>The widget the controller is attached to.</summary>
		public Gtk.Widget Widget {
			// The native widget pointer is turned into its managed wrapper; the as-cast gives null
			// when that wrapper is not a Gtk.Widget.
			get {
				return GLib.Object.GetObject (gtk_event_controller_get_widget (Handle)) as Gtk.Widget;
			}
		}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_event_controller_get_type ());
			}
		}

		static GLib.AbiStruct _class_abi = null;
		/// <summary>
		/// Cached after the first read, so TypeSized is not called again; abi_info follows the same
		/// pattern with false.
		/// </summary>
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = Widget.TypeSized (GType, true);
				return _class_abi;
			}
		}

		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = Widget.TypeSized (GType, false);
				return _abi_info;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_event_controller_get_widget(IntPtr raw);
		static d_gtk_event_controller_get_widget gtk_event_controller_get_widget = FuncLoader.LoadFunction<d_gtk_event_controller_get_widget>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_event_controller_get_widget"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_event_controller_get_type();
		static d_gtk_event_controller_get_type gtk_event_controller_get_type = FuncLoader.LoadFunction<d_gtk_event_controller_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_event_controller_get_type"));
	}
}
