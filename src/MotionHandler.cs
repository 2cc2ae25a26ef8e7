/*
 * Handler delegate for motion signals, receiving sender and MotionArgs.
 */
namespace Gtk {

	using System;

	public delegate void MotionHandler(object o, MotionArgs args);

}
