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

		/// <summary>
		/// The minor version of the GTK that runs: an interface struct of an older GTK ends before
		/// the slots that later versions added.
		/// </summary>
		internal static uint MinorVersion {
			get { return gtk_get_minor_version (); }
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate uint d_gtk_get_minor_version();
		static d_gtk_get_minor_version gtk_get_minor_version = FuncLoader.LoadFunction<d_gtk_get_minor_version>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_get_minor_version"));

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_init();
		static d_gtk_init gtk_init = FuncLoader.LoadFunction<d_gtk_init>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_init"));
	}
}
