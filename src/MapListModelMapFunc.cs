namespace Gtk {

	using System;

	/// <summary>
	/// Maps one item of a map list model's underlying model to the item the map list model shows
	/// in its place.
	/// </summary>
	public delegate GLib.Object MapListModelMapFunc(GLib.Object item);

}
