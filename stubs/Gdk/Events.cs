// Stand-in for the outside GDK binding layer: input events, event sequences, device tools and
// their history records, written from the library's callers.
namespace Gdk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>A GdkEvent, a reference-counted fundamental type.</summary>
	public class Event : GLib.Opaque {
		const string Lib = "libgtk-4.so.1";

		public Event (IntPtr raw) : base (raw) {}

		public uint Time {
			get { return gdk_event_get_time (Handle); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gdk_event_ref (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gdk_event_unref (raw);
		}

		[DllImport (Lib)] static extern IntPtr gdk_event_ref (IntPtr ev);
		[DllImport (Lib)] static extern void gdk_event_unref (IntPtr ev);
		[DllImport (Lib)] static extern uint gdk_event_get_time (IntPtr ev);
	}

	/// <summary>
	/// A GdkEventSequence: an identifier of one touch, which GTK does not copy or free.
	/// </summary>
	public class EventSequence : GLib.Opaque {
		public EventSequence (IntPtr raw) : base (raw)
		{
			Owned = false;
		}
	}

	/// <summary>A physical tool, such as a stylus or an eraser, used on a tablet.</summary>
	public class DeviceTool : GLib.Object {
		const string Lib = "libgtk-4.so.1";

		public DeviceTool (IntPtr raw) : base (raw) {}

		public ulong Serial {
			get { return gdk_device_tool_get_serial (Handle); }
		}

		public static new GLib.GType GType {
			get { return new GLib.GType (gdk_device_tool_get_type ()); }
		}

		[DllImport (Lib)] static extern ulong gdk_device_tool_get_serial (IntPtr tool);
		[DllImport (Lib)] static extern IntPtr gdk_device_tool_get_type ();
	}

	/// <summary>A GdkTimeCoord: one past position of a device, with its axis values.</summary>
	[StructLayout (LayoutKind.Sequential)]
	public struct TimeCoord {
		public uint Time;
		public int Flags;
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 12)]
		public double[] Axes;

		public static TimeCoord New (IntPtr raw)
		{
			return raw == IntPtr.Zero ? new TimeCoord () : Marshal.PtrToStructure<TimeCoord> (raw);
		}
	}
}
