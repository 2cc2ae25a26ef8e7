// Stand-in for the outside GDK binding layer: textures (immutable images GTK draws) and the
// pixbufs they can be made from, written from the library's callers.
namespace Gdk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Only the paintable interface is wrapped here, while a native GdkTexture also implements
	/// GIcon and GLoadableIcon.
	/// </summary>
	public class Texture : GLib.Object, IPaintable {
		const string Lib = "libgtk-4.so.1";

		public Texture (IntPtr raw) : base (raw) {}

		/// <summary>Loads a PNG, JPEG or TIFF file; a file that does not load throws GLib.GException.</summary>
		public static Texture NewFromFilename (string path)
		{
			IntPtr native_path = GLib.Marshaller.StringToPtrGStrdup (path);
			IntPtr raw = gdk_texture_new_from_filename (native_path, out IntPtr error);
			GLib.Marshaller.Free (native_path);
			if (error != IntPtr.Zero)
				throw new GLib.GException (error);
			return (Texture) GLib.Object.GetObject (raw, true);
		}

		public static Texture NewForPixbuf (Pixbuf pixbuf)
		{
			return (Texture) GLib.Object.GetObject (gdk_texture_new_for_pixbuf (pixbuf.Handle), true);
		}

		public int Width {
			get { return gdk_texture_get_width (Handle); }
		}

		public int Height {
			get { return gdk_texture_get_height (Handle); }
		}

		public bool SaveToPng (string filename)
		{
			IntPtr native_filename = GLib.Marshaller.StringToPtrGStrdup (filename);
			bool ret = gdk_texture_save_to_png (Handle, native_filename);
			GLib.Marshaller.Free (native_filename);
			return ret;
		}

		public static new GLib.GType GType {
			get { return new GLib.GType (gdk_texture_get_type ()); }
		}

		PaintableAdapter paintable;
		/// <summary>The paintable calls, made through the adapter over this instance.</summary>
		PaintableAdapter Paintable {
			get { return paintable ?? (paintable = new PaintableAdapter (Handle)); }
		}

		public void ComputeConcreteSize (double specified_width, double specified_height, double default_width, double default_height, out double concrete_width, out double concrete_height)
		{
			Paintable.ComputeConcreteSize (specified_width, specified_height, default_width, default_height, out concrete_width, out concrete_height);
		}

		public IPaintable CurrentImage { get { return Paintable.CurrentImage; } }
		public PaintableFlags Flags { get { return Paintable.Flags; } }
		public double IntrinsicAspectRatio { get { return Paintable.IntrinsicAspectRatio; } }
		public int IntrinsicHeight { get { return Paintable.IntrinsicHeight; } }
		public int IntrinsicWidth { get { return Paintable.IntrinsicWidth; } }
		public void EmitInvalidateContents () { Paintable.EmitInvalidateContents (); }
		public void EmitInvalidateSize () { Paintable.EmitInvalidateSize (); }
		public void Snapshot (Gdk.Snapshot snapshot, double width, double height) { Paintable.Snapshot (snapshot, width, height); }

		public event EventHandler InvalidateSize {
			add { AddSignalHandler ("invalidate-size", value); }
			remove { RemoveSignalHandler ("invalidate-size", value); }
		}

		public event EventHandler InvalidateContents {
			add { AddSignalHandler ("invalidate-contents", value); }
			remove { RemoveSignalHandler ("invalidate-contents", value); }
		}

		[DllImport (Lib)] static extern IntPtr gdk_texture_get_type ();
		[DllImport (Lib)] static extern IntPtr gdk_texture_new_from_filename (IntPtr path, out IntPtr error);
		[DllImport (Lib)] static extern IntPtr gdk_texture_new_for_pixbuf (IntPtr pixbuf);
		[DllImport (Lib)] static extern int gdk_texture_get_width (IntPtr texture);
		[DllImport (Lib)] static extern int gdk_texture_get_height (IntPtr texture);
		[DllImport (Lib)] static extern bool gdk_texture_save_to_png (IntPtr texture, IntPtr filename);
	}

	/// <summary>An image in client memory, from the pixbuf library.</summary>
	public class Pixbuf : GLib.Object {
		const string Lib = "libgdk_pixbuf-2.0.so.0";

		public Pixbuf (IntPtr raw) : base (raw) {}

		/// <summary>Loads an image file; a file that does not load throws GLib.GException.</summary>
		public Pixbuf (string filename) : base (IntPtr.Zero)
		{
			IntPtr native_filename = GLib.Marshaller.StringToPtrGStrdup (filename);
			IntPtr raw = gdk_pixbuf_new_from_file (native_filename, out IntPtr error);
			GLib.Marshaller.Free (native_filename);
			if (error != IntPtr.Zero)
				throw new GLib.GException (error);
			Raw = raw;
		}

		public int Width {
			get { return gdk_pixbuf_get_width (Handle); }
		}

		public int Height {
			get { return gdk_pixbuf_get_height (Handle); }
		}

		public static new GLib.GType GType {
			get { return new GLib.GType (gdk_pixbuf_get_type ()); }
		}

		[DllImport (Lib)] static extern IntPtr gdk_pixbuf_get_type ();
		[DllImport (Lib)] static extern IntPtr gdk_pixbuf_new_from_file (IntPtr filename, out IntPtr error);
		[DllImport (Lib)] static extern int gdk_pixbuf_get_width (IntPtr pixbuf);
		[DllImport (Lib)] static extern int gdk_pixbuf_get_height (IntPtr pixbuf);
	}
}
