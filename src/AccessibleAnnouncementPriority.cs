namespace Gtk {

	using System;

	/// <summary>
	/// The priority of an accessible announcement: Low = 0, Medium = 1, High = 2.
	/// Available in GTK 4.14 and later.
	/// </summary>
	public enum AccessibleAnnouncementPriority {

		Low,
		Medium,
		High,
	}
}
