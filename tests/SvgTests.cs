/*
 * Tests the Svg paintable on a 40x30 document whose gpa:state-names attribute names two states.
 * One test checks that the document's size drives the intrinsic size, that it draws at any size,
 * and that states, weight, symbolic recolouring and playback can be set. It also checks that
 * serializing or writing the document gives back the exact original text. The other test checks
 * that broken markup raises the Error event once, and that a good document loaded afterwards
 * replaces it.
 */
namespace Tests {
	using System;
	using System.IO;
	using System.Text;
	using Gtk;
	using Xunit;

	public class SvgTests {
		/// <summary>
		/// Serialization must give back exactly this text, so any change here changes what the
		/// round-trip assertions expect.
		/// </summary>
		const string Document = "<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:gpa=\"https://www.gtk.org/grappa\" width=\"40\" height=\"30\" gpa:state-names=\"off on\"><rect width=\"40\" height=\"30\" fill=\"red\"/></svg>";

		static GLib.Bytes Utf8 (string text)
		{
			return new GLib.Bytes (Encoding.UTF8.GetBytes (text));
		}

		[Fact]
		public void SvgHasItsDocumentsSizeDrawsAndWritesIt ()
		{
			Gui.Init ();
			var svg = new Svg (Utf8 (Document));
			Assert.Equal (40, svg.IntrinsicWidth);
			Assert.Equal (30, svg.IntrinsicHeight);
			var snapshot = new Gtk.Snapshot ();
			// Drawn at twice its intrinsic size; the single texture node takes the requested 80x60
			// bounds.
			svg.Snapshot (snapshot, 80, 60);
			Gsk.RenderNode node = snapshot.FreeToNode ();
			Assert.Equal (Gsk.RenderNodeType.TextureNode, node.NodeType);
			Assert.Equal (new float[] { 80, 60 }, new[] { node.Bounds.Width, node.Bounds.Height });

			// The space-separated gpa:state-names value gives two names, and n gives their count.
			Assert.Equal (new[] { "off", "on" }, svg.GetStateNames (out uint n));
			Assert.Equal (2u, n);
			svg.State = 1;
			Assert.Equal (1u, svg.State);
			svg.Weight = 700;
			Assert.Equal (700, svg.Weight);
			// Traditional symbolic recolouring draws the image through a color matrix.
			svg.Features = SvgFeatures.TraditionalSymbolic;
			snapshot = new Gtk.Snapshot ();
			svg.SnapshotSymbolic (snapshot, 40, 30, new Gdk.RGBA (1, 0, 0, 1), 1);
			Assert.Equal (Gsk.RenderNodeType.ColorMatrixNode, snapshot.FreeToNode ().NodeType);
			svg.Play ();
			Assert.True (svg.Playing);
			svg.Pause ();
			Assert.False (svg.Playing);

			// Serialize returns the document unchanged, byte for byte.
			Assert.Equal (Document, Encoding.UTF8.GetString (svg.Serialize ().ToArray ()));
			string path = Path.Combine (Path.GetTempPath (), "gtk4-test-" + Guid.NewGuid ().ToString ("N") + ".svg");
			Assert.True (svg.WriteToFile (path));
			Assert.Equal (Document, File.ReadAllText (path));
			File.Delete (path);
			// The temporary file has just been deleted, so the folder named in this path does not
			// exist and the write throws instead of returning false.
			Assert.Throws<GLib.GException> (() => svg.WriteToFile (Path.Combine (path, "missing-folder", "x.svg")));

			const string bookmark = "/org/gtk/libgtk/icons/scalable/actions/bookmark-new-symbolic.svg";
			// Loads one of GTK's built-in icons from the resource path; it is 16 wide.
			Assert.Equal (16, new Svg (bookmark).IntrinsicWidth);
			// Setting Resource reloads the same Svg from that resource.
			svg.Resource = bookmark;
			Assert.Equal ((16, bookmark), (svg.IntrinsicWidth, svg.Resource));
		}

		[Fact]
		public void BrokenDocumentRaisesTheErrorEvent ()
		{
			Gui.Init ();
			var svg = new Svg ();
			int errors = 0;
			IntPtr error = IntPtr.Zero;
			svg.Error += (o, args) => {
				error = args.Error;
				errors++;
			};
			// Truncated markup raises Error exactly once, with a non-null error pointer.
			svg.LoadFromBytes (Utf8 ("<svg width=\"10\" height=\"10\"><rect"));
			Assert.Equal (1, errors);
			Assert.NotEqual (IntPtr.Zero, error);
			// A good load afterwards raises no further error and replaces the document, giving
			// width 40.
			svg.LoadFromBytes (Utf8 (Document));
			Assert.Equal (1, errors);
			Assert.Equal (40, svg.IntrinsicWidth);
		}
	}
}
