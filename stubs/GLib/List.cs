// Stand-in for the outside GLib binding layer: a doubly linked GList of native pointers, written
// from the library's callers.
namespace GLib {
	using System;
	using System.Runtime.InteropServices;

	public class List : IWrapper, IDisposable {
		IntPtr list;
		readonly bool owned;
		readonly bool elements_owned;

		/// <summary>
		/// Wraps list; with owned the wrapper frees the list's links when disposed, and with
		/// elements_owned it also drops one reference of each element (GObject instances).
		/// </summary>
		public List (IntPtr list, Type element_type, bool owned, bool elements_owned)
		{
			this.list = list;
			this.owned = owned;
			this.elements_owned = elements_owned;
		}

		/// <summary>Takes a list whose links the caller handed over (transfer container).</summary>
		public List (IntPtr list) : this (list, typeof (object), true, false)
		{
		}

		public IntPtr Handle {
			get { return list; }
		}

		public void Append (IntPtr data)
		{
			list = g_list_append (list, data);
		}

		~List ()
		{
			IntPtr raw = list;
			if (owned && raw != IntPtr.Zero)
				ObjectManager.QueueOnMainContext (() => Free (raw));
		}

		public void Dispose ()
		{
			if (owned && list != IntPtr.Zero)
				Free (list);
			list = IntPtr.Zero;
			GC.SuppressFinalize (this);
		}

		void Free (IntPtr raw)
		{
			if (elements_owned)
				for (IntPtr l = raw; l != IntPtr.Zero; l = Marshal.ReadIntPtr (l, IntPtr.Size))
					if (Marshal.ReadIntPtr (l) != IntPtr.Zero)
						Native.g_object_unref (Marshal.ReadIntPtr (l));
			g_list_free (raw);
		}

		[DllImport (Native.GLibLib)] static extern IntPtr g_list_append (IntPtr list, IntPtr data);
		[DllImport (Native.GLibLib)] static extern void g_list_free (IntPtr list);
	}
}
