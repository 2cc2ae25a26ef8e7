// Stand-in for the outside GLib binding layer: a C# event handler connected to a native signal
// through a closure whose marshaller converts the signal's values, written from the callers.
namespace GLib {
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	internal class SignalClosure {
		static readonly Native.ClosureMarshal marshal = Marshal;
		static readonly Native.ClosureNotify finalize = Finalize;

		readonly IntPtr instance;
		readonly Type args_type;
		UIntPtr id;
		internal readonly string Name;
		internal readonly Delegate Handler;

		internal SignalClosure (Object obj, string name, Delegate handler, Type args_type)
		{
			instance = obj.Handle;
			Name = name;
			Handler = handler;
			this.args_type = args_type;
		}

		internal void Connect ()
		{
			IntPtr data = GCHandle.ToIntPtr (GCHandle.Alloc (this));
			IntPtr closure = Native.g_closure_new_simple ((uint) (4 * IntPtr.Size), data);
			Native.g_closure_set_marshal (closure, marshal);
			Native.g_closure_add_finalize_notifier (closure, data, finalize);
			IntPtr native_name = Marshaller.StringToPtrGStrdup (Name);
			id = Native.g_signal_connect_closure (instance, native_name, closure, false);
			Marshaller.Free (native_name);
			if (id == UIntPtr.Zero)
				throw new ArgumentException ("No signal " + Name + " on this instance");
		}

		internal void Disconnect ()
		{
			if (Native.g_signal_handler_is_connected (instance, id))
				Native.g_signal_handler_disconnect (instance, id);
		}

		static void Finalize (IntPtr data, IntPtr closure)
		{
			GCHandle.FromIntPtr (data).Free ();
		}

		static unsafe void Marshal (IntPtr closure, IntPtr return_value, uint n_param_values, IntPtr param_values, IntPtr hint, IntPtr marshal_data)
		{
			try {
				// GClosure: the flag bits, the marshaller, then the data.
				IntPtr data = System.Runtime.InteropServices.Marshal.ReadIntPtr (closure, 2 * IntPtr.Size);
				var self = (SignalClosure) GCHandle.FromIntPtr (data).Target;
				Value* values = (Value*) param_values;
				object sender = values [0].Val;
				object[] args = new object [n_param_values - 1];
				for (int i = 1; i < n_param_values; i++)
					args [i - 1] = values [i].Val;
				var signal_args = (SignalArgs) Activator.CreateInstance (self.args_type);
				signal_args.Args = args;
				try {
					self.Handler.DynamicInvoke (sender, signal_args);
				} catch (TargetInvocationException e) {
					throw e.InnerException;
				}
				if (return_value != IntPtr.Zero && signal_args.RetVal != null)
					((Value*) return_value)->Set (signal_args.RetVal);
			} catch (Exception e) {
				ExceptionManager.RaiseUnhandledException (e, false);
			}
		}
	}

	/// <summary>An array of native values, the instance first, for chaining up a signal.</summary>
	public class ValueArray : IDisposable {
		IntPtr array;
		uint count;
		readonly uint capacity;

		public ValueArray (uint n_preallocs)
		{
			capacity = n_preallocs;
			array = Native.g_malloc0 (new UIntPtr ((ulong) (n_preallocs * System.Runtime.InteropServices.Marshal.SizeOf<Value> ())));
		}

		public IntPtr ArrayPtr {
			get { return array; }
		}

		public unsafe void Append (Value val)
		{
			// Appending beyond the count given to the constructor throws in this stub, unlike
			// GLib's GValueArray, which grows to take more values.
			if (count == capacity)
				throw new InvalidOperationException ("The value array is full");
			Value* slot = (Value*) array + count;
			Native.g_value_init (ref *slot, val.GType.Val);
			Native.g_value_copy (ref val, ref *slot);
			count++;
		}

		~ValueArray ()
		{
			Dispose ();
		}

		public unsafe void Dispose ()
		{
			if (array == IntPtr.Zero)
				return;
			for (uint i = 0; i < count; i++)
				((Value*) array + i)->Dispose ();
			Native.g_free (array);
			array = IntPtr.Zero;
			GC.SuppressFinalize (this);
		}
	}
}
