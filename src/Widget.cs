/*
 * Wraps a native GTK widget handle, and most members forward to a GTK or GObject function resolved
 * once into a static delegate field. Getters that return objects hand the native pointer to
 * GLib.Object.GetObject or AccessibleAdapter.GetObject to get a managed wrapper. Strings are
 * copied into GLib-allocated memory for a single call and freed right after it. Members whose
 * native function takes over an argument pass OwnedHandle or OwnedCopy, so GTK ends up with a
 * reference of its own. The class_abi and abi_info properties describe the native class and
 * instance structures by size alone, built lazily from g_type_query through TypeSized, which
 * Window reuses with its own GType.
 */
namespace Gtk {
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The base of all widgets: the members the library's files and their jobs call.
	/// </summary>
	public class Widget : GLib.Object, Gtk.IAccessible {

		public Widget (IntPtr raw) : base (raw) {}

		/// <summary>
		/// Used by managed subclasses: the base gets no handle, then CreateNativeObject makes the
		/// native instance from empty property name and value arrays, so no construct properties
		/// are set.
		/// </summary>
		protected Widget () : base (IntPtr.Zero)
		{
			CreateNativeObject (new string [0], new GLib.Value [0]);
		}

		/// <summary>
		/// Width last allocated to the widget by its parent, in pixels; before the first allocation
		/// GTK reports 0.
		/// </summary>
		public int Width {
			get {
				return gtk_widget_get_width (Handle);
			}
		}

		/// <summary>
		/// Allocated height, as for Width; this is not the size request set by SetSizeRequest.
		/// </summary>
		public int Height {
			get {
				return gtk_widget_get_height (Handle);
			}
		}

		/// <summary>The widget's style information, which the snapshot's render calls draw with.</summary>
		[Obsolete]
		public Gtk.StyleContext StyleContext {
			get {
				return GLib.Object.GetObject (gtk_widget_get_style_context (Handle)) as Gtk.StyleContext;
			}
		}

		/// <summary>
		/// Setting a manager replaces the previous one, which GTK drops; null leaves the widget
		/// with no layout manager.
		/// </summary>
		[GLib.Property ("layout-manager")]
		public Gtk.LayoutManager LayoutManager {
			get {
				return GLib.Object.GetObject (gtk_widget_get_layout_manager (Handle)) as Gtk.LayoutManager;
			}
			set {
				// The widget takes over the reference it is given.
				gtk_widget_set_layout_manager (Handle, value == null ? IntPtr.Zero : value.OwnedHandle);
			}
		}

		/// <summary>
		/// Makes this widget a child of parent in GTK's widget tree, placed after parent's existing
		/// children; the widget must not already have a parent, and Unparent undoes it.
		/// </summary>
		public void SetParent (Gtk.Widget parent)
		{
			gtk_widget_set_parent (Handle, parent == null ? IntPtr.Zero : parent.Handle);
		}

		/// <summary>
		/// Removes the widget from its parent; GTK drops the reference the parent held, so a widget
		/// kept alive only by its parent can be freed here.
		/// </summary>
		public void Unparent ()
		{
			gtk_widget_unparent (Handle);
		}

		/// <summary>
		/// First child in GTK's order; together with NextSibling it walks the children: start at
		/// FirstChild and follow NextSibling until GTK returns no widget.
		/// </summary>
		public Gtk.Widget FirstChild {
			get {
				return GLib.Object.GetObject (gtk_widget_get_first_child (Handle)) as Gtk.Widget;
			}
		}

		public Gtk.Widget NextSibling {
			get {
				return GLib.Object.GetObject (gtk_widget_get_next_sibling (Handle)) as Gtk.Widget;
			}
		}

		/// <summary>
		/// Minimum size the widget asks for; -1 in either dimension unsets it, so SetSizeRequest
		/// (100, -1) asks for at least 100 pixels of width and leaves the height to the widget's
		/// own measure.
		/// </summary>
		public void SetSizeRequest (int width, int height)
		{
			gtk_widget_set_size_request (Handle, width, height);
		}

