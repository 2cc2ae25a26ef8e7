namespace Gtk {

	using System;

	/// <summary>
	/// Hints that let input methods fine-tune their behaviour; bits combine as in the native flags.
	/// </summary>
	[Flags]
	public enum InputHints {

		None = 0,
		Spellcheck = 1 << 0,
		NoSpellcheck = 1 << 1,
		WordCompletion = 1 << 2,
		Lowercase = 1 << 3,
		UppercaseChars = 1 << 4,
		UppercaseWords = 1 << 5,
		UppercaseSentences = 1 << 6,
		InhibitOsk = 1 << 7,
		VerticalWriting = 1 << 8,
		Emoji = 1 << 9,
		NoEmoji = 1 << 10,
		Private = 1 << 11,
	}
}
