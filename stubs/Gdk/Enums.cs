// Stand-in for the outside GDK binding layer, written from the library's callers: the GDK enums
// that the src/ files name, with the values of GDK's headers.
namespace Gdk {

	using System;

	/// <summary>
	/// The unit of scroll deltas: Wheel = 0 (mouse wheel clicks), Surface = 1 (surface pixels).
	/// </summary>
	public enum ScrollUnit {

		Wheel,
		Surface,
	}

	/// <summary>
	/// How a device axis is used, sequential from Ignore = 0 in the native order.
	/// </summary>
	public enum AxisUse {

		Ignore,
		X,
		Y,
		DeltaX,
		DeltaY,
		Pressure,
		Xtilt,
		Ytilt,
		Wheel,
		Distance,
		Rotation,
		Slider,
		Last,
	}

	/// <summary>
	/// Modifier keys and mouse buttons held during an event; bits as in the native flags.
	/// </summary>
	[Flags]
	public enum ModifierType {

		/// <summary>Named in GDK 4.14 and later; the value 0 means no modifier in every version.</summary>
		NoModifierMask = 0,
		ShiftMask = 1 << 0,
		LockMask = 1 << 1,
		ControlMask = 1 << 2,
		AltMask = 1 << 3,
		Button1Mask = 1 << 8,
		Button2Mask = 1 << 9,
		Button3Mask = 1 << 10,
		Button4Mask = 1 << 11,
		Button5Mask = 1 << 12,
		SuperMask = 1 << 26,
		HyperMask = 1 << 27,
		MetaMask = 1 << 28,
	}

	/// <summary>
	/// What never changes about a paintable; bits as in the native flags.
	/// </summary>
	[Flags]
	public enum PaintableFlags {

		StaticSize = 1 << 0,
		StaticContents = 1 << 1,
	}
}
