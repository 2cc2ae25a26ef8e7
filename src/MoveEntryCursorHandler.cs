/*
 * Handler delegate for move-cursor signals, receiving sender and MoveEntryCursorArgs.
 */
namespace Gtk {

	using System;

	public delegate void MoveEntryCursorHandler(object o, MoveEntryCursorArgs args);

}
