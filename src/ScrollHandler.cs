/*
 * Handler delegate for scroll signals, receiving sender and ScrollArgs.
 */
namespace Gtk {

	using System;

	public delegate void ScrollHandler(object o, ScrollArgs args);

}
