// Stand-in for the outside GIO binding layer: the menu model a widget takes as its extra menu or
// its popover's menu, and the plain menu that builds one, written from the library's callers.
namespace GLib {
	using System;
	using System.Runtime.InteropServices;

	public class MenuModel : GLib.Object {
		public MenuModel (IntPtr raw) : base (raw) {}
	}

	public class Menu : MenuModel {
		public Menu () : base (g_menu_new ()) {}

		/// <summary>Adds an item with that label, running the detailed action when it is chosen.</summary>
		public void Append (string label, string detailed_action)
		{
			IntPtr native_label = Marshaller.StringToPtrGStrdup (label);
			IntPtr native_action = Marshaller.StringToPtrGStrdup (detailed_action);
			g_menu_append (Handle, native_label, native_action);
			Marshaller.Free (native_label);
			Marshaller.Free (native_action);
		}

		[DllImport (Native.GioLib)] static extern IntPtr g_menu_new ();
		[DllImport (Native.GioLib)] static extern void g_menu_append (IntPtr menu, IntPtr label, IntPtr detailed_action);
	}
}
