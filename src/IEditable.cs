namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A widget whose text can be edited: GtkText and the widgets that delegate to one.
	/// </summary>
	public interface IEditable : GLib.IWrapper {
		string Text { get; set; }
	}

	/// <summary>
	/// A native editable whose type has no managed wrapper of its own.
	/// </summary>
	public class EditableAdapter : GLib.GInterfaceAdapter, IEditable {

		GLib.Object implementor;

		public EditableAdapter (IntPtr handle)
		{
			if (!GType.IsInstance (handle))
				throw new ArgumentException ("The gobject doesn't implement the GInterface of this adapter", "handle");
			implementor = GLib.Object.GetObject (handle);
		}

		public static GLib.GType GType {
			get {
				return new GLib.GType (gtk_editable_get_type ());
			}
		}

		public override GLib.GType GInterfaceGType {
			get {
				return GType;
			}
		}

		public override IntPtr Handle {
			get {
				return implementor.Handle;
			}
		}

		/// <summary>
		/// The wrapper itself when its class implements the interface (a GtkText wraps as
		/// TextWidget), else an adapter over it.
		/// </summary>
		public static IEditable GetObject (IntPtr handle, bool owned)
		{
			GLib.Object obj = GLib.Object.GetObject (handle, owned);
			if (obj == null)
				return null;
			return obj as IEditable ?? new EditableAdapter (obj.Handle);
		}

		public string Text {
			get {
				return GLib.Marshaller.Utf8PtrToString (gtk_editable_get_text (Handle));
			}
			set {
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				gtk_editable_set_text (Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_editable_get_type();
		static d_gtk_editable_get_type gtk_editable_get_type = FuncLoader.LoadFunction<d_gtk_editable_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_editable_get_type"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_editable_get_text(IntPtr raw);
		static d_gtk_editable_get_text gtk_editable_get_text = FuncLoader.LoadFunction<d_gtk_editable_get_text>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_editable_get_text"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_set_text(IntPtr raw, IntPtr text);
		static d_gtk_editable_set_text gtk_editable_set_text = FuncLoader.LoadFunction<d_gtk_editable_set_text>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_editable_set_text"));
	}
}
