/*
 * Declares the handler signature for up events, carrying UpArgs.
 */
namespace Gtk {

	using System;

	public delegate void UpHandler(object o, UpArgs args);

}
