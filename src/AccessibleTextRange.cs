namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A range of characters in an accessible text: GtkAccessibleTextRange, two gsize fields.
	/// </summary>
	[StructLayout (LayoutKind.Sequential)]
	public struct AccessibleTextRange {

		private UIntPtr start;
		public ulong Start {
			get {
				return (ulong) start;
			}
			set {
				start = new UIntPtr (value);
			}
		}

		private UIntPtr length;
		public ulong Length {
			get {
				return (ulong) length;
			}
			set {
				length = new UIntPtr (value);
			}
		}
	}
}
