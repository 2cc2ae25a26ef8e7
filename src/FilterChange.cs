namespace Gtk {

	using System;

	/// <summary>
	/// How a filter changed, so a model using it can refilter only what is needed.
	/// Passed to native code as an integer: Different = 0, LessStrict = 1, MoreStrict = 2.
	/// </summary>
	public enum FilterChange {

		Different = 0,
		LessStrict,
		MoreStrict,
	}
}
