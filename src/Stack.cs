/*
 * Wraps GtkStack: it creates a stack, adds titled children, and looks up pages and children.
 * Strings go to native code as temporary UTF-8 copies that are freed right after each call, and
 * every native result is mapped back to its existing managed wrapper. A managed subclass is
 * created as its own registered native type instead of through gtk_stack_new. The ABI layouts are
 * computed once, on first read.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Shows one of its children at a time, each on a page of its own: the members that hand a
	/// child's StackPage on.
	/// </summary>
	public class Stack : Widget {

		public Stack (IntPtr raw) : base (raw) {}

		public Stack () : base (IntPtr.Zero)
		{
			// Subclasses need an instance of their own registered native type, so they are created
			// with no construct properties.
			if (GetType () != typeof (Stack)) {
				CreateNativeObject (new string [0], new GLib.Value [0]);
				return;
			}
			Raw = gtk_stack_new ();
		}

		/// <summary>Adds child on a page of its own with a name and a title; the page is returned.</summary>
		public Gtk.StackPage AddTitled (Gtk.Widget child, string name, string title)
		{
			// Both strings are duplicated into native memory only for the call and freed right
			// after it, so gtk_stack_add_titled must keep copies of its own.
			IntPtr native_name = GLib.Marshaller.StringToPtrGStrdup (name);
			IntPtr native_title = GLib.Marshaller.StringToPtrGStrdup (title);
			// A null child is passed as a zero pointer and is not dereferenced here.
			IntPtr raw_ret = gtk_stack_add_titled (Handle, child == null ? IntPtr.Zero : child.Handle, native_name, native_title);
			GLib.Marshaller.Free (native_name);
			GLib.Marshaller.Free (native_title);
			// The returned page is looked up without an ownership flag, and the as cast gives null
			// if the result is not a StackPage.
			return GLib.Object.GetObject (raw_ret) as Gtk.StackPage;
		}

		public Gtk.StackPage GetPage (Gtk.Widget child)
		{
			// Resolves the page holding child; a null child goes as a zero pointer, and a
			// non-StackPage result becomes null.
			return GLib.Object.GetObject (gtk_stack_get_page (Handle, child == null ? IntPtr.Zero : child.Handle)) as Gtk.StackPage;
		}

		public Gtk.Widget GetChildByName (string name)
		{
			IntPtr native_name = GLib.Marshaller.StringToPtrGStrdup (name);
			// The name copy lives only for this call and is freed right after it.
			IntPtr raw_ret = gtk_stack_get_child_by_name (Handle, native_name);
			GLib.Marshaller.Free (native_name);
			// The as cast gives null whenever the result is not a Widget.
			return GLib.Object.GetObject (raw_ret) as Gtk.Widget;
		}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_stack_get_type ());
			}
		}

		/// <summary>
		/// Class layout from the TypeSized helper Stack inherits from Widget, cached after the
		/// first read.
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
		/// Instance layout, built once with false and reused afterwards.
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
		delegate IntPtr d_gtk_stack_new();
		static d_gtk_stack_new gtk_stack_new = FuncLoader.LoadFunction<d_gtk_stack_new>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_stack_new"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_stack_add_titled(IntPtr raw, IntPtr child, IntPtr name, IntPtr title);
		static d_gtk_stack_add_titled gtk_stack_add_titled = FuncLoader.LoadFunction<d_gtk_stack_add_titled>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_stack_add_titled"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_stack_get_page(IntPtr raw, IntPtr child);
		static d_gtk_stack_get_page gtk_stack_get_page = FuncLoader.LoadFunction<d_gtk_stack_get_page>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_stack_get_page"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_stack_get_child_by_name(IntPtr raw, IntPtr name);
		static d_gtk_stack_get_child_by_name gtk_stack_get_child_by_name = FuncLoader.LoadFunction<d_gtk_stack_get_child_by_name>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_stack_get_child_by_name"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_stack_get_type();
		static d_gtk_stack_get_type gtk_stack_get_type = FuncLoader.LoadFunction<d_gtk_stack_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_stack_get_type"));
	}
}
