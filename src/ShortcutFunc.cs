namespace Gtk {

	using System;

	/// <summary>
	/// Runs when a callback shortcut action is activated on a widget, with the shortcut's arguments
	/// (null when there are none); returns true when the activation succeeded.
	/// </summary>
	public delegate bool ShortcutFunc(Gtk.Widget widget, GLib.Variant args);

}
