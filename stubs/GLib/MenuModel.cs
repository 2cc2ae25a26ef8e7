// Stand-in for the outside GIO binding layer: the menu model a widget takes as its extra menu,
// written from the library's callers.
namespace GLib {
	using System;

	public class MenuModel : GLib.Object {
		public MenuModel (IntPtr raw) : base (raw) {}
	}
}
