/*
 * Wraps a native GtkTextIter, a boxed value that GLib.Opaque copies and frees through the Copy and
 * Free overrides, which forward to gtk_text_iter_copy and gtk_text_iter_free.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A position in a text buffer (GtkTextIter, a boxed struct that is copied and freed).
	/// </summary>
	public class TextIter : GLib.Opaque {

		public TextIter (IntPtr raw) : base (raw) {}

		public static GLib.GType GType {
			get {
				return new GLib.GType (gtk_text_iter_get_type ());
			}
		}

		/// <summary>
		/// Returns a new heap copy owned by the caller, so the wrapper holds an iterator separate
		/// from the one GTK handed it.
		/// </summary>
		protected override IntPtr Copy (IntPtr raw)
		{
			return gtk_text_iter_copy (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gtk_text_iter_free (raw);
		}

		/// <summary>
		/// Each native function is looked up by name in the GTK library once, when the class's
		/// static fields initialize, and called through a Cdecl delegate.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_text_iter_get_type();
		static d_gtk_text_iter_get_type gtk_text_iter_get_type = FuncLoader.LoadFunction<d_gtk_text_iter_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_text_iter_get_type"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_text_iter_copy(IntPtr raw);
		static d_gtk_text_iter_copy gtk_text_iter_copy = FuncLoader.LoadFunction<d_gtk_text_iter_copy>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_text_iter_copy"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_text_iter_free(IntPtr raw);
		static d_gtk_text_iter_free gtk_text_iter_free = FuncLoader.LoadFunction<d_gtk_text_iter_free>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_text_iter_free"));
	}
}
