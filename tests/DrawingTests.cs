/*
 * Tests that record drawing through Gtk.Snapshot and check the render nodes and paintables it
 * produces, then check pictures and paintables built from a PNG, a file, a texture, a pixbuf and a
 * GTK resource. Every test calls Gui.Init first, because GTK must be started before any widget or
 * snapshot is made. WritePng writes the shared 24x16 image to a uniquely named temporary file, and
 * PngTexture loads it and deletes the file again. The C# Dot class implements the paintable
 * interfaces itself. The tests check that GTK calls into Dot when it draws, and that the C# object
 * and its native object map back to each other.
 */
namespace Tests {
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Text;
	using Gtk;
	using Xunit;

	public class DrawingTests {
		/// <summary>
		/// The tests only compare single channels of these colors, such as Blue.Blue or Red.Red.
		/// </summary>
		static readonly Gdk.RGBA Red = new Gdk.RGBA (1, 0, 0, 1);
		static readonly Gdk.RGBA Blue = new Gdk.RGBA (0, 0, 1, 1);

		/// <summary>A 24x16 PNG (red left half, blue right half) written to a new temporary file.</summary>
		internal static string WritePng ()
		{
			// The Guid formatted with "N" keeps the name unique, so tests never share a file, and
			// the caller must delete it when done.
			string path = Path.Combine (Path.GetTempPath (), "gtk4-test-" + Guid.NewGuid ().ToString ("N") + ".png");
			File.WriteAllBytes (path, Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAABgAAAAQCAYAAAAMJL+VAAAAI0lEQVR42mM4ISf3nxQsJ3eCJMwwasGoBaMWjFowasFQsAAAuGwEruERMV0AAAAASUVORK5CYII="));
			return path;
		}

		/// <summary>The PNG of WritePng as a texture; the file is gone again.</summary>
		static Gdk.Texture PngTexture ()
		{
			string path = WritePng ();
			// The texture holds the decoded pixels, which is why PngTexture can delete the file
			// right after loading it.
			Gdk.Texture texture = Gdk.Texture.NewFromFilename (path);
			File.Delete (path);
			return texture;
		}

		/// <summary>
		/// This binds the native shader constructor directly by its library name. The resulting
		/// handle is then wrapped in Gsk.GLShader.
		/// </summary>
		[DllImport ("libgtk-4.so.1")] static extern IntPtr gsk_gl_shader_new_from_bytes (IntPtr source);

		static void AssertBounds (Graphene.Rect bounds, float x, float y, float width, float height)
		{
			// Comparing two four-element arrays puts all of x, y, width and height into one
			// failure message.
			Assert.Equal (new[] { x, y, width, height }, new[] { bounds.X, bounds.Y, bounds.Width, bounds.Height });
		}

		[Fact]
		public void SnapshotRecordsDrawingIntoNodesAndPaintables ()
		{
			Gui.Init ();
			var snapshot = new Gtk.Snapshot ();
			snapshot.AppendColor (Red, new Graphene.Rect (10, 20, 30, 40));
			// ToNode ends the recording, so the next stage of the test starts a new Gtk.Snapshot.
			Gsk.RenderNode node = snapshot.ToNode ();
			Assert.Equal (Gsk.RenderNodeType.ColorNode, node.NodeType);
			AssertBounds (node.Bounds, 10, 20, 30, 40);

			// A snapshot records once: ToNode ends it. Transforms, clips and effects nest; each
			// push ends at its Pop.
			snapshot = new Gtk.Snapshot ();
			snapshot.Save ();
			snapshot.Translate (new Graphene.Point (100, 0));
			snapshot.PushClip (new Graphene.Rect (0, 0, 50, 50));
			// The opacity and the clip both end at the two Pops that follow, and Restore then
			// drops the translation. The gradient is therefore drawn at x 100 to 150 and no other
			// call is moved.
			snapshot.PushOpacity (0.5);
			snapshot.AppendLinearGradient (new Graphene.Rect (0, 0, 80, 80), new Graphene.Point (0, 0), new Graphene.Point (80, 0), new[] { new Gsk.ColorStop (0, Red), new Gsk.ColorStop (1, Blue) });
			snapshot.Pop ();
			snapshot.Pop ();
			snapshot.Restore ();
			var rounded = new Gsk.RoundedRect (new Graphene.Rect (0, 0, 20, 20), 5);
			snapshot.PushRoundedClip (rounded);
			snapshot.AppendBorder (rounded, new float[] { 1, 2, 1, 2 }, new[] { Red, Blue, Red, Blue });
			snapshot.Pop ();
			snapshot.PushBlur (2);
			snapshot.AppendOutsetShadow (rounded, Blue, 1, 1, 0, 3);
			snapshot.Pop ();
			snapshot.PushShadow (new[] { new Gsk.Shadow (Blue, 2, 2, 1) });
			snapshot.AppendRadialGradient (new Graphene.Rect (0, 0, 10, 10), new Graphene.Point (5, 5), 5, 5, 0, 1, new[] { new Gsk.ColorStop (0, Red), new Gsk.ColorStop (1, Blue) });
			snapshot.Pop ();
			// A blend takes two Pops. The content recorded before the first Pop is the bottom
			// image, and the content recorded before the second Pop is the top image, so one color
			// is appended for each.
			snapshot.PushBlend (Gsk.BlendMode.Multiply);
			snapshot.AppendColor (Red, new Graphene.Rect (0, 0, 5, 5));
			snapshot.Pop ();
			snapshot.AppendColor (Blue, new Graphene.Rect (0, 0, 5, 5));
			snapshot.Pop ();
			// A cross-fade also takes two Pops, one for its start image and one for its end image.
			snapshot.PushCrossFade (0.5);
			snapshot.AppendColor (Red, new Graphene.Rect (0, 0, 5, 5));
			snapshot.Pop ();
			snapshot.AppendColor (Blue, new Graphene.Rect (0, 0, 5, 5));
			snapshot.Pop ();
			// The null argument passes no child bounds to the repeat. Only the 40x10 area it fills
			// is given.
			snapshot.PushRepeat (new Graphene.Rect (0, 0, 40, 10), null);
			snapshot.AppendColor (Red, new Graphene.Rect (0, 0, 5, 5));
			snapshot.Pop ();
			// This is a 4x4 identity matrix in row order. With a zero offset the color matrix
			// leaves the texture's colors unchanged.
			var identity = new Graphene.Matrix (new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });
			snapshot.PushColorMatrix (identity, new Graphene.Vec4 (0, 0, 0, 0));
			snapshot.AppendTexture (PngTexture (), new Graphene.Rect (0, 0, 24, 16));
			snapshot.Pop ();
			snapshot.AppendInsetShadow (rounded, Red, 1, 1, 1, 2);
			snapshot.AppendConicGradient (new Graphene.Rect (0, 0, 10, 10), new Graphene.Point (5, 5), 45, new[] { new Gsk.ColorStop (0, Red), new Gsk.ColorStop (1, Blue) });
			// Save and Restore limit the 2D and 3D transforms below to the repeating gradient.
			snapshot.Save ();
			snapshot.Rotate (10);
			snapshot.Scale (2, 1);
			snapshot.Perspective (100);
			snapshot.Rotate3d (30, new Graphene.Vec3 (0, 1, 0));
			snapshot.Scale3d (1, 1, 2);
			snapshot.Translate3d (new Graphene.Point3D (1, 1, 1));
			snapshot.TransformMatrix (identity);
			snapshot.AppendRepeatingLinearGradient (new Graphene.Rect (0, 0, 10, 10), new Graphene.Point (0, 0), new Graphene.Point (2, 0), new[] { new Gsk.ColorStop (0, Red), new Gsk.ColorStop (1, Blue) });
			snapshot.Restore ();
			// This scale comes after the Restore, so it stays in effect for the layout, the Cairo
			// drawing and the style-context renders up to FreeToNode.
			snapshot.Transform (Gsk.Transform.Parse ("scale(2)"));
			var layout = new Pango.Layout (new Pango.Context ()) { Text = "Hello" };
			snapshot.AppendLayout (layout, Red);
			// Disposing the Cairo context ends the drawing into the node that AppendCairo made.
			using (Cairo.Context cr = snapshot.AppendCairo (new Graphene.Rect (0, 0, 10, 10))) {
				cr.SetSourceRGBA (0, 1, 0, 1);
				cr.Rectangle (0, 0, 10, 10);
				cr.Fill ();
			}
			var label = new TextWidget ();
#pragma warning disable 612
			snapshot.RenderBackground (label.StyleContext, 0, 0, 10, 10);
			snapshot.RenderLayout (label.StyleContext, 0, 0, layout);
			snapshot.RenderFrame (label.StyleContext, 0, 0, 10, 10);
			snapshot.RenderFocus (label.StyleContext, 0, 0, 10, 10);
			snapshot.RenderInsertionCursor (label.StyleContext, 0, 0, layout, 2, Pango.Direction.Ltr);
#pragma warning restore 612

			// FreeToNode ends the recording and frees the snapshot, so the variable is reassigned
			// before it is used again.
			node = snapshot.FreeToNode ();
			Assert.Equal (Gsk.RenderNodeType.ContainerNode, node.NodeType);
			// The gradient, translated by 100 and clipped to 50 wide, ends at x 150 (100 + 50).
			// The assertion expects no later drawing to reach further right.
			Assert.Equal (150, node.Bounds.X + node.Bounds.Width);

			snapshot = new Gtk.Snapshot ();
			snapshot.AppendColor (Red, new Graphene.Rect (0, 0, 8, 6));
			Gdk.IPaintable paintable = snapshot.ToPaintable (new Graphene.Size (8, 6));
			Assert.Equal (8, paintable.IntrinsicWidth);
			Assert.Equal (6, paintable.IntrinsicHeight);
			// A paintable made from a finished node reports both a fixed size and fixed contents.
			Assert.Equal (Gdk.PaintableFlags.StaticSize | Gdk.PaintableFlags.StaticContents, paintable.Flags);
			snapshot = new Gtk.Snapshot ();
			snapshot.AppendColor (Blue, new Graphene.Rect (0, 0, 3, 4));
			// With a null size, the paintable takes its size from the node's bounds, so the height
			// is 4, from the 3x4 rectangle.
			Assert.Equal (4, snapshot.FreeToPaintable (null).IntrinsicHeight);

			// The node takes a reference of its own to a GL shader's arguments.
			var args = new GLib.Bytes (new byte [0]);
			var source = new GLib.Bytes (Encoding.UTF8.GetBytes ("void mainImage(out vec4 c, in vec2 f, in vec2 r, in vec2 u) { c = vec4(1); }"));
			snapshot = new Gtk.Snapshot ();
#pragma warning disable 612
			// The shader is built from UTF-8 source bytes through the native constructor and takes
			// args as its uniform data. It needs a Pop for its single child.
			snapshot.PushGlShader (new Gsk.GLShader (gsk_gl_shader_new_from_bytes (source.Handle)), new Graphene.Rect (0, 0, 4, 4), args);
#pragma warning restore 612
			snapshot.Pop ();
			node = snapshot.ToNode ();
			Assert.Equal (Gsk.RenderNodeType.GlShaderNode, node.NodeType);
			// The int read after two pointer-sized fields of the bytes object is taken as its
			// reference count. A value of 2 means the test's own wrapper holds one reference and
			// the node holds the other.
			Assert.Equal (2, Marshal.ReadInt32 (args.Handle, 2 * IntPtr.Size));
		}

