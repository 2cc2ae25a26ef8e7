/*
 * Thin static wrappers over GTK's test helpers, each native function resolved once when the class
 * is initialised. Each method converts its managed arguments to pointers and integers, makes the
 * call, and frees any strings it allocated. The accessibility checks send the handle of an
 * IAccessible and return what GTK reports.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Gtk {

	[ExcludeFromCodeCoverage]
	public class Test {

		static d_gtk_test_accessible_assertion_message_role gtk_test_accessible_assertion_message_role = FuncLoader.LoadFunction<d_gtk_test_accessible_assertion_message_role>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_test_accessible_assertion_message_role"));

		public static void AccessibleAssertionMessageRole(string domain, string file, int line, string func, string expr, IAccessible accessible, Gtk.AccessibleRole expected_role, Gtk.AccessibleRole actual_role) {
			// The four strings are duplicated into native memory before the call and freed after
			// it, so the native copies exist only for the duration of the call.
			IntPtr native_domain = GLib.Marshaller.StringToPtrGStrdup (domain);
			IntPtr native_file = GLib.Marshaller.StringToPtrGStrdup (file);
			IntPtr native_func = GLib.Marshaller.StringToPtrGStrdup (func);
			IntPtr native_expr = GLib.Marshaller.StringToPtrGStrdup (expr);
			// A null accessible becomes a zero handle. A GLib.Object gives its own Handle, and any
			// other implementation is taken as an AccessibleAdapter and its Handle used. Both
			// roles are sent as their integer enum values.
			gtk_test_accessible_assertion_message_role(native_domain, native_file, line, native_func, native_expr, accessible == null ? IntPtr.Zero : accessible is GLib.Object ? (accessible as GLib.Object).Handle : (accessible as Gtk.AccessibleAdapter).Handle, (int) expected_role, (int) actual_role);
			GLib.Marshaller.Free (native_domain);
			GLib.Marshaller.Free (native_file);
			GLib.Marshaller.Free (native_func);
			GLib.Marshaller.Free (native_expr);
		}

		static d_gtk_test_accessible_has_property gtk_test_accessible_has_property = FuncLoader.LoadFunction<d_gtk_test_accessible_has_property>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_test_accessible_has_property"));

		public static bool AccessibleHasProperty(IAccessible accessible, Gtk.AccessibleProperty property) {
			// Uses the same handle selection as the assertion helper; the property is sent as its
			// integer enum value and the native result is returned directly.
			return gtk_test_accessible_has_property(accessible == null ? IntPtr.Zero : accessible is GLib.Object ? (accessible as GLib.Object).Handle : (accessible as Gtk.AccessibleAdapter).Handle, (int) property);
		}

		static d_gtk_test_accessible_has_relation gtk_test_accessible_has_relation = FuncLoader.LoadFunction<d_gtk_test_accessible_has_relation>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_test_accessible_has_relation"));

		public static bool AccessibleHasRelation(IAccessible accessible, Gtk.AccessibleRelation relation) {
			// The relation is sent as its integer enum value; a null accessible yields a zero
			// handle.
			return gtk_test_accessible_has_relation(accessible == null ? IntPtr.Zero : accessible is GLib.Object ? (accessible as GLib.Object).Handle : (accessible as Gtk.AccessibleAdapter).Handle, (int) relation);
		}

		static d_gtk_test_accessible_has_role gtk_test_accessible_has_role = FuncLoader.LoadFunction<d_gtk_test_accessible_has_role>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_test_accessible_has_role"));

		public static bool AccessibleHasRole(IAccessible accessible, Gtk.AccessibleRole role) {
			return gtk_test_accessible_has_role(accessible == null ? IntPtr.Zero : accessible is GLib.Object ? (accessible as GLib.Object).Handle : (accessible as Gtk.AccessibleAdapter).Handle, (int) role);
		}

		static d_gtk_test_accessible_has_state gtk_test_accessible_has_state = FuncLoader.LoadFunction<d_gtk_test_accessible_has_state>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_test_accessible_has_state"));

		public static bool AccessibleHasState(IAccessible accessible, Gtk.AccessibleState state) {
			return gtk_test_accessible_has_state(accessible == null ? IntPtr.Zero : accessible is GLib.Object ? (accessible as GLib.Object).Handle : (accessible as Gtk.AccessibleAdapter).Handle, (int) state);
		}

		static d_gtk_test_list_all_types gtk_test_list_all_types = FuncLoader.LoadFunction<d_gtk_test_list_all_types>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_test_list_all_types"));

		public static GLib.GType ListAllTypes(out uint n_types) {
			// n_types receives the count reported by GTK, and the returned raw value is wrapped
			// directly in a GLib.GType.
			IntPtr raw_ret = gtk_test_list_all_types(out n_types);
			GLib.GType ret = new GLib.GType(raw_ret);
			return ret;
		}

		static d_gtk_test_register_all_types gtk_test_register_all_types = FuncLoader.LoadFunction<d_gtk_test_register_all_types>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_test_register_all_types"));

		public static void RegisterAllTypes() {
			gtk_test_register_all_types();
		}

		static d_gtk_test_widget_wait_for_draw gtk_test_widget_wait_for_draw = FuncLoader.LoadFunction<d_gtk_test_widget_wait_for_draw>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_test_widget_wait_for_draw"));

		public static void WidgetWaitForDraw(Gtk.Widget widget) {
			// A null widget is sent as a zero handle; otherwise the widget's Handle is passed.
			gtk_test_widget_wait_for_draw(widget == null ? IntPtr.Zero : ((widget == null) ? IntPtr.Zero : ((GLib.Object) widget).Handle));
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_test_accessible_assertion_message_role(IntPtr domain, IntPtr file, int line, IntPtr func, IntPtr expr, IntPtr accessible, int expected_role, int actual_role);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_test_accessible_has_property(IntPtr accessible, int property);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_test_accessible_has_relation(IntPtr accessible, int relation);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_test_accessible_has_role(IntPtr accessible, int role);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_test_accessible_has_state(IntPtr accessible, int state);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_test_list_all_types(out  uint n_types);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_test_register_all_types();

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_test_widget_wait_for_draw(IntPtr widget);
	}
}
