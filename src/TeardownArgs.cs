/*
 * Exposes a signal's first argument as the GLib.Object it carries.
 */
using System;

namespace Gtk {
	public class TeardownArgs : GLib.SignalArgs {
		public GLib.Object Object{
			get {
				return (GLib.Object) Args [0];
			}
		}
	}
}