		[Fact]
		public void SnapshotRecordsTheNewerCalls ()
		{
			Gui.Init ();
			var snapshot = new Gtk.Snapshot ();
			Gsk.Path path = Gsk.Path.Parse ("M 10 10 L 50 10 L 50 30 Z");
			// The closed path is drawn twice: filled with the even-odd rule and stroked 2 wide. It
			// is then used as a clip for a fill area.
			snapshot.AppendFill (path, Gsk.FillRule.EvenOdd, Red);
			snapshot.AppendStroke (path, new Gsk.Stroke (2f), Blue);
			snapshot.PushFill (path, Gsk.FillRule.Winding);
			snapshot.AppendColor (Red, new Graphene.Rect (0, 0, 60, 60));
			snapshot.Pop ();
			// A mask takes two Pops, one for each of the two colors recorded, and the composite
			// below does the same.
			snapshot.PushMask (Gsk.MaskMode.Luminance);
			snapshot.AppendColor (Blue, new Graphene.Rect (0, 0, 5, 5));
			snapshot.Pop ();
			snapshot.AppendColor (Red, new Graphene.Rect (0, 0, 5, 5));
			snapshot.Pop ();
			snapshot.PushComposite (Gsk.PorterDuff.SourceOverDest);
			snapshot.AppendColor (Blue, new Graphene.Rect (0, 0, 5, 5));
			snapshot.Pop ();
			snapshot.AppendColor (Red, new Graphene.Rect (0, 0, 5, 5));
			snapshot.Pop ();
			// The isolation contains the copy and the paste. The copy ends at its own Pop, the
			// paste at index 0 reuses it, and the next Pop ends the isolation.
			snapshot.PushIsolation (Gsk.Isolation.All);
			snapshot.PushCopy ();
			snapshot.AppendColor (Red, new Graphene.Rect (0, 0, 5, 5));
			snapshot.Pop ();
			snapshot.AppendPaste (new Graphene.Rect (0, 0, 5, 5), 0);
			snapshot.Pop ();
			var identity = Gsk.ComponentTransfer.NewIdentity ();
			// Three identity transfers with one linear transfer (0.5, 0) change only the fourth
			// channel of the texture's colors.
			snapshot.PushComponentTransfer (identity, identity, identity, Gsk.ComponentTransfer.NewLinear (0.5f, 0));
			snapshot.AppendScaledTexture (PngTexture (), Gsk.ScalingFilter.Nearest, new Graphene.Rect (0, 70, 48, 32));
			snapshot.Pop ();
			Gsk.RenderNode node = snapshot.FreeToNode ();
			Assert.Equal (Gsk.RenderNodeType.ContainerNode, node.NodeType);
			// The scaled texture is the lowest drawing: 70 + 32 gives a bottom edge of 102.
			Assert.Equal (102, node.Bounds.Y + node.Bounds.Height);
		}

