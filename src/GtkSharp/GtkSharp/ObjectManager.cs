/*
 * Initialize registers Gtk.TextWidget's GLib type with GLib.GType on its first call; the static
 * flag makes later calls return at once.
 */
using System.Diagnostics.CodeAnalysis;
using GLib;
using System;

namespace GtkSharp.GtkSharp {
	[ExcludeFromCodeCoverage]
	public class ObjectManager {
		static bool initialized;

		public static void Initialize ()
		{
			if (initialized)
				return;
			initialized = true;

			Register (() => {
				return Gtk.TextWidget.GType;
			}, typeof (Gtk.TextWidget));

		}

		static void Register (Func<GLib.GType> gtype, Type type)
		{
			// A NullReferenceException from the getter or from Register is swallowed, leaving the
			// type unregistered.
			try {
				GLib.GType.Register (gtype (), type);
			} catch (NullReferenceException) {
			}
		}
	}
}
