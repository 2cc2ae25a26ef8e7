namespace Gtk {

	using System;

	/// <summary>
	/// How a widget trades width for height: HeightForWidth = 0, WidthForHeight = 1, ConstantSize = 2.
	/// </summary>
	public enum SizeRequestMode {

		HeightForWidth = 0,
		WidthForHeight,
		ConstantSize,
	}
}
