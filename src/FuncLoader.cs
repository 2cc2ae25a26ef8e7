namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Looks up native functions by name in a loaded library and turns them into delegates.
	/// </summary>
	internal static class FuncLoader {
		public static IntPtr GetProcAddress (IntPtr library, string name)
		{
			if (library == IntPtr.Zero)
				return IntPtr.Zero;
			NativeLibrary.TryGetExport (library, name, out IntPtr address);
			return address;
		}

		/// <summary>
		/// A function the loaded library lacks gives null, so the field that holds it stays null.
		/// </summary>
		public static T LoadFunction<T> (IntPtr procaddress) where T : Delegate
		{
			if (procaddress == IntPtr.Zero)
				return null;
			return Marshal.GetDelegateForFunctionPointer<T> (procaddress);
		}
	}
}
