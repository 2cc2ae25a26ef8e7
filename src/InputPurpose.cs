namespace Gtk {

	using System;

	/// <summary>
	/// The purpose of a text field, sequential from FreeForm = 0.
	/// </summary>
	public enum InputPurpose {

		FreeForm,
		Alpha,
		Digits,
		Number,
		Phone,
		Url,
		Email,
		Name,
		Password,
		Pin,
		Terminal,
	}
}
