// Stand-in for the outside GLib binding layer: a pointer array (GPtrArray) handed out by native
// code, written from the library's callers.
namespace GLib {
	using System;

	/// <summary>A GPtrArray that native code owns; the wrapper only borrows it.</summary>
	public class PtrArray : Opaque {
		public PtrArray (IntPtr raw) : base (raw)
		{
			Owned = false;
		}
	}
}
