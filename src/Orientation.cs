namespace Gtk {

	using System;

	/// <summary>
	/// Horizontal = 0, Vertical = 1, as the native enumeration.
	/// </summary>
	public enum Orientation {

		Horizontal,
		Vertical,
	}
}
