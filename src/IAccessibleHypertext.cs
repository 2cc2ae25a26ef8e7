namespace Gtk {
	using System;

	/// <summary>
	/// An accessible text holding links (GtkAccessibleHypertext, GTK after 4.8).
	/// </summary>
	public interface IAccessibleHypertext : GLib.IWrapper {
	}
}
