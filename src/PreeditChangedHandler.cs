/*
 * Handler delegate for preedit-changed signals, receiving sender and PreeditChangedArgs.
 */
namespace Gtk {

	using System;

	public delegate void PreeditChangedHandler(object o, PreeditChangedArgs args);

}
