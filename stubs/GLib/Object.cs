// Stand-in for the outside GLib binding layer: the managed wrapper of a GObject instance, one per
// native instance, with properties, signals and class closures, written from the library's callers.
namespace GLib {
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public class Object : IWrapper, IDisposable {
		IntPtr handle;
		List<SignalClosure> closures;

		protected Object ()
		{
		}

		public Object (IntPtr raw)
		{
			Raw = raw;
		}

		/// <summary>
		/// The wrapper of a native instance: the existing one, else a new one of the most derived
		/// managed type known for its native type. With owned, the caller's reference passes to
		/// the wrapper.
		/// </summary>
		public static Object GetObject (IntPtr o, bool owned)
		{
			if (o == IntPtr.Zero)
				return null;
			Object obj = ObjectManager.Lookup (o);
			if (obj == null && ObjectManager.Constructing != null && ObjectManager.Constructing.handle == IntPtr.Zero) {
				// A native call back into the instance that is being constructed.
				obj = ObjectManager.Constructing;
				obj.Raw = o;
			}
			if (obj != null) {
				if (owned)
					Native.g_object_unref (o);
				return obj;
			}
			GType gtype = new GType (Marshal.ReadIntPtr (Marshal.ReadIntPtr (o)));
			Type type = GType.LookupType (gtype);
			if (!owned && !Native.g_object_is_floating (o))
				Native.g_object_ref (o);
			return (Object) Activator.CreateInstance (type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new object[] { o }, null);
		}

		public static Object GetObject (IntPtr o)
		{
			return GetObject (o, false);
		}

		~Object ()
		{
			// Only a wrapper that nothing native needs any more is collected: its reference is
			// dropped on the thread that runs the main context, where it stays the instance's
			// wrapper while the instance is disposed.
			IntPtr raw = handle;
			if (raw == IntPtr.Zero)
				return;
			ObjectManager.QueueOnMainContext (() => ObjectManager.Release (raw, this));
		}

		public virtual void Dispose ()
		{
			IntPtr raw = handle;
			if (raw == IntPtr.Zero)
				return;
			handle = IntPtr.Zero;
			ObjectManager.Forget (raw, this);
			ObjectManager.ReleaseToggleRef (raw);
			GC.SuppressFinalize (this);
		}

		/// <summary>
		/// Setting the pointer of a newly made instance takes the caller's reference (sinking a
		/// floating one) and makes the wrapper the instance's one managed peer.
		/// </summary>
		protected IntPtr Raw {
			get { return handle; }
			set {
				if (value == IntPtr.Zero || value == handle)
					return;
				handle = value;
				if (Native.g_object_is_floating (value))
					Native.g_object_ref_sink (value);
				ObjectManager.Attach (value, this);
			}
		}

		public virtual IntPtr Handle {
			get { return handle; }
		}

		/// <summary>The handle with a new reference, for a call that takes ownership.</summary>
		public IntPtr OwnedHandle {
			get { return handle == IntPtr.Zero ? IntPtr.Zero : Native.g_object_ref (handle); }
		}

		public static GType GType {
			get { return GType.Object; }
		}

		public GType NativeType {
			get { return new GType (Marshal.ReadIntPtr (Marshal.ReadIntPtr (handle))); }
		}

		/// <summary>The native type of this instance's managed type, registering a managed subclass on first use.</summary>
		protected internal GType LookupGType ()
		{
			if (handle != IntPtr.Zero)
				return NativeType;
			return GType.LookupGType (GetType ());
		}

		/// <summary>Creates the native instance of this object's own type with the given construct properties.</summary>
		protected virtual void CreateNativeObject (string[] names, Value[] vals)
		{
			GType gtype = GType.LookupGType (GetType ());
			IntPtr[] native_names = new IntPtr [names.Length];
			for (int i = 0; i < names.Length; i++)
				native_names [i] = Marshaller.StringToPtrGStrdup (names [i]);
			ObjectManager.Constructing = this;
			try {
				Raw = Native.g_object_new_with_properties (gtype.Val, (uint) names.Length, native_names, vals);
			} finally {
				ObjectManager.Constructing = null;
				foreach (IntPtr p in native_names)
					Marshaller.Free (p);
				foreach (Value v in vals)
					v.Dispose ();
			}
		}

		public Value GetProperty (string name)
		{
			IntPtr native_name = Marshaller.StringToPtrGStrdup (name);
			try {
				IntPtr pspec = Native.g_object_class_find_property (Marshal.ReadIntPtr (handle), native_name);
				if (pspec == IntPtr.Zero)
					throw new ArgumentException ("No property " + name + " on " + NativeType.Name);
				// GParamSpec: g_type_instance, name, flags, value_type.
				Value val = new Value (new GType (Marshal.ReadIntPtr (pspec, 3 * IntPtr.Size)));
				Native.g_object_get_property (handle, native_name, ref val);
				return val;
			} finally {
				Marshaller.Free (native_name);
			}
		}

		public void SetProperty (string name, Value val)
		{
			IntPtr native_name = Marshaller.StringToPtrGStrdup (name);
			Native.g_object_set_property (handle, native_name, ref val);
			Marshaller.Free (native_name);
		}

		public void AddSignalHandler (string detailed_signal, Delegate handler)
		{
			AddSignalHandler (detailed_signal, handler, typeof (SignalArgs));
		}

		/// <summary>
		/// Connects a C# handler: it gets (sender, args) with args.Args holding the signal's
		/// parameters, and args.RetVal goes back as the signal's return value.
		/// </summary>
		public void AddSignalHandler (string detailed_signal, Delegate handler, Type args_type)
		{
			if (handler == null)
				return;
			if (closures == null)
				closures = new List<SignalClosure> ();
			var closure = new SignalClosure (this, detailed_signal, handler, args_type);
			closures.Add (closure);
			closure.Connect ();
		}

		public void RemoveSignalHandler (string detailed_signal, Delegate handler)
		{
			if (closures == null || handler == null)
				return;
			for (int i = closures.Count - 1; i >= 0; i--) {
				SignalClosure c = closures [i];
				if (c.Name == detailed_signal && c.Handler.Equals (handler)) {
					closures.RemoveAt (i);
					c.Disconnect ();
					return;
				}
			}
		}

		/// <summary>
		/// Installs callback as the class closure of the signal for gtype; the callback takes the
		/// instance and the signal's parameters as native values.
		/// </summary>
		protected internal static void OverrideVirtualMethod (GType gtype, string name, Delegate callback)
		{
			IntPtr native_name = Marshaller.StringToPtrGStrdup (name);
			uint signal_id = Native.g_signal_lookup (native_name, gtype.Val);
			Marshaller.Free (native_name);
			if (signal_id == 0)
				throw new ArgumentException ("No signal " + name + " on " + gtype.Name);
			ObjectManager.KeepAlive (callback);
			IntPtr closure = Native.g_cclosure_new (Marshal.GetFunctionPointerForDelegate (callback), IntPtr.Zero, IntPtr.Zero);
			Native.g_closure_set_marshal_ptr (closure, Native.GenericMarshal);
			Native.g_signal_override_class_closure (signal_id, gtype.Val, closure);
		}

		/// <summary>Runs the class closure the override replaced, with the instance first in the array.</summary>
		protected static void g_signal_chain_from_overridden (IntPtr instance_and_params, ref Value return_value)
		{
			Native.g_signal_chain_from_overridden (instance_and_params, ref return_value);
		}

		static AbiStruct _class_abi;
		/// <summary>GObjectClass.</summary>
		public static AbiStruct class_abi {
			get {
				if (_class_abi == null) {
					uint p = (uint) IntPtr.Size;
					var fields = new List<AbiField> ();
					string[] names = { "g_type_class", "construct_properties", "constructor", "set_property", "get_property", "dispose", "finalize", "dispatch_properties_changed", "notify", "constructed", "flags", "n_construct_properties", "pspecs", "n_pspecs" };
					for (int i = 0; i < names.Length; i++)
						fields.Add (new AbiField (names [i], -1, p, i == 0 ? null : names [i - 1], i + 1 < names.Length ? names [i + 1] : "pdummy", p, 0));
					fields.Add (new AbiField ("pdummy", -1, 3 * p, "n_pspecs", null, p, 0));
					_class_abi = new AbiStruct (fields);
				}
				return _class_abi;
			}
		}

		static AbiStruct _abi_info;
		/// <summary>GObject.</summary>
		public static AbiStruct abi_info {
			get {
				if (_abi_info == null) {
					uint p = (uint) IntPtr.Size;
					_abi_info = new AbiStruct (new List<AbiField> {
						new AbiField ("g_type_instance", -1, p, null, "ref_count", p, 0),
						new AbiField ("ref_count", -1, 4, "g_type_instance", "qdata", 4, 0),
						new AbiField ("qdata", -1, p, "ref_count", null, p, 0),
					});
				}
				return _abi_info;
			}
		}

		public override bool Equals (object o)
		{
			return o is Object && ((Object) o).Handle == Handle;
		}

		public override int GetHashCode ()
		{
			return Handle.GetHashCode ();
		}
	}
}
