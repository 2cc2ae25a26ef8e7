namespace Gtk {

	using System;

	/// <summary>
	/// The accessible states, sequential from Busy = 0 in the native order.
	/// </summary>
	public enum AccessibleState {

		Busy,
		Checked,
		Disabled,
		Expanded,
		Hidden,
		Invalid,
		Pressed,
		Selected,
		/// <summary>Added in GTK 4.12.</summary>
		Visited,
	}
}
