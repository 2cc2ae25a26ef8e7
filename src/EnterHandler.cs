/*
 * Signature of handlers for an event that carries EnterArgs.
 */
namespace Gtk {

	using System;

	public delegate void EnterHandler(object o, EnterArgs args);

}
