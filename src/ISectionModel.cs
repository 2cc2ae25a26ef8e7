namespace Gtk {
	using System;

	/// <summary>
	/// A list model that groups its items into sections.
	/// </summary>
	public interface ISectionModel : GLib.IWrapper {
		void GetSection (uint position, out uint out_start, out uint out_end);
		void EmitSectionsChanged (uint position, uint n_items);
		event Gtk.SectionsChangedHandler SectionsChanged;
	}
}
