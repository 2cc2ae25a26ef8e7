namespace Gtk {

	using System;

	/// <summary>
	/// Which scroll events a scroll controller reports, and how; bits combine as in the native flags.
	/// </summary>
	[Flags]
	public enum EventControllerScrollFlags {

		None = 0,
		Vertical = 1 << 0,
		Horizontal = 1 << 1,
		Discrete = 1 << 2,
		Kinetic = 1 << 3,
		/// <summary>Added in GTK 4.20.</summary>
		PhysicalDirection = 1 << 4,
		BothAxes = Vertical | Horizontal,
	}
}
