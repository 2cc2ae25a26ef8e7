namespace Gtk {

	using System;

	/// <summary>
	/// How much of a font a font dialog button lets the user pick: Family = 0, Face = 1, Font = 2,
	/// Features = 3. Available in GTK 4.10 and later.
	/// </summary>
	public enum FontLevel {

		Family,
		Face,
		Font,
		Features,
	}
}
