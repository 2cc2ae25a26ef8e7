namespace Gtk {

	using System;

	/// <summary>
	/// Where the baseline goes when a row has more space than it needs: Top = 0, Center = 1, Bottom = 2.
	/// </summary>
	public enum BaselinePosition {

		Top,
		Center,
		Bottom,
	}
}
