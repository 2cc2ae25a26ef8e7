// Stand-in for the outside Pango binding layer: attribute lists and tab arrays, kept in their
// text form on the managed side, written from the library's callers.
namespace Pango {
	using System;
	using System.Runtime.InteropServices;

	public class AttrList : GLib.Opaque {
		const string Lib = "libpango-1.0.so.0";

		public AttrList (IntPtr raw) : base (raw) {}

		/// <summary>A list from its text form, e.g. "0 5 weight bold"; null when it does not parse.</summary>
		public static AttrList FromString (string text)
		{
			IntPtr native_text = GLib.Marshaller.StringToPtrGStrdup (text);
			IntPtr raw = pango_attr_list_from_string (native_text);
			GLib.Marshaller.Free (native_text);
			return raw == IntPtr.Zero ? null : new AttrList (raw);
		}

		public override string ToString ()
		{
			return GLib.Marshaller.PtrToStringGFree (pango_attr_list_to_string (Handle));
		}

		public static GLib.GType GType {
			get { return new GLib.GType (pango_attr_list_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return pango_attr_list_ref (raw);
		}

		protected override void Free (IntPtr raw)
		{
			pango_attr_list_unref (raw);
		}

		[DllImport (Lib)] static extern IntPtr pango_attr_list_from_string (IntPtr text);
		[DllImport (Lib)] static extern IntPtr pango_attr_list_to_string (IntPtr list);
		[DllImport (Lib)] static extern IntPtr pango_attr_list_ref (IntPtr list);
		[DllImport (Lib)] static extern void pango_attr_list_unref (IntPtr list);
		[DllImport (Lib)] static extern IntPtr pango_attr_list_get_type ();
	}

	public class TabArray : GLib.Opaque {
		const string Lib = "libpango-1.0.so.0";

		public TabArray (IntPtr raw) : base (raw) {}

		/// <summary>Tab stops from their text form, e.g. "100px 200px"; null when it does not parse.</summary>
		public static TabArray FromString (string text)
		{
			IntPtr native_text = GLib.Marshaller.StringToPtrGStrdup (text);
			IntPtr raw = pango_tab_array_from_string (native_text);
			GLib.Marshaller.Free (native_text);
			return raw == IntPtr.Zero ? null : new TabArray (raw);
		}

		public override string ToString ()
		{
			return GLib.Marshaller.PtrToStringGFree (pango_tab_array_to_string (Handle));
		}

		public static GLib.GType GType {
			get { return new GLib.GType (pango_tab_array_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return pango_tab_array_copy (raw);
		}

		protected override void Free (IntPtr raw)
		{
			pango_tab_array_free (raw);
		}

		[DllImport (Lib)] static extern IntPtr pango_tab_array_from_string (IntPtr text);
		[DllImport (Lib)] static extern IntPtr pango_tab_array_to_string (IntPtr tab_array);
		[DllImport (Lib)] static extern IntPtr pango_tab_array_copy (IntPtr src);
		[DllImport (Lib)] static extern void pango_tab_array_free (IntPtr tab_array);
		[DllImport (Lib)] static extern IntPtr pango_tab_array_get_type ();
	}
}
