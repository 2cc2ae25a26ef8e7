// Stand-in for the outside GDK binding layer: an input event (GdkEvent, a reference-counted
// fundamental type), written from the library's callers.
namespace Gdk {
	using System;
	using System.Runtime.InteropServices;

	public class Event : GLib.Opaque {
		const string Lib = "libgtk-4.so.1";

		public Event (IntPtr raw) : base (raw) {}

		public static GLib.GType GType {
			get { return new GLib.GType (gdk_event_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gdk_event_ref (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gdk_event_unref (raw);
		}

		[DllImport (Lib)] static extern IntPtr gdk_event_ref (IntPtr evnt);
		[DllImport (Lib)] static extern void gdk_event_unref (IntPtr evnt);
		[DllImport (Lib)] static extern IntPtr gdk_event_get_type ();
	}
}
