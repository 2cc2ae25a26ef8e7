/*
 * Wraps a raw native pointer as an opaque object. abi_info is built on first read with an empty
 * field list and the same instance is returned afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Gtk {
	public class TextBufferPrivate : GLib.Opaque {
		static GLib.AbiStruct _abi_info;

		public  TextBufferPrivate (IntPtr raw) : base (raw)
		{
		}


		public static GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = new GLib.AbiStruct (new System.Collections.Generic.List<GLib.AbiField>{});

				return _abi_info;
			}
		}
	}
}
