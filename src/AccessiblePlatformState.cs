namespace Gtk {

	using System;

	/// <summary>
	/// A platform state queried with GetPlatformState: Focusable = 0, Focused = 1, Active = 2.
	/// GTK defines it as a plain enumeration (one state per query), not as bit flags.
	/// Available in GTK 4.10 and later.
	/// </summary>
	public enum AccessiblePlatformState {

		Focusable,
		Focused,
		Active,
	}
}
