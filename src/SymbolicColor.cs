namespace Gtk {

	using System;

	/// <summary>
	/// The symbolic colors handed to a symbolic paintable, in this order: Foreground = 0,
	/// Error = 1, Warning = 2, Success = 3; Accent = 4 in GTK 4.22 and later.
	/// </summary>
	public enum SymbolicColor {

		Foreground,
		Error,
		Warning,
		Success,
		Accent,
	}
}