		[Fact]
		public void PictureShowsImagesFromEverySource ()
		{
			Gui.Init ();
			string png = WritePng ();
			// CanShrink is false and the fit is Cover. The later asserts read back exactly these
			// initializer values.
			var picture = new Picture (png) { ContentFit = ContentFit.Cover, CanShrink = false, AlternativeText = "two halves" };
			var window = Gui.Show (picture);
			Assert.Equal (24, picture.Paintable.IntrinsicWidth);
			Assert.IsType<Gdk.Texture> (picture.Paintable);
			Assert.Equal (ContentFit.Cover, picture.ContentFit);
			Assert.False (picture.CanShrink);
			Assert.Equal ("two halves", picture.AlternativeText);
#pragma warning disable 612
			picture.KeepAspectRatio = false;
			Assert.False (picture.KeepAspectRatio);
#pragma warning restore 612

			var file = GLib.FileAdapter.NewForPath (png);
			// A picture built from a GLib file reports the same path back.
			Assert.Equal (png, new Picture (file).File.Path);
			picture.File = file;
			Assert.Equal (png, picture.File.Path);
			Assert.Equal (16, new Picture (Gdk.Texture.NewFromFilename (png)).Paintable.IntrinsicHeight);
#pragma warning disable 612
			Assert.Equal (24, new Picture (new Gdk.Pixbuf (png)).Paintable.IntrinsicWidth);
#pragma warning restore 612
			// This resource path points into GTK's own bundled resources, so the test needs no
			// file of its own.
			Picture resource = Picture.NewForResource ("/org/gtk/libgtk/icons/16x16/actions/bookmark-new.png");
			Assert.Equal (16, resource.Paintable.IntrinsicWidth);
			// Setting the filename to null clears the paintable, and setting a resource path
			// afterwards loads a new one.
			picture.Filename = null;
			Assert.Null (picture.Paintable);
			picture.Resource = "/org/gtk/libgtk/icons/16x16/actions/bookmark-new.png";
			Assert.Equal (16, picture.Paintable.IntrinsicHeight);
			window.Destroy ();
			File.Delete (png);
		}

