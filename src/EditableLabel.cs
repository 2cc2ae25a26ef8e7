/*
 * Wraps the native GTK editable label widget for managed code. Static fields resolve the native
 * gtk_editable_label_* and gtk_editable_* functions by symbol name, and the properties and methods
 * pass this widget's Handle to them. For the insert-text, delete-text and changed signals, a
 * cached native callback turns the raw instance pointer back into the managed EditableLabel and
 * calls an overridable On... method. The default body of each On... method chains up to the parent
 * class handler with g_signal_chain_from_overridden. Subclasses override those methods to
 * intercept default handling, while plain subscribers use the TextInserted, TextDeleted and
 * Changed events. A few properties are read or written through the generic GObject property API
 * rather than a direct native call.
 */
namespace Gtk {
	using System;
	using System.Runtime.InteropServices;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// The IEditable-style members below forward to gtk_editable_* native functions, always passing
	/// this widget's Handle as the first argument.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class EditableLabel : Gtk.Widget, Gtk.IEditable {
		/// <summary>
		/// These are the native default-handler signatures, using the C calling convention. The ref
		/// int lets a handler hand a changed insertion position back to the native caller.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void TextInsertedNativeDelegate (IntPtr inst, IntPtr text, int length, ref int position);
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void TextDeletedNativeDelegate (IntPtr inst, int start_pos, int end_pos);
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void ChangedNativeDelegate (IntPtr inst);
		/// <summary>
		/// Holding the delegate in a static field keeps it reachable for as long as native code may
		/// call through the function pointer made from it. A collected delegate would leave that
		/// pointer dangling.
		/// </summary>
		static TextInsertedNativeDelegate TextInserted_cb_delegate;
		static TextInsertedNativeDelegate TextInsertedVMCallback {
			get {
				// The delegate is created on first use and then reused for every GType that
				// overrides insert-text.
				if (TextInserted_cb_delegate == null)
					TextInserted_cb_delegate = new TextInsertedNativeDelegate (TextInserted_cb);
				return TextInserted_cb_delegate;
			}
		}

		/// <summary>
		/// This is the method named as ConnectionMethod in the DefaultSignalHandler attribute on
		/// OnTextInserted, so it is the hook that installs the managed override for a given GType.
		/// </summary>
		static void OverrideTextInserted (GLib.GType gtype)
		{
			// It uses the cached callback, so every overriding GType shares one delegate instance.
			OverrideTextInserted (gtype, TextInsertedVMCallback);
		}

		static void OverrideTextInserted (GLib.GType gtype, TextInsertedNativeDelegate callback)
		{
			// Registers the callback for the insert-text signal on gtype by passing it to
			// OverrideVirtualMethod.
			OverrideVirtualMethod (gtype, "insert-text", callback);
		}

		/// <summary>
		/// Runs when native code emits insert-text. It looks up the managed wrapper for inst,
		/// converts the UTF-8 text to a string, and lets the possibly overridden OnTextInserted
		/// change the position.
		/// </summary>
		static void TextInserted_cb (IntPtr inst, IntPtr text, int length, ref int position)
		{
			// Every exception is caught here so that none unwinds through the native signal
			// emission, and it is handed to GLib.ExceptionManager instead. If inst is not an
			// EditableLabel, the as cast gives null and the resulting NullReferenceException also
			// ends up here.
			try {
				EditableLabel label = GLib.Object.GetObject (inst, false) as EditableLabel;
				// GTK's int position goes to the handler as the IntPtr it takes, and back.
				IntPtr pos = (IntPtr) position;
				label.OnTextInserted (GLib.Marshaller.Utf8PtrToString (text), ref pos);
				// The handler's possibly changed position is copied back so the native caller
				// receives it through the ref parameter.
				position = (int) pos;
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
			}
		}

