// Stand-in for the outside GLib binding layer: GValue, laid out as the native struct so that it is
// handed to native calls as it is, written from the library's callers.
namespace GLib {
	using System;
	using System.Runtime.InteropServices;

	[StructLayout (LayoutKind.Sequential)]
	public struct Value : IDisposable {
		IntPtr type;
		long data1;
		long data2;

		public static Value Empty = new Value ();

		public Value (GType gtype)
		{
			type = IntPtr.Zero;
			data1 = data2 = 0;
			Native.g_value_init (ref this, gtype.Val);
		}

		public Value (bool val) : this (GType.Boolean) { Native.g_value_set_boolean (ref this, val); }
		public Value (int val) : this (GType.Int) { Native.g_value_set_int (ref this, val); }
		public Value (uint val) : this (GType.UInt) { Native.g_value_set_uint (ref this, val); }
		public Value (long val) : this (GType.Int64) { Native.g_value_set_int64 (ref this, val); }
		public Value (ulong val) : this (GType.UInt64) { Native.g_value_set_uint64 (ref this, val); }
		public Value (float val) : this (GType.Float) { Native.g_value_set_float (ref this, val); }
		public Value (double val) : this (GType.Double) { Native.g_value_set_double (ref this, val); }
		public Value (IntPtr val) : this (GType.Pointer) { Native.g_value_set_pointer (ref this, val); }
		public Value (GType val, bool is_gtype) : this (new GType (Native.g_gtype_get_type ())) { Native.g_value_set_gtype (ref this, val.Val); }

		public Value (string val) : this (GType.String)
		{
			IntPtr native_val = Marshaller.StringToPtrGStrdup (val);
			Native.g_value_set_string (ref this, native_val);
			Marshaller.Free (native_val);
		}

		public Value (string[] val) : this (new GType (Native.g_strv_get_type ()))
		{
			IntPtr native_val = Marshaller.StringArrayToStrvPtr (val);
			Native.g_value_set_boxed (ref this, native_val);
			Marshaller.FreeStrv (native_val);
		}

		/// <summary>
		/// A value for an instance, an enum, a boxed struct or a variant, typed after what it
		/// holds: an object value of the instance's own native type, so it fits a property or
		/// parameter of any type the instance is.
		/// </summary>
		public Value (object obj)
		{
			type = IntPtr.Zero;
			data1 = data2 = 0;
			switch (obj) {
			case null:
				Native.g_value_init (ref this, GType.Object.Val);
				break;
			case bool b: this = new Value (b); break;
			case int i: this = new Value (i); break;
			case uint u: this = new Value (u); break;
			case long l: this = new Value (l); break;
			case ulong ul: this = new Value (ul); break;
			case float f: this = new Value (f); break;
			case double d: this = new Value (d); break;
			case string s: this = new Value (s); break;
			case string[] sa: this = new Value (sa); break;
			case IntPtr p: this = new Value (p); break;
			case GType g: this = new Value (g, true); break;
			case System.Enum e:
				GType etype = EnumGType (e.GetType ());
				Native.g_value_init (ref this, etype.Val);
				if (etype.Fundamental () == GType.Flags || etype == GType.UInt)
					Native.g_value_set_flags (ref this, Convert.ToUInt32 (e));
				else
					Native.g_value_set_enum (ref this, Convert.ToInt32 (e));
				break;
			case Variant v:
				Native.g_value_init (ref this, GType.Variant.Val);
				Native.g_value_set_variant (ref this, v.Handle);
				break;
			case Opaque o:
				Native.g_value_init (ref this, o.BoxedType.Val);
				Native.g_value_set_boxed (ref this, o.Handle);
				break;
			case IWrapper w:
				IntPtr handle = w.Handle;
				Native.g_value_init (ref this, handle == IntPtr.Zero ? GType.Object.Val : Marshal.ReadIntPtr (Marshal.ReadIntPtr (handle)));
				Native.g_value_set_object (ref this, handle);
				break;
			default:
				throw new ArgumentException ("No native value type for " + obj.GetType ());
			}
		}

		/// <summary>
		/// An enum's native type comes from its companion XGType class; a plain flags or enum
		/// type stands in where there is none.
		/// </summary>
		static GType EnumGType (Type enum_type)
		{
			Type companion = enum_type.Assembly.GetType (enum_type.FullName + "GType");
			var prop = companion?.GetProperty ("GType");
			if (prop != null)
				return (GType) prop.GetValue (null);
			return enum_type.IsDefined (typeof (FlagsAttribute), false) ? GType.UInt : GType.Int;
		}

		public GType GType {
			get { return new GType (type); }
		}

