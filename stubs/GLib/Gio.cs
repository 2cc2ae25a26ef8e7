// Stand-in for the outside GIO binding layer: files, cancellables, asynchronous results and their
// callbacks, written from the library's callers.
namespace GLib {
	using System;
	using System.Runtime.InteropServices;

	public interface IFile : IWrapper {
		string Path { get; }
		string Uri { get; }
	}

	/// <summary>A native GFile, made from a path or found behind a handle.</summary>
	public class FileAdapter : GInterfaceAdapter, IFile {
		readonly GLib.Object implementor;

		/// <summary>
		/// Unlike the generated GIO adapter, which throws ArgumentException when the handle does
		/// not implement GFile, this stub wraps any handle without checking it.
		/// </summary>
		public FileAdapter (IntPtr handle)
		{
			implementor = GLib.Object.GetObject (handle);
		}

		public static IFile NewForPath (string path)
		{
			IntPtr native_path = Marshaller.StringToPtrGStrdup (path);
			IntPtr raw = Native.g_file_new_for_path (native_path);
			Marshaller.Free (native_path);
			return GetObject (raw, true);
		}

		public static IFile GetObject (IntPtr handle, bool owned)
		{
			GLib.Object obj = GLib.Object.GetObject (handle, owned);
			if (obj == null)
				return null;
			return obj as IFile ?? new FileAdapter (obj.Handle);
		}

		public override GType GInterfaceGType {
			get { return new GType (Native.g_file_get_type ()); }
		}

		public override IntPtr Handle {
			get { return implementor.Handle; }
		}

		public string Path {
			get { return Marshaller.PtrToStringGFree (Native.g_file_get_path (Handle)); }
		}

		public string Uri {
			get { return Marshaller.PtrToStringGFree (Native.g_file_get_uri (Handle)); }
		}
	}

	public class Cancellable : GLib.Object {
		public Cancellable (IntPtr raw) : base (raw) {}

		public Cancellable () : base (Native.g_cancellable_new ()) {}

		public void Cancel ()
		{
			Native.g_cancellable_cancel (Handle);
		}
	}

	public interface IAsyncResult : IWrapper {
	}

	public class AsyncResultAdapter : GInterfaceAdapter, IAsyncResult {
		readonly IntPtr handle;

		public AsyncResultAdapter (IntPtr handle)
		{
			this.handle = handle;
		}

		public override GType GInterfaceGType {
			get { return new GType (Native.g_async_result_get_type ()); }
		}

		public override IntPtr Handle {
			get { return handle; }
		}
	}

	public delegate void AsyncReadyCallback (GLib.Object source_object, IAsyncResult res);

	/// <summary>The destroy notify that frees the GCHandle given to native code as user data.</summary>
	public static class DestroyHelper {
		static readonly DestroyNotify release = Release;

		public static DestroyNotify NotifyHandler {
			get { return release; }
		}

		static void Release (IntPtr data)
		{
			if (data != IntPtr.Zero)
				GCHandle.FromIntPtr (data).Free ();
		}
	}
}

namespace GLibSharp {
	using System;
	using System.Runtime.InteropServices;

	[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
	public delegate void AsyncReadyCallbackNative (IntPtr source_object, IntPtr res, IntPtr user_data);

	/// <summary>Calls a C# AsyncReadyCallback from native code with wrapped arguments.</summary>
	public class AsyncReadyCallbackWrapper {
		GCHandle gch;
		bool release_on_call;
		readonly GLib.AsyncReadyCallback managed;

		public AsyncReadyCallbackNative NativeDelegate;

		public AsyncReadyCallbackWrapper (GLib.AsyncReadyCallback managed)
		{
			this.managed = managed;
			if (managed != null)
				NativeDelegate = new AsyncReadyCallbackNative (NativeCallback);
		}

		void NativeCallback (IntPtr source_object, IntPtr res, IntPtr user_data)
		{
			try {
				// This stub always builds a new AsyncResultAdapter over res and frees the handle
				// in finally, even when the callback throws; the generated wrapper first looks for
				// an existing wrapper and frees the handle only after a normal return.
				managed (GLib.Object.GetObject (source_object), new GLib.AsyncResultAdapter (res));
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
			} finally {
				if (release_on_call)
					gch.Free ();
			}
		}

		/// <summary>Keeps the wrapper alive until native code has called it once.</summary>
		public void PersistUntilCalled ()
		{
			release_on_call = true;
			gch = GCHandle.Alloc (this);
		}
	}
}
