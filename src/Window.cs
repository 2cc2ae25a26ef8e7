/*
 * Wraps GtkWindow on top of Widget: the constructor makes the native window, either directly or
 * through CreateNativeObject for a managed subclass, and then takes an extra reference so that
 * GTK's toplevel reference and the wrapper's stay separate. Title and Child forward to GTK's
 * getters and setters, and Present shows the window. Closing goes through Close, which raises
 * CloseRequest first, or through Destroy, which does not. Its class_abi and abi_info reuse
 * Widget.TypeSized with GtkWindow's GType and are cached in Window's own static fields.
 */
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
			// A managed subclass is created through CreateNativeObject with no construct
			// properties; a plain Window comes from gtk_window_new and is stored in Raw.
			if (GetType () != typeof (Window))
				CreateNativeObject (new string [0], new GLib.Value [0]);
			else
				Raw = gtk_window_new ();
			// A new window comes with one reference, which GTK keeps for its list of toplevels
			// and drops when the window is destroyed. The wrapper took that one over, so GTK's
			// is given back: otherwise the destroyed window is freed under the wrapper.
			g_object_ref (Handle);
		}

		[GLib.Property ("title")]
		public string Title {
			get {
				// gtk_window_get_title returns a string the window owns, so it is converted
				// without being freed.
				return GLib.Marshaller.Utf8PtrToString (gtk_window_get_title (Handle));
			}
			set {
				// The new title is copied into GLib memory for the call and freed afterwards, as
				// GTK keeps its own copy.
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				gtk_window_set_title (Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		[GLib.Property ("child")]
		public Gtk.Widget Child {
			get {
				return GLib.Object.GetObject (gtk_window_get_child (Handle)) as Gtk.Widget;
			}
			set {
				// The window takes its own reference on the new child and drops the old one; null
				// removes the child.
				gtk_window_set_child (Handle, value == null ? IntPtr.Zero : value.Handle);
			}
		}

		public void SetDefaultSize (int width, int height)
		{
			// Size used when the window is first shown; -1 for a dimension leaves it to the
			// content, so SetDefaultSize (640, -1) fixes only the width.
			gtk_window_set_default_size (Handle, width, height);
		}

		public void Present ()
		{
			gtk_window_present (Handle);
		}

		/// <summary>
		/// Emits close-request first, so a CloseRequest handler can keep the window open; Destroy
		/// skips that step.
		/// </summary>
		public void Close ()
		{
			gtk_window_close (Handle);
		}

		public void Destroy ()
		{
			// Destroys the window at once and drops GTK's toplevel reference; the wrapper keeps
			// the reference taken in the constructor.
			gtk_window_destroy (Handle);
		}

		/// <summary>
		/// Raised when the user or Close asks the window to close; setting RetVal to true keeps
		/// it open.
		/// </summary>
		[GLib.Signal ("close-request")]
		public event System.EventHandler<GLib.SignalArgs> CloseRequest {
			add {
				// Handlers receive GLib.SignalArgs, whose RetVal becomes the signal's boolean
				// return value.
				AddSignalHandler ("close-request", value, typeof (GLib.SignalArgs));
			}
			remove {
				RemoveSignalHandler ("close-request", value);
			}
		}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_window_get_type ());
			}
		}

		/// <summary>
		/// Window keeps its own caches, so these report GtkWindow's class and instance sizes, not
		/// GtkWidget's.
		/// </summary>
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
		delegate IntPtr d_gtk_window_get_title(IntPtr raw);
		static d_gtk_window_get_title gtk_window_get_title = FuncLoader.LoadFunction<d_gtk_window_get_title>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_get_title"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_window_set_title(IntPtr raw, IntPtr title);
		static d_gtk_window_set_title gtk_window_set_title = FuncLoader.LoadFunction<d_gtk_window_set_title>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_set_title"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_window_get_child(IntPtr raw);
		static d_gtk_window_get_child gtk_window_get_child = FuncLoader.LoadFunction<d_gtk_window_get_child>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_get_child"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_window_set_child(IntPtr raw, IntPtr child);
		static d_gtk_window_set_child gtk_window_set_child = FuncLoader.LoadFunction<d_gtk_window_set_child>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_set_child"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_window_set_default_size(IntPtr raw, int width, int height);
		static d_gtk_window_set_default_size gtk_window_set_default_size = FuncLoader.LoadFunction<d_gtk_window_set_default_size>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_set_default_size"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_window_present(IntPtr raw);
		static d_gtk_window_present gtk_window_present = FuncLoader.LoadFunction<d_gtk_window_present>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_present"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_window_close(IntPtr raw);
		static d_gtk_window_close gtk_window_close = FuncLoader.LoadFunction<d_gtk_window_close>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_close"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_window_destroy(IntPtr raw);
		static d_gtk_window_destroy gtk_window_destroy = FuncLoader.LoadFunction<d_gtk_window_destroy>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_destroy"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_g_object_ref(IntPtr raw);
		/// <summary>
		/// g_object_ref comes from the GObject library and returns the same pointer, which the
		/// constructor does not use.
		/// </summary>
		static d_g_object_ref g_object_ref = FuncLoader.LoadFunction<d_g_object_ref>(FuncLoader.GetProcAddress(GLibrary.Load(Library.GObject), "g_object_ref"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_window_get_type();
		static d_gtk_window_get_type gtk_window_get_type = FuncLoader.LoadFunction<d_gtk_window_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_window_get_type"));
	}
}
