namespace Gtk {

	using System;

	/// <summary>
	/// The unit a cursor movement keybinding moves by, sequential from LogicalPositions = 0.
	/// </summary>
	public enum MovementStep {

		LogicalPositions,
		VisualPositions,
		Words,
		DisplayLines,
		DisplayLineEnds,
		Paragraphs,
		ParagraphEnds,
		Pages,
		BufferEnds,
		HorizontalPages,
	}
}