		/// <summary>
		/// The default body only chains up. An override that skips the base call keeps the parent
		/// class handler from running, and one that changes position changes what goes back to the
		/// native caller.
		/// </summary>
		[GLib.DefaultSignalHandler(Type=typeof(Gtk.EditableLabel), ConnectionMethod="OverrideTextInserted")]
		protected virtual void OnTextInserted (string text, ref IntPtr position)
		{
			InternalTextInserted (text, ref position);
		}

		/// <summary>
		/// Builds the parameter array that g_signal_chain_from_overridden expects, with the
		/// instance first and then the signal's arguments, and invokes the parent class handler.
		/// </summary>
		private void InternalTextInserted (string text, ref IntPtr position)
		{
			GLib.Value ret = GLib.Value.Empty;
			// Capacity 4 holds the instance, the text, its byte length and the position pointer.
			GLib.ValueArray inst_and_params = new GLib.ValueArray (4);
			using (var val0 = new GLib.Value (this)) {
				inst_and_params.Append (val0);
				using (var val1 = new GLib.Value (text)) {
					inst_and_params.Append (val1);
					// The length is the UTF-8 byte count, not the character count. For example,
					// "héllo" is 5 characters but 6 bytes, because é takes two bytes.
					using (var val2 = new GLib.Value (System.Text.Encoding.UTF8.GetByteCount(text))) {
						inst_and_params.Append (val2);
						// The position is copied into newly allocated unmanaged memory so it can
						// be passed by pointer and read back after the parent handler has had a
						// chance to change it.
						IntPtr native_position = GLib.Marshaller.StructureToPtrAlloc (position);
				using (var val3 = new GLib.Value (native_position)) {
					inst_and_params.Append (val3);
					// ret stays empty because nothing is returned. All the Values are still in
					// scope during the call and are disposed in reverse order only after it
					// returns.
					g_signal_chain_from_overridden (inst_and_params.ArrayPtr, ref ret);
					// The updated value must be read out of the unmanaged buffer before that
					// buffer is released with FreeHGlobal.
					position = (IntPtr) System.Runtime.InteropServices.Marshal.PtrToStructure (native_position, typeof(IntPtr));
					System.Runtime.InteropServices.Marshal.FreeHGlobal (native_position);
				}
					}
				}
			}
		}

		/// <summary>
		/// Uses the same caching as insert-text, keeping the delete-text callback reachable for
		/// native code.
		/// </summary>
		static TextDeletedNativeDelegate TextDeleted_cb_delegate;
		static TextDeletedNativeDelegate TextDeletedVMCallback {
			get {
				if (TextDeleted_cb_delegate == null)
					TextDeleted_cb_delegate = new TextDeletedNativeDelegate (TextDeleted_cb);
				return TextDeleted_cb_delegate;
			}
		}

		static void OverrideTextDeleted (GLib.GType gtype)
		{
			OverrideTextDeleted (gtype, TextDeletedVMCallback);
		}

		static void OverrideTextDeleted (GLib.GType gtype, TextDeletedNativeDelegate callback)
		{
			OverrideVirtualMethod (gtype, "delete-text", callback);
		}

		/// <summary>
		/// Forwards delete-text's start and end positions unchanged to OnTextDeleted. Exceptions,
		/// including a failed wrapper lookup, go to the ExceptionManager.
		/// </summary>
		static void TextDeleted_cb (IntPtr inst, int start_pos, int end_pos)
		{
			try {
				EditableLabel label = GLib.Object.GetObject (inst, false) as EditableLabel;
				label.OnTextDeleted (start_pos, end_pos);
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
			}
		}

		/// <summary>
		/// Override this to intercept deletions. Calling the base chains to the parent class
		/// handler, and omitting that call means the parent handler never runs.
		/// </summary>
		[GLib.DefaultSignalHandler(Type=typeof(Gtk.EditableLabel), ConnectionMethod="OverrideTextDeleted")]
		protected virtual void OnTextDeleted (int start_pos, int end_pos)
		{
			InternalTextDeleted (start_pos, end_pos);
		}

