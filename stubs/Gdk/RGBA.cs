// Stand-in for the outside GDK binding layer: a color of four floats laid out as GdkRGBA, so that
// it is copied to native memory as it is, written from the library's callers.
namespace Gdk {
	using System;
	using System.Runtime.InteropServices;

	[StructLayout (LayoutKind.Sequential)]
	public struct RGBA {
		const string Lib = "libgtk-4.so.1";

		public float Red;
		public float Green;
		public float Blue;
		public float Alpha;

		public RGBA (float red, float green, float blue, float alpha)
		{
			Red = red;
			Green = green;
			Blue = blue;
			Alpha = alpha;
		}

		/// <summary>The color a native pointer points at; a null pointer gives transparent black.</summary>
		public static RGBA New (IntPtr raw)
		{
			return raw == IntPtr.Zero ? new RGBA () : Marshal.PtrToStructure<RGBA> (raw);
		}

		public static GLib.GType GType {
			get { return new GLib.GType (gdk_rgba_get_type ()); }
		}

		public override string ToString ()
		{
			return GLib.Marshaller.PtrToStringGFree (gdk_rgba_to_string (ref this));
		}

		[DllImport (Lib)] static extern IntPtr gdk_rgba_get_type ();
		[DllImport (Lib)] static extern IntPtr gdk_rgba_to_string (ref RGBA rgba);
	}
}