		/// <summary>A C# paintable that GTK draws as a symbolic icon, in the colors it is given.</summary>
		class Dot : GLib.Object, Gdk.IPaintableImplementor, ISymbolicPaintableImplementor {
			/// <summary>
			/// This holds the colors of the most recent symbolic draw, so the tests can see what
			/// GTK passed in.
			/// </summary>
			public Gdk.RGBA Drawn;

			public Dot ()
			{
				// The empty property and value arrays create the native instance behind this C#
				// object.
				CreateNativeObject (new string [0], new GLib.Value [0]);
			}

			public int IntrinsicWidth {
				get { return 12; }
			}

			public int IntrinsicHeight {
				get { return 12; }
			}

			public void Snapshot (Gdk.Snapshot snapshot, double width, double height)
			{
				// A plain draw becomes a symbolic draw in opaque black with one color.
				SnapshotSymbolic (snapshot, width, height, new Gdk.RGBA (0, 0, 0, 1), 1);
			}

			public void SnapshotSymbolic (Gdk.Snapshot snapshot, double width, double height, Gdk.RGBA colors, ulong n_colors)
			{
				Drawn = colors;
				((Gtk.Snapshot) snapshot).AppendColor (colors, new Graphene.Rect (0, 0, (float) width, (float) height));
			}

