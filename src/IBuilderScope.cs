namespace Gtk {
	using System;

	/// <summary>
	/// What a builder asks for the types and functions its UI description names (GtkBuilderScope);
	/// the interface has no public calls of its own.
	/// </summary>
	public interface IBuilderScope : GLib.IWrapper {
	}
}