		/// <summary>
		/// Gives the widget its size and its place in its parent: a layout manager's allocate
		/// calls it for each child. The widget takes a reference on the transform.
		/// </summary>
		public void Allocate (int width, int height, int baseline, Gsk.Transform transform)
		{
			// A null transform passes NULL, which GTK treats as placing the widget at its parent's
			// origin; a baseline of -1 means the widget gets no baseline.
			gtk_widget_allocate (Handle, width, height, baseline, transform == null ? IntPtr.Zero : transform.OwnedCopy);
		}

		/// <summary>The widget's bounds in the coordinate space of target; false when they have none there.</summary>
		public bool ComputeBounds (Gtk.Widget target, out Graphene.Rect out_bounds)
		{
			// The rectangle is created first so that its Handle can serve as the native
			// out-parameter GTK writes the bounds into.
			out_bounds = new Graphene.Rect (0, 0, 0, 0);
			return gtk_widget_compute_bounds (Handle, target == null ? IntPtr.Zero : target.Handle, out_bounds.Handle);
		}

		/// <summary>Attaches controller to the widget, which then owns it.</summary>
		public void AddController (Gtk.EventController controller)
		{
			// OwnedHandle gives GTK a reference of its own, so the controller lives as long as the
			// widget and does not depend on the managed wrapper.
			gtk_widget_add_controller (Handle, controller == null ? IntPtr.Zero : controller.OwnedHandle);
		}

		public bool GrabFocus ()
		{
			// True when the keyboard focus is now inside the widget; false when it could not take
			// the focus.
			return gtk_widget_grab_focus (Handle);
		}

		/// <summary>
		/// Installs an action on the class of widget_type (a managed subclass, before its first
		/// instance is made), which runs activate when it is activated on an instance.
		/// </summary>
		public static void InstallAction (GLib.GType widget_type, string action_name, string parameter_type, Gtk.WidgetActionActivateFunc activate)
		{
			// The wrapper produces the native callback that is stored in the class; the GCHandle
			// below keeps it from being collected while GTK may still call it.
			var activate_wrapper = new GtkSharp.WidgetActionActivateFuncWrapper (activate);
			// The class keeps the callback for the life of the process.
			GCHandle.Alloc (activate_wrapper);
			// Both strings are copied into GLib memory for the call and freed right after it, as
			// GTK keeps its own copies; a parameter_type such as "s" makes the action take a
			// string parameter.
			IntPtr native_action_name = GLib.Marshaller.StringToPtrGStrdup (action_name);
			IntPtr native_parameter_type = GLib.Marshaller.StringToPtrGStrdup (parameter_type);
			// GetClassPtr gives the class structure of widget_type, so the action belongs to every
			// instance of that type and its subclasses.
			gtk_widget_class_install_action (widget_type.GetClassPtr (), native_action_name, native_parameter_type, activate_wrapper.NativeDelegate);
			GLib.Marshaller.Free (native_action_name);
			GLib.Marshaller.Free (native_parameter_type);
		}

		/// <summary>Activates the action named name (e.g. "text.clear") on the widget or its ancestors.</summary>
		public bool ActivateAction (string name, GLib.Variant args)
		{
			// The name is copied for the call only; GTK looks the action up on the widget and then
			// on its ancestors, and returns false when none of them has it.
			IntPtr native_name = GLib.Marshaller.StringToPtrGStrdup (name);
			// A null args passes NULL, which suits actions that take no parameter.
			bool ret = gtk_widget_activate_action_variant (Handle, native_name, args == null ? IntPtr.Zero : args.Handle);
			GLib.Marshaller.Free (native_name);
			return ret;
		}

		/// <summary>
		/// Adds label to the widgets that label this one; GTK reports it as the widget's
		/// labelled-by relation.
		/// </summary>
		public void AddMnemonicLabel (Gtk.Widget label)
		{
			gtk_widget_add_mnemonic_label (Handle, label == null ? IntPtr.Zero : label.Handle);
		}

