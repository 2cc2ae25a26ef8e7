namespace Gtk {

	using System;

	/// <summary>
	/// The accessible properties, sequential from Autocomplete = 0 in the native order.
	/// </summary>
	public enum AccessibleProperty {

		Autocomplete,
		Description,
		HasPopup,
		KeyShortcuts,
		Label,
		Level,
		Modal,
		MultiLine,
		MultiSelectable,
		Orientation,
		Placeholder,
		ReadOnly,
		Required,
		RoleDescription,
		Sort,
		ValueMax,
		ValueMin,
		ValueNow,
		ValueText,
		/// <summary>Added in GTK 4.16.</summary>
		HelpText,
	}
}
