// Stand-in for the outside Pango binding layer: text laid out in paragraphs, and the context that
// holds the fonts it is laid out with, written from the library's callers.
namespace Pango {
	using System;
	using System.Runtime.InteropServices;

	public class Context : GLib.Object {
		const string Lib = "libpango-1.0.so.0";
		const string CairoLib = "libpangocairo-1.0.so.0";

		public Context (IntPtr raw) : base (raw) {}

		/// <summary>A context on the default font map that draws with cairo, as GTK's are.</summary>
		public Context () : base (IntPtr.Zero)
		{
			Raw = pango_font_map_create_context (pango_cairo_font_map_get_default ());
		}

		public static new GLib.GType GType {
			get { return new GLib.GType (pango_context_get_type ()); }
		}

		[DllImport (Lib)] static extern IntPtr pango_context_get_type ();
		[DllImport (Lib)] static extern IntPtr pango_font_map_create_context (IntPtr fontmap);
		[DllImport (CairoLib)] static extern IntPtr pango_cairo_font_map_get_default ();
	}

	public class Layout : GLib.Object {
		const string Lib = "libpango-1.0.so.0";

		public Layout (IntPtr raw) : base (raw) {}

		public Layout (Context context) : base (IntPtr.Zero)
		{
			Raw = pango_layout_new (context.Handle);
		}

		public string Text {
			get { return GLib.Marshaller.Utf8PtrToString (pango_layout_get_text (Handle)); }
			set {
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				pango_layout_set_text (Handle, native_value, -1);
				GLib.Marshaller.Free (native_value);
			}
		}

		public FontDescription FontDescription {
			set { pango_layout_set_font_description (Handle, value == null ? IntPtr.Zero : value.Handle); }
		}

		/// <summary>The size of the laid-out text in device pixels.</summary>
		public void GetPixelSize (out int width, out int height)
		{
			pango_layout_get_pixel_size (Handle, out width, out height);
		}

		public static new GLib.GType GType {
			get { return new GLib.GType (pango_layout_get_type ()); }
		}

		[DllImport (Lib)] static extern IntPtr pango_layout_get_type ();
		[DllImport (Lib)] static extern IntPtr pango_layout_new (IntPtr context);
		[DllImport (Lib)] static extern IntPtr pango_layout_get_text (IntPtr layout);
		[DllImport (Lib)] static extern void pango_layout_set_text (IntPtr layout, IntPtr text, int length);
		[DllImport (Lib)] static extern void pango_layout_set_font_description (IntPtr layout, IntPtr desc);
		[DllImport (Lib)] static extern void pango_layout_get_pixel_size (IntPtr layout, out int width, out int height);
	}
}
