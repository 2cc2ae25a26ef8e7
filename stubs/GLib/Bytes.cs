// Stand-in for the outside GLib binding layer: an immutable, reference-counted block of bytes
// (GBytes), written from the library's callers.
namespace GLib {
	using System;
	using System.Runtime.InteropServices;

	public class Bytes : Opaque {
		public Bytes (IntPtr raw) : base (raw) {}

		/// <summary>A native copy of data.</summary>
		public Bytes (byte[] data) : base (g_bytes_new (data, new UIntPtr ((ulong) data.Length))) {}

		public static GType GType {
			get { return new GType (g_bytes_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return g_bytes_ref (raw);
		}

		protected override void Free (IntPtr raw)
		{
			g_bytes_unref (raw);
		}

		[DllImport (Native.GLibLib)] static extern IntPtr g_bytes_new (byte[] data, UIntPtr size);
		[DllImport (Native.GLibLib)] static extern IntPtr g_bytes_ref (IntPtr bytes);
		[DllImport (Native.GLibLib)] static extern void g_bytes_unref (IntPtr bytes);
		[DllImport (Native.GObjectLib)] static extern IntPtr g_bytes_get_type ();
	}
}
