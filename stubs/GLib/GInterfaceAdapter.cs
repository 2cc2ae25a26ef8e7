// Stand-in for the outside GLib binding layer: the base of the adapters between native
// interfaces and managed objects, written from the library's callers.
namespace GLib {
	using System;

	public abstract class GInterfaceAdapter : IWrapper {
		/// <summary>Fills the native interface vtable when the interface is added to a managed subclass.</summary>
		public GInterfaceInitHandler InitHandler { get; protected set; }

		public abstract GType GInterfaceGType { get; }

		public abstract IntPtr Handle { get; }
	}

	/// <summary>A GVariant, holding one reference.</summary>
	public class Variant : IWrapper {
		IntPtr handle;

		public Variant (IntPtr handle)
		{
			this.handle = Native.g_variant_ref_sink (handle);
		}

		public Variant (uint val) : this (Native.g_variant_new_uint32 (val)) {}

		~Variant ()
		{
			IntPtr raw = handle;
			ObjectManager.QueueOnMainContext (() => Native.g_variant_unref (raw));
		}

		public IntPtr Handle {
			get { return handle; }
		}
	}
}
