namespace Gtk {
	using System;

	/// <summary>
	/// A managed class that fills GtkAccessible's virtual methods through AccessibleAdapter.
	/// </summary>
	[GLib.GInterface (typeof (Gtk.AccessibleAdapter))]
	public interface IAccessibleImplementor : GLib.IWrapper {
		Gtk.ATContext AtContext { get; }
		bool GetPlatformState (Gtk.AccessiblePlatformState state);
		Gtk.IAccessible AccessibleParent { get; }
		Gtk.IAccessible FirstAccessibleChild { get; }
		Gtk.IAccessible NextAccessibleSibling { get; }
		bool GetBounds (out int x, out int y, out int width, out int height);
		string AccessibleId { get; }
	}
}