		private void InternalTextDeleted (int start_pos, int end_pos)
		{
			GLib.Value ret = GLib.Value.Empty;
			// The array holds three values: the instance, start_pos and end_pos, in that order.
			GLib.ValueArray inst_and_params = new GLib.ValueArray (3);
			using (var val0 = new GLib.Value (this)) {
				inst_and_params.Append (val0);
				using (var val1 = new GLib.Value (start_pos)) {
					inst_and_params.Append (val1);
					using (var val2 = new GLib.Value (end_pos)) {
						inst_and_params.Append (val2);
						g_signal_chain_from_overridden (inst_and_params.ArrayPtr, ref ret);
					}
				}
			}
		}

		/// <summary>
		/// Uses the same lazy caching for the changed callback, so one delegate serves every
		/// overriding GType.
		/// </summary>
		static ChangedNativeDelegate Changed_cb_delegate;
		static ChangedNativeDelegate ChangedVMCallback {
			get {
				if (Changed_cb_delegate == null)
					Changed_cb_delegate = new ChangedNativeDelegate (Changed_cb);
				return Changed_cb_delegate;
			}
		}

		static void OverrideChanged (GLib.GType gtype)
		{
			OverrideChanged (gtype, ChangedVMCallback);
		}

		static void OverrideChanged (GLib.GType gtype, ChangedNativeDelegate callback)
		{
			OverrideVirtualMethod (gtype, "changed", callback);
		}

		/// <summary>
		/// changed carries no arguments, so only the wrapper lookup and the call to OnChanged
		/// remain.
		/// </summary>
		static void Changed_cb (IntPtr inst)
		{
			try {
				EditableLabel label = GLib.Object.GetObject (inst, false) as EditableLabel;
				label.OnChanged ();
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
			}
		}

		[GLib.DefaultSignalHandler(Type=typeof(Gtk.EditableLabel), ConnectionMethod="OverrideChanged")]
		protected virtual void OnChanged ()
		{
			InternalChanged ();
		}

		private void InternalChanged ()
		{
			GLib.Value ret = GLib.Value.Empty;
			// Only the instance is passed, because the changed signal has no parameters.
			GLib.ValueArray inst_and_params = new GLib.ValueArray (1);
			using (var val0 = new GLib.Value (this)) {
				inst_and_params.Append (val0);
				g_signal_chain_from_overridden (inst_and_params.ArrayPtr, ref ret);
			}
		}

