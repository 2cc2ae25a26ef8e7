/*
 * Holds a position in SVG source as three counters: bytes, lines and characters within the line.
 * The struct is laid out so it can be copied to and from native memory, and it has value equality
 * and hashing over all three counters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Gtk {

	[StructLayout(LayoutKind.Sequential)]
	[ExcludeFromCodeCoverage]
	public struct SvgLocation : IEquatable<SvgLocation> {
		/// <summary>
		/// The fields are UIntPtr so the struct matches native pointer-sized unsigned counters. The
		/// ulong properties widen them on read, and on a 32-bit process a set above the 32-bit
		/// range throws OverflowException from the UIntPtr constructor.
		/// </summary>
		UIntPtr bytes;
		public ulong Bytes {
			get {
				return (ulong) bytes;
			}
			set {
				bytes = new UIntPtr (value);
			}
		}
		UIntPtr lines;
		public ulong Lines {
			get {
				return (ulong) lines;
			}
			set {
				lines = new UIntPtr (value);
			}
		}
		UIntPtr line_chars;
		public ulong LineChars {
			get {
				return (ulong) line_chars;
			}
			set {
				line_chars = new UIntPtr (value);
			}
		}

		public static SvgLocation Zero = new SvgLocation ();

		public static SvgLocation New (IntPtr raw)
		{
			if (raw == IntPtr.Zero)
				return Zero;
			// A zero pointer gives Zero, whose counters are all 0; any other pointer has its
			// struct copied field by field into a new value.
			return (SvgLocation) Marshal.PtrToStructure (raw, typeof (SvgLocation));
		}

		public bool Equals (SvgLocation other) {
			return Bytes.Equals (other.Bytes) && Lines.Equals (other.Lines) && LineChars.Equals (other.LineChars);
		}

		public override bool Equals (object other)
		{
			if (!(other is SvgLocation))
				return false;

			return Equals ((SvgLocation) other);
		}

		public override int GetHashCode ()
		{
			unchecked {
				int hash = GetType ().FullName.GetHashCode ();
				hash = (hash * 397) ^ Bytes.GetHashCode ();
				hash = (hash * 397) ^ Lines.GetHashCode ();
				hash = (hash * 397) ^ LineChars.GetHashCode ();
				return hash;
			}
		}

		static GLib.GType GType {
			get {
				return GLib.GType.Pointer;
			}
		}
	}
}
