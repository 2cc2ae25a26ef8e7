namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The layout properties a layout manager keeps for one child of its widget: the members the
	/// library's files call.
	/// </summary>
	public class LayoutChild : GLib.Object {

		public LayoutChild (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_layout_child_get_type ());
			}
		}

		static GLib.AbiStruct _class_abi = null;
		/// <summary>GtkLayoutChildClass: only the parent class.</summary>
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = new GLib.AbiStruct (GLib.Object.class_abi.Fields);
				return _class_abi;
			}
		}

		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = new GLib.AbiStruct (GLib.Object.abi_info.Fields);
				return _abi_info;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_layout_child_get_type();
		static d_gtk_layout_child_get_type gtk_layout_child_get_type = FuncLoader.LoadFunction<d_gtk_layout_child_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_layout_child_get_type"));
	}
}
