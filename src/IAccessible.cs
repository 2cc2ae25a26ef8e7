namespace Gtk {
	using System;

	/// <summary>
	/// An object that assistive technologies can read: every widget, and the few other objects
	/// GTK exposes to them.
	/// </summary>
	public interface IAccessible : GLib.IWrapper {
		Gtk.AccessibleRole AccessibleRole { get; set; }
		void Announce (string message, Gtk.AccessibleAnnouncementPriority priority);
		string AccessibleId { get; }
		Gtk.IAccessible AccessibleParent { get; }
		Gtk.ATContext AtContext { get; }
		bool GetBounds (out int x, out int y, out int width, out int height);
		Gtk.IAccessible FirstAccessibleChild { get; }
		Gtk.IAccessible NextAccessibleSibling { get; }
		bool GetPlatformState (Gtk.AccessiblePlatformState state);
		void ResetProperty (Gtk.AccessibleProperty property);
		void ResetRelation (Gtk.AccessibleRelation relation);
		void ResetState (Gtk.AccessibleState state);
		void SetAccessibleParent (Gtk.IAccessible parent, Gtk.IAccessible next_sibling);
		void UpdateNextAccessibleSibling (Gtk.IAccessible new_sibling);
		void UpdatePlatformState (Gtk.AccessiblePlatformState state);
	}
}
