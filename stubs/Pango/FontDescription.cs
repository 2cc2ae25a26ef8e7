// Stand-in for the outside Pango binding layer: font descriptions and languages, written from the
// library's callers.
namespace Pango {
	using System;
	using System.Runtime.InteropServices;

	public class FontDescription : GLib.Opaque {
		const string Lib = "libpango-1.0.so.0";

		public FontDescription (IntPtr raw) : base (raw) {}

		/// <summary>A description from its text form, e.g. "Sans Bold 12".</summary>
		public static FontDescription FromString (string str)
		{
			IntPtr native_str = GLib.Marshaller.StringToPtrGStrdup (str);
			IntPtr raw = pango_font_description_from_string (native_str);
			GLib.Marshaller.Free (native_str);
			return new FontDescription (raw);
		}

		public override string ToString ()
		{
			return GLib.Marshaller.PtrToStringGFree (pango_font_description_to_string (Handle));
		}

		public static GLib.GType GType {
			get { return new GLib.GType (pango_font_description_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return pango_font_description_copy (raw);
		}

		protected override void Free (IntPtr raw)
		{
			pango_font_description_free (raw);
		}

		[DllImport (Lib)] static extern IntPtr pango_font_description_from_string (IntPtr str);
		[DllImport (Lib)] static extern IntPtr pango_font_description_to_string (IntPtr desc);
		[DllImport (Lib)] static extern IntPtr pango_font_description_copy (IntPtr desc);
		[DllImport (Lib)] static extern void pango_font_description_free (IntPtr desc);
		[DllImport (Lib)] static extern IntPtr pango_font_description_get_type ();
	}

	/// <summary>A language tag; Pango keeps each one for the life of the process.</summary>
	public class Language : GLib.Opaque {
		const string Lib = "libpango-1.0.so.0";

		public Language (IntPtr raw) : base (raw) {}

		/// <summary>The language of a tag such as "en-us".</summary>
		public static Language FromString (string language)
		{
			IntPtr native_language = GLib.Marshaller.StringToPtrGStrdup (language);
			IntPtr raw = pango_language_from_string (native_language);
			GLib.Marshaller.Free (native_language);
			return raw == IntPtr.Zero ? null : new Language (raw);
		}

		public override string ToString ()
		{
			return GLib.Marshaller.Utf8PtrToString (pango_language_to_string (Handle));
		}

		public static GLib.GType GType {
			get { return new GLib.GType (pango_language_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return raw;
		}

		protected override void Free (IntPtr raw)
		{
		}

		[DllImport (Lib)] static extern IntPtr pango_language_from_string (IntPtr language);
		[DllImport (Lib)] static extern IntPtr pango_language_to_string (IntPtr language);
		[DllImport (Lib)] static extern IntPtr pango_language_get_type ();
	}
}
