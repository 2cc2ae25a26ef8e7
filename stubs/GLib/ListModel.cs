// Stand-in for the outside GIO binding layer: the GListModel interface and its adapter for
// native list models, written from the library's callers.
namespace GLib {
	using System;

	public interface IListModel : IWrapper {
		GType ItemType { get; }
		uint NItems { get; }
		IntPtr GetItem (uint position);
		GLib.Object GetObject (uint position);
		void EmitItemsChanged (uint position, uint removed, uint added);
		event ItemsChangedHandler ItemsChanged;
	}

	public delegate void ItemsChangedHandler (object o, ItemsChangedArgs args);

	public class ItemsChangedArgs : SignalArgs {
		public uint Position {
			get { return (uint) Args [0]; }
		}

		public uint Removed {
			get { return (uint) Args [1]; }
		}

		public uint Added {
			get { return (uint) Args [2]; }
		}
	}

	/// <summary>A native list model whose type has no managed wrapper of its own.</summary>
	public class ListModelAdapter : GInterfaceAdapter, IListModel {
		readonly GLib.Object implementor;

		public ListModelAdapter (IntPtr handle)
		{
			if (!GType.IsInstance (handle))
				throw new ArgumentException ("The instance does not implement GListModel", "handle");
			implementor = GLib.Object.GetObject (handle);
		}

		public static GType GType {
			get { return new GType (Native.g_list_model_get_type ()); }
		}

		public override GType GInterfaceGType {
			get { return GType; }
		}

		public override IntPtr Handle {
			get { return implementor.Handle; }
		}

		public IntPtr OwnedHandle {
			get { return implementor.OwnedHandle; }
		}

		public static IListModel GetObject (IntPtr handle, bool owned)
		{
			return GetObject (GLib.Object.GetObject (handle, owned));
		}

		/// <summary>The wrapper itself when it is a list model, else an adapter over it.</summary>
		public static IListModel GetObject (GLib.Object obj)
		{
			if (obj == null)
				return null;
			return obj as IListModel ?? new ListModelAdapter (obj.Handle);
		}

		GType IListModel.ItemType {
			get { return new GType (Native.g_list_model_get_item_type (Handle)); }
		}

		public uint NItems {
			get { return Native.g_list_model_get_n_items (Handle); }
		}

		public IntPtr GetItem (uint position)
		{
			return Native.g_list_model_get_item (Handle, position);
		}

		public GLib.Object GetObject (uint position)
		{
			return GLib.Object.GetObject (Native.g_list_model_get_object (Handle, position), true);
		}

		public void EmitItemsChanged (uint position, uint removed, uint added)
		{
			Native.g_list_model_items_changed (Handle, position, removed, added);
		}

		public event ItemsChangedHandler ItemsChanged {
			add { implementor.AddSignalHandler ("items-changed", value, typeof (ItemsChangedArgs)); }
			remove { implementor.RemoveSignalHandler ("items-changed", value); }
		}
	}
}
