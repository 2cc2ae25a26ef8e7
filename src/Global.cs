namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The library's initialisation, made once by a program before it creates widgets.
	/// </summary>
	public static class Global {

		/// <summary>
		/// Initialises GTK, then registers the managed types of native types whose wrapper class
		/// name differs from the native name, so that instances GTK hands back wrap as them.
		/// </summary>
		public static void Init ()
		{
			gtk_init ();
			GtkSharp.GtkSharp.ObjectManager.Initialize ();
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_init();
		static d_gtk_init gtk_init = FuncLoader.LoadFunction<d_gtk_init>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_init"));
	}
}
