// Stand-in for the outside GLib binding layer: the small types the generated code names (the
// wrapper interface, attributes, signal arguments, callbacks and errors), written from its callers.
namespace GLib {
	using System;
	using System.Runtime.InteropServices;

	public interface IWrapper {
		IntPtr Handle { get; }
	}

	[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
	public delegate void DestroyNotify (IntPtr data);

	[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
	public delegate void GInterfaceInitHandler (IntPtr iface_ptr, IntPtr data);

	/// <summary>Marks a native callback type as using the C calling convention.</summary>
	public sealed class CDeclCallbackAttribute : Attribute {}

	/// <summary>Names the native property a wrapper property reads and writes.</summary>
	[AttributeUsage (AttributeTargets.Property)]
	public sealed class PropertyAttribute : Attribute {
		public PropertyAttribute (string name) { Name = name; }
		public string Name { get; }
	}

	/// <summary>Names the native signal a wrapper event connects to.</summary>
	[AttributeUsage (AttributeTargets.Event)]
	public sealed class SignalAttribute : Attribute {
		public SignalAttribute (string cname) { CName = cname; }
		public string CName { get; }
	}

	/// <summary>
	/// Marks a virtual method whose override in a managed subclass is installed into the native
	/// class by the static method ConnectionMethod of Type.
	/// </summary>
	[AttributeUsage (AttributeTargets.Method)]
	public sealed class DefaultSignalHandlerAttribute : Attribute {
		public Type Type { get; set; }
		public string ConnectionMethod { get; set; }
	}

	/// <summary>Names the adapter that installs a native interface on a managed subclass.</summary>
	[AttributeUsage (AttributeTargets.Interface)]
	public sealed class GInterfaceAttribute : Attribute {
		public GInterfaceAttribute (Type adapter) { Adapter = adapter; }
		public Type Adapter { get; }
	}

	/// <summary>The parameters of a signal emission, and the value handed back to native code.</summary>
	public class SignalArgs : EventArgs {
		public object[] Args { get; set; }
		public object RetVal { get; set; }
	}

	public class UnhandledExceptionArgs : System.UnhandledExceptionEventArgs {
		public UnhandledExceptionArgs (Exception e, bool is_terminal) : base (e, is_terminal) {}
		public bool ExitApplication { get; set; }
	}

	public delegate void UnhandledExceptionHandler (UnhandledExceptionArgs args);

	/// <summary>
	/// Exceptions from managed code called by native code end here instead of unwinding through
	/// native frames.
	/// </summary>
	public static class ExceptionManager {
		public static event UnhandledExceptionHandler UnhandledException;

		public static void RaiseUnhandledException (Exception e, bool is_terminal)
		{
			var handler = UnhandledException;
			if (handler == null) {
				Console.Error.WriteLine ("Unhandled exception in a native callback: " + e);
				if (is_terminal)
					Environment.Exit (1);
				return;
			}
			var args = new UnhandledExceptionArgs (e, is_terminal) { ExitApplication = is_terminal };
			handler (args);
			if (args.ExitApplication)
				Environment.Exit (1);
		}
	}

	/// <summary>A GError turned into an exception; the native error is freed.</summary>
	public class GException : Exception {
		public GException (IntPtr error) : base (ReadMessage (error, out int code, out string domain))
		{
			Code = code;
			Domain = domain;
			Native.g_error_free (error);
		}

		public int Code { get; }
		public string Domain { get; }

		static string ReadMessage (IntPtr error, out int code, out string domain)
		{
			domain = Marshaller.Utf8PtrToString (Native.g_quark_to_string ((uint) Marshal.ReadInt32 (error)));
			code = Marshal.ReadInt32 (error, 4);
			return Marshaller.Utf8PtrToString (Marshal.ReadIntPtr (error, 8));
		}
	}
}
