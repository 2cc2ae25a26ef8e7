// Stand-in for the outside Graphene binding layer: three- and four-component vectors and 3D
// points held in native graphene memory, written from the library's callers.
namespace Graphene {
	using System;
	using System.Runtime.InteropServices;

	public class Vec3 : GLib.Opaque {
		public Vec3 (IntPtr raw) : base (raw) {}

		public Vec3 (float x, float y, float z) : base (graphene_vec3_alloc ())
		{
			graphene_vec3_init (Handle, x, y, z);
		}

		public static GLib.GType GType {
			get { return new GLib.GType (graphene_vec3_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			IntPtr copy = graphene_vec3_alloc ();
			graphene_vec3_init_from_vec3 (copy, raw);
			return copy;
		}

		protected override void Free (IntPtr raw)
		{
			graphene_vec3_free (raw);
		}

		[DllImport (Native.Lib)] static extern IntPtr graphene_vec3_alloc ();
		[DllImport (Native.Lib)] static extern void graphene_vec3_free (IntPtr v);
		[DllImport (Native.Lib)] static extern IntPtr graphene_vec3_init (IntPtr v, float x, float y, float z);
		[DllImport (Native.Lib)] static extern IntPtr graphene_vec3_init_from_vec3 (IntPtr v, IntPtr src);
		[DllImport (Native.Lib)] static extern IntPtr graphene_vec3_get_type ();
	}

	public class Vec4 : GLib.Opaque {
		public Vec4 (IntPtr raw) : base (raw) {}

		public Vec4 (float x, float y, float z, float w) : base (graphene_vec4_alloc ())
		{
			graphene_vec4_init (Handle, x, y, z, w);
		}

		public static GLib.GType GType {
			get { return new GLib.GType (graphene_vec4_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			IntPtr copy = graphene_vec4_alloc ();
			graphene_vec4_init_from_vec4 (copy, raw);
			return copy;
		}

		protected override void Free (IntPtr raw)
		{
			graphene_vec4_free (raw);
		}

		[DllImport (Native.Lib)] static extern IntPtr graphene_vec4_alloc ();
		[DllImport (Native.Lib)] static extern void graphene_vec4_free (IntPtr v);
		[DllImport (Native.Lib)] static extern IntPtr graphene_vec4_init (IntPtr v, float x, float y, float z, float w);
		[DllImport (Native.Lib)] static extern IntPtr graphene_vec4_init_from_vec4 (IntPtr v, IntPtr src);
		[DllImport (Native.Lib)] static extern IntPtr graphene_vec4_get_type ();
	}

	public class Point3D : GLib.Opaque {
		public Point3D (IntPtr raw) : base (raw) {}

		public Point3D (float x, float y, float z) : base (graphene_point3d_alloc ())
		{
			graphene_point3d_init (Handle, x, y, z);
		}

		public static GLib.GType GType {
			get { return new GLib.GType (graphene_point3d_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			IntPtr copy = graphene_point3d_alloc ();
			graphene_point3d_init_from_point (copy, raw);
			return copy;
		}

		protected override void Free (IntPtr raw)
		{
			graphene_point3d_free (raw);
		}

		[DllImport (Native.Lib)] static extern IntPtr graphene_point3d_alloc ();
		[DllImport (Native.Lib)] static extern void graphene_point3d_free (IntPtr p);
		[DllImport (Native.Lib)] static extern IntPtr graphene_point3d_init (IntPtr p, float x, float y, float z);
		[DllImport (Native.Lib)] static extern IntPtr graphene_point3d_init_from_point (IntPtr p, IntPtr src);
		[DllImport (Native.Lib)] static extern IntPtr graphene_point3d_get_type ();
	}
}
