// Stand-in for the outside GSK binding layer: render nodes, the immutable drawing trees that a
// snapshot records, written from the library's callers.
namespace Gsk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>A reference-counted render node (a fundamental type of GSK's own, not a GObject).</summary>
	public class RenderNode : GLib.Opaque {
		const string Lib = "libgtk-4.so.1";

		public RenderNode (IntPtr raw) : base (raw) {}

		public RenderNodeType NodeType {
			get { return (RenderNodeType) gsk_render_node_get_node_type (Handle); }
		}

		/// <summary>The rectangle the node draws into.</summary>
		public Graphene.Rect Bounds {
			get {
				var bounds = new Graphene.Rect (0, 0, 0, 0);
				gsk_render_node_get_bounds (Handle, bounds.Handle);
				return bounds;
			}
		}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gsk_render_node_ref (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gsk_render_node_unref (raw);
		}

		[DllImport (Lib)] static extern IntPtr gsk_render_node_ref (IntPtr node);
		[DllImport (Lib)] static extern void gsk_render_node_unref (IntPtr node);
		[DllImport (Lib)] static extern int gsk_render_node_get_node_type (IntPtr node);
		[DllImport (Lib)] static extern void gsk_render_node_get_bounds (IntPtr node, IntPtr bounds);
	}

	/// <summary>A color at a position of a gradient, laid out as GskColorStop.</summary>
	[StructLayout (LayoutKind.Sequential)]
	public struct ColorStop {
		public float Offset;
		public Gdk.RGBA Color;

		public ColorStop (float offset, Gdk.RGBA color)
		{
			Offset = offset;
			Color = color;
		}
	}

	/// <summary>A shadow's color, offset and blur radius, laid out as GskShadow.</summary>
	[StructLayout (LayoutKind.Sequential)]
	public struct Shadow {
		public Gdk.RGBA Color;
		public float Dx;
		public float Dy;
		public float Radius;

		public Shadow (Gdk.RGBA color, float dx, float dy, float radius)
		{
			Color = color;
			Dx = dx;
			Dy = dy;
			Radius = radius;
		}
	}

	/// <summary>
	/// A rectangle with rounded corners, laid out as GskRoundedRect: the bounds, then the sizes of
	/// the top left, top right, bottom right and bottom left corners.
	/// </summary>
	[StructLayout (LayoutKind.Sequential)]
	public struct RoundedRect {
		const string Lib = "libgtk-4.so.1";

		float x, y, width, height;
		float top_left_w, top_left_h, top_right_w, top_right_h;
		float bottom_right_w, bottom_right_h, bottom_left_w, bottom_left_h;

		/// <summary>The rectangle of bounds with every corner rounded by radius.</summary>
		public RoundedRect (Graphene.Rect bounds, float radius)
		{
			this = new RoundedRect ();
			gsk_rounded_rect_init_from_rect (ref this, bounds.Handle, radius);
		}

		public Graphene.Rect Bounds {
			get { return new Graphene.Rect (x, y, width, height); }
		}

		public bool IsRectilinear {
			get { return gsk_rounded_rect_is_rectilinear (ref this); }
		}

		[DllImport (Lib)] static extern IntPtr gsk_rounded_rect_init_from_rect (ref RoundedRect self, IntPtr bounds, float radius);
		[DllImport (Lib)] static extern bool gsk_rounded_rect_is_rectilinear (ref RoundedRect self);
	}
}
