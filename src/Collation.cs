namespace Gtk {

	using System;

	/// <summary>
	/// How a string sorter compares strings: None = 0, Unicode = 1, Filename = 2.
	/// Available in GTK 4.10 and later.
	/// </summary>
	public enum Collation {

		None,
		Unicode,
		Filename,
	}
}
