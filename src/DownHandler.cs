/*
 * Signature of handlers for an event that carries DownArgs.
 */
namespace Gtk {

	using System;

	public delegate void DownHandler(object o, DownArgs args);

}
