namespace Gtk {

	using System;

	/// <summary>
	/// The known strictness of a filter: Some = 0 (unknown or mixed), None = 1, All = 2.
	/// </summary>
	public enum FilterMatch {

		Some = 0,
		None,
		All,
	}
}
