namespace Gtk {

	using System;

	/// <summary>
	/// The features of the SVG renderer that can be switched on or off; bits combine as in the native
	/// flags. Available in GTK 4.22 and later.
	/// </summary>
	[Flags]
	public enum SvgFeatures {

		Animations = 1 << 0,
		SystemResources = 1 << 1,
		ExternalResources = 1 << 2,
		Extensions = 1 << 3,
		TraditionalSymbolic = 1 << 4,
	}
}
