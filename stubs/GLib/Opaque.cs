// Stand-in for the outside GLib binding layer: the base of wrappers for boxed and fundamental
// native types, written from the library's callers.
namespace GLib {
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	public class Opaque : IWrapper, IDisposable {
		IntPtr _obj;
		bool owned;

		public Opaque () {}

		public Opaque (IntPtr raw)
		{
			Raw = raw;
		}

		/// <summary>
		/// A wrapper for a native pointer of a boxed or fundamental type. With owned the wrapper
		/// takes the caller's reference and releases it; otherwise it takes a copy (a reference)
		/// of its own, so the native value outlives its first owner as long as the wrapper lives.
		/// </summary>
		public static Opaque GetOpaque (IntPtr o, Type type, bool owned)
		{
			if (o == IntPtr.Zero)
				return null;
			Opaque opaque = (Opaque) Activator.CreateInstance (type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { o }, null);
			if (!owned) {
				IntPtr copy = opaque.Copy (o);
				if (copy != IntPtr.Zero)
					opaque._obj = copy;
				else
					opaque.owned = false;
			}
			return opaque;
		}

		/// <summary>Zeroed native memory for an out structure of the given size, freed with g_free.</summary>
		public static IntPtr AllocateNative (Type type, ulong size)
		{
			return Native.g_malloc0 (new UIntPtr (size));
		}

		~Opaque ()
		{
			if (owned && _obj != IntPtr.Zero) {
				IntPtr raw = _obj;
				_obj = IntPtr.Zero;
				ObjectManager.QueueOnMainContext (() => Free (raw));
			}
		}

		public void Dispose ()
		{
			if (owned && _obj != IntPtr.Zero)
				Free (_obj);
			_obj = IntPtr.Zero;
			GC.SuppressFinalize (this);
		}

		protected IntPtr Raw {
			get { return _obj; }
			set {
				_obj = value;
				owned = true;
			}
		}

		public IntPtr Handle {
			get { return _obj; }
		}

		public bool Owned {
			get { return owned; }
			set { owned = value; }
		}

		/// <summary>A new reference (or copy) for a call that takes ownership.</summary>
		public IntPtr OwnedCopy {
			get { return Copy (_obj); }
		}

		/// <summary>The native type of the boxed value, from the wrapper's static GType.</summary>
		public virtual GType BoxedType {
			get {
				for (Type t = GetType (); t != null; t = t.BaseType) {
					PropertyInfo pi = t.GetProperty ("GType", BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly);
					if (pi != null && pi.PropertyType == typeof (GType))
						return (GType) pi.GetValue (null);
				}
				return GType.Pointer;
			}
		}

		/// <summary>Releases one reference or the copy; plain memory by default.</summary>
		protected virtual void Free (IntPtr raw)
		{
			Native.g_free (raw);
		}

		/// <summary>
		/// Takes a reference or copy; a type with no way to do that gives zero, and the wrapper
		/// then only borrows the pointer.
		/// </summary>
		protected virtual IntPtr Copy (IntPtr raw)
		{
			return IntPtr.Zero;
		}

		public override bool Equals (object o)
		{
			return o is Opaque && ((Opaque) o).Handle == Handle;
		}

		public override int GetHashCode ()
		{
			return Handle.GetHashCode ();
		}
	}
}
