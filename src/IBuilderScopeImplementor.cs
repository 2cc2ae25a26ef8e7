namespace Gtk {
	using System;

	/// <summary>
	/// Implemented by a C# GLib.Object subclass to be a builder scope: its native type gets the
	/// GtkBuilderScope interface with GTK's default lookups, and BuilderScopeAdapter hands it on.
	/// </summary>
	[GLib.GInterface (typeof (BuilderScopeAdapter))]
	public interface IBuilderScopeImplementor : GLib.IWrapper {
	}
}
