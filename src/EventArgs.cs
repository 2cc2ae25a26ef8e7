/*
 * Exposes the first signal argument, cast to Gdk.Event, for event signal handlers.
 */
namespace Gtk {
	using System;

	public class EventArgs : GLib.SignalArgs {
		public Gdk.Event Event{
			get {
				return (Gdk.Event) Args [0];
			}
		}

	}
}
