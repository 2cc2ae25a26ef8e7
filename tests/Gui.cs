namespace Tests {
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using Xunit;

	/// <summary>GTK started once for the test run, and helpers for shown windows and input.</summary>
	static class Gui {
		static bool started;

		/// <summary>Starts GTK; call it before making any widget.</summary>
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

		/// <summary>Iterates the main context for a while, so that queued input arrives.</summary>
		public static void Pump (int milliseconds = 300)
		{
			var watch = Stopwatch.StartNew ();
			while (watch.ElapsedMilliseconds < milliseconds)
				if (!GLib.MainContext.Iteration (false))
					System.Threading.Thread.Sleep (5);
		}

		/// <summary>A presented window at the screen's top left holding child, once GTK has allocated it.</summary>
		public static Gtk.Window Show (Gtk.Widget child, int width = 200, int height = 100)
		{
			Init ();
			var window = new Gtk.Window { Child = child };
			window.SetDefaultSize (width, height);
			window.Present ();
			RunUntil (() => child.Width > 0);
			Pump (100);
			return window;
		}

		/// <summary>Real input through the X server, e.g. "type abc", "key Return", "mousemove 10 10".</summary>
		public static void Xdotool (string args)
		{
			using (var p = Process.Start ("xdotool", args))
				p.WaitForExit ();
			Pump ();
		}

		/// <summary>Emits a signal natively with its arguments, for input no device here can give.</summary>
		public static void Emit (GLib.Object obj, string signal, params object[] args)
		{
			var values = new GLib.ValueArray ((uint) args.Length + 1);
			values.Append (new GLib.Value (obj));
			foreach (object arg in args)
				values.Append (new GLib.Value (arg));
			IntPtr name = GLib.Marshaller.StringToPtrGStrdup (signal);
			uint id = g_signal_lookup (name, obj.NativeType.Val);
			GLib.Marshaller.Free (name);
			Assert.NotEqual (0u, id);
			var ret = GLib.Value.Empty;
			g_signal_emitv (values.ArrayPtr, id, 0, ref ret);
			values.Dispose ();
		}

		[DllImport ("libgobject-2.0.so.0")] static extern uint g_signal_lookup (IntPtr name, IntPtr itype);
		[DllImport ("libgobject-2.0.so.0")] static extern void g_signal_emitv (IntPtr instance_and_params, uint signal_id, uint detail, ref GLib.Value return_value);
	}
}
