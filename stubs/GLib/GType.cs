// Stand-in for the outside GLib binding layer: the GType value type, the map from native types to
// managed wrapper types, and the registration of managed subclasses as native types.
namespace GLib {
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Runtime.InteropServices;

	[StructLayout (LayoutKind.Sequential)]
	public struct GType {
		IntPtr val;

		public GType (IntPtr val)
		{
			this.val = val;
		}

		public IntPtr Val {
			get { return val; }
		}

		static GType Fundamental (int n)
		{
			return new GType (new IntPtr (n << 2));
		}

		public static readonly GType Invalid = Fundamental (0);
		public static readonly GType None = Fundamental (1);
		public static readonly GType Interface = Fundamental (2);
		public static readonly GType Char = Fundamental (3);
		public static readonly GType UChar = Fundamental (4);
		public static readonly GType Boolean = Fundamental (5);
		public static readonly GType Int = Fundamental (6);
		public static readonly GType UInt = Fundamental (7);
		public static readonly GType Long = Fundamental (8);
		public static readonly GType ULong = Fundamental (9);
		public static readonly GType Int64 = Fundamental (10);
		public static readonly GType UInt64 = Fundamental (11);
		public static readonly GType Enum = Fundamental (12);
		public static readonly GType Flags = Fundamental (13);
		public static readonly GType Float = Fundamental (14);
		public static readonly GType Double = Fundamental (15);
		public static readonly GType String = Fundamental (16);
		public static readonly GType Pointer = Fundamental (17);
		public static readonly GType Boxed = Fundamental (18);
		public static readonly GType Param = Fundamental (19);
		public static readonly GType Object = Fundamental (20);
		public static readonly GType Variant = Fundamental (21);

		public string Name {
			get { return Marshaller.Utf8PtrToString (Native.g_type_name (val)); }
		}

		public GType Fundamental ()
		{
			return new GType (Native.g_type_fundamental (val));
		}

		public GType Parent {
			get { return new GType (Native.g_type_parent (val)); }
		}

		public bool IsA (GType other)
		{
			return Native.g_type_is_a (val, other.val);
		}

		public bool IsInstance (IntPtr raw)
		{
			return raw != IntPtr.Zero && Native.g_type_check_instance_is_a (raw, val);
		}

		/// <summary>
		/// The class structure of this type (for an interface, its default vtable); the type's
		/// class stays alive from then on, as static types' classes do.
		/// </summary>
		public IntPtr GetClassPtr ()
		{
			if (Fundamental () == Interface)
				return Native.g_type_default_interface_ref (val);
			return Native.g_type_class_ref (val);
		}

		public static GType FromName (string name)
		{
			IntPtr native_name = Marshaller.StringToPtrGStrdup (name);
			IntPtr ret = Native.g_type_from_name (native_name);
			Marshaller.Free (native_name);
			return new GType (ret);
		}

		public override string ToString ()
		{
			return Name;
		}

		public override bool Equals (object o)
		{
			return o is GType && ((GType) o).val == val;
		}

		public override int GetHashCode ()
		{
			return val.GetHashCode ();
		}

		public static bool operator == (GType a, GType b)
		{
			return a.val == b.val;
		}

		public static bool operator != (GType a, GType b)
		{
			return a.val != b.val;
		}

		static readonly Dictionary<IntPtr, Type> types = new Dictionary<IntPtr, Type> ();
		static readonly Dictionary<Type, GType> gtypes = new Dictionary<Type, GType> ();

		/// <summary>
		/// Maps a native type to the managed type that wraps its instances; it is asked before
		/// the name-based lookup.
		/// </summary>
		public static void Register (GType native_type, Type type)
		{
			lock (types) {
				types [native_type.val] = type;
				if (type != null && !gtypes.ContainsKey (type))
					gtypes [type] = native_type;
			}
		}

		/// <summary>
		/// The managed type for a native type: a registered one, else the wrapper whose name
		/// matches the native name (GtkStringObject -> Gtk.StringObject), else the nearest
		/// parent's.
		/// </summary>
		internal static Type LookupType (GType gtype)
		{
			for (GType t = gtype; t.val != IntPtr.Zero; t = t.Parent) {
				Type ret;
				lock (types) {
					if (types.TryGetValue (t.val, out ret) && ret != null)
						return ret;
				}
				ret = TypeFromNativeName (t.Name, typeof (GLib.Object));
				if (ret != null) {
					Register (t, ret);
					return ret;
				}
			}
			return typeof (GLib.Object);
		}

		/// <summary>The wrapper for a boxed or fundamental native type of that name, or null.</summary>
		internal static Type LookupOpaqueType (GType gtype)
		{
			lock (types) {
				if (types.TryGetValue (gtype.val, out Type known))
					return known;
			}
			Type ret = TypeFromNativeName (gtype.Name, typeof (GLib.Opaque));
			lock (types)
				types [gtype.val] = ret;
			return ret;
		}

		static Type TypeFromNativeName (string native_name, Type base_type)
		{
			if (native_name == "GObject")
				return typeof (GLib.Object);
			// The namespace is the leading capitalised word: "GtkStringObject" -> "Gtk", "StringObject".
			int split = 1;
			while (split < native_name.Length && !char.IsUpper (native_name [split]))
				split++;
			if (split >= native_name.Length)
				return null;
			string name = native_name.Substring (0, split) + "." + native_name.Substring (split);
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type t = asm.GetType (name);
				if (t != null && base_type.IsAssignableFrom (t))
					return t;
			}
			return null;
		}

		/// <summary>
		/// The native type of a managed type: the wrapper's own GType, or for a managed subclass
		/// the type registered for it on first use.
		/// </summary>
		public static GType LookupGType (Type type)
		{
			lock (gtypes) {
				if (gtypes.TryGetValue (type, out GType known))
					return known;
			}
			PropertyInfo pi = type.GetProperty ("GType", BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (pi != null && pi.PropertyType == typeof (GType)) {
				GType gtype = (GType) pi.GetValue (null);
				lock (gtypes)
					gtypes [type] = gtype;
				return gtype;
			}
			return ObjectManager.RegisterSubclass (type);
		}
	}
}
