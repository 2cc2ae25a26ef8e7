// Stand-in for the outside GLib binding layer: the native GLib, GObject and GIO entry points that
// the stand-in classes call, written from the library's callers.
namespace GLib {
	using System;
	using System.Runtime.InteropServices;

	internal static class Native {
		/// <summary>
		/// Fixed Linux library names, so these imports resolve only where those files are found,
		/// while the binding library picks the name for each platform.
		/// </summary>
		internal const string GLibLib = "libglib-2.0.so.0";
		internal const string GObjectLib = "libgobject-2.0.so.0";
		internal const string GioLib = "libgio-2.0.so.0";

		[DllImport (GLibLib)] internal static extern IntPtr g_malloc0 (UIntPtr size);
		[DllImport (GLibLib)] internal static extern void g_free (IntPtr mem);
		[DllImport (GLibLib)] internal static extern IntPtr g_strdup (IntPtr str);
		[DllImport (GLibLib)] internal static extern uint g_idle_add (IdleFunc function, IntPtr data);
		[DllImport (GLibLib)] internal static extern IntPtr g_quark_to_string (uint quark);
		[DllImport (GLibLib)] internal static extern void g_error_free (IntPtr error);
		[DllImport (GLibLib)] internal static extern IntPtr g_variant_ref_sink (IntPtr value);
		[DllImport (GLibLib)] internal static extern void g_variant_unref (IntPtr value);
		[DllImport (GLibLib)] internal static extern IntPtr g_variant_new_uint32 (uint value);

		[DllImport (GioLib)] internal static extern IntPtr g_file_new_for_path (IntPtr path);
		[DllImport (GioLib)] internal static extern IntPtr g_file_get_type ();
		[DllImport (GioLib)] internal static extern IntPtr g_file_get_path (IntPtr file);
		[DllImport (GioLib)] internal static extern IntPtr g_file_get_uri (IntPtr file);
		[DllImport (GioLib)] internal static extern IntPtr g_cancellable_new ();
		[DllImport (GioLib)] internal static extern void g_cancellable_cancel (IntPtr cancellable);
		[DllImport (GioLib)] internal static extern IntPtr g_async_result_get_type ();
		[DllImport (GioLib)] internal static extern IntPtr g_list_model_get_type ();
		[DllImport (GioLib)] internal static extern IntPtr g_list_model_get_item_type (IntPtr list);
		[DllImport (GioLib)] internal static extern uint g_list_model_get_n_items (IntPtr list);
		[DllImport (GioLib)] internal static extern IntPtr g_list_model_get_item (IntPtr list, uint position);
		[DllImport (GioLib)] internal static extern IntPtr g_list_model_get_object (IntPtr list, uint position);
		[DllImport (GioLib)] internal static extern void g_list_model_items_changed (IntPtr list, uint position, uint removed, uint added);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		internal delegate bool IdleFunc (IntPtr data);

		[DllImport (GObjectLib)] internal static extern IntPtr g_object_ref (IntPtr obj);
		[DllImport (GObjectLib)] internal static extern void g_object_unref (IntPtr obj);
		[DllImport (GObjectLib)] internal static extern IntPtr g_object_ref_sink (IntPtr obj);
		[DllImport (GObjectLib)] internal static extern bool g_object_is_floating (IntPtr obj);
		[DllImport (GObjectLib)] internal static extern void g_object_add_toggle_ref (IntPtr obj, ToggleNotify notify, IntPtr data);
		[DllImport (GObjectLib)] internal static extern void g_object_remove_toggle_ref (IntPtr obj, ToggleNotify notify, IntPtr data);
		[DllImport (GObjectLib)] internal static extern IntPtr g_object_new_with_properties (IntPtr type, uint n, IntPtr[] names, Value[] values);
		[DllImport (GObjectLib)] internal static extern void g_object_get_property (IntPtr obj, IntPtr name, ref Value value);
		[DllImport (GObjectLib)] internal static extern void g_object_set_property (IntPtr obj, IntPtr name, ref Value value);
		[DllImport (GObjectLib)] internal static extern IntPtr g_object_class_find_property (IntPtr klass, IntPtr name);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		internal delegate void ToggleNotify (IntPtr data, IntPtr obj, bool is_last_ref);

