/*
 * Declares the handler signature for unpaired-release events, carrying UnpairedReleaseArgs.
 */
namespace Gtk {

	using System;

	public delegate void UnpairedReleaseHandler(object o, UnpairedReleaseArgs args);

}
