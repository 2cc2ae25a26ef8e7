namespace Gtk {
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	internal enum Library {
		GLib,
		GObject,
		Gio,
		Gdk,
		Gtk,
	}

	/// <summary>
	/// Loads each native library once; the application's own folder is probed before the system.
	/// </summary>
	internal static class GLibrary {
		static readonly Dictionary<Library, IntPtr> handles = new Dictionary<Library, IntPtr> ();

		static readonly Dictionary<Library, string> names = new Dictionary<Library, string> {
			{ Library.GLib, "libglib-2.0.so.0" },
			{ Library.GObject, "libgobject-2.0.so.0" },
			{ Library.Gio, "libgio-2.0.so.0" },
			{ Library.Gdk, "libgtk-4.so.1" },
			{ Library.Gtk, "libgtk-4.so.1" },
		};

		public static IntPtr Load (Library library)
		{
			lock (handles) {
				if (!handles.TryGetValue (library, out IntPtr handle)) {
					handle = NativeLibrary.Load (names [library], typeof (GLibrary).Assembly, null);
					handles [library] = handle;
				}
				return handle;
			}
		}
	}
}

namespace Gdk {
	/// <summary>
	/// GDK lives in the GTK library, so its name points at the same entry.
	/// </summary>
	internal static class Library {
		public const Gtk.Library Gdk = Gtk.Library.Gdk;
	}
}
