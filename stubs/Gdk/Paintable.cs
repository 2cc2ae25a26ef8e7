// Stand-in for the outside GDK binding layer: the GdkPaintable interface, its adapter for native
// paintables, and the implementor interface through which a C# class becomes a paintable,
// written from the library's callers.
namespace Gdk {
	using System;
	using System.Runtime.InteropServices;

	public interface IPaintable : GLib.IWrapper {
		void ComputeConcreteSize (double specified_width, double specified_height, double default_width, double default_height, out double concrete_width, out double concrete_height);
		IPaintable CurrentImage { get; }
		PaintableFlags Flags { get; }
		double IntrinsicAspectRatio { get; }
		int IntrinsicHeight { get; }
		int IntrinsicWidth { get; }
		void EmitInvalidateContents ();
		void EmitInvalidateSize ();
		void Snapshot (Gdk.Snapshot snapshot, double width, double height);
		event EventHandler InvalidateSize;
		event EventHandler InvalidateContents;
	}

	/// <summary>
	/// A C# class (a GLib.Object subclass) implementing this is a native GdkPaintable. Only
	/// Snapshot must be written: the others default to no size, no flags and the paintable itself
	/// as its current image.
	/// </summary>
	[GLib.GInterface (typeof (PaintableAdapter))]
	public interface IPaintableImplementor : GLib.IWrapper {
		void Snapshot (Gdk.Snapshot snapshot, double width, double height);

		IPaintable CurrentImage {
			get { return null; }
		}

		PaintableFlags Flags {
			get { return 0; }
		}

		int IntrinsicWidth {
			get { return 0; }
		}

		int IntrinsicHeight {
			get { return 0; }
		}

		double IntrinsicAspectRatio {
			get { return IntrinsicWidth > 0 && IntrinsicHeight > 0 ? (double) IntrinsicWidth / IntrinsicHeight : 0; }
		}
	}

	public class PaintableAdapter : GLib.GInterfaceAdapter, IPaintable {
		[StructLayout (LayoutKind.Sequential)]
		struct GdkPaintableInterface {
			public SnapshotNativeDelegate Snapshot;
			public GetCurrentImageNativeDelegate GetCurrentImage;
			public GetFlagsNativeDelegate GetFlags;
			public GetIntNativeDelegate GetIntrinsicWidth;
			public GetIntNativeDelegate GetIntrinsicHeight;
			public GetDoubleNativeDelegate GetIntrinsicAspectRatio;
		}

		static GdkPaintableInterface iface;

		static PaintableAdapter ()
		{
			iface.Snapshot = Snapshot_cb;
			iface.GetCurrentImage = GetCurrentImage_cb;
			iface.GetFlags = GetFlags_cb;
			iface.GetIntrinsicWidth = GetIntrinsicWidth_cb;
			iface.GetIntrinsicHeight = GetIntrinsicHeight_cb;
			iface.GetIntrinsicAspectRatio = GetIntrinsicAspectRatio_cb;
		}

		readonly GLib.Object implementor;

		/// <summary>For adding the interface to a managed subclass: its InitHandler fills the vtable.</summary>
		public PaintableAdapter ()
		{
			InitHandler = Initialize;
		}

		public PaintableAdapter (IPaintableImplementor implementor)
		{
			if (implementor == null)
				throw new ArgumentNullException ("implementor");
			if (!(implementor is GLib.Object))
				throw new ArgumentException ("implementor must be a subclass of GLib.Object");
			this.implementor = implementor as GLib.Object;
		}

		public PaintableAdapter (IntPtr handle)
		{
			if (!GType.IsInstance (handle))
				throw new ArgumentException ("The instance does not implement GdkPaintable", "handle");
			implementor = GLib.Object.GetObject (handle);
		}

		static void Initialize (IntPtr iface_ptr, IntPtr data)
		{
			// GTypeInterface (the type and the instance type) comes before the slots.
			Marshal.StructureToPtr (iface, iface_ptr + 2 * IntPtr.Size, false);
		}

		public static GLib.GType GType {
			get { return new GLib.GType (PaintableCalls.gdk_paintable_get_type ()); }
		}

		public override GLib.GType GInterfaceGType {
			get { return GType; }
		}

		public override IntPtr Handle {
			get { return implementor.Handle; }
		}

		public IntPtr OwnedHandle {
			get { return implementor.OwnedHandle; }
		}

		public IPaintableImplementor Implementor {
			get { return implementor as IPaintableImplementor; }
		}

		public static IPaintable GetObject (IntPtr handle, bool owned)
		{
			return GetObject (GLib.Object.GetObject (handle, owned));
		}

		/// <summary>The wrapper itself when it is a paintable, else an adapter over it.</summary>
		public static IPaintable GetObject (GLib.Object obj)
		{
			if (obj == null)
				return null;
			if (obj is IPaintable paintable)
				return paintable;
			if (obj is IPaintableImplementor implementor)
				return new PaintableAdapter (implementor);
			return new PaintableAdapter (obj.Handle);
		}

