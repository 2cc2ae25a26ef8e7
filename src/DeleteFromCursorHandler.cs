/*
 * Signature of handlers for an event that carries DeleteFromCursorArgs.
 */
namespace Gtk {

	using System;

	public delegate void DeleteFromCursorHandler(object o, DeleteFromCursorArgs args);

}
