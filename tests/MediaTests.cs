/*
 * Tests GTK's media stream from C# in two ways. First, a C# subclass has its play, pause and seek
 * overrides called through the stream's public methods and properties. Second, a one-second Ogg
 * Theora file made by gst-launch-1.0 is played by a Video widget, and that widget's live stream is
 * then given to MediaControls. Only the second test needs GStreamer's command-line tool, and it
 * deletes its temporary file at the end.
 */
namespace Tests {
	using System;
	using System.Diagnostics;
	using System.IO;
	using Gtk;
	using Xunit;

	public class MediaTests {
		class Controls : MediaControls {
			public Controls (MediaStream stream) : base (stream) {}
		}

		/// <summary>A stream written in C#: GTK calls its overrides, and it reports its state back.</summary>
		class CountingStream : MediaStream {
			public int Plays;
			public int Pauses;
			/// <summary>
			/// Starts at -1 so that a seek to 0 can still be told apart from no seek at all.
			/// </summary>
			public long SeekedTo = -1;

			protected override bool OnPlay ()
			{
				Plays++;
				// Returning true lets the play go ahead, which is why Playing reads true after
				// Play.
				return true;
			}

			protected override void OnPause ()
			{
				Pauses++;
			}

			protected override void OnSeek (long timestamp)
			{
				SeekedTo = timestamp;
				// The seek override reports its own result: Update sets the new timestamp before
				// SeekSuccess ends the seek, so the test sees Timestamp 3000000 and IsSeeking
				// false.
				Update (timestamp);
				SeekSuccess ();
			}
		}

		[Fact]
		public void CSharpMediaStreamIsDrivenByGtk ()
		{
			Gui.Init ();
			var stream = new CountingStream ();
			Assert.False (stream.IsPrepared);
			// Arguments are has-audio false, has-video true, seekable true and a duration of
			// 5000000 microseconds (five seconds).
			stream.StreamPrepared (false, true, true, 5000000);
			Assert.True (stream.IsPrepared);
			Assert.True (stream.HasVideo);
			Assert.False (stream.HasAudio);
			Assert.True (stream.IsSeekable);
			Assert.Equal (5000000, stream.Duration);

			stream.Play ();
			Assert.Equal (1, stream.Plays);
			Assert.True (stream.Playing);
			stream.Update (1000000);
			Assert.Equal (1000000, stream.Timestamp);
			stream.Seek (3000000);
			Assert.Equal (3000000, stream.SeekedTo);
			Assert.Equal (3000000, stream.Timestamp);
			Assert.False (stream.IsSeeking);
			stream.Pause ();
			Assert.Equal (1, stream.Pauses);
			Assert.False (stream.Playing);
			// Setting the property goes through the same override as Play, so Plays goes from 1 to
			// 2.
			stream.Playing = true;
			Assert.Equal (2, stream.Plays);

			stream.Loop = true;
			stream.Muted = true;
			stream.Volume = 0.25;
			Assert.True (stream.Loop);
			Assert.True (stream.Muted);
			Assert.Equal (0.25, stream.Volume);

			stream.StreamEnded ();
			Assert.True (stream.Ended);
			Assert.False (stream.Playing);
		}

		/// <summary>A one-second 64x48 video, made with GStreamer's command-line tool.</summary>
		static string MakeVideo ()
		{
			// A Guid in the name keeps concurrent runs from writing the same file.
			string path = Path.Combine (Path.GetTempPath (), "gtk4-test-" + Guid.NewGuid ().ToString ("N") + ".ogv");
			// 30 buffers at 30 frames per second give one second of 64x48 video.
			var info = new ProcessStartInfo ("gst-launch-1.0", "-q videotestsrc num-buffers=30 ! video/x-raw,width=64,height=48,framerate=30/1 ! theoraenc ! oggmux ! filesink location=" + path) {
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			using (Process gst = Process.Start (info)) {
				// Standard error is read to the end before waiting, so its text is ready for the
				// assertion message.
				string errors = gst.StandardError.ReadToEnd ();
				gst.WaitForExit ();
				Assert.True (gst.ExitCode == 0, "gst-launch-1.0 failed: " + errors);
			}
			return path;
		}

		[Fact]
		public void VideoPlaysAFileAndMediaControlsShowItsStream ()
		{
			Gui.Init ();
			string path = MakeVideo ();
			var video = new Video (path) { Autoplay = true };
			var window = Gui.Show (video, 160, 120);
			Assert.True (video.Autoplay);
			Assert.Equal (path, video.File.Path);
			// MediaStream is null until the Video has opened its file, so the wait checks for null
			// before IsPrepared.
			Gui.RunUntil (() => video.MediaStream != null && video.MediaStream.IsPrepared, 30);
			MediaStream stream = video.MediaStream;
			Assert.True (stream.HasVideo);
			Assert.True (stream.Duration > 0);
			// A timestamp above zero shows that Autoplay really moved playback forward.
			Gui.RunUntil (() => stream.Timestamp > 0, 30);

			var controls = new MediaControls (stream);
			Assert.Same (stream, controls.MediaStream);
			Assert.Same (stream, new Controls (stream).MediaStream);
			var controls_window = Gui.Show (controls, 300, 50);
			Assert.True (controls.Height > 0);
			stream.Pause ();
			Assert.False (stream.Playing);
			// Setting null detaches the controls from the stream.
			controls.MediaStream = null;
			Assert.Null (controls.MediaStream);

			video.Loop = true;
			Assert.True (video.Loop);
			// This constructor takes a GFile rather than a path, and File gives back the same
			// path.
			var from_file = new Video (GLib.FileAdapter.NewForPath (path));
			Assert.Equal (path, from_file.File.Path);
			from_file.Filename = null;
			Assert.Null (from_file.File);
			// Both windows are destroyed before the video file is deleted.
			controls_window.Destroy ();
			window.Destroy ();
			File.Delete (path);
		}
	}
}
