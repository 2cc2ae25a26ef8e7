// Stand-in for the outside GLib binding layer: the default main context and a main loop that
// runs it, written from the library's callers and the example.
namespace GLib {
	using System;
	using System.Runtime.InteropServices;

	public static class MainContext {
		/// <summary>Runs one iteration of the default main context; true when something was dispatched.</summary>
		public static bool Iteration (bool may_block)
		{
			return g_main_context_iteration (IntPtr.Zero, may_block);
		}

		/// <summary>Dispatches everything that is ready without blocking.</summary>
		public static void RunPending ()
		{
			while (g_main_context_iteration (IntPtr.Zero, false))
				;
		}

		[DllImport (Native.GLibLib)] static extern bool g_main_context_iteration (IntPtr context, bool may_block);
	}

	public class MainLoop {
		readonly IntPtr handle = g_main_loop_new (IntPtr.Zero, false);

		~MainLoop ()
		{
			IntPtr raw = handle;
			ObjectManager.QueueOnMainContext (() => g_main_loop_unref (raw));
		}

		public void Run ()
		{
			g_main_loop_run (handle);
		}

		public void Quit ()
		{
			g_main_loop_quit (handle);
		}

		public bool IsRunning {
			get { return g_main_loop_is_running (handle); }
		}

		[DllImport (Native.GLibLib)] static extern IntPtr g_main_loop_new (IntPtr context, bool is_running);
		[DllImport (Native.GLibLib)] static extern void g_main_loop_run (IntPtr loop);
		[DllImport (Native.GLibLib)] static extern void g_main_loop_quit (IntPtr loop);
		[DllImport (Native.GLibLib)] static extern bool g_main_loop_is_running (IntPtr loop);
		[DllImport (Native.GLibLib)] static extern void g_main_loop_unref (IntPtr loop);
	}
}
