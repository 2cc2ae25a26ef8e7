/*
 * Handler delegate for insert-at-cursor signals, receiving sender and InsertAtCursorArgs.
 */
namespace Gtk {

	using System;

	public delegate void InsertAtCursorHandler(object o, InsertAtCursorArgs args);

}
