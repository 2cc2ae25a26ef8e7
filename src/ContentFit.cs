namespace Gtk {

	using System;

	/// <summary>
	/// How content is resized to fit its allocation: Fill = 0, Contain = 1, Cover = 2, ScaleDown = 3.
	/// </summary>
	public enum ContentFit {

		Fill,
		Contain,
		Cover,
		ScaleDown,
	}
}
