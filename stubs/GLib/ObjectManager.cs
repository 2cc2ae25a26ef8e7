// Stand-in for the outside GLib binding layer: the table of managed wrappers kept alive by toggle
// references, deferred releases on the main context, and managed subclasses registered as native
// types, written from the library's callers.
namespace GLib {
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Runtime.InteropServices;

	internal static class ObjectManager {
		static readonly Dictionary<IntPtr, GCHandle> wrappers = new Dictionary<IntPtr, GCHandle> ();
		static readonly Native.ToggleNotify toggle_notify = ToggleNotify;
		static readonly List<object> kept = new List<object> ();

		[ThreadStatic] internal static Object Constructing;

		internal static void KeepAlive (object o)
		{
			lock (kept)
				kept.Add (o);
		}

		internal static Object Lookup (IntPtr handle)
		{
			lock (wrappers) {
				if (wrappers.TryGetValue (handle, out GCHandle gch))
					return gch.Target as Object;
			}
			return null;
		}

		/// <summary>
		/// Makes obj the wrapper of handle, taking over the reference the caller holds as a
		/// toggle reference: the wrapper is held strongly while native code holds the instance
		/// too, and weakly while it is the only holder.
		/// </summary>
		internal static void Attach (IntPtr handle, Object obj)
		{
			lock (wrappers) {
				if (wrappers.TryGetValue (handle, out GCHandle old))
					old.Free ();
				wrappers [handle] = GCHandle.Alloc (obj, GCHandleType.Normal);
			}
			Native.g_object_add_toggle_ref (handle, toggle_notify, IntPtr.Zero);
			Native.g_object_unref (handle);
			// With no other holder the unref above gave no toggle notification.
			if (Marshal.ReadInt32 (handle, IntPtr.Size) == 1)
				ToggleNotify (IntPtr.Zero, handle, true);
		}

		static void ToggleNotify (IntPtr data, IntPtr handle, bool is_last_ref)
		{
			lock (wrappers) {
				if (!wrappers.TryGetValue (handle, out GCHandle gch))
					return;
				object target = gch.Target;
				if (target == null)
					return;
				gch.Free ();
				wrappers [handle] = GCHandle.Alloc (target, is_last_ref ? GCHandleType.Weak : GCHandleType.Normal);
			}
		}

		/// <summary>Drops the table entry of a wrapper that is gone or disposed.</summary>
		internal static void Forget (IntPtr handle, Object obj)
		{
			lock (wrappers) {
				if (wrappers.TryGetValue (handle, out GCHandle gch)) {
					object target = gch.Target;
					if (target == null || target == obj) {
						gch.Free ();
						wrappers.Remove (handle);
					}
				}
			}
		}

		/// <summary>
		/// Drops the reference of a collected wrapper. Unless a new wrapper took its place, it is
		/// the instance's wrapper again until then, so that the calls native code makes on the
		/// instance while disposing it (a C# class's virtual methods) reach it.
		/// </summary>
		internal static void Release (IntPtr handle, Object obj)
		{
			lock (wrappers) {
				if (wrappers.TryGetValue (handle, out GCHandle gch) && gch.Target == null) {
					gch.Free ();
					wrappers [handle] = GCHandle.Alloc (obj, GCHandleType.Normal);
				}
			}
			ReleaseToggleRef (handle);
			Forget (handle, obj);
		}

		internal static void ReleaseToggleRef (IntPtr handle)
		{
			Native.g_object_remove_toggle_ref (handle, toggle_notify, IntPtr.Zero);
		}

		static readonly Queue<Action> pending = new Queue<Action> ();
		static readonly Native.IdleFunc idle_func = RunPending;
		static bool idle_queued;

		/// <summary>Runs action on the thread that next iterates the default main context.</summary>
		internal static void QueueOnMainContext (Action action)
		{
			lock (pending) {
				pending.Enqueue (action);
				if (idle_queued)
					return;
				idle_queued = true;
			}
			Native.g_idle_add (idle_func, IntPtr.Zero);
		}

