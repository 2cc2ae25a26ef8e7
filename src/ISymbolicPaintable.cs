namespace Gtk {
	using System;

	/// <summary>
	/// A paintable that can be drawn recolored with the symbolic colors of its place on screen
	/// (foreground, error, warning, success, in SymbolicColor's order).
	/// </summary>
	public interface ISymbolicPaintable : GLib.IWrapper {
		void SnapshotSymbolic (Gdk.Snapshot snapshot, double width, double height, Gdk.RGBA colors, ulong n_colors);
		void SnapshotWithWeight (Gdk.Snapshot snapshot, double width, double height, Gdk.RGBA colors, ulong n_colors, double weight);
	}

	/// <summary>
	/// Implemented by a C# paintable (a GLib.Object subclass that also implements
	/// Gdk.IPaintableImplementor, GTK's prerequisite) to be a native symbolic paintable; colors is
	/// the first of n_colors colors. SnapshotWithWeight is called by GTK 4.22 and later only.
	/// </summary>
	[GLib.GInterface (typeof (SymbolicPaintableAdapter))]
	public interface ISymbolicPaintableImplementor : GLib.IWrapper {
		void SnapshotSymbolic (Gdk.Snapshot snapshot, double width, double height, Gdk.RGBA colors, ulong n_colors);
		void SnapshotWithWeight (Gdk.Snapshot snapshot, double width, double height, Gdk.RGBA colors, ulong n_colors, double weight);
	}
}
