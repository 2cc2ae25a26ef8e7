namespace Gtk {
	using System;

	/// <summary>
	/// A managed class that implements GtkAccessibleRange through AccessibleRangeAdapter.
	/// </summary>
	[GLib.GInterface (typeof (Gtk.AccessibleRangeAdapter))]
	public interface IAccessibleRangeImplementor : GLib.IWrapper {
	}
}
