/*
 * Wraps a native GTK flatten list model as a managed GLib object and reaches its construction,
 * source model and per-item queries through native function pointers loaded from the Gtk and Gio
 * libraries when the type initializes. The IListModel and ISectionModel members pass the object's
 * Handle to the generic Gio and Gtk interface functions. The "items-changed" and
 * "sections-changed" signals are exposed as events. Managed subclasses can override their class
 * handlers: a static native callback maps the instance pointer back to the managed object and
 * calls a virtual On method, whose base version chains to the parent class handler.
 */
namespace Gtk {

	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using System.Runtime.Versioning;
	using System.Collections.Generic;
	using GLib;

	[ExcludeFromCodeCoverage]
	public class FlattenListModel : GLib.Object, GLib.IListModel, ISectionModel {
		/// <summary>
		/// Wraps an existing native instance pointer instead of creating a new native object.
		/// </summary>
		public FlattenListModel(System.IntPtr raw) : base(raw) {}

		public FlattenListModel (GLib.IListModel model) : base (IntPtr.Zero)
		{
			// A managed subclass must be created through CreateNativeObject so that the native
			// instance gets the subclass's registered type. The model is passed as a construct
			// property only when it is non-null.
			if (GetType () != typeof (FlattenListModel)) {
				List<GLib.Value> vals = new List<GLib.Value>();
				List<string> names = new List<string>();
				if (model != null) { names.Add ("model"); vals.Add (new GLib.Value (model)); }
				CreateNativeObject (names.ToArray(), vals.ToArray());
				return;
			}
			// The native constructor takes ownership of the model reference, so OwnedHandle is
			// passed here, while the Model setter passes a plain Handle. A null model becomes
			// IntPtr.Zero, and any model that is not a GLib.Object is treated as a
			// ListModelAdapter.
			Raw = gtk_flatten_list_model_new(model == null ? IntPtr.Zero : (model is GLib.Object ? (model as GLib.Object).OwnedHandle : (model as GLib.ListModelAdapter).OwnedHandle));
		}

		[GLib.Property ("item-type")]
		public GLib.GType ItemType {
			get  {
				// Read through the GObject property system; the GValue is disposed once the GType
				// has been copied out of it.
				GLib.Value val = GetProperty ("item-type");
				GLib.GType ret = (GLib.GType) val;
				val.Dispose ();
				return ret;
			}
		}

		[GLib.Property ("model")]
		public GLib.IListModel Model {
			get {
				// The native getter returns a borrowed reference, so the wrapper is obtained
				// without taking ownership.
				return GLib.ListModelAdapter.GetObject (gtk_flatten_list_model_get_model (Handle), false);
			}
			set{
				// Passing null clears the source model. The native setter adds its own reference,
				// so only the plain Handle is passed.
				gtk_flatten_list_model_set_model(Handle, value == null ? IntPtr.Zero : (value is GLib.Object ? (value as GLib.Object).Handle : (value as GLib.ListModelAdapter).Handle));
			}
		}

		[GLib.Property ("n-items")]
		public uint NItems {
			get  {
				GLib.Value val = GetProperty ("n-items");
				uint ret = (uint) val;
				val.Dispose ();
				return ret;
			}
		}


		/// <summary>
		/// Lazily built once; the class layout reuses GLib.Object's class fields and adds none of
		/// its own.
		/// </summary>
		static AbiStruct _class_abi = null;
		public static new AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = new AbiStruct (GLib.Object.class_abi.Fields);
				return _class_abi;
			}
		}

// End of the ABI representation.

