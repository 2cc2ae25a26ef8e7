namespace Gtk {

	using System;

	/// <summary>
	/// What a list does besides scrolling to an item. Available in GTK 4.12 and later.
	/// </summary>
	[Flags]
	public enum ListScrollFlags {

		None = 0,
		Focus = 1 << 0,
		Select = 1 << 1,
	}
}
