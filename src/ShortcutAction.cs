/*
 * Wraps GtkShortcutAction so an action can be run directly on a widget, and supplies the native
 * type plus lazily cached ABI layouts borrowed from Widget's TypeSized helper.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// What a shortcut does when it is activated on a widget.
	/// </summary>
	public class ShortcutAction : GLib.Object {

		public ShortcutAction (IntPtr raw) : base (raw) {}

		/// <summary>
		/// Runs the action on widget with the shortcut's arguments (or null); true when it
		/// was activated.
		/// </summary>
		public bool Activate (Gtk.ShortcutActionFlags flags, Gtk.Widget widget, GLib.Variant args)
		{
			// The flags are passed as their int value, and a null widget or args is sent as a zero
			// pointer instead of being dereferenced; for example ShortcutActionFlags.Exclusive
			// goes through as 1.
			return gtk_shortcut_action_activate (Handle, (int) flags, widget == null ? IntPtr.Zero : widget.Handle, args == null ? IntPtr.Zero : args.Handle);
		}

		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_shortcut_action_get_type ());
			}
		}

		/// <summary>
		/// Class-structure layout, computed by Widget.TypeSized with true on first read and reused
		/// afterwards.
		/// </summary>
		static GLib.AbiStruct _class_abi = null;
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = Widget.TypeSized (GType, true);
				return _class_abi;
			}
		}

		/// <summary>
		/// Instance layout, computed with false on first read and reused afterwards.
		/// </summary>
		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = Widget.TypeSized (GType, false);
				return _abi_info;
			}
		}

		/// <summary>
		/// The native function's boolean result comes straight back as the return value of
		/// Activate.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_shortcut_action_activate(IntPtr raw, int flags, IntPtr widget, IntPtr args);
		static d_gtk_shortcut_action_activate gtk_shortcut_action_activate = FuncLoader.LoadFunction<d_gtk_shortcut_action_activate>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_shortcut_action_activate"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_shortcut_action_get_type();
		static d_gtk_shortcut_action_get_type gtk_shortcut_action_get_type = FuncLoader.LoadFunction<d_gtk_shortcut_action_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_shortcut_action_get_type"));
	}
}
