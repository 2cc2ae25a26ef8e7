/*
 * Wraps GtkListBase so its subclasses can be bound, exposing only its native type and the ABI
 * layouts of its class and instance structures. Each layout is computed once, on first read, and
 * kept in a static field.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The base of the list widgets (GridView, ListView): the members the library's files call.
	/// </summary>
	public class ListBase : Widget {

		public ListBase (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_list_base_get_type ());
			}
		}

		/// <summary>
		/// Cached class-structure layout; null until class_abi is first read.
		/// </summary>
		static GLib.AbiStruct _class_abi = null;
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = TypeSized (GType, true);
				return _class_abi;
			}
		}

		/// <summary>
		/// Cached instance layout; null until abi_info is first read.
		/// </summary>
		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = TypeSized (GType, false);
				return _abi_info;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_list_base_get_type();
		static d_gtk_list_base_get_type gtk_list_base_get_type = FuncLoader.LoadFunction<d_gtk_list_base_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_list_base_get_type"));
	}
}
