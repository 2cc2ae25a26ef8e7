namespace Example {
	using System;
	using Gtk;

	/// <summary>What the example's window shows: a picture drawn with a snapshot, and a stream.</summary>
	static class Drawing {
		/// <summary>A gradient card with a colored bar and a line of text for each word.</summary>
		public static Gdk.IPaintable Paint (string[] words)
		{
			var red = new Gdk.RGBA (0.85f, 0.2f, 0.2f, 1);
			var gold = new Gdk.RGBA (0.95f, 0.75f, 0.2f, 1);
			var snapshot = new Gtk.Snapshot ();
			var card = new Gsk.RoundedRect (new Graphene.Rect (0, 0, 400, 240), 16);
			snapshot.AppendOutsetShadow (card, new Gdk.RGBA (0, 0, 0, 0.4f), 2, 4, 0, 8);
			snapshot.PushRoundedClip (card);
			snapshot.AppendLinearGradient (new Graphene.Rect (0, 0, 400, 240), new Graphene.Point (0, 0), new Graphene.Point (400, 240),
				new[] { new Gsk.ColorStop (0, new Gdk.RGBA (0.2f, 0.3f, 0.6f, 1)), new Gsk.ColorStop (1, new Gdk.RGBA (0.1f, 0.6f, 0.5f, 1)) });
			var context = new Pango.Context ();
			for (int i = 0; i < words.Length && i < 6; i++) {
				snapshot.Save ();
				snapshot.Translate (new Graphene.Point (24, 24 + 34 * i));
				snapshot.AppendColor (i % 2 == 0 ? red : gold, new Graphene.Rect (0, 4, 40 + 20 * words [i].Length, 18));
				snapshot.Translate (new Graphene.Point (8, 2));
				var layout = new Pango.Layout (context) { Text = words [i], FontDescription = Pango.FontDescription.FromString ("Sans Bold 13") };
				snapshot.AppendLayout (layout, new Gdk.RGBA (1, 1, 1, 1));
				snapshot.Restore ();
			}
			// A C# symbolic icon, drawn by GTK through the native interface in the color given.
			snapshot.Save ();
			snapshot.Translate (new Graphene.Point (352, 24));
			new SymbolicPaintableAdapter (new Dot ()).SnapshotSymbolic (snapshot, 24, 24, gold, 1);
			snapshot.Restore ();
			snapshot.Pop ();
			return snapshot.FreeToPaintable (new Graphene.Size (400, 240));
		}

		/// <summary>A round dot, a paintable that draws itself in the colors a symbolic icon is given.</summary>
		public class Dot : GLib.Object, Gdk.IPaintableImplementor, ISymbolicPaintableImplementor {
			public Dot ()
			{
				CreateNativeObject (new string [0], new GLib.Value [0]);
			}

			public int IntrinsicWidth {
				get { return 16; }
			}

			public int IntrinsicHeight {
				get { return 16; }
			}

			public void Snapshot (Gdk.Snapshot snapshot, double width, double height)
			{
				SnapshotSymbolic (snapshot, width, height, new Gdk.RGBA (0, 0, 0, 1), 1);
			}

			public void SnapshotSymbolic (Gdk.Snapshot snapshot, double width, double height, Gdk.RGBA colors, ulong n_colors)
			{
				var bounds = new Graphene.Rect (0, 0, (float) width, (float) height);
				var gtk_snapshot = (Gtk.Snapshot) snapshot;
				gtk_snapshot.PushRoundedClip (new Gsk.RoundedRect (bounds, (float) width / 2));
				gtk_snapshot.AppendColor (colors, bounds);
				gtk_snapshot.Pop ();
			}

			public void SnapshotWithWeight (Gdk.Snapshot snapshot, double width, double height, Gdk.RGBA colors, ulong n_colors, double weight)
			{
				SnapshotSymbolic (snapshot, width, height, colors, n_colors);
			}
		}

		/// <summary>A builder scope written in C#: GTK's own lookups of the types the grid's items name.</summary>
		public class Scope : GLib.Object, IBuilderScopeImplementor {
			public Scope () : base (IntPtr.Zero)
			{
				CreateNativeObject (new string [0], new GLib.Value [0]);
			}
		}

		/// <summary>
		/// A stream written in C#, a minute long with nothing to show: its controls play, pause
		/// and seek it.
		/// </summary>
		public class ClockStream : MediaStream {
			public ClockStream ()
			{
				StreamPrepared (false, false, true, 60000000);
			}

			protected override bool OnPlay ()
			{
				return true;
			}

			protected override void OnSeek (long timestamp)
			{
				Update (timestamp);
				SeekSuccess ();
			}
		}
	}
}
