/*
 * Handler delegate for selection-changed signals, receiving sender and SelectionChangedArgs.
 */
namespace Gtk {

	using System;

	public delegate void SelectionChangedHandler(object o, SelectionChangedArgs args);

}
