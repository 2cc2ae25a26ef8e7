/*
 * Typed accessors reading a renderer and a path from the signal's argument array.
 */
namespace Gtk {
	public class FocusChangedArgs : GLib.SignalArgs {
		public Gtk.CellRenderer Renderer{
			get {
				return (Gtk.CellRenderer) Args [0];
			}
		}

		public string Path{
			get {
				return (string) Args [1];
			}
		}
	}
}
