/*
 * Signature of handlers for an event that carries DecelerateArgs.
 */
namespace Gtk {

	using System;

	public delegate void DecelerateHandler(object o, DecelerateArgs args);

}
