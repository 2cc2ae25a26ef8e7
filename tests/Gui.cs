namespace Tests {
	using System;
	using System.Diagnostics;
	using Xunit;

	/// <summary>GTK started once for the test run, and main-context helpers for shown windows.</summary>
	static class Gui {
		static bool started;

		public static void Init ()
		{
			if (started)
				return;
			started = true;
			Gtk.Global.Init ();
		}

		/// <summary>Iterates the main context until done says so, failing after a few seconds.</summary>
		public static void RunUntil (Func<bool> done, int seconds = 5)
		{
			var watch = Stopwatch.StartNew ();
			while (!done ()) {
				Assert.True (watch.Elapsed.TotalSeconds < seconds, "Timed out waiting on the main context");
				if (!GLib.MainContext.Iteration (false))
					System.Threading.Thread.Sleep (5);
			}
		}

		/// <summary>A presented window holding child (made after Init), once GTK has allocated it.</summary>
		public static Gtk.Window Show (Gtk.Widget child, int width = 200, int height = 100)
		{
			Init ();
			var window = new Gtk.Window { Child = child };
			window.SetDefaultSize (width, height);
			window.Present ();
			RunUntil (() => child.Width > 0);
			return window;
		}
	}
}
