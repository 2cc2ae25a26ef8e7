// Stand-in for the outside GDK binding layer: GdkSnapshot, the base of GTK's snapshot, written
// from the library's callers.
namespace Gdk {
	using System;
	using System.Runtime.InteropServices;

	public class Snapshot : GLib.Object {
		const string Lib = "libgtk-4.so.1";

		public Snapshot (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get { return new GLib.GType (gdk_snapshot_get_type ()); }
		}

		/// <summary>GdkSnapshotClass adds no public fields to GObjectClass.</summary>
		public static new GLib.AbiStruct class_abi {
			get { return GLib.Object.class_abi; }
		}

		public static new GLib.AbiStruct abi_info {
			get { return GLib.Object.abi_info; }
		}

		[DllImport (Lib)] static extern IntPtr gdk_snapshot_get_type ();
	}

	/// <summary>A drawing surface of GDK (a window's, a popup's); the library passes it on.</summary>
	public class Surface : GLib.Object {
		const string Lib = "libgtk-4.so.1";

		public Surface (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get { return new GLib.GType (gdk_surface_get_type ()); }
		}

		public int Width {
			get { return gdk_surface_get_width (Handle); }
		}

		public int Height {
			get { return gdk_surface_get_height (Handle); }
		}

		[DllImport (Lib)] static extern IntPtr gdk_surface_get_type ();
		[DllImport (Lib)] static extern int gdk_surface_get_width (IntPtr surface);
		[DllImport (Lib)] static extern int gdk_surface_get_height (IntPtr surface);
	}

	/// <summary>The clock that paces a surface's frames, handed to animated paintables.</summary>
	public class FrameClock : GLib.Object {
		const string Lib = "libgtk-4.so.1";

		public FrameClock (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get { return new GLib.GType (gdk_frame_clock_get_type ()); }
		}

		/// <summary>The time of the current frame in microseconds, monotonic.</summary>
		public long FrameTime {
			get { return gdk_frame_clock_get_frame_time (Handle); }
		}

		[DllImport (Lib)] static extern IntPtr gdk_frame_clock_get_type ();
		[DllImport (Lib)] static extern long gdk_frame_clock_get_frame_time (IntPtr clock);
	}
}
