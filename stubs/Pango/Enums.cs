// Stand-in for the outside Pango binding layer, written from the library's callers: the Pango
// enums that the src/ files name, with the values of Pango's headers.
namespace Pango {

	using System;

	/// <summary>
	/// The direction of text, sequential from Ltr = 0 in the native order.
	/// </summary>
	public enum Direction {

		Ltr,
		Rtl,
		TtbLtr,
		TtbRtl,
		WeakLtr,
		WeakRtl,
		Neutral,
	}
}
