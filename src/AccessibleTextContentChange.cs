namespace Gtk {

	using System;

	/// <summary>
	/// The kind of change reported for accessible text contents: Insert = 0, Remove = 1.
	/// Available in GTK 4.14 and later.
	/// </summary>
	public enum AccessibleTextContentChange {

		Insert,
		Remove,
	}
}
