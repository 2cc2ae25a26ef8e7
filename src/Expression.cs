namespace Gtk {
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A reference-counted native expression that computes a value from an item, as a
	/// StringFilter or StringSorter uses it.
	/// </summary>
	public class Expression : GLib.Opaque {

		public Expression (IntPtr raw) : base (raw) {}

		protected override IntPtr Copy (IntPtr raw)
		{
			return gtk_expression_ref (raw);
		}

		protected override void Free (IntPtr raw)
		{
			gtk_expression_unref (raw);
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_expression_ref(IntPtr raw);
		static d_gtk_expression_ref gtk_expression_ref = FuncLoader.LoadFunction<d_gtk_expression_ref>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_expression_ref"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_expression_unref(IntPtr raw);
		static d_gtk_expression_unref gtk_expression_unref = FuncLoader.LoadFunction<d_gtk_expression_unref>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_expression_unref"));
	}

	/// <summary>
	/// Reads a property of the item (or of what expression gives, when one is passed), for
	/// example StringObject's "string".
	/// </summary>
	public class PropertyExpression : Expression {

		public PropertyExpression (IntPtr raw) : base (raw) {}

		public PropertyExpression (GLib.GType this_type, Expression expression, string property_name) : base (IntPtr.Zero)
		{
			IntPtr native_property_name = GLib.Marshaller.StringToPtrGStrdup (property_name);
			Raw = gtk_property_expression_new (this_type.Val, expression == null ? IntPtr.Zero : expression.OwnedCopy, native_property_name);
			GLib.Marshaller.Free (native_property_name);
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_property_expression_new(IntPtr this_type, IntPtr expression, IntPtr property_name);
		static d_gtk_property_expression_new gtk_property_expression_new = FuncLoader.LoadFunction<d_gtk_property_expression_new>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_property_expression_new"));
	}
}
