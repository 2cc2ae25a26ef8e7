// Stand-in for the outside GLib binding layer: the layout of native class and instance structs,
// computed from a chained field list as the C compiler lays them out, written from the callers.
namespace GLib {
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public class AbiField {
		public readonly string Name;
		internal readonly long ExplicitOffset;
		internal readonly IEnumerable<AbiField> ParentFields;
		public readonly uint Size;
		public readonly string PrevName;
		public readonly string NextName;
		public readonly long Align;
		public readonly uint Bits;

		/// <summary>A field at a given offset, or with -1 right after the field named prev.</summary>
		public AbiField (string name, long offset, uint size, string prev, string next, long align, uint bits)
		{
			Name = name;
			ExplicitOffset = offset;
			Size = size;
			PrevName = prev;
			NextName = next;
			Align = align;
			Bits = bits;
		}

		/// <summary>The first field after a parent struct made of parent_fields.</summary>
		public AbiField (string name, IEnumerable<AbiField> parent_fields, uint size, string prev, string next, long align, uint bits) : this (name, -1, size, prev, next, align, bits)
		{
			ParentFields = parent_fields;
		}
	}

	public class AbiStruct {
		public List<AbiField> Fields { get; }

		public AbiStruct (IEnumerable<AbiField> fields)
		{
			Fields = new List<AbiField> (fields);
		}

		AbiField Find (string name)
		{
			foreach (AbiField f in Fields)
				if (f.Name == name)
					return f;
			return null;
		}

		static long AlignUp (long offset, long align)
		{
			return align <= 1 ? offset : (offset + align - 1) / align * align;
		}

		/// <summary>The largest alignment of any field, parents included, which pads the struct's size.</summary>
		static long MaxAlign (IEnumerable<AbiField> fields)
		{
			long max = 1;
			foreach (AbiField f in fields) {
				max = Math.Max (max, f.Align);
				if (f.ParentFields != null)
					max = Math.Max (max, MaxAlign (f.ParentFields));
			}
			return max;
		}

		static long StructSize (List<AbiField> fields)
		{
			if (fields.Count == 0)
				return 0;
			var s = new AbiStruct (fields);
			long end = 0;
			foreach (AbiField f in fields)
				end = Math.Max (end, s.GetFieldOffset (f.Name) + f.Size);
			return AlignUp (end, MaxAlign (fields));
		}

		public uint GetFieldOffset (string name)
		{
			AbiField f = Find (name);
			if (f == null)
				throw new ArgumentException ("No field " + name + " in this struct");
			if (f.ExplicitOffset >= 0)
				return (uint) f.ExplicitOffset;
			long start;
			if (f.ParentFields != null)
				start = StructSize (new List<AbiField> (f.ParentFields));
			else if (f.PrevName != null)
				start = GetFieldOffset (f.PrevName) + Find (f.PrevName).Size;
			else
				start = 0;
			return (uint) AlignUp (start, f.Align);
		}

		public uint Size {
			get { return (uint) StructSize (Fields); }
		}

		/// <summary>
		/// The function in the slot named field of the nearest ancestor class of gtype whose slot
		/// holds something other than gtype's own (a managed override), or null when that slot is
		/// empty.
		/// </summary>
		public T BaseOverride<T> (GType gtype, string field) where T : Delegate
		{
			uint offset = GetFieldOffset (field);
			IntPtr own = Marshal.ReadIntPtr (gtype.GetClassPtr (), (int) offset);
			for (GType parent = gtype.Parent; parent.Val != IntPtr.Zero; parent = parent.Parent) {
				IntPtr slot = Marshal.ReadIntPtr (parent.GetClassPtr (), (int) offset);
				if (slot != own)
					return slot == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer<T> (slot);
			}
			return null;
		}
	}

	/// <summary>
	/// Lets generated files name the layout types without the namespace, through
	/// "using static GLib.AbiStructExtension".
	/// </summary>
	public static class AbiStructExtension {
		public class AbiStruct : GLib.AbiStruct {
			public AbiStruct (IEnumerable<GLib.AbiField> fields) : base (fields) {}
		}

		public class AbiField : GLib.AbiField {
			AbiField () : base (null, -1, 0, null, null, 0, 0) {}
		}
	}
}
