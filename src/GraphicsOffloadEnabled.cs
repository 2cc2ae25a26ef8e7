namespace Gtk {

	using System;

	/// <summary>
	/// Whether graphics offloading is used: Enabled = 0, Disabled = 1.
	/// Available in GTK 4.14 and later.
	/// </summary>
	public enum GraphicsOffloadEnabled {

		Enabled,
		Disabled,
	}
}