		/// <summary>
		/// Describes the instance layout, built once from Gtk.Widget's fields with nothing added,
		/// so its field offsets match the parent's.
		/// </summary>
		static GLib.AbiStruct _abi_info = null;
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = new GLib.AbiStruct (Gtk.Widget.abi_info.Fields);
				return _abi_info;
			}
		}

		/// <summary>
		/// Describes the class structure layout, likewise built from Gtk.Widget's class layout on
		/// first access and then reused.
		/// </summary>
		static GLib.AbiStruct _class_abi = null;
		public static new GLib.AbiStruct class_abi {
			get {
				if (_class_abi == null)
					_class_abi = new GLib.AbiStruct (Gtk.Widget.class_abi.Fields);
				return _class_abi;
			}
		}

		// End of the ABI representation.

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_editable_label_new(IntPtr str);

		/// <summary>
		/// Each native entry point is resolved when the class's static fields initialize. The Gtk
		/// library is loaded, the symbol address is looked up by name, and that address is turned
		/// into a callable delegate of the matching signature.
		/// </summary>
		static d_gtk_editable_label_new gtk_editable_label_new = FuncLoader.LoadFunction<d_gtk_editable_label_new>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_label_new"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_editable_label_get_editing(IntPtr raw);

		static d_gtk_editable_label_get_editing gtk_editable_label_get_editing = FuncLoader.LoadFunction<d_gtk_editable_label_get_editing>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_label_get_editing"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_label_start_editing(IntPtr raw);

		static d_gtk_editable_label_start_editing gtk_editable_label_start_editing = FuncLoader.LoadFunction<d_gtk_editable_label_start_editing>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_label_start_editing"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_label_stop_editing(IntPtr raw, bool commit);

		static d_gtk_editable_label_stop_editing gtk_editable_label_stop_editing = FuncLoader.LoadFunction<d_gtk_editable_label_stop_editing>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_label_stop_editing"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_editable_label_get_type();

		static d_gtk_editable_label_get_type gtk_editable_label_get_type = FuncLoader.LoadFunction<d_gtk_editable_label_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_label_get_type"));

		/// <summary>
		/// The accessible state enum crosses the boundary as a plain int.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_editable_delegate_get_accessible_platform_state(IntPtr raw, int state);

		static d_gtk_editable_delegate_get_accessible_platform_state gtk_editable_delegate_get_accessible_platform_state = FuncLoader.LoadFunction<d_gtk_editable_delegate_get_accessible_platform_state>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_delegate_get_accessible_platform_state"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_delete_selection(IntPtr raw);

		static d_gtk_editable_delete_selection gtk_editable_delete_selection = FuncLoader.LoadFunction<d_gtk_editable_delete_selection>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_delete_selection"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_delete_text(IntPtr raw, int start_pos, int end_pos);

		/// <summary>
		/// start_pos and end_pos are passed to native code unchanged, with no range checks on the
		/// managed side.
		/// </summary>
		static d_gtk_editable_delete_text gtk_editable_delete_text = FuncLoader.LoadFunction<d_gtk_editable_delete_text>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_delete_text"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_finish_delegate(IntPtr raw);

		static d_gtk_editable_finish_delegate gtk_editable_finish_delegate = FuncLoader.LoadFunction<d_gtk_editable_finish_delegate>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_finish_delegate"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate float d_gtk_editable_get_alignment(IntPtr raw);

		static d_gtk_editable_get_alignment gtk_editable_get_alignment = FuncLoader.LoadFunction<d_gtk_editable_get_alignment>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_get_alignment"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_set_alignment(IntPtr raw, float xalign);

		static d_gtk_editable_set_alignment gtk_editable_set_alignment = FuncLoader.LoadFunction<d_gtk_editable_set_alignment>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_set_alignment"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_editable_get_chars(IntPtr raw, int start_pos, int end_pos);

		static d_gtk_editable_get_chars gtk_editable_get_chars = FuncLoader.LoadFunction<d_gtk_editable_get_chars>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_get_chars"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_editable_get_delegate(IntPtr raw);

		static d_gtk_editable_get_delegate gtk_editable_get_delegate = FuncLoader.LoadFunction<d_gtk_editable_get_delegate>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_get_delegate"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_editable_get_editable(IntPtr raw);

		static d_gtk_editable_get_editable gtk_editable_get_editable = FuncLoader.LoadFunction<d_gtk_editable_get_editable>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_get_editable"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_set_editable(IntPtr raw, bool is_editable);

		static d_gtk_editable_set_editable gtk_editable_set_editable = FuncLoader.LoadFunction<d_gtk_editable_set_editable>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_set_editable"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate int d_gtk_editable_get_position(IntPtr raw);

		static d_gtk_editable_get_position gtk_editable_get_position = FuncLoader.LoadFunction<d_gtk_editable_get_position>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_get_position"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_set_position(IntPtr raw, int position);

		static d_gtk_editable_set_position gtk_editable_set_position = FuncLoader.LoadFunction<d_gtk_editable_set_position>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_set_position"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_editable_get_selection_bounds(IntPtr raw, out int start_pos, out int end_pos);

		static d_gtk_editable_get_selection_bounds gtk_editable_get_selection_bounds = FuncLoader.LoadFunction<d_gtk_editable_get_selection_bounds>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_get_selection_bounds"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_editable_get_text(IntPtr raw);

		/// <summary>
		/// Returns a native string pointer that the Text getter converts but does not free.
		/// </summary>
		static d_gtk_editable_get_text gtk_editable_get_text = FuncLoader.LoadFunction<d_gtk_editable_get_text>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_get_text"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_set_text(IntPtr raw, IntPtr text);

		static d_gtk_editable_set_text gtk_editable_set_text = FuncLoader.LoadFunction<d_gtk_editable_set_text>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_set_text"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_init_delegate(IntPtr raw);

		static d_gtk_editable_init_delegate gtk_editable_init_delegate = FuncLoader.LoadFunction<d_gtk_editable_init_delegate>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_init_delegate"));

		/// <summary>
		/// Takes the text as a native UTF-8 pointer with an explicit byte length, and updates the
		/// position through the ref int.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_insert_text(IntPtr raw, IntPtr text, int length, ref int position);

		static d_gtk_editable_insert_text gtk_editable_insert_text = FuncLoader.LoadFunction<d_gtk_editable_insert_text>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_insert_text"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_select_region(IntPtr raw, int start_pos, int end_pos);

		static d_gtk_editable_select_region gtk_editable_select_region = FuncLoader.LoadFunction<d_gtk_editable_select_region>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_select_region"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_editable_get_enable_undo(IntPtr raw);

		static d_gtk_editable_get_enable_undo gtk_editable_get_enable_undo = FuncLoader.LoadFunction<d_gtk_editable_get_enable_undo>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_get_enable_undo"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_set_enable_undo(IntPtr raw, bool enable_undo);

		static d_gtk_editable_set_enable_undo gtk_editable_set_enable_undo = FuncLoader.LoadFunction<d_gtk_editable_set_enable_undo>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_set_enable_undo"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate int d_gtk_editable_get_max_width_chars(IntPtr raw);

		static d_gtk_editable_get_max_width_chars gtk_editable_get_max_width_chars = FuncLoader.LoadFunction<d_gtk_editable_get_max_width_chars>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_get_max_width_chars"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_set_max_width_chars(IntPtr raw, int n_chars);

		static d_gtk_editable_set_max_width_chars gtk_editable_set_max_width_chars = FuncLoader.LoadFunction<d_gtk_editable_set_max_width_chars>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_set_max_width_chars"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate int d_gtk_editable_get_width_chars(IntPtr raw);

		static d_gtk_editable_get_width_chars gtk_editable_get_width_chars = FuncLoader.LoadFunction<d_gtk_editable_get_width_chars>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_get_width_chars"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_editable_set_width_chars(IntPtr raw, int n_chars);

		static d_gtk_editable_set_width_chars gtk_editable_set_width_chars = FuncLoader.LoadFunction<d_gtk_editable_set_width_chars>(FuncLoader.GetProcAddress(GLibrary.Load(Gtk.Library.Gtk), "gtk_editable_set_width_chars"));

		/// <summary>
		/// Wraps an existing native widget pointer instead of creating a new native object.
		/// </summary>
		public EditableLabel(IntPtr raw) : base(raw) {}

		public EditableLabel(string str) : base (IntPtr.Zero)
		{
			// A managed subclass needs its own registered GType, so it is created through
			// CreateNativeObject, with str as its text property.
			if (GetType () != typeof (EditableLabel)) {
				CreateNativeObject (new string[] { "text" }, new GLib.Value[] { new GLib.Value (str) });
				return;
			}
			// For an exact EditableLabel, str is copied into native memory for
			// gtk_editable_label_new, and that copy is freed once the call returns.
			IntPtr native_str = GLib.Marshaller.StringToPtrGStrdup (str);
			Raw = gtk_editable_label_new(native_str);
			GLib.Marshaller.Free (native_str);
		}


