namespace Gtk {

	using System;

	/// <summary>
	/// How Tab moves focus inside a list view: All = 0, Item = 1, Cell = 2.
	/// Available in GTK 4.12 and later.
	/// </summary>
	public enum ListTabBehavior {

		All,
		Item,
		Cell,
	}
}
