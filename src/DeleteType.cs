namespace Gtk {

	using System;

	/// <summary>
	/// The unit a deletion keybinding deletes by, sequential from Chars = 0.
	/// </summary>
	public enum DeleteType {

		Chars,
		WordEnds,
		Words,
		DisplayLines,
		DisplayLineEnds,
		ParagraphEnds,
		Paragraphs,
		Whitespace,
	}
}
