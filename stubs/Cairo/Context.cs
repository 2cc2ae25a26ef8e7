// Stand-in for the outside cairo binding layer: a drawing context, holding one reference to the
// native cairo_t, written from the library's callers.
namespace Cairo {
	using System;
	using System.Runtime.InteropServices;

	public class Context : IDisposable {
		const string Lib = "libcairo.so.2";

		IntPtr handle;

		/// <summary>With owned, the caller's reference passes to the context; otherwise it takes one.</summary>
		public Context (IntPtr handle, bool owned)
		{
			this.handle = owned ? handle : cairo_reference (handle);
		}

		public IntPtr Handle {
			get { return handle; }
		}

		public void SetSourceRGBA (double r, double g, double b, double a)
		{
			cairo_set_source_rgba (handle, r, g, b, a);
		}

		public void Rectangle (double x, double y, double width, double height)
		{
			cairo_rectangle (handle, x, y, width, height);
		}

		public void Arc (double xc, double yc, double radius, double angle1, double angle2)
		{
			cairo_arc (handle, xc, yc, radius, angle1, angle2);
		}

		public void Fill ()
		{
			cairo_fill (handle);
		}

		/// <summary>Drops the reference; drawing recorded into a snapshot is finished with it.</summary>
		public void Dispose ()
		{
			if (handle != IntPtr.Zero)
				cairo_destroy (handle);
			handle = IntPtr.Zero;
			GC.SuppressFinalize (this);
		}

		~Context ()
		{
			IntPtr raw = handle;
			if (raw != IntPtr.Zero)
				GLib.ObjectManager.QueueOnMainContext (() => cairo_destroy (raw));
		}

		[DllImport (Lib)] static extern IntPtr cairo_reference (IntPtr cr);
		[DllImport (Lib)] static extern void cairo_destroy (IntPtr cr);
		[DllImport (Lib)] static extern void cairo_set_source_rgba (IntPtr cr, double r, double g, double b, double a);
		[DllImport (Lib)] static extern void cairo_rectangle (IntPtr cr, double x, double y, double width, double height);
		[DllImport (Lib)] static extern void cairo_arc (IntPtr cr, double xc, double yc, double radius, double angle1, double angle2);
		[DllImport (Lib)] static extern void cairo_fill (IntPtr cr);
	}
}
