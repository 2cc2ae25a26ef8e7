// Stand-in for the outside GLib binding layer: an immutable, reference-counted block of bytes,
// written from the library's callers.
namespace GLib {
	using System;
	using System.Runtime.InteropServices;

	public class Bytes : Opaque {
		/// <summary>
		/// Wraps a native GBytes with a reference of its own, so a pointer that the caller only
		/// borrows stays valid as long as the wrapper lives.
		/// </summary>
		public Bytes (IntPtr raw) : base (raw)
		{
			if (raw != IntPtr.Zero)
				Raw = g_bytes_ref (raw);
		}

		/// <summary>A copy of data.</summary>
		public Bytes (byte[] data) : base (g_bytes_new (data, new UIntPtr ((ulong) data.Length)))
		{
		}

		public ulong Size {
			get { return (ulong) g_bytes_get_size (Handle); }
		}

		public byte[] ToArray ()
		{
			IntPtr data = g_bytes_get_data (Handle, out UIntPtr size);
			byte[] ret = new byte [(int) size];
			if (ret.Length > 0)
				Marshal.Copy (data, ret, 0, ret.Length);
			return ret;
		}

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
		[DllImport (Native.GLibLib)] static extern UIntPtr g_bytes_get_size (IntPtr bytes);
		[DllImport (Native.GLibLib)] static extern IntPtr g_bytes_get_data (IntPtr bytes, out UIntPtr size);
		[DllImport (Native.GObjectLib)] static extern IntPtr g_bytes_get_type ();
	}
}
