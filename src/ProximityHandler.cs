/*
 * Handler delegate for proximity signals, receiving sender and ProximityArgs.
 */
namespace Gtk {

	using System;

	public delegate void ProximityHandler(object o, ProximityArgs args);

}
