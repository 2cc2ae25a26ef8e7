/*
 * Signature of handlers for an event that carries ActivateArgs.
 */
namespace Gtk {

	using System;

	public delegate void ActivateHandler(object o, ActivateArgs args);

}