		/// <summary>
		/// The role read by assistive technologies; it can be set until the widget's accessible
		/// context is realized.
		/// </summary>
		[GLib.Property ("accessible-role")]
		public Gtk.AccessibleRole AccessibleRole {
			get {
				// The native role comes back as an integer that is cast to the managed
				// enumeration, so the enumeration's values must match GTK's numbering.
				return (Gtk.AccessibleRole) gtk_accessible_get_accessible_role (Handle);
			}
			set {
				// The role is set through the accessible-role property rather than a setter
				// function; the GLib.Value wraps the enum for the call and is disposed once the
				// property is set.
				GLib.Value val = new GLib.Value (value);
				SetProperty ("accessible-role", val);
				val.Dispose ();
			}
		}

		/// <summary>
		/// Each reset casts its enum to the integer GTK expects and returns that attribute to its
		/// default, dropping any value set earlier.
		/// </summary>
		public void ResetProperty (Gtk.AccessibleProperty property)
		{
			gtk_accessible_reset_property (Handle, (int) property);
		}

		public void ResetRelation (Gtk.AccessibleRelation relation)
		{
			gtk_accessible_reset_relation (Handle, (int) relation);
		}

		public void ResetState (Gtk.AccessibleState state)
		{
			gtk_accessible_reset_state (Handle, (int) state);
		}

		// The members below call functions GTK gained after 4.8.

		public void Announce (string message, Gtk.AccessibleAnnouncementPriority priority)
		{
			// The message is duplicated into GLib memory for the call and freed once
			// gtk_accessible_announce returns.
			IntPtr native_message = GLib.Marshaller.StringToPtrGStrdup (message);
			gtk_accessible_announce (Handle, native_message, (int) priority);
			GLib.Marshaller.Free (native_message);
		}

		public string AccessibleId {
			get {
				// gtk_accessible_get_accessible_id returns a newly allocated string or NULL, which
				// PtrToStringGFree converts and then frees.
				return GLib.Marshaller.PtrToStringGFree (gtk_accessible_get_accessible_id (Handle));
			}
		}

		public Gtk.IAccessible AccessibleParent {
			get {
				// The accessible getters here return a new reference, so true tells the lookup to
				// take that reference over rather than add another.
				return Gtk.AccessibleAdapter.GetObject (gtk_accessible_get_accessible_parent (Handle), true);
			}
		}

		public Gtk.ATContext AtContext {
			get {
				// Same ownership as AccessibleParent: the returned context reference passes to the
				// wrapper.
				return GLib.Object.GetObject (gtk_accessible_get_at_context (Handle), true) as Gtk.ATContext;
			}
		}

		public bool GetBounds (out int x, out int y, out int width, out int height)
		{
			// Reports the widget's position and size for assistive technologies; the out values
			// are meaningful only when it returns true.
			return gtk_accessible_get_bounds (Handle, out x, out y, out width, out height);
		}

		public Gtk.IAccessible FirstAccessibleChild {
			get {
				return Gtk.AccessibleAdapter.GetObject (gtk_accessible_get_first_accessible_child (Handle), true);
			}
		}

		public Gtk.IAccessible NextAccessibleSibling {
			get {
				return Gtk.AccessibleAdapter.GetObject (gtk_accessible_get_next_accessible_sibling (Handle), true);
			}
		}

		public bool GetPlatformState (Gtk.AccessiblePlatformState state)
		{
			// Whether the given platform state, such as focused or active, holds for the widget.
			return gtk_accessible_get_platform_state (Handle, (int) state);
		}

		public void SetAccessibleParent (Gtk.IAccessible parent, Gtk.IAccessible next_sibling)
		{
			// Null arguments pass NULL to GTK for that position.
			gtk_accessible_set_accessible_parent (Handle, parent == null ? IntPtr.Zero : parent.Handle, next_sibling == null ? IntPtr.Zero : next_sibling.Handle);
		}

		public void UpdateNextAccessibleSibling (Gtk.IAccessible new_sibling)
		{
			gtk_accessible_update_next_accessible_sibling (Handle, new_sibling == null ? IntPtr.Zero : new_sibling.Handle);
		}