		public void ComputeConcreteSize (double specified_width, double specified_height, double default_width, double default_height, out double concrete_width, out double concrete_height)
		{
			PaintableCalls.gdk_paintable_compute_concrete_size (Handle, specified_width, specified_height, default_width, default_height, out concrete_width, out concrete_height);
		}

		public IPaintable CurrentImage {
			get { return GetObject (PaintableCalls.gdk_paintable_get_current_image (Handle), true); }
		}

		public PaintableFlags Flags {
			get { return (PaintableFlags) PaintableCalls.gdk_paintable_get_flags (Handle); }
		}

		public double IntrinsicAspectRatio {
			get { return PaintableCalls.gdk_paintable_get_intrinsic_aspect_ratio (Handle); }
		}

		public int IntrinsicHeight {
			get { return PaintableCalls.gdk_paintable_get_intrinsic_height (Handle); }
		}

		public int IntrinsicWidth {
			get { return PaintableCalls.gdk_paintable_get_intrinsic_width (Handle); }
		}

		public void EmitInvalidateContents ()
		{
			PaintableCalls.gdk_paintable_invalidate_contents (Handle);
		}

		public void EmitInvalidateSize ()
		{
			PaintableCalls.gdk_paintable_invalidate_size (Handle);
		}

		public void Snapshot (Gdk.Snapshot snapshot, double width, double height)
		{
			PaintableCalls.gdk_paintable_snapshot (Handle, snapshot == null ? IntPtr.Zero : snapshot.Handle, width, height);
		}

		public event EventHandler InvalidateSize {
			add { implementor.AddSignalHandler ("invalidate-size", value); }
			remove { implementor.RemoveSignalHandler ("invalidate-size", value); }
		}

		public event EventHandler InvalidateContents {
			add { implementor.AddSignalHandler ("invalidate-contents", value); }
			remove { implementor.RemoveSignalHandler ("invalidate-contents", value); }
		}

		static IPaintableImplementor Implementor_of (IntPtr inst)
		{
			return (IPaintableImplementor) GLib.Object.GetObject (inst, false);
		}

		static void Snapshot_cb (IntPtr inst, IntPtr snapshot, double width, double height)
		{
			try {
				Implementor_of (inst).Snapshot (GLib.Object.GetObject (snapshot) as Gdk.Snapshot, width, height);
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
			}
		}

		/// <summary>The image as a new reference; with none given, the paintable itself.</summary>
		static IntPtr GetCurrentImage_cb (IntPtr inst)
		{
			try {
				IPaintable image = Implementor_of (inst).CurrentImage;
				return GLib.Native.g_object_ref (image == null ? inst : image.Handle);
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
				return GLib.Native.g_object_ref (inst);
			}
		}

		static int GetFlags_cb (IntPtr inst)
		{
			try {
				return (int) Implementor_of (inst).Flags;
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
				return 0;
			}
		}

		static int GetIntrinsicWidth_cb (IntPtr inst)
		{
			try {
				return Implementor_of (inst).IntrinsicWidth;
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
				return 0;
			}
		}

		static int GetIntrinsicHeight_cb (IntPtr inst)
		{
			try {
				return Implementor_of (inst).IntrinsicHeight;
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
				return 0;
			}
		}

		static double GetIntrinsicAspectRatio_cb (IntPtr inst)
		{
			try {
				return Implementor_of (inst).IntrinsicAspectRatio;
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
				return 0;
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void SnapshotNativeDelegate (IntPtr inst, IntPtr snapshot, double width, double height);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr GetCurrentImageNativeDelegate (IntPtr inst);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate int GetFlagsNativeDelegate (IntPtr inst);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate int GetIntNativeDelegate (IntPtr inst);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate double GetDoubleNativeDelegate (IntPtr inst);
	}

	/// <summary>The gdk_paintable_* entry points, shared by the paintable wrappers of this layer.</summary>
	internal static class PaintableCalls {
		const string Lib = "libgtk-4.so.1";

		[DllImport (Lib)] internal static extern IntPtr gdk_paintable_get_type ();
		[DllImport (Lib)] internal static extern void gdk_paintable_compute_concrete_size (IntPtr paintable, double specified_width, double specified_height, double default_width, double default_height, out double concrete_width, out double concrete_height);
		[DllImport (Lib)] internal static extern IntPtr gdk_paintable_get_current_image (IntPtr paintable);
		[DllImport (Lib)] internal static extern int gdk_paintable_get_flags (IntPtr paintable);
		[DllImport (Lib)] internal static extern double gdk_paintable_get_intrinsic_aspect_ratio (IntPtr paintable);
		[DllImport (Lib)] internal static extern int gdk_paintable_get_intrinsic_height (IntPtr paintable);
		[DllImport (Lib)] internal static extern int gdk_paintable_get_intrinsic_width (IntPtr paintable);
		[DllImport (Lib)] internal static extern void gdk_paintable_invalidate_contents (IntPtr paintable);
		[DllImport (Lib)] internal static extern void gdk_paintable_invalidate_size (IntPtr paintable);
		[DllImport (Lib)] internal static extern void gdk_paintable_snapshot (IntPtr paintable, IntPtr snapshot, double width, double height);
	}
}