#region Customized extensions
                /// <summary>
                /// Reading calls the native getter directly. Writing instead sets the GObject
                /// "editing" property by name and then disposes the temporary Value.
                /// </summary>
                [GLib.Property ("editing")]
        public bool Editing {
            get {
                return gtk_editable_label_get_editing (Handle);
            }
            set {
                var val = new GLib.Value(value);
                SetProperty("editing", val);
                val.Dispose();
            }
        }

        /// <summary>
        /// Calls the native start function on this widget, with no managed-side check of the
        /// current editing state.
        /// </summary>
        public void StartEditing() {
            gtk_editable_label_start_editing (Handle);
        }

        /// <summary>
        /// commit is forwarded unchanged to the native stop function.
        /// </summary>
        public void StopEditing(bool commit) {
            gtk_editable_label_stop_editing (Handle, commit);
        }

#endregion
		/// <summary>
		/// Queries the native type id on every access and wraps it in a new GType, so nothing is
		/// cached.
		/// </summary>
		public static new GLib.GType GType { 
			get {
				IntPtr raw_ret = gtk_editable_label_get_type();
				var ret = new GLib.GType(raw_ret);
				return ret;
			}
		}
		/// <summary>
		/// The enum is cast to int for the native call, and the native bool is returned as is.
		/// </summary>
		public bool DelegateGetAccessiblePlatformState(Gtk.AccessiblePlatformState state) {
			bool raw_ret = gtk_editable_delegate_get_accessible_platform_state(Handle, (int) state);
			bool ret = raw_ret;
			return ret;
		}

		public void DeleteSelection() {
			gtk_editable_delete_selection(Handle);
		}

		public void DeleteText(int start_pos, int end_pos) {
			gtk_editable_delete_text(Handle, start_pos, end_pos);
		}

		public void FinishDelegate() {
			gtk_editable_finish_delegate(Handle);
		}

		/// <summary>
		/// Uses the direct gtk_editable_get_alignment and gtk_editable_set_alignment calls, while
		/// Xalign below goes through the "xalign" GObject property instead.
		/// </summary>
		public float Alignment { 
			get  {
				float raw_ret = gtk_editable_get_alignment(Handle);
				float ret = raw_ret;
				return ret;
			}
			set  {
				gtk_editable_set_alignment(Handle, value);
			}
		}

		/// <summary>
		/// The native result is converted to a string and released by PtrToStringGFree, so the
		/// caller is left holding no native memory.
		/// </summary>
		public string GetChars(int start_pos, int end_pos) {
			IntPtr raw_ret = gtk_editable_get_chars(Handle, start_pos, end_pos);
			string ret = GLib.Marshaller.PtrToStringGFree(raw_ret);
			return ret;
		}

		/// <summary>
		/// Wraps the native delegate pointer through EditableAdapter. The as cast yields null when
		/// the wrapped object is not an IEditable.
		/// </summary>
		public Gtk.IEditable Delegate { 
			get {
				IntPtr raw_ret = gtk_editable_get_delegate(Handle);
				Gtk.IEditable ret = Gtk.EditableAdapter.GetObject (raw_ret, false) as Gtk.IEditable;
				return ret;
			}
		}

		public bool IsEditable { 
			get  {
				bool raw_ret = gtk_editable_get_editable(Handle);
				bool ret = raw_ret;
				return ret;
			}
			set  {
				gtk_editable_set_editable(Handle, value);
			}
		}

		public int Position { 
			get  {
				int raw_ret = gtk_editable_get_position(Handle);
				int ret = raw_ret;
				return ret;
			}
			set  {
				gtk_editable_set_position(Handle, value);
			}
		}

		public bool GetSelectionBounds(out int start_pos, out int end_pos) {
			bool raw_ret = gtk_editable_get_selection_bounds(Handle, out start_pos, out end_pos);
			bool ret = raw_ret;
			return ret;
		}

		/// <summary>
		/// The getter converts the native string without freeing it. The setter duplicates value
		/// into native memory and frees that copy after gtk_editable_set_text returns.
		/// </summary>
		public string Text { 
			get  {
				IntPtr raw_ret = gtk_editable_get_text(Handle);
				string ret = GLib.Marshaller.Utf8PtrToString (raw_ret);
				return ret;
			}
			set  {
				IntPtr native_value = GLib.Marshaller.StringToPtrGStrdup (value);
				gtk_editable_set_text(Handle, native_value);
				GLib.Marshaller.Free (native_value);
			}
		}

		public void InitDelegate() {
			gtk_editable_init_delegate(Handle);
		}

		/// <summary>
		/// length is the UTF-8 byte count of text, so "ab" gives 2. position is passed by ref, so
		/// the caller sees whatever value the native call leaves in it.
		/// </summary>
		public void InsertText(string text, ref int position) {
			IntPtr native_text = GLib.Marshaller.StringToPtrGStrdup (text);
			gtk_editable_insert_text(Handle, native_text, System.Text.Encoding.UTF8.GetByteCount(text), ref position);
			GLib.Marshaller.Free (native_text);
		}

		public void SelectRegion(int start_pos, int end_pos) {
			gtk_editable_select_region(Handle, start_pos, end_pos);
		}

		/// <summary>
		/// This read-only property is fetched through the generic GObject property API: the Value
		/// is cast to int and disposed before the int is returned.
		/// </summary>
		[GLib.Property ("cursor-position")]
		public int CursorPosition { 
			get {
				GLib.Value val = GetProperty ("cursor-position");
				int ret = (int) val;
				val.Dispose ();
				return ret;
			}
		}

		[GLib.Property ("enable-undo")]
		public bool EnableUndo { 
			get {
				bool raw_ret = gtk_editable_get_enable_undo(Handle);
				bool ret = raw_ret;
				return ret;
			}
			set {
				gtk_editable_set_enable_undo(Handle, value);
			}
		}

		[GLib.Property ("max-width-chars")]
		public int MaxWidthChars { 
			get {
				int raw_ret = gtk_editable_get_max_width_chars(Handle);
				int ret = raw_ret;
				return ret;
			}
			set {
				gtk_editable_set_max_width_chars(Handle, value);
			}
		}

		/// <summary>
		/// Read-only like CursorPosition, using the same get, cast and dispose sequence on the
		/// "selection-bound" property.
		/// </summary>
		[GLib.Property ("selection-bound")]
		public int SelectionBound { 
			get {
				GLib.Value val = GetProperty ("selection-bound");
				int ret = (int) val;
				val.Dispose ();
				return ret;
			}
		}

		[GLib.Property ("width-chars")]
		public int WidthChars { 
			get {
				int raw_ret = gtk_editable_get_width_chars(Handle);
				int ret = raw_ret;
				return ret;
			}
			set {
				gtk_editable_set_width_chars(Handle, value);
			}
		}

		[GLib.Property ("xalign")]
		public float Xalign { 
			get {
				GLib.Value val = GetProperty ("xalign");
				float ret = (float) val;
				val.Dispose ();
				return ret;
			}
			// Wraps value in a GLib.Value, sets the "xalign" property by name and disposes the
			// Value afterwards.
			set {
				GLib.Value val = new GLib.Value(value);
				SetProperty("xalign", val);
				val.Dispose ();
			}
		}

		/// <summary>
		/// Subscribing connects to the native insert-text signal, and TextInsertedArgs is given as
		/// the type to build for each handler's arguments.
		/// </summary>
		[GLib.Signal("insert-text")]
		public event Gtk.TextInsertedHandler TextInserted {
			add {
				this.AddSignalHandler("insert-text", value, typeof (Gtk.TextInsertedArgs));
			}
			remove {
				this.RemoveSignalHandler("insert-text", value);
			}
		}

		[GLib.Signal("delete-text")]
		public event Gtk.TextDeletedHandler TextDeleted {
			add {
				this.AddSignalHandler("delete-text", value, typeof (Gtk.TextDeletedArgs));
			}
			remove {
				this.RemoveSignalHandler("delete-text", value);
			}
		}

		/// <summary>
		/// Uses the plain EventHandler form with no custom args type, because changed carries no
		/// parameters.
		/// </summary>
		[GLib.Signal("changed")]
		public event System.EventHandler Changed {
			add {
				this.AddSignalHandler("changed", value);
			}
			remove {
				this.RemoveSignalHandler("changed", value);
			}
		}
	}
}
