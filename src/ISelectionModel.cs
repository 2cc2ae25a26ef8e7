/*
 * Declares the selection-model contract and an adapter that lets a native object implementing
 * GtkSelectionModel be used through it when its own managed class does not. The adapter holds the
 * GLib.Object wrapper found for the handle, and every call passes that wrapper's Handle to a
 * native GtkSelectionModel function loaded from the Gtk library. GetObject is the usual entry
 * point: it returns the wrapper itself when its class already implements ISelectionModel and
 * builds an adapter only otherwise. Signal subscriptions are attached to the wrapped object rather
 * than to the adapter.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A list model that tracks which of its items are selected.
	/// </summary>
	public interface ISelectionModel : GLib.IWrapper {
		Gtk.Bitset Selection { get; }
		/// <summary>
		/// Returns the selection state for n_items positions starting at position; Selection reads
		/// every position by passing the full uint range.
		/// </summary>
		Gtk.Bitset GetSelectionInRange (uint position, uint n_items);
		bool IsSelected (uint position);
		bool SelectAll ();
		bool SelectItem (uint position, bool unselect_rest);
		bool SelectRange (uint position, uint n_items, bool unselect_rest);
		void EmitSelectionChanged (uint position, uint n_items);
		/// <summary>
		/// Changes only the positions set in mask, each to its value in selected; returns the
		/// native result.
		/// </summary>
		bool SetSelection (Gtk.Bitset selected, Gtk.Bitset mask);
		bool UnselectAll ();
		bool UnselectItem (uint position);
		bool UnselectRange (uint position, uint n_items);
		event Gtk.SelectionChangedHandler SelectionChanged;
	}

	/// <summary>
	/// A native selection model whose type has no managed wrapper of its own.
	/// </summary>
	public class SelectionModelAdapter : GLib.GInterfaceAdapter, ISelectionModel {

		/// <summary>
		/// The wrapper that owns the native object; Handle, OwnedHandle and both event accessors go
		/// through it, so it must stay set for the adapter's lifetime.
		/// </summary>
		GLib.Object implementor;

		public SelectionModelAdapter (IntPtr handle)
		{
			// Rejects a handle whose instance type does not implement the selection-model
			// interface, so every later native call receives a valid implementor.
			if (!GType.IsInstance (handle))
				throw new ArgumentException ("The gobject doesn't implement the GInterface of this adapter", "handle");
			// Looks up the wrapper without an ownership flag; GetObject below has already applied
			// its own flag before calling this constructor.
			implementor = GLib.Object.GetObject (handle);
		}

		public static GLib.GType GType {
			get {
				// Asks the native library for the interface's type on each read rather than
				// caching it.
				return new GLib.GType (gtk_selection_model_get_type ());
			}
		}

		/// <summary>
		/// Gives the GInterfaceAdapter base the interface type this adapter stands for.
		/// </summary>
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

		public IntPtr OwnedHandle {
			get {
				// Forwards to the wrapped object, so it yields whatever reference handling that
				// wrapper's OwnedHandle applies.
				return implementor.OwnedHandle;
			}
		}

		public static ISelectionModel GetObject (IntPtr handle, bool owned)
		{
			// Passes owned through, so the caller's transfer of the native reference is honoured
			// once, here.
			GLib.Object obj = GLib.Object.GetObject (handle, owned);
			// A handle with no object, such as a zero pointer, gives null rather than an adapter.
			if (obj == null)
				return null;
			// The as check avoids wrapping an object whose managed class already implements the
			// interface; only foreign native types get an adapter.
			return obj as ISelectionModel ?? new SelectionModelAdapter (obj.Handle);
		}

		public Gtk.Bitset Selection {
			get {
				// Position 0 with uint.MaxValue items spans every possible position, so this is
				// the whole selection in one call.
				return GetSelectionInRange (0, uint.MaxValue);
			}
		}

		public Gtk.Bitset GetSelectionInRange (uint position, uint n_items)
		{
			IntPtr raw_ret = gtk_selection_model_get_selection_in_range (Handle, position, n_items);
			// A zero result maps to null; otherwise the Bitset is wrapped with owned set to true,
			// so the managed object takes over the reference the native call returned.
			return raw_ret == IntPtr.Zero ? null : (Gtk.Bitset) GLib.Opaque.GetOpaque (raw_ret, typeof (Gtk.Bitset), true);
		}

		public bool IsSelected (uint position)
		{
			return gtk_selection_model_is_selected (Handle, position);
		}

		public bool SelectAll ()
		{
			return gtk_selection_model_select_all (Handle);
		}

		public bool SelectItem (uint position, bool unselect_rest)
		{
			return gtk_selection_model_select_item (Handle, position, unselect_rest);
		}

		public bool SelectRange (uint position, uint n_items, bool unselect_rest)
		{
			return gtk_selection_model_select_range (Handle, position, n_items, unselect_rest);
		}

		public void EmitSelectionChanged (uint position, uint n_items)
		{
			// Emits the selection-changed signal for n_items positions starting at position; the
			// model itself decides nothing here.
			gtk_selection_model_selection_changed (Handle, position, n_items);
		}

		public bool SetSelection (Gtk.Bitset selected, Gtk.Bitset mask)
		{
			// A null Bitset is passed as a zero pointer instead of dereferencing it.
			return gtk_selection_model_set_selection (Handle, selected == null ? IntPtr.Zero : selected.Handle, mask == null ? IntPtr.Zero : mask.Handle);
		}

		public bool UnselectAll ()
		{
			return gtk_selection_model_unselect_all (Handle);
		}

		public bool UnselectItem (uint position)
		{
			return gtk_selection_model_unselect_item (Handle, position);
		}

		public bool UnselectRange (uint position, uint n_items)
		{
			return gtk_selection_model_unselect_range (Handle, position, n_items);
		}

		public event Gtk.SelectionChangedHandler SelectionChanged {
			add {
				// Registers with SelectionChangedArgs as the argument type, so handlers receive
				// that class filled from the signal's parameters.
				implementor.AddSignalHandler ("selection-changed", value, typeof (Gtk.SelectionChangedArgs));
			}
			remove {
				// Removal goes by signal name and the same delegate instance that was added.
				implementor.RemoveSignalHandler ("selection-changed", value);
			}
		}

		/// <summary>
		/// Each delegate type fixes the Cdecl signature of one native function, and the static
		/// field beside it loads that function from the Gtk library when the class is initialized.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_selection_model_get_type();
		static d_gtk_selection_model_get_type gtk_selection_model_get_type = FuncLoader.LoadFunction<d_gtk_selection_model_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_get_type"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_selection_model_get_selection_in_range(IntPtr raw, uint position, uint n_items);
		static d_gtk_selection_model_get_selection_in_range gtk_selection_model_get_selection_in_range = FuncLoader.LoadFunction<d_gtk_selection_model_get_selection_in_range>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_get_selection_in_range"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_selection_model_is_selected(IntPtr raw, uint position);
		static d_gtk_selection_model_is_selected gtk_selection_model_is_selected = FuncLoader.LoadFunction<d_gtk_selection_model_is_selected>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_is_selected"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_selection_model_select_all(IntPtr raw);
		static d_gtk_selection_model_select_all gtk_selection_model_select_all = FuncLoader.LoadFunction<d_gtk_selection_model_select_all>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_select_all"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_selection_model_select_item(IntPtr raw, uint position, bool unselect_rest);
		static d_gtk_selection_model_select_item gtk_selection_model_select_item = FuncLoader.LoadFunction<d_gtk_selection_model_select_item>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_select_item"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_selection_model_select_range(IntPtr raw, uint position, uint n_items, bool unselect_rest);
		static d_gtk_selection_model_select_range gtk_selection_model_select_range = FuncLoader.LoadFunction<d_gtk_selection_model_select_range>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_select_range"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_selection_model_selection_changed(IntPtr raw, uint position, uint n_items);
		static d_gtk_selection_model_selection_changed gtk_selection_model_selection_changed = FuncLoader.LoadFunction<d_gtk_selection_model_selection_changed>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_selection_changed"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_selection_model_set_selection(IntPtr raw, IntPtr selected, IntPtr mask);
		static d_gtk_selection_model_set_selection gtk_selection_model_set_selection = FuncLoader.LoadFunction<d_gtk_selection_model_set_selection>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_set_selection"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_selection_model_unselect_all(IntPtr raw);
		static d_gtk_selection_model_unselect_all gtk_selection_model_unselect_all = FuncLoader.LoadFunction<d_gtk_selection_model_unselect_all>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_unselect_all"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_selection_model_unselect_item(IntPtr raw, uint position);
		static d_gtk_selection_model_unselect_item gtk_selection_model_unselect_item = FuncLoader.LoadFunction<d_gtk_selection_model_unselect_item>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_unselect_item"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_selection_model_unselect_range(IntPtr raw, uint position, uint n_items);
		static d_gtk_selection_model_unselect_range gtk_selection_model_unselect_range = FuncLoader.LoadFunction<d_gtk_selection_model_unselect_range>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_selection_model_unselect_range"));
	}
}