		[DllImport (GObjectLib)] internal static extern IntPtr g_type_name (IntPtr type);
		[DllImport (GObjectLib)] internal static extern IntPtr g_type_from_name (IntPtr name);
		[DllImport (GObjectLib)] internal static extern IntPtr g_type_parent (IntPtr type);
		[DllImport (GObjectLib)] internal static extern IntPtr g_type_fundamental (IntPtr type);
		[DllImport (GObjectLib)] internal static extern bool g_type_is_a (IntPtr type, IntPtr is_a);
		[DllImport (GObjectLib)] internal static extern IntPtr g_type_class_ref (IntPtr type);
		[DllImport (GObjectLib)] internal static extern IntPtr g_type_default_interface_ref (IntPtr type);
		[DllImport (GObjectLib)] internal static extern bool g_type_check_instance_is_a (IntPtr instance, IntPtr type);
		[DllImport (GObjectLib)] internal static extern void g_type_query (IntPtr type, out TypeQuery query);
		[DllImport (GObjectLib)] internal static extern IntPtr g_type_register_static_simple (IntPtr parent, IntPtr name, uint class_size, ClassInitFunc class_init, uint instance_size, IntPtr instance_init, int flags);
		[DllImport (GObjectLib)] internal static extern void g_type_add_interface_static (IntPtr type, IntPtr iface, ref InterfaceInfo info);
		[DllImport (GObjectLib)] internal static extern IntPtr g_type_interface_prerequisites (IntPtr iface, out uint n_prerequisites);

		[StructLayout (LayoutKind.Sequential)]
		internal struct TypeQuery {
			public IntPtr type;
			public IntPtr type_name;
			public uint class_size;
			public uint instance_size;
		}

		[StructLayout (LayoutKind.Sequential)]
		internal struct InterfaceInfo {
			public GInterfaceInitHandler init;
			public IntPtr finalize;
			public IntPtr data;
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		internal delegate void ClassInitFunc (IntPtr klass, IntPtr data);

