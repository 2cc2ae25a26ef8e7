/*
 * Handler delegate for released signals, receiving sender and ReleasedArgs.
 */
namespace Gtk {

	using System;

	public delegate void ReleasedHandler(object o, ReleasedArgs args);

}
