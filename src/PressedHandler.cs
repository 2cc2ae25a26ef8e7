/*
 * Handler delegate for pressed signals, receiving sender and PressedArgs.
 */
namespace Gtk {

	using System;

	public delegate void PressedHandler(object o, PressedArgs args);

}
