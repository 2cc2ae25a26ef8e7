/*
 * Bridges the native symbolic-paintable interface and managed code in both directions. For a
 * managed type, Initialize writes two callbacks into the native vtable, and each callback forwards
 * the native call to the ISymbolicPaintableImplementor behind the instance. SnapshotSymbolic and
 * SnapshotWithWeight go the other way: they marshal the color to native memory and call the GTK
 * entry points on the wrapped handle. GetObject picks the wrapper that fits a given object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Gtk {

	[ExcludeFromCodeCoverage]
	public class SymbolicPaintableAdapter : GLib.GInterfaceAdapter, ISymbolicPaintable {

		/// <summary>
		/// The managed callbacks of the native interface vtable's slots, kept alive here;
		/// Initialize writes each into its slot.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		struct GtkSymbolicPaintableInterface {
			public SnapshotSymbolicNativeDelegate SnapshotSymbolic;
			public SnapshotWithWeightNativeDelegate SnapshotWithWeight;
		}

		static GtkSymbolicPaintableInterface iface;
		/// <summary>
		/// Skips the header of the native interface struct, which holds two type fields, so the
		/// first callback slot starts two pointer sizes past the struct start.
		/// </summary>
		static int class_offset = 2 * IntPtr.Size;

		static d_gtk_symbolic_paintable_get_type gtk_symbolic_paintable_get_type = FuncLoader.LoadFunction < d_gtk_symbolic_paintable_get_type> (FuncLoader.GetProcAddress (GLibrary.Load (Library.Gtk), "gtk_symbolic_paintable_get_type"));

		/// <summary>
		/// Static initialisers run in textual order, so this line must stay below the loader of
		/// gtk_symbolic_paintable_get_type, or type initialisation would call a null delegate.
		/// </summary>
		static GLib.GType _gtype = new GLib.GType (gtk_symbolic_paintable_get_type ());
		static d_gtk_symbolic_paintable_snapshot_symbolic gtk_symbolic_paintable_snapshot_symbolic = FuncLoader.LoadFunction<d_gtk_symbolic_paintable_snapshot_symbolic>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_symbolic_paintable_snapshot_symbolic"));
		static d_gtk_symbolic_paintable_snapshot_with_weight gtk_symbolic_paintable_snapshot_with_weight = FuncLoader.LoadFunction<d_gtk_symbolic_paintable_snapshot_with_weight>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk),"gtk_symbolic_paintable_snapshot_with_weight"));

		static SymbolicPaintableAdapter () {
			GLib.GType.Register (_gtype, typeof (SymbolicPaintableAdapter));
			// The delegates are created once here, so the function pointers written into every
			// vtable refer to the same long-lived objects.
			iface.SnapshotSymbolic = new SnapshotSymbolicNativeDelegate (SnapshotSymbolic_cb);
			iface.SnapshotWithWeight = new SnapshotWithWeightNativeDelegate (SnapshotWithWeight_cb);
		}

		GLib.Object implementor;
		
		#region Virtual method wrappers
		static void SnapshotSymbolic_cb (IntPtr inst, IntPtr snapshot, double width, double height, IntPtr colors, UIntPtr n_colors)
		{
			try {

				(GLib.Object.GetObject(inst, false) as ISymbolicPaintableImplementor).SnapshotSymbolic(GLib.Object.GetObject(snapshot) as Gdk.Snapshot, width, height, Gdk.RGBA.New(colors), (ulong)n_colors);
			} catch (Exception e) {
				// Exceptions are caught because a managed exception must not unwind through the
				// native code that invoked this callback.
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
			}

		}

		static void SnapshotWithWeight_cb (IntPtr inst, IntPtr snapshot, double width, double height, IntPtr colors, UIntPtr n_colors, double weight)
		{
			try {

				(GLib.Object.GetObject(inst, false) as ISymbolicPaintableImplementor).SnapshotWithWeight(GLib.Object.GetObject(snapshot) as Gdk.Snapshot, width, height, Gdk.RGBA.New(colors), (ulong)n_colors, weight);
			} catch (Exception e) {
				GLib.ExceptionManager.RaiseUnhandledException (e, false);
			}

		}
		#endregion
		/// <summary>
		/// Runs when the type is attached: writes the managed callbacks into the slots of the
		/// native vtable.
		/// </summary>
		static void Initialize(IntPtr ptr, IntPtr data)
		{
			// The interface struct pointer plus class_offset gives the first callback slot; the
			// weighted slot lies one pointer size further on.
			IntPtr ifaceptr = new IntPtr (ptr.ToInt64 () + class_offset);
			// The snapshot_with_weight slot exists from GTK 4.22 on: the vtable of an older GTK
			// ends before it, so only the slots that the native interface struct holds are set.
			Marshal.WriteIntPtr (ifaceptr, Marshal.GetFunctionPointerForDelegate (iface.SnapshotSymbolic));
			if (Global.MinorVersion >= 22)
				Marshal.WriteIntPtr (ifaceptr, IntPtr.Size, Marshal.GetFunctionPointerForDelegate (iface.SnapshotWithWeight));
		}

		public SymbolicPaintableAdapter ()
		{
			// Only this constructor installs Initialize, so it is the form used when the interface
			// is attached to a managed type; the other constructors wrap an existing object.
			InitHandler = Initialize;
		}

		public SymbolicPaintableAdapter (ISymbolicPaintableImplementor implementor)
		{
			if (implementor == null) {
				throw new ArgumentNullException ("implementor");
			}
			if (!(implementor is GLib.Object)) {
				throw new ArgumentException ("implementor must be a subclass of GLib.Object");
			}
			this.implementor = implementor as GLib.Object;
		}

		public SymbolicPaintableAdapter (IntPtr handle)
		{
			// Rejects a native handle whose object does not implement the interface type, then
			// takes the managed object for that handle.
			if (!_gtype.IsInstance (handle))
				throw new ArgumentException ("The gobject doesn't implement the GInterface of this adapter", "handle");
			implementor = GLib.Object.GetObject (handle);
		}

		public static new GLib.GType GType { 
			get {
				return _gtype;
			}
		}

		public override GLib.GType GInterfaceGType {
			get {
				return _gtype;
			}
		}

		public override IntPtr Handle {
			get {
				return implementor.Handle;
			}
		}

		public IntPtr OwnedHandle {
			get {
				return implementor.OwnedHandle;
			}
		}

		public static new ISymbolicPaintable GetObject (IntPtr handle, bool owned)
		{
			return GetObject (GLib.Object.GetObject (handle, owned));
		}

		public static new ISymbolicPaintable GetObject (GLib.Object obj)
		{
			// Null gives null. A managed implementor is wrapped in a new adapter, and an object
			// already implementing ISymbolicPaintable is returned as is. Any other object is
			// wrapped by handle, and that constructor throws if the native object lacks the
			// interface.
			if (obj == null) {
				return null;
			}
			if (obj as ISymbolicPaintableImplementor != null) {
				return new SymbolicPaintableAdapter(obj as ISymbolicPaintableImplementor);
			}
			else if (obj as ISymbolicPaintable != null) {
				return obj as ISymbolicPaintable;
			}
			else {
				return new SymbolicPaintableAdapter(obj.Handle);
			}
		}

		public ISymbolicPaintableImplementor Implementor {
			get {
				return implementor as ISymbolicPaintableImplementor;
			}
		}
		public void SnapshotSymbolic(Gdk.Snapshot snapshot, double width, double height, Gdk.RGBA colors, ulong n_colors)
		{
			// Copies the RGBA value into freshly allocated native memory, passes its address with
			// n_colors to GTK, and frees it after the call returns. A null snapshot becomes a zero
			// handle.
			IntPtr native_colors = GLib.Marshaller.StructureToPtrAlloc (colors);
			gtk_symbolic_paintable_snapshot_symbolic(Handle, snapshot == null ? IntPtr.Zero : ((GLib.Object) snapshot).Handle, width, height, native_colors, new UIntPtr (n_colors));
			Marshal.FreeHGlobal (native_colors);
		}

		public void SnapshotWithWeight(Gdk.Snapshot snapshot, double width, double height, Gdk.RGBA colors, ulong n_colors, double weight)
		{
			IntPtr native_colors = GLib.Marshaller.StructureToPtrAlloc (colors);
			gtk_symbolic_paintable_snapshot_with_weight(Handle, snapshot == null ? IntPtr.Zero : ((GLib.Object) snapshot).Handle, width, height, native_colors, new UIntPtr (n_colors), weight);
			Marshal.FreeHGlobal (native_colors);
		}

		#region Proxy methods

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_symbolic_paintable_get_type();

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_symbolic_paintable_snapshot_symbolic(IntPtr raw, IntPtr snapshot, double width, double height, IntPtr colors, UIntPtr n_colors);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void SnapshotSymbolicNativeDelegate (IntPtr inst, IntPtr snapshot, double width, double height, IntPtr colors, UIntPtr n_colors);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_symbolic_paintable_snapshot_with_weight(IntPtr raw, IntPtr snapshot, double width, double height, IntPtr colors, UIntPtr n_colors, double weight);

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void SnapshotWithWeightNativeDelegate (IntPtr inst, IntPtr snapshot, double width, double height, IntPtr colors, UIntPtr n_colors, double weight);

		#endregion
	}
}
