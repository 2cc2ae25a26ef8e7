/*
 * Exposes a signal's first three arguments, by position, as the tag and the start and end text
 * iterators.
 */
namespace Gtk {
	public class TagUnappliedArgs : GLib.SignalArgs {
		public TextTag Tag{
			get {
				return (Gtk.TextTag) Args [0];
			}
		}

		public TextIter Start{
			get {
				return (Gtk.TextIter) Args [1];
			}
		}

		public TextIter End{
			get {
				return (Gtk.TextIter) Args [2];
			}
		}
	}
}
