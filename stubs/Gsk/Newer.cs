// Stand-in for the outside GSK binding layer, written from the library's callers: the GSK types
// that Snapshot's newer calls take. Paths, strokes and component transfers came after GTK 4.8,
// so their native functions come from the native stand-in of GTK's newer functions; GL shaders
// are a deprecated GTK 4.8 type.
namespace Gsk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>An immutable path (GTK 4.14 and later).</summary>
	public class Path : GLib.Opaque {
		const string Lib = "libgtk-4.so.1";

		public Path (IntPtr raw) : base (raw) {}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gsk_path_ref (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gsk_path_unref (raw);
		}

		[DllImport (Lib)] static extern IntPtr gsk_path_ref (IntPtr self);
		[DllImport (Lib)] static extern void gsk_path_unref (IntPtr self);
	}

	/// <summary>The parameters of a stroke along a path (GTK 4.14 and later).</summary>
	public class Stroke : GLib.Opaque {
		const string Lib = "libgtk-4.so.1";

		public Stroke (IntPtr raw) : base (raw) {}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gsk_stroke_copy (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gsk_stroke_free (raw);
		}

		[DllImport (Lib)] static extern IntPtr gsk_stroke_copy (IntPtr self);
		[DllImport (Lib)] static extern void gsk_stroke_free (IntPtr self);
	}

	/// <summary>A transfer function for one color component (GTK 4.20 and later).</summary>
	public class ComponentTransfer : GLib.Opaque {
		const string Lib = "libgtk-4.so.1";

		public ComponentTransfer (IntPtr raw) : base (raw) {}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gsk_component_transfer_copy (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gsk_component_transfer_free (raw);
		}

		[DllImport (Lib)] static extern IntPtr gsk_component_transfer_copy (IntPtr self);
		[DllImport (Lib)] static extern void gsk_component_transfer_free (IntPtr self);
	}

	/// <summary>A GL fragment shader for snapshot's shader nodes (deprecated in GTK 4.16).</summary>
	public class GLShader : GLib.Object {
		const string Lib = "libgtk-4.so.1";

		public GLShader (IntPtr raw) : base (raw) {}

		public static new GLib.GType GType {
			get { return new GLib.GType (gsk_gl_shader_get_type ()); }
		}

		[DllImport (Lib)] static extern IntPtr gsk_gl_shader_get_type ();
	}
}
