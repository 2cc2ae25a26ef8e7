/*
 * Signature of handlers for an event that carries FilterChangedArgs.
 */
namespace Gtk {

	using System;

	public delegate void FilterChangedHandler(object o, FilterChangedArgs args);

}
