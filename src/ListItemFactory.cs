/*
 * Wraps GtkListItemFactory with its native type and lazily cached ABI layouts. The layouts come
 * from Widget's TypeSized helper even though this class derives from GLib.Object, not Widget.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Makes and updates the widgets a list widget shows for its items: the members the library's
	/// files call.
	/// </summary>
	public class ListItemFactory : GLib.Object {

		public ListItemFactory (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_list_item_factory_get_type ());
			}
		}

		/// <summary>
		/// Class-structure layout, built on first read and reused afterwards.
		/// </summary>
		static GLib.AbiStruct _class_abi = null;
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = Widget.TypeSized (GType, true);
				return _class_abi;
			}
		}

		/// <summary>
		/// Instance layout, cached on first read just like the class layout.
		/// </summary>
		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = Widget.TypeSized (GType, false);
				return _abi_info;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_list_item_factory_get_type();
		static d_gtk_list_item_factory_get_type gtk_list_item_factory_get_type = FuncLoader.LoadFunction<d_gtk_list_item_factory_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_list_item_factory_get_type"));
	}
}
