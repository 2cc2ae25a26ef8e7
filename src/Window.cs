namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A toplevel window: the members the library's files and the example call.
	/// </summary>
	public class Window : Widget {

		public Window (IntPtr raw) : base (raw) {}

		public Window () : base (IntPtr.Zero)
		{
			if (GetType () != typeof (Window)) {
				CreateNativeObject (new string [0], new GLib.Value [0]);
				return;
			}
			Raw = gtk_window_new ();
		}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_window_get_type ());
			}
		}

		static GLib.AbiStruct _class_abi = null;
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = TypeSized (GType, true);
				return _class_abi;
			}
		}

		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = TypeSized (GType, false);
				return _abi_info;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_window_new();
		static d_gtk_window_new gtk_window_new = FuncLoader.LoadFunction<d_gtk_window_new>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_new"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_window_get_type();
		static d_gtk_window_get_type gtk_window_get_type = FuncLoader.LoadFunction<d_gtk_window_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_get_type"));
	}
}