		public void UpdatePlatformState (Gtk.AccessiblePlatformState state)
		{
			// Tells GTK that the given platform state of the widget has changed, so assistive
			// technologies read it again.
			gtk_accessible_update_platform_state (Handle, (int) state);
		}

		/// <summary>
		/// The first call to gtk_widget_get_type registers the type; new hides GLib.Object's
		/// property so Widget.GType reports GtkWidget.
		/// </summary>
		public static new GLib.GType GType {
			get {
				return new GLib.GType (gtk_widget_get_type ());
			}
		}

		/// <summary>
		/// Filled on first read of class_abi; each class that hides class_abi keeps its own cache,
		/// as Window does.
		/// </summary>
		static GLib.AbiStruct _class_abi = null;
		/// <summary>
		/// GtkWidgetClass as one block of the size the type system reports, so that a subclass's
		/// fields start where the native compiler put them.
		/// </summary>
		public static new GLib.AbiStruct class_abi {
			get {
				// Not built until asked, so g_type_query runs on the first read and later reads
				// return the cached layout.
				if (_class_abi == null)
					_class_abi = TypeSized (GType, true);
				return _class_abi;
			}
		}

		static GLib.AbiStruct _abi_info = null;
		/// <summary>
		/// The instance structure's layout, built the same way from the instance size.
		/// </summary>
		public static new GLib.AbiStruct abi_info {
			get {
				if (_abi_info == null)
					_abi_info = TypeSized (GType, false);
				return _abi_info;
			}
		}

		/// <summary>
		/// Mirrors GLib's GTypeQuery field for field, in sequential order, so g_type_query can
		/// write into it; type is a pointer-sized GType, and both sizes are in bytes.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		struct GTypeQuery {
			public IntPtr type;
			public IntPtr type_name;
			public uint class_size;
			public uint instance_size;
		}

		internal static GLib.AbiStruct TypeSized (GLib.GType gtype, bool klass)
		{
			// Asks GObject for the sizes of gtype's class and instance structures; klass picks
			// which one the layout covers.
			g_type_query (gtype.Val, out GTypeQuery query);
			uint size = klass ? query.class_size : query.instance_size;
			// The layout is one field at offset 0 spanning the whole reported size and named like
			// the parent member a subclass struct starts with; for example, a class_size of 800
			// bytes gives one 800-byte parent_class field, so the first field added after it sits
			// at offset 800.
			return new GLib.AbiStruct (new List<GLib.AbiField> {
				new GLib.AbiField (klass ? "parent_class" : "parent_instance", 0, size, null, null, IntPtr.Size, 0)
			});
		}