			/// <summary>
			/// The weight is ignored, so a weighted draw gives the same result as SnapshotSymbolic.
			/// </summary>
			public void SnapshotWithWeight (Gdk.Snapshot snapshot, double width, double height, Gdk.RGBA colors, ulong n_colors, double weight)
			{
				SnapshotSymbolic (snapshot, width, height, colors, n_colors);
			}
		}

		/// <summary>An icon paintable made through its properties, as any C# subclass is.</summary>
		class Icon : IconPaintable {
			public Icon (GLib.IFile file, int size, int scale) : base (file, size, scale) {}
		}

		[Fact]
		public void PaintablesDrawIconsCSharpClassesAndWidgets ()
		{
			Gui.Init ();
			string png = WritePng ();
			var icon = new IconPaintable (GLib.FileAdapter.NewForPath (png), 32, 2);
			// IntrinsicWidth equals the size (32), not size times scale.
			Assert.Equal ((32, 32, 2), (icon.IntrinsicWidth, icon.Size, icon.Scale));
			var derived = new Icon (GLib.FileAdapter.NewForPath (png), 24, 3);
			Assert.Equal ((24, 24, 3), (derived.IntrinsicWidth, derived.Size, derived.Scale));
			var snapshot = new Gtk.Snapshot ();
			// The 24x16 image keeps its aspect ratio, centred in the square.
			icon.Snapshot (snapshot, 32, 32);
			Graphene.Rect bounds = snapshot.FreeToNode ().Bounds;
			Assert.Equal (32, bounds.Width);
			Assert.Equal (32f * 16 / 24, bounds.Height, 3);
			snapshot = new Gtk.Snapshot ();
			// Symbolic and weighted draws of the icon still fill the full 16-wide request.
			icon.SnapshotSymbolic (snapshot, 16, 16, Red, 1);
			Assert.Equal (16, snapshot.ToNode ().Bounds.Width);
			snapshot = new Gtk.Snapshot ();
			icon.SnapshotWithWeight (snapshot, 16, 16, Red, 1, 700);
			Assert.Equal (16, snapshot.ToNode ().Bounds.Width);

			var dot = new Dot ();
			// The adapter exposes dot through the native symbolic paintable interface, so calls on
			// it reach Dot.SnapshotSymbolic.
			var symbolic = new SymbolicPaintableAdapter (dot);
			snapshot = new Gtk.Snapshot ();
			symbolic.SnapshotSymbolic (snapshot, 20, 10, Blue, 1);
			Assert.Equal (Blue.Blue, dot.Drawn.Blue);
			// A throwaway snapshot is used here. The node checked next comes from the snapshot
			// drawn with Blue.
			symbolic.SnapshotWithWeight (new Gtk.Snapshot (), 20, 10, Red, 1, 400);
			Assert.Equal (Red.Red, dot.Drawn.Red);
			Gsk.RenderNode node = snapshot.ToNode ();
			Assert.Equal (Gsk.RenderNodeType.ColorNode, node.NodeType);
			AssertBounds (node.Bounds, 0, 0, 20, 10);
			Gdk.IPaintable paintable = Gdk.PaintableAdapter.GetObject (dot);
			Assert.Equal (12, paintable.IntrinsicWidth);
			// The aspect ratio 1.0 follows from Dot's 12x12 size.
			Assert.Equal (1.0, paintable.IntrinsicAspectRatio);
			// Looking up the native handle without taking ownership must lead back to the same C#
			// Dot through the adapter's Implementor.
			Assert.Same (dot, ((SymbolicPaintableAdapter) SymbolicPaintableAdapter.GetObject (dot.Handle, false)).Implementor);

			var picture = new Picture (paintable);
			var window = Gui.Show (picture, 120, 80);
			var widget_paintable = new WidgetPaintable (picture);
			Assert.Same (picture, widget_paintable.Widget);
			// The widget paintable reports a size only after the picture has been laid out, so the
			// test iterates the main context until then.
			Gui.RunUntil (() => widget_paintable.IntrinsicWidth > 0);
			Assert.Equal (picture.Width, widget_paintable.IntrinsicWidth);
			Assert.Equal (picture.Height, widget_paintable.IntrinsicHeight);
			window.Destroy ();
			File.Delete (png);
		}
	}
}
