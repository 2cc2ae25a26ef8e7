namespace Gtk {
	using System;

	/// <summary>
	/// An accessible whose value lies in a range (GtkAccessibleRange, GTK 4.10 and later).
	/// </summary>
	public interface IAccessibleRange : GLib.IWrapper {
	}
}
