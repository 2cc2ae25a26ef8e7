namespace Gtk {
	using System;

	/// <summary>
	/// An accessible that exposes text and tells assistive technologies when it changes.
	/// </summary>
	public interface IAccessibleText : GLib.IWrapper {
		void UpdateCaretPosition ();
		void UpdateContents (Gtk.AccessibleTextContentChange change, uint start, uint end);
		void UpdateSelectionBound ();
	}
}
