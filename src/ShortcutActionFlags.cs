namespace Gtk {
	using System;

	/// <summary>
	/// How a shortcut action is activated.
	/// </summary>
	[Flags]
	public enum ShortcutActionFlags {
		Exclusive = 1 << 0,
	}
}
