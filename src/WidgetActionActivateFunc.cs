namespace Gtk {

	using System;

	/// <summary>
	/// Runs when a widget action installed on a widget class is activated: the widget it was
	/// activated on, the action's name, and its parameter (null when the action takes none).
	/// </summary>
	public delegate void WidgetActionActivateFunc(Gtk.Widget widget, string action_name, GLib.Variant parameter);

}
