/*
 * Handler delegate for sections-changed signals, receiving sender and SectionsChangedArgs.
 */
namespace Gtk {

	using System;

	public delegate void SectionsChangedHandler(object o, SectionsChangedArgs args);

}