#region Customized extensions
#line 1 "FlattenListModel.custom"
public GLib.IListModel GetModelForItem (uint position)
{
	// Finds the source model holding the flattened item at position. For example, with source
	// models of 3 and 2 items, positions 0 to 2 map to the first and position 4 to the second. The
	// result is wrapped without taking ownership.
	var raw_ret = gtk_flatten_list_model_get_model_for_item (Handle, position);
	GLib.IListModel ret = GLib.ListModelAdapter.GetObject (raw_ret, false);
	return ret;
}
#endregion

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_flatten_list_model_new(IntPtr model);
		/// <summary>
		/// Each native entry point is resolved once, in a static field initializer.
		/// </summary>
		static d_gtk_flatten_list_model_new gtk_flatten_list_model_new = FuncLoader.LoadFunction<d_gtk_flatten_list_model_new>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_flatten_list_model_new"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_flatten_list_model_get_model(IntPtr raw);
		static d_gtk_flatten_list_model_get_model gtk_flatten_list_model_get_model = FuncLoader.LoadFunction<d_gtk_flatten_list_model_get_model>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_flatten_list_model_get_model"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_flatten_list_model_set_model(IntPtr raw, IntPtr model);
		static d_gtk_flatten_list_model_set_model gtk_flatten_list_model_set_model = FuncLoader.LoadFunction<d_gtk_flatten_list_model_set_model>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_flatten_list_model_set_model"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_flatten_list_model_get_model_for_item(IntPtr raw, uint position);
		static d_gtk_flatten_list_model_get_model_for_item gtk_flatten_list_model_get_model_for_item = FuncLoader.LoadFunction<d_gtk_flatten_list_model_get_model_for_item>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_flatten_list_model_get_model_for_item"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_flatten_list_model_get_type();
		static d_gtk_flatten_list_model_get_type gtk_flatten_list_model_get_type = FuncLoader.LoadFunction<d_gtk_flatten_list_model_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_flatten_list_model_get_type"));

		/// <summary>
		/// Queries the native type id on every access rather than caching it.
		/// </summary>
		public static new GLib.GType GType { 
			get {
				IntPtr raw_ret = gtk_flatten_list_model_get_type();
				return new GLib.GType(raw_ret);
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_g_list_model_get_item(IntPtr raw, uint position);
		static d_g_list_model_get_item g_list_model_get_item = FuncLoader.LoadFunction<d_g_list_model_get_item>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gio), "g_list_model_get_item"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_g_list_model_get_item_type(IntPtr raw);
		static d_g_list_model_get_item_type g_list_model_get_item_type = FuncLoader.LoadFunction<d_g_list_model_get_item_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gio), "g_list_model_get_item_type"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate uint d_g_list_model_get_n_items(IntPtr raw);
		static d_g_list_model_get_n_items g_list_model_get_n_items = FuncLoader.LoadFunction<d_g_list_model_get_n_items>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gio), "g_list_model_get_n_items"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_g_list_model_get_object(IntPtr raw, uint position);
		static d_g_list_model_get_object g_list_model_get_object = FuncLoader.LoadFunction<d_g_list_model_get_object>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gio), "g_list_model_get_object"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_g_list_model_items_changed(IntPtr raw, uint position, uint removed, uint added);
		static d_g_list_model_items_changed g_list_model_items_changed = FuncLoader.LoadFunction<d_g_list_model_items_changed>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gio), "g_list_model_items_changed"));

		public IntPtr GetItem (uint position)
		{
			// Returns the raw new reference from Gio with no managed wrapper, so the caller owns
			// it and must release it.
			IntPtr raw_ret = g_list_model_get_item(Handle, position);
			return raw_ret;
		}

		/// <summary>
		/// The explicit interface members query Gio directly instead of going through the GObject
		/// property system like the public properties.
		/// </summary>
		GLib.GType GLib.IListModel.ItemType {
			get  {
				IntPtr raw_ret = g_list_model_get_item_type(Handle);
				return new GLib.GType(raw_ret);
			}
		}

		uint GLib.IListModel.NItems {
			get  {
				uint raw_ret = g_list_model_get_n_items(Handle);
				uint ret = raw_ret;
				return ret;
			}
		}

		public GLib.Object GetObject (uint position)
		{
			IntPtr raw_ret = g_list_model_get_object(Handle, position);
			// g_list_model_get_object returns a new reference, so the wrapper takes ownership
			// (true).
			GLib.Object ret = GLib.Object.GetObject(raw_ret, true);
			return ret;
		}

		public void EmitItemsChanged (uint position, uint removed, uint added)
		{
			// For example, position 2, removed 1, added 3 reports that one item at index 2 was
			// replaced by three new items.
			g_list_model_items_changed(Handle, position, removed, added);
		}

		[GLib.Signal("items-changed")]
			public event GLib.ItemsChangedHandler ItemsChanged {
				// Handlers receive ItemsChangedArgs built from the signal's position, removed and
				// added values.
				add { AddSignalHandler ("items-changed", value, typeof (GLib.ItemsChangedArgs)); }
				remove { RemoveSignalHandler ("items-changed", value); }
			}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void ItemsChangedNativeDelegate (IntPtr inst, uint position, uint removed, uint added);
		/// <summary>
		/// Held in a static field so the delegate given to native code stays alive for as long as
		/// the class handler can be called. It is created lazily and shared by every overriding
		/// type.
		/// </summary>
		static ItemsChangedNativeDelegate ItemsChanged_cb_delegate;
		static ItemsChangedNativeDelegate ItemsChangedVMCallback {
			get {
				if (ItemsChanged_cb_delegate == null)
					ItemsChanged_cb_delegate = new ItemsChangedNativeDelegate (ItemsChanged_cb);
				return ItemsChanged_cb_delegate;
			}
		}

		private static void OverrideItemsChanged (GLib.GType gtype)
		{
			OverrideItemsChanged (gtype, ItemsChangedVMCallback);
		}

		private static void OverrideItemsChanged (GLib.GType gtype, ItemsChangedNativeDelegate callback)
		{
			// Installs the callback as the class handler for the named signal on the given type.
			// The DefaultSignalHandler attribute names this method as its ConnectionMethod.
			OverrideVirtualMethod (gtype, "items-changed", callback);
		}

		static void ItemsChanged_cb (IntPtr inst, uint position, uint removed, uint added)
		{
			try {
				// Maps the native instance back to its existing managed wrapper without taking
				// ownership. Exceptions are caught so they never unwind into native code and are
				// reported through ExceptionManager instead.
				FlattenListModel __obj = GLib.Object.GetObject (inst, false) as FlattenListModel;
				__obj.OnItemsChanged (position, removed, added);
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
			}
		}

		[GLib.DefaultSignalHandler(Type=typeof(Gtk.FlattenListModel), ConnectionMethod="OverrideItemsChanged")]
			protected virtual void OnItemsChanged (uint position, uint removed, uint added)
			{
				// The base behaviour chains to the parent class handler, so an override that skips
				// calling base also skips the native default handling.
				InternalItemsChanged (position, removed, added);
			}

		private void InternalItemsChanged (uint position, uint removed, uint added)
		{
			GLib.Value ret = GLib.Value.Empty;
			// Builds a GValue array holding the instance first and then the signal parameters in
			// signature order, as g_signal_chain_from_overridden expects.
			GLib.ValueArray inst_and_params = new GLib.ValueArray (4);
			GLib.Value[] vals = new GLib.Value [4];
			vals [0] = new GLib.Value (this);
			inst_and_params.Append (vals [0]);
			vals [1] = new GLib.Value (position);
			inst_and_params.Append (vals [1]);
			vals [2] = new GLib.Value (removed);
			inst_and_params.Append (vals [2]);
			vals [3] = new GLib.Value (added);
			inst_and_params.Append (vals [3]);
			g_signal_chain_from_overridden (inst_and_params.ArrayPtr, ref ret);
			// Each temporary GValue is disposed after chaining.
			foreach (GLib.Value v in vals)
				v.Dispose ();
		}
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_section_model_get_section(IntPtr raw, uint position, out uint out_start, out uint out_end);
		static d_gtk_section_model_get_section gtk_section_model_get_section = FuncLoader.LoadFunction<d_gtk_section_model_get_section>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_section_model_get_section"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_section_model_sections_changed(IntPtr raw, uint position, uint n_items);
		static d_gtk_section_model_sections_changed gtk_section_model_sections_changed = FuncLoader.LoadFunction<d_gtk_section_model_sections_changed>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_section_model_sections_changed"));

		public void GetSection (uint position, out uint out_start, out uint out_end)
		{
			// Gives the section containing position as the range from out_start up to, but not
			// including, out_end.
			gtk_section_model_get_section(Handle, position, out out_start, out out_end);
		}

		public void EmitSectionsChanged (uint position, uint n_items)
		{
			// Reports that sections may have changed across the n_items items starting at
			// position.
			gtk_section_model_sections_changed(Handle, position, n_items);
		}

		[GLib.Signal("sections-changed")]
			public event SectionsChangedHandler SectionsChanged {
				add { AddSignalHandler ("sections-changed", value, typeof (SectionsChangedArgs)); }
				remove { RemoveSignalHandler ("sections-changed", value); }
			}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void SectionsChangedNativeDelegate (IntPtr inst, uint position, uint n_items);
		/// <summary>
		/// Kept alive statically for the same reason as the items-changed callback delegate.
		/// </summary>
		static SectionsChangedNativeDelegate SectionsChanged_cb_delegate;
		static SectionsChangedNativeDelegate SectionsChangedVMCallback {
			get {
				if (SectionsChanged_cb_delegate == null)
					SectionsChanged_cb_delegate = new SectionsChangedNativeDelegate (SectionsChanged_cb);
				return SectionsChanged_cb_delegate;
			}
		}

		private static void OverrideSectionsChanged (GLib.GType gtype)
		{
			OverrideSectionsChanged (gtype, SectionsChangedVMCallback);
		}

		private static void OverrideSectionsChanged (GLib.GType gtype, SectionsChangedNativeDelegate callback)
		{
			OverrideVirtualMethod (gtype, "sections-changed", callback);
		}

		static void SectionsChanged_cb (IntPtr inst, uint position, uint n_items)
		{
			try {
				// Same wrapper lookup and exception handling as the items-changed callback.
				FlattenListModel __obj = GLib.Object.GetObject (inst, false) as FlattenListModel;
				__obj.OnSectionsChanged (position, n_items);
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
			}
		}

		[GLib.DefaultSignalHandler(Type=typeof(Gtk.FlattenListModel), ConnectionMethod="OverrideSectionsChanged")]
			protected virtual void OnSectionsChanged (uint position, uint n_items)
			{
				InternalSectionsChanged (position, n_items);
			}

		private void InternalSectionsChanged (uint position, uint n_items)
		{
			GLib.Value ret = GLib.Value.Empty;
			// Same layout as for items-changed, with three values: instance, position and n_items.
			GLib.ValueArray inst_and_params = new GLib.ValueArray (3);
			GLib.Value[] vals = new GLib.Value [3];
			vals [0] = new GLib.Value (this);
			inst_and_params.Append (vals [0]);
			vals [1] = new GLib.Value (position);
			inst_and_params.Append (vals [1]);
			vals [2] = new GLib.Value (n_items);
			inst_and_params.Append (vals [2]);
			g_signal_chain_from_overridden (inst_and_params.ArrayPtr, ref ret);
			foreach (GLib.Value v in vals)
				v.Dispose ();
		}
		static AbiStruct _abi_info = null;
		/// <summary>
		/// Lazily built once from GLib.Object's instance layout, with no added fields.
		/// </summary>
		public static new AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = new AbiStruct (GLib.Object.abi_info.Fields);
				return _abi_info;
			}
		}
	}
}
