// Stand-in for the outside GSK binding layer: a reference-counted 2D/3D transform, written from
// the library's callers.
namespace Gsk {
	using System;
	using System.Runtime.InteropServices;

	public class Transform : GLib.Opaque {
		const string Lib = "libgtk-4.so.1";

		public Transform (IntPtr raw) : base (raw) {}

		/// <summary>A transform from its text form, e.g. "translate(10, 20)"; null when it does not parse.</summary>
		public static Transform Parse (string text)
		{
			IntPtr native_text = GLib.Marshaller.StringToPtrGStrdup (text);
			bool ok = gsk_transform_parse (native_text, out IntPtr raw);
			GLib.Marshaller.Free (native_text);
			return ok && raw != IntPtr.Zero ? new Transform (raw) : null;
		}

		public override string ToString ()
		{
			return GLib.Marshaller.PtrToStringGFree (gsk_transform_to_string (Handle));
		}

		public static GLib.GType GType {
			get { return new GLib.GType (gsk_transform_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gsk_transform_ref (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gsk_transform_unref (raw);
		}

		[DllImport (Lib)] static extern bool gsk_transform_parse (IntPtr text, out IntPtr out_transform);
		[DllImport (Lib)] static extern IntPtr gsk_transform_to_string (IntPtr self);
		[DllImport (Lib)] static extern IntPtr gsk_transform_ref (IntPtr self);
		[DllImport (Lib)] static extern void gsk_transform_unref (IntPtr self);
		[DllImport (Lib)] static extern IntPtr gsk_transform_get_type ();
	}
}
