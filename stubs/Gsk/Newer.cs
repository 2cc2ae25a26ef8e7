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

		/// <summary>A path from SVG path data, e.g. "M 0 0 L 10 0 Z"; null when it does not parse.</summary>
		public static Path Parse (string str)
		{
			IntPtr native_str = GLib.Marshaller.StringToPtrGStrdup (str);
			IntPtr raw = gsk_path_parse (native_str);
			GLib.Marshaller.Free (native_str);
			return raw == IntPtr.Zero ? null : new Path (raw);
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gsk_path_ref (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gsk_path_unref (raw);
		}

		[DllImport (Lib)] static extern IntPtr gsk_path_parse (IntPtr str);
		[DllImport (Lib)] static extern IntPtr gsk_path_ref (IntPtr self);
		[DllImport (Lib)] static extern void gsk_path_unref (IntPtr self);
	}

	/// <summary>The parameters of a stroke along a path (GTK 4.14 and later).</summary>
	public class Stroke : GLib.Opaque {
		const string Lib = "libgtk-4.so.1";

		public Stroke (IntPtr raw) : base (raw) {}

		/// <summary>A stroke of that width; a whole number must be written as a float (2f), as
		/// it would otherwise take the raw pointer constructor.</summary>
		public Stroke (float line_width) : base (gsk_stroke_new (line_width)) {}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gsk_stroke_copy (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gsk_stroke_free (raw);
		}

		[DllImport (Lib)] static extern IntPtr gsk_stroke_new (float line_width);
		[DllImport (Lib)] static extern IntPtr gsk_stroke_copy (IntPtr self);
		[DllImport (Lib)] static extern void gsk_stroke_free (IntPtr self);
	}

	/// <summary>A transfer function for one color component (GTK 4.20 and later).</summary>
	public class ComponentTransfer : GLib.Opaque {
		const string Lib = "libgtk-4.so.1";

		public ComponentTransfer (IntPtr raw) : base (raw) {}

		/// <summary>The transfer that leaves the component as it is.</summary>
		public static ComponentTransfer NewIdentity ()
		{
			return new ComponentTransfer (gsk_component_transfer_new_identity ());
		}

		/// <summary>The transfer c -> c * m + b.</summary>
		public static ComponentTransfer NewLinear (float m, float b)
		{
			return new ComponentTransfer (gsk_component_transfer_new_linear (m, b));
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gsk_component_transfer_copy (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gsk_component_transfer_free (raw);
		}

		[DllImport (Lib)] static extern IntPtr gsk_component_transfer_new_identity ();
		[DllImport (Lib)] static extern IntPtr gsk_component_transfer_new_linear (float m, float b);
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
