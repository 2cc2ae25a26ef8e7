// Stand-in for the outside GLib binding layer: string and structure marshalling between managed
// and native memory, written from the library's callers.
namespace GLib {
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Text;

	public static class Marshaller {
		/// <summary>A NUL-terminated UTF-8 copy in GLib's heap, freed with Free; null gives a null pointer.</summary>
		public static IntPtr StringToPtrGStrdup (string str)
		{
			if (str == null)
				return IntPtr.Zero;
			byte[] bytes = Encoding.UTF8.GetBytes (str);
			IntPtr ret = Native.g_malloc0 (new UIntPtr ((ulong) bytes.Length + 1));
			Marshal.Copy (bytes, 0, ret, bytes.Length);
			return ret;
		}

		public static void Free (IntPtr ptr)
		{
			Native.g_free (ptr);
		}

		public static string Utf8PtrToString (IntPtr ptr)
		{
			return ptr == IntPtr.Zero ? null : Marshal.PtrToStringUTF8 (ptr);
		}

		/// <summary>Reads a string the caller owns and frees it.</summary>
		public static string PtrToStringGFree (IntPtr ptr)
		{
			string ret = Utf8PtrToString (ptr);
			Free (ptr);
			return ret;
		}

		/// <summary>
		/// Reads a NULL-terminated array of strings; with owned, the strings and the array are
		/// freed afterwards.
		/// </summary>
		public static string[] NullTermPtrToStringArray (IntPtr null_term_array, bool owned)
		{
			if (null_term_array == IntPtr.Zero)
				return new string [0];
			var ret = new List<string> ();
			for (int i = 0; ; i++) {
				IntPtr s = Marshal.ReadIntPtr (null_term_array, i * IntPtr.Size);
				if (s == IntPtr.Zero)
					break;
				ret.Add (Utf8PtrToString (s));
				if (owned)
					Free (s);
			}
			if (owned)
				Free (null_term_array);
			return ret.ToArray ();
		}

		internal static IntPtr StringArrayToStrvPtr (string[] strs)
		{
			int n = strs == null ? 0 : strs.Length;
			IntPtr ret = Native.g_malloc0 (new UIntPtr ((ulong) ((n + 1) * IntPtr.Size)));
			for (int i = 0; i < n; i++)
				Marshal.WriteIntPtr (ret, i * IntPtr.Size, StringToPtrGStrdup (strs [i]));
			return ret;
		}

		internal static void FreeStrv (IntPtr strv)
		{
			for (int i = 0; ; i++) {
				IntPtr s = Marshal.ReadIntPtr (strv, i * IntPtr.Size);
				if (s == IntPtr.Zero)
					break;
				Free (s);
			}
			Free (strv);
		}

		/// <summary>A copy of a structure in the HGlobal heap, released with Marshal.FreeHGlobal.</summary>
		public static IntPtr StructureToPtrAlloc (object o)
		{
			IntPtr ret = Marshal.AllocHGlobal (Marshal.SizeOf (o));
			Marshal.StructureToPtr (o, ret, false);
			return ret;
		}

		public static uint CharToGUnichar (char c)
		{
			return (uint) c;
		}

		public static char GUnicharToChar (uint ucs4_char)
		{
			if (ucs4_char > 0xFFFF)
				throw new ArgumentOutOfRangeException ("ucs4_char", "The character does not fit one UTF-16 unit");
			return (char) ucs4_char;
		}
	}
}