		/// <summary>
		/// Each native function is resolved by name from the GTK library once, when the class's
		/// static fields initialize, and called through a Cdecl delegate matching its C signature.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate int d_gtk_widget_get_width(IntPtr raw);
		static d_gtk_widget_get_width gtk_widget_get_width = FuncLoader.LoadFunction<d_gtk_widget_get_width>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_get_width"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate int d_gtk_widget_get_height(IntPtr raw);
		static d_gtk_widget_get_height gtk_widget_get_height = FuncLoader.LoadFunction<d_gtk_widget_get_height>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_get_height"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_widget_get_style_context(IntPtr raw);
		static d_gtk_widget_get_style_context gtk_widget_get_style_context = FuncLoader.LoadFunction<d_gtk_widget_get_style_context>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_get_style_context"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_widget_get_layout_manager(IntPtr raw);
		static d_gtk_widget_get_layout_manager gtk_widget_get_layout_manager = FuncLoader.LoadFunction<d_gtk_widget_get_layout_manager>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_get_layout_manager"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_widget_set_layout_manager(IntPtr raw, IntPtr layout_manager);
		static d_gtk_widget_set_layout_manager gtk_widget_set_layout_manager = FuncLoader.LoadFunction<d_gtk_widget_set_layout_manager>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_set_layout_manager"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_widget_set_parent(IntPtr raw, IntPtr parent);
		static d_gtk_widget_set_parent gtk_widget_set_parent = FuncLoader.LoadFunction<d_gtk_widget_set_parent>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_set_parent"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_widget_unparent(IntPtr raw);
		static d_gtk_widget_unparent gtk_widget_unparent = FuncLoader.LoadFunction<d_gtk_widget_unparent>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_unparent"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_widget_get_first_child(IntPtr raw);
		static d_gtk_widget_get_first_child gtk_widget_get_first_child = FuncLoader.LoadFunction<d_gtk_widget_get_first_child>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_get_first_child"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_widget_get_next_sibling(IntPtr raw);
		static d_gtk_widget_get_next_sibling gtk_widget_get_next_sibling = FuncLoader.LoadFunction<d_gtk_widget_get_next_sibling>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_get_next_sibling"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_widget_set_size_request(IntPtr raw, int width, int height);
		static d_gtk_widget_set_size_request gtk_widget_set_size_request = FuncLoader.LoadFunction<d_gtk_widget_set_size_request>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_set_size_request"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_widget_allocate(IntPtr raw, int width, int height, int baseline, IntPtr transform);
		static d_gtk_widget_allocate gtk_widget_allocate = FuncLoader.LoadFunction<d_gtk_widget_allocate>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_allocate"));
		/// <summary>
		/// The bool return marshals as a 4-byte value, matching the C gboolean that GTK returns;
		/// out_bounds is the graphene_rect_t pointer GTK fills.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_widget_compute_bounds(IntPtr raw, IntPtr target, IntPtr out_bounds);
		static d_gtk_widget_compute_bounds gtk_widget_compute_bounds = FuncLoader.LoadFunction<d_gtk_widget_compute_bounds>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_compute_bounds"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_widget_add_controller(IntPtr raw, IntPtr controller);
		static d_gtk_widget_add_controller gtk_widget_add_controller = FuncLoader.LoadFunction<d_gtk_widget_add_controller>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_add_controller"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_widget_grab_focus(IntPtr raw);
		static d_gtk_widget_grab_focus gtk_widget_grab_focus = FuncLoader.LoadFunction<d_gtk_widget_grab_focus>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_grab_focus"));
		/// <summary>
		/// The callback parameter is the wrapper's native delegate type, marshalled as the function
		/// pointer GTK stores in the class.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_widget_class_install_action(IntPtr widget_class, IntPtr action_name, IntPtr parameter_type, GtkSharp.WidgetActionActivateFuncNative activate);
		static d_gtk_widget_class_install_action gtk_widget_class_install_action = FuncLoader.LoadFunction<d_gtk_widget_class_install_action>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_class_install_action"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_widget_activate_action_variant(IntPtr raw, IntPtr name, IntPtr args);
		static d_gtk_widget_activate_action_variant gtk_widget_activate_action_variant = FuncLoader.LoadFunction<d_gtk_widget_activate_action_variant>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_activate_action_variant"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_widget_get_type();
		static d_gtk_widget_get_type gtk_widget_get_type = FuncLoader.LoadFunction<d_gtk_widget_get_type>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_get_type"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_widget_add_mnemonic_label(IntPtr raw, IntPtr label);
		static d_gtk_widget_add_mnemonic_label gtk_widget_add_mnemonic_label = FuncLoader.LoadFunction<d_gtk_widget_add_mnemonic_label>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_widget_add_mnemonic_label"));
		/// <summary>
		/// Accessible enumerations cross the boundary as int, and the managed members cast in both
		/// directions.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate int d_gtk_accessible_get_accessible_role(IntPtr raw);
		static d_gtk_accessible_get_accessible_role gtk_accessible_get_accessible_role = FuncLoader.LoadFunction<d_gtk_accessible_get_accessible_role>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_get_accessible_role"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_accessible_reset_property(IntPtr raw, int property);
		static d_gtk_accessible_reset_property gtk_accessible_reset_property = FuncLoader.LoadFunction<d_gtk_accessible_reset_property>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_reset_property"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_accessible_reset_relation(IntPtr raw, int relation);
		static d_gtk_accessible_reset_relation gtk_accessible_reset_relation = FuncLoader.LoadFunction<d_gtk_accessible_reset_relation>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_reset_relation"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_accessible_reset_state(IntPtr raw, int state);
		static d_gtk_accessible_reset_state gtk_accessible_reset_state = FuncLoader.LoadFunction<d_gtk_accessible_reset_state>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_reset_state"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_accessible_announce(IntPtr raw, IntPtr message, int priority);
		static d_gtk_accessible_announce gtk_accessible_announce = FuncLoader.LoadFunction<d_gtk_accessible_announce>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_announce"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_accessible_get_accessible_id(IntPtr raw);
		static d_gtk_accessible_get_accessible_id gtk_accessible_get_accessible_id = FuncLoader.LoadFunction<d_gtk_accessible_get_accessible_id>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_get_accessible_id"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_accessible_get_accessible_parent(IntPtr raw);
		static d_gtk_accessible_get_accessible_parent gtk_accessible_get_accessible_parent = FuncLoader.LoadFunction<d_gtk_accessible_get_accessible_parent>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_get_accessible_parent"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_accessible_get_at_context(IntPtr raw);
		static d_gtk_accessible_get_at_context gtk_accessible_get_at_context = FuncLoader.LoadFunction<d_gtk_accessible_get_at_context>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_get_at_context"));
		/// <summary>
		/// The four out ints map to the C int pointers GTK writes through.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_accessible_get_bounds(IntPtr raw, out int x, out int y, out int width, out int height);
		static d_gtk_accessible_get_bounds gtk_accessible_get_bounds = FuncLoader.LoadFunction<d_gtk_accessible_get_bounds>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_get_bounds"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_accessible_get_first_accessible_child(IntPtr raw);
		static d_gtk_accessible_get_first_accessible_child gtk_accessible_get_first_accessible_child = FuncLoader.LoadFunction<d_gtk_accessible_get_first_accessible_child>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_get_first_accessible_child"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate IntPtr d_gtk_accessible_get_next_accessible_sibling(IntPtr raw);
		static d_gtk_accessible_get_next_accessible_sibling gtk_accessible_get_next_accessible_sibling = FuncLoader.LoadFunction<d_gtk_accessible_get_next_accessible_sibling>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_get_next_accessible_sibling"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate bool d_gtk_accessible_get_platform_state(IntPtr raw, int state);
		static d_gtk_accessible_get_platform_state gtk_accessible_get_platform_state = FuncLoader.LoadFunction<d_gtk_accessible_get_platform_state>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_get_platform_state"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_accessible_set_accessible_parent(IntPtr raw, IntPtr parent, IntPtr next_sibling);
		static d_gtk_accessible_set_accessible_parent gtk_accessible_set_accessible_parent = FuncLoader.LoadFunction<d_gtk_accessible_set_accessible_parent>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_set_accessible_parent"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_accessible_update_next_accessible_sibling(IntPtr raw, IntPtr new_sibling);
		static d_gtk_accessible_update_next_accessible_sibling gtk_accessible_update_next_accessible_sibling = FuncLoader.LoadFunction<d_gtk_accessible_update_next_accessible_sibling>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_update_next_accessible_sibling"));
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_gtk_accessible_update_platform_state(IntPtr raw, int state);
		static d_gtk_accessible_update_platform_state gtk_accessible_update_platform_state = FuncLoader.LoadFunction<d_gtk_accessible_update_platform_state>(FuncLoader.GetProcAddress(GLibrary.Load(Library.Gtk), "gtk_accessible_update_platform_state"));
		/// <summary>
		/// g_type_query is resolved from the GObject library rather than GTK; its out parameter
		/// passes a pointer to a GTypeQuery that the call fills.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		delegate void d_g_type_query(IntPtr type, out GTypeQuery query);
		static d_g_type_query g_type_query = FuncLoader.LoadFunction<d_g_type_query>(FuncLoader.GetProcAddress(GLibrary.Load(Library.GObject), "g_type_query"));
	}
}
