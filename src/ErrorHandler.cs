/*
 * Signature of handlers for an event that carries ErrorArgs.
 */
namespace Gtk {

	using System;

	public delegate void ErrorHandler(object o, ErrorArgs args);

}