		static bool RunPending (IntPtr data)
		{
			while (true) {
				Action action;
				lock (pending) {
					if (pending.Count == 0) {
						idle_queued = false;
						return false;
					}
					action = pending.Dequeue ();
				}
				try {
					action ();
				} catch (Exception e) {
					ExceptionManager.RaiseUnhandledException (e, false);
				}
			}
		}

		static readonly Native.ClassInitFunc class_init = ClassInit;

		/// <summary>
		/// Registers a managed subclass as a native type derived from its nearest native
		/// ancestor, with the native interfaces whose implementor interfaces it implements.
		/// </summary>
		internal static GType RegisterSubclass (Type type)
		{
			GType parent = GType.LookupGType (type.BaseType);
			string name = "Managed_" + System.Text.RegularExpressions.Regex.Replace (type.FullName, "[^A-Za-z0-9_]", "_");
			for (int i = 1; GType.FromName (name).Val != IntPtr.Zero; i++)
				name = name + "_" + i;
			Native.g_type_query (parent.Val, out Native.TypeQuery query);
			IntPtr native_name = Marshaller.StringToPtrGStrdup (name);
			GType gtype = new GType (Native.g_type_register_static_simple (parent.Val, native_name, query.class_size, class_init, query.instance_size, IntPtr.Zero, 0));
			GType.Register (gtype, type);

			var inherited = new HashSet<Type> (type.BaseType.GetInterfaces ());
			var adapters = new List<GInterfaceAdapter> ();
			foreach (Type iface in type.GetInterfaces ()) {
				if (inherited.Contains (iface))
					continue;
				var attr = iface.GetCustomAttribute<GInterfaceAttribute> ();
				if (attr != null)
					adapters.Add ((GInterfaceAdapter) Activator.CreateInstance (attr.Adapter));
			}
			// An interface goes on after the interfaces it requires (GtkSymbolicPaintable after
			// GdkPaintable), as GLib only adds an interface whose prerequisites the type has.
			while (adapters.Count > 0) {
				GInterfaceAdapter adapter = adapters.Find (a => HasPrerequisites (gtype, a.GInterfaceGType)) ?? adapters [0];
				adapters.Remove (adapter);
				var info = new Native.InterfaceInfo { init = adapter.InitHandler };
				KeepAlive (adapter);
				Native.g_type_add_interface_static (gtype.Val, adapter.GInterfaceGType.Val, ref info);
			}
			return gtype;
		}

		static bool HasPrerequisites (GType gtype, GType iface)
		{
			IntPtr prerequisites = Native.g_type_interface_prerequisites (iface.Val, out uint n);
			bool ret = true;
			for (int i = 0; i < n; i++)
				ret &= gtype.IsA (new GType (Marshal.ReadIntPtr (prerequisites, i * IntPtr.Size)));
			Native.g_free (prerequisites);
			return ret;
		}

		/// <summary>
		/// Installs each virtual method the managed type overrides through the ConnectionMethod
		/// its DefaultSignalHandler names.
		/// </summary>
		static void ClassInit (IntPtr klass, IntPtr data)
		{
			try {
				GType gtype = new GType (Marshal.ReadIntPtr (klass));
				Type type = GType.LookupType (gtype);
				var done = new HashSet<string> ();
				foreach (MethodInfo m in type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					MethodInfo definition = m.GetBaseDefinition ();
					if (definition == m)
						continue;
					var attr = definition.GetCustomAttribute<DefaultSignalHandlerAttribute> ();
					if (attr == null || !done.Add (attr.Type.FullName + "." + attr.ConnectionMethod))
						continue;
					MethodInfo connect = attr.Type.GetMethod (attr.ConnectionMethod, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof (GType) }, null);
					if (connect == null)
						throw new MissingMethodException (attr.Type.FullName, attr.ConnectionMethod);
					connect.Invoke (null, new object[] { gtype });
				}
			} catch (Exception e) {
				ExceptionManager.RaiseUnhandledException (e is TargetInvocationException ? e.InnerException : e, false);
			}
		}
	}
}