		/// <summary>Stores obj in this initialised value, converted to the value's own type.</summary>
		public void Set (object obj)
		{
			GType f = GType.Fundamental ();
			if (f == GType.Boolean) Native.g_value_set_boolean (ref this, (bool) obj);
			else if (f == GType.Int) Native.g_value_set_int (ref this, Convert.ToInt32 (obj));
			else if (f == GType.UInt) Native.g_value_set_uint (ref this, Convert.ToUInt32 (obj));
			else if (f == GType.Int64) Native.g_value_set_int64 (ref this, Convert.ToInt64 (obj));
			else if (f == GType.UInt64) Native.g_value_set_uint64 (ref this, Convert.ToUInt64 (obj));
			else if (f == GType.Float) Native.g_value_set_float (ref this, Convert.ToSingle (obj));
			else if (f == GType.Double) Native.g_value_set_double (ref this, Convert.ToDouble (obj));
			else if (f == GType.Enum) Native.g_value_set_enum (ref this, Convert.ToInt32 (obj));
			else if (f == GType.Flags) Native.g_value_set_flags (ref this, Convert.ToUInt32 (obj));
			else if (f == GType.String) {
				IntPtr native_val = Marshaller.StringToPtrGStrdup ((string) obj);
				Native.g_value_set_string (ref this, native_val);
				Marshaller.Free (native_val);
			} else if (f == GType.Object || f == GType.Interface)
				Native.g_value_set_object (ref this, obj == null ? IntPtr.Zero : ((IWrapper) obj).Handle);
			else if (f == GType.Boxed)
				Native.g_value_set_boxed (ref this, obj is IWrapper ? ((IWrapper) obj).Handle : (IntPtr) obj);
			else if (f == GType.Pointer)
				Native.g_value_set_pointer (ref this, (IntPtr) obj);
			else
				throw new ArgumentException ("Cannot store a " + obj.GetType () + " in a " + GType.Name + " value");
		}

		public void Dispose ()
		{
			if (type != IntPtr.Zero)
				Native.g_value_unset (ref this);
		}

		public void Init (GType gtype)
		{
			Native.g_value_init (ref this, gtype.Val);
		}

		/// <summary>
		/// What the value holds, as the managed value of its type: objects come back as their
		/// wrappers, enums as their numbers, boxed types as their raw pointers.
		/// </summary>
		public object Val {
			get {
				GType fundamental = GType.Fundamental ();
				if (GType.Val == Native.g_strv_get_type ())
					return (string[]) this;
				if (GType.Val == Native.g_gtype_get_type ())
					return (GLib.GType) this;
				if (fundamental == GType.Boolean) return (bool) this;
				if (fundamental == GType.Int) return (int) this;
				if (fundamental == GType.UInt) return (uint) this;
				if (fundamental == GType.Long) return (long) Native.g_value_get_long (ref this);
				if (fundamental == GType.ULong) return (ulong) Native.g_value_get_ulong (ref this);
				if (fundamental == GType.Int64) return (long) this;
				if (fundamental == GType.UInt64) return (ulong) this;
				if (fundamental == GType.Float) return (float) this;
				if (fundamental == GType.Double) return (double) this;
				if (fundamental == GType.String) return (string) this;
				if (fundamental == GType.Enum) return Native.g_value_get_enum (ref this);
				if (fundamental == GType.Flags) return Native.g_value_get_flags (ref this);
				if (fundamental == GType.Pointer) return Native.g_value_get_pointer (ref this);
				if (fundamental == GType.Boxed) return Wrap (Native.g_value_get_boxed (ref this));
				if (fundamental == GType.Variant) {
					IntPtr v = Native.g_value_get_variant (ref this);
					return v == IntPtr.Zero ? null : new Variant (v);
				}
				if (fundamental == GType.Param) return Native.g_value_get_param (ref this);
				if (fundamental == GType.Object || fundamental == GType.Interface)
					return (GLib.Object) this;
				// Fundamental types of GTK's own (render nodes, events, expressions) are
				// instances with no GObject reference counting: their pointer is passed on.
				return Wrap (new IntPtr (data1));
			}
		}

		/// <summary>
		/// A boxed or fundamental pointer as its wrapper where one exists, else as it is; a NULL
		/// one is null.
		/// </summary>
		object Wrap (IntPtr raw)
		{
			Type t = GLib.GType.LookupOpaqueType (GType);
			if (raw == IntPtr.Zero)
				return null;
			if (t == null)
				return raw;
			return Opaque.GetOpaque (raw, t, false);
		}

		public static explicit operator bool (Value val) { return Native.g_value_get_boolean (ref val); }
		public static explicit operator int (Value val)
		{
			GType f = val.GType.Fundamental ();
			if (f == GType.Enum)
				return Native.g_value_get_enum (ref val);
			if (f == GType.Flags)
				return (int) Native.g_value_get_flags (ref val);
			return Native.g_value_get_int (ref val);
		}
		public static explicit operator uint (Value val)
		{
			if (val.GType.Fundamental () == GType.Flags)
				return Native.g_value_get_flags (ref val);
			return Native.g_value_get_uint (ref val);
		}
		public static explicit operator long (Value val) { return Native.g_value_get_int64 (ref val); }
		public static explicit operator ulong (Value val) { return Native.g_value_get_uint64 (ref val); }
		public static explicit operator float (Value val) { return Native.g_value_get_float (ref val); }
		public static explicit operator double (Value val) { return Native.g_value_get_double (ref val); }
		public static explicit operator IntPtr (Value val)
		{
			GType f = val.GType.Fundamental ();
			if (f == GType.Boxed)
				return Native.g_value_get_boxed (ref val);
			if (f == GType.Object || f == GType.Interface)
				return Native.g_value_get_object (ref val);
			return Native.g_value_get_pointer (ref val);
		}
		public static explicit operator string (Value val) { return Marshaller.Utf8PtrToString (Native.g_value_get_string (ref val)); }
		public static explicit operator string[] (Value val) { return Marshaller.NullTermPtrToStringArray (Native.g_value_get_boxed (ref val), false); }
		public static explicit operator GType (Value val) { return new GType (Native.g_value_get_gtype (ref val)); }
		public static explicit operator GLib.Object (Value val) { return GLib.Object.GetObject (Native.g_value_get_object (ref val), false); }
		public static explicit operator Variant (Value val)
		{
			IntPtr v = Native.g_value_get_variant (ref val);
			return v == IntPtr.Zero ? null : new Variant (v);
		}
	}
}
