// Stand-in for the outside Graphene binding layer: rectangles, points and sizes held in native
// graphene memory, written from the library's callers.
namespace Graphene {
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	internal static class Native {
		internal const string Lib = "libgraphene-1.0.so.0";
	}

	public class Rect : GLib.Opaque {
		public Rect (IntPtr raw) : base (raw) {}

		public Rect (float x, float y, float width, float height) : base (graphene_rect_alloc ())
		{
			graphene_rect_init (Handle, x, y, width, height);
		}

		public float X { get { return graphene_rect_get_x (Handle); } }
		public float Y { get { return graphene_rect_get_y (Handle); } }
		public float Width { get { return graphene_rect_get_width (Handle); } }
		public float Height { get { return graphene_rect_get_height (Handle); } }

		static GLib.AbiStruct _abi_info;
		/// <summary>graphene_rect_t: an origin point and a size, four floats.</summary>
		public static GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = new GLib.AbiStruct (new List<GLib.AbiField> {
						new GLib.AbiField ("origin", 0, 8, null, "size", 4, 0),
						new GLib.AbiField ("size", -1, 8, "origin", null, 4, 0),
					});
				return _abi_info;
			}
		}

		public static GLib.GType GType {
			get { return new GLib.GType (graphene_rect_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			IntPtr copy = graphene_rect_alloc ();
			graphene_rect_init_from_rect (copy, raw);
			return copy;
		}

		protected override void Free (IntPtr raw)
		{
			graphene_rect_free (raw);
		}

		[DllImport (Native.Lib)] static extern IntPtr graphene_rect_alloc ();
		[DllImport (Native.Lib)] static extern void graphene_rect_free (IntPtr r);
		[DllImport (Native.Lib)] static extern IntPtr graphene_rect_init (IntPtr r, float x, float y, float width, float height);
		[DllImport (Native.Lib)] static extern IntPtr graphene_rect_init_from_rect (IntPtr r, IntPtr src);
		[DllImport (Native.Lib)] static extern float graphene_rect_get_x (IntPtr r);
		[DllImport (Native.Lib)] static extern float graphene_rect_get_y (IntPtr r);
		[DllImport (Native.Lib)] static extern float graphene_rect_get_width (IntPtr r);
		[DllImport (Native.Lib)] static extern float graphene_rect_get_height (IntPtr r);
		[DllImport (Native.Lib)] static extern IntPtr graphene_rect_get_type ();
	}

	public class Point : GLib.Opaque {
		public Point (IntPtr raw) : base (raw) {}

		public Point (float x, float y) : base (graphene_point_alloc ())
		{
			graphene_point_init (Handle, x, y);
		}

		/// <summary>graphene_point_t: two floats.</summary>
		public float X { get { return Marshal.PtrToStructure<float> (Handle); } }
		public float Y { get { return Marshal.PtrToStructure<float> (Handle + 4); } }

		public static GLib.GType GType {
			get { return new GLib.GType (graphene_point_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			IntPtr copy = graphene_point_alloc ();
			graphene_point_init_from_point (copy, raw);
			return copy;
		}

		protected override void Free (IntPtr raw)
		{
			graphene_point_free (raw);
		}

		[DllImport (Native.Lib)] static extern IntPtr graphene_point_alloc ();
		[DllImport (Native.Lib)] static extern void graphene_point_free (IntPtr p);
		[DllImport (Native.Lib)] static extern IntPtr graphene_point_init (IntPtr p, float x, float y);
		[DllImport (Native.Lib)] static extern IntPtr graphene_point_init_from_point (IntPtr p, IntPtr src);
		[DllImport (Native.Lib)] static extern IntPtr graphene_point_get_type ();
	}

	public class Size : GLib.Opaque {
		public Size (IntPtr raw) : base (raw) {}

		public Size (float width, float height) : base (graphene_size_alloc ())
		{
			graphene_size_init (Handle, width, height);
		}

		/// <summary>graphene_size_t: two floats.</summary>
		public float Width { get { return Marshal.PtrToStructure<float> (Handle); } }
		public float Height { get { return Marshal.PtrToStructure<float> (Handle + 4); } }

		public static GLib.GType GType {
			get { return new GLib.GType (graphene_size_get_type ()); }
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			IntPtr copy = graphene_size_alloc ();
			graphene_size_init_from_size (copy, raw);
			return copy;
		}

		protected override void Free (IntPtr raw)
		{
			graphene_size_free (raw);
		}

		[DllImport (Native.Lib)] static extern IntPtr graphene_size_alloc ();
		[DllImport (Native.Lib)] static extern void graphene_size_free (IntPtr s);
		[DllImport (Native.Lib)] static extern IntPtr graphene_size_init (IntPtr s, float width, float height);
		[DllImport (Native.Lib)] static extern IntPtr graphene_size_init_from_size (IntPtr s, IntPtr src);
		[DllImport (Native.Lib)] static extern IntPtr graphene_size_get_type ();
	}
}