		[DllImport (GObjectLib)] internal static extern void g_value_init (ref Value val, IntPtr type);
		[DllImport (GObjectLib)] internal static extern void g_value_unset (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_copy (ref Value src, ref Value dest);
		[DllImport (GObjectLib)] internal static extern void g_value_set_boolean (ref Value val, bool v);
		[DllImport (GObjectLib)] internal static extern bool g_value_get_boolean (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_int (ref Value val, int v);
		[DllImport (GObjectLib)] internal static extern int g_value_get_int (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_uint (ref Value val, uint v);
		[DllImport (GObjectLib)] internal static extern uint g_value_get_uint (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_int64 (ref Value val, long v);
		[DllImport (GObjectLib)] internal static extern long g_value_get_int64 (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_uint64 (ref Value val, ulong v);
		[DllImport (GObjectLib)] internal static extern ulong g_value_get_uint64 (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_long (ref Value val, IntPtr v);
		[DllImport (GObjectLib)] internal static extern IntPtr g_value_get_long (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_ulong (ref Value val, UIntPtr v);
		[DllImport (GObjectLib)] internal static extern UIntPtr g_value_get_ulong (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_float (ref Value val, float v);
		[DllImport (GObjectLib)] internal static extern float g_value_get_float (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_double (ref Value val, double v);
		[DllImport (GObjectLib)] internal static extern double g_value_get_double (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_string (ref Value val, IntPtr v);
		[DllImport (GObjectLib)] internal static extern IntPtr g_value_get_string (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_enum (ref Value val, int v);
		[DllImport (GObjectLib)] internal static extern int g_value_get_enum (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_flags (ref Value val, uint v);
		[DllImport (GObjectLib)] internal static extern uint g_value_get_flags (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_object (ref Value val, IntPtr v);
		[DllImport (GObjectLib)] internal static extern IntPtr g_value_get_object (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_boxed (ref Value val, IntPtr v);
		[DllImport (GObjectLib)] internal static extern IntPtr g_value_get_boxed (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_pointer (ref Value val, IntPtr v);
		[DllImport (GObjectLib)] internal static extern IntPtr g_value_get_pointer (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_gtype (ref Value val, IntPtr v);
		[DllImport (GObjectLib)] internal static extern IntPtr g_value_get_gtype (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_variant (ref Value val, IntPtr v);
		[DllImport (GObjectLib)] internal static extern IntPtr g_value_get_variant (ref Value val);
		[DllImport (GObjectLib)] internal static extern void g_value_set_param (ref Value val, IntPtr v);
		[DllImport (GObjectLib)] internal static extern IntPtr g_value_get_param (ref Value val);
		[DllImport (GObjectLib)] internal static extern IntPtr g_strv_get_type ();
		[DllImport (GObjectLib)] internal static extern IntPtr g_gtype_get_type ();

		[DllImport (GObjectLib)] internal static extern uint g_signal_lookup (IntPtr name, IntPtr itype);
		[DllImport (GObjectLib)] internal static extern void g_signal_query (uint signal_id, out SignalQuery query);
		[DllImport (GObjectLib)] internal static extern void g_signal_override_class_closure (uint signal_id, IntPtr instance_type, IntPtr closure);
		[DllImport (GObjectLib)] internal static extern void g_signal_chain_from_overridden (IntPtr instance_and_params, ref Value return_value);
		[DllImport (GObjectLib)] internal static extern UIntPtr g_signal_connect_closure (IntPtr instance, IntPtr detailed_signal, IntPtr closure, bool after);
		[DllImport (GObjectLib)] internal static extern void g_signal_handler_disconnect (IntPtr instance, UIntPtr handler_id);
		[DllImport (GObjectLib)] internal static extern bool g_signal_handler_is_connected (IntPtr instance, UIntPtr handler_id);
		[DllImport (GObjectLib)] internal static extern IntPtr g_closure_new_simple (uint sizeof_closure, IntPtr data);
		[DllImport (GObjectLib)] internal static extern void g_closure_set_marshal (IntPtr closure, ClosureMarshal marshal);
		[DllImport (GObjectLib, EntryPoint = "g_closure_set_marshal")] internal static extern void g_closure_set_marshal_ptr (IntPtr closure, IntPtr marshal);
		[DllImport (GObjectLib)] internal static extern void g_closure_add_finalize_notifier (IntPtr closure, IntPtr data, ClosureNotify notify);
		[DllImport (GObjectLib)] internal static extern IntPtr g_cclosure_new (IntPtr callback, IntPtr data, IntPtr destroy);

		static IntPtr generic_marshal;
		/// <summary>The address of GObject's libffi marshaller, which calls a C callback with the signal's arguments.</summary>
		internal static IntPtr GenericMarshal {
			get {
				if (generic_marshal == IntPtr.Zero)
					generic_marshal = NativeLibrary.GetExport (NativeLibrary.Load (GObjectLib), "g_cclosure_marshal_generic");
				return generic_marshal;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		internal delegate void ClosureMarshal (IntPtr closure, IntPtr return_value, uint n_param_values, IntPtr param_values, IntPtr invocation_hint, IntPtr marshal_data);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		internal delegate void ClosureNotify (IntPtr data, IntPtr closure);

		[StructLayout (LayoutKind.Sequential)]
		internal struct SignalQuery {
			public uint signal_id;
			public IntPtr signal_name;
			public IntPtr itype;
			public int signal_flags;
			public IntPtr return_type;
			public uint n_params;
			public IntPtr param_types;
		}
	}
}
