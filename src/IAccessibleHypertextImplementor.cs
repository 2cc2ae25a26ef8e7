namespace Gtk {
	using System;

	/// <summary>
	/// A managed class that implements GtkAccessibleHypertext through AccessibleHypertextAdapter.
	/// </summary>
	[GLib.GInterface (typeof (Gtk.AccessibleHypertextAdapter))]
	public interface IAccessibleHypertextImplementor : GLib.IWrapper {
	}
}
