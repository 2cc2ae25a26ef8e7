// Stand-in for the outside Graphene binding layer: 4x4 matrices held in native graphene memory,
// written from the library's callers.
namespace Graphene {
	using System;
	using System.Runtime.InteropServices;

	public class Matrix : GLib.Opaque {
		public Matrix (IntPtr raw) : base (raw) {}

		/// <summary>A matrix from its sixteen values, row by row.</summary>
		public Matrix (float[] values) : base (graphene_matrix_alloc ())
		{
			if (values == null || values.Length != 16)
				throw new ArgumentException ("must have exactly 16 elements", "values");
			graphene_matrix_init_from_float (Handle, values);
		}

		public static GLib.GType GType {
			get { return new GLib.GType (graphene_matrix_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			IntPtr copy = graphene_matrix_alloc ();
			graphene_matrix_init_from_matrix (copy, raw);
			return copy;
		}

		protected override void Free (IntPtr raw)
		{
			graphene_matrix_free (raw);
		}

		[DllImport (Native.Lib)] static extern IntPtr graphene_matrix_alloc ();
		[DllImport (Native.Lib)] static extern void graphene_matrix_free (IntPtr m);
		[DllImport (Native.Lib)] static extern IntPtr graphene_matrix_init_from_float (IntPtr m, float[] v);
		[DllImport (Native.Lib)] static extern IntPtr graphene_matrix_init_from_matrix (IntPtr m, IntPtr src);
		[DllImport (Native.Lib)] static extern IntPtr graphene_matrix_get_type ();
	}
}
