/*
 * Tests for GTK layout managers, list views and stack pages driven from C#. Box is a bare widget
 * whose size request and children are placed only by whatever layout manager is assigned to it.
 * Each test builds the widgets, shows them through Gui.Show so GTK measures and allocates them,
 * and then reads child positions relative to the parent through ComputeBounds. DiagonalLayout is a
 * C# subclass of LayoutManager whose overrides GTK calls during layout. NoOverrides is one with no
 * overrides, used to check GTK's defaults. ItemXml is a UI template that binds each list item's
 * label to the item's string.
 */
namespace Tests {
	using System;
	using System.Collections.Generic;
	using System.Text;
	using Gtk;
	using Xunit;

	/// <summary>A widget with no layout of its own, whose children its layout manager places.</summary>
	class Box : Widget {
		/// <summary>
		/// A value of -1 leaves that dimension of the size request unset.
		/// </summary>
		public Box (int width = -1, int height = -1)
		{
			SetSizeRequest (width, height);
		}

		public Box Add (Box child)
		{
			// SetParent links the child to this widget, so the layout manager places it. The child
			// is returned so a test can keep it in one line.
			child.SetParent (this);
			return child;
		}
	}

	/// <summary>A builder scope written in C#: GTK's own lookups of the types its UI names.</summary>
	class ItemScope : GLib.Object, IBuilderScopeImplementor {
		/// <summary>
		/// The base constructor gets no handle, and CreateNativeObject then makes the native scope
		/// object for this instance.
		/// </summary>
		public ItemScope () : base (IntPtr.Zero)
		{
			CreateNativeObject (new string [0], new GLib.Value [0]);
		}
	}

	/// <summary>Asks for a fixed size and puts its children on a diagonal; notes what GTK asks of it.</summary>
	class DiagonalLayout : LayoutManager {
		public readonly List<string> Calls = new List<string> ();

		protected override SizeRequestMode OnGetRequestMode (Widget widget)
		{
			return SizeRequestMode.WidthForHeight;
		}

		protected override void OnRoot ()
		{
			Calls.Add ("root");
		}

		protected override void OnMeasure (Widget widget, Orientation orientation, int for_size, out int minimum, out int natural, out int minimum_baseline, out int natural_baseline)
		{
			Calls.Add ("measure");
			// The widget asks for 250 wide and 120 high for any for_size, which is why the parent
			// is allocated 250x120.
			minimum = natural = orientation == Orientation.Horizontal ? 250 : 120;
			minimum_baseline = natural_baseline = -1;
		}

		protected override void OnAllocate (Widget widget, int width, int height, int baseline)
		{
			Calls.Add ("allocate " + width + "x" + height);
			int i = 0;
			// Each child is 25x15 and moves 30 right and 20 down from the one before: child 0 at
			// 10,5, child 1 at 40,25.
			for (Widget child = widget.FirstChild; child != null; child = child.NextSibling, i++)
				child.Allocate (25, 15, -1, Gsk.Transform.Parse ($"translate({10 + 30 * i}, {5 + 20 * i})"));
		}
	}

	class NoOverrides : LayoutManager {
	}

	class ResourceFactory : BuilderListItemFactory {
		public ResourceFactory (IBuilderScope scope, string resource_path) : base (scope, resource_path) {}
	}

	public class ListLayoutTests {
		internal const string ItemXml = @"<?xml version='1.0' encoding='UTF-8'?>
<interface>
  <template class='GtkListItem'>
    <property name='child'>
      <object class='GtkLabel'>
        <binding name='label'>
          <lookup name='string' type='GtkStringObject'>
            <lookup name='item'>GtkListItem</lookup>
          </lookup>
        </binding>
      </object>
    </property>
  </template>
</interface>";

		/// <summary>
		/// Only item widgets that have a child count, and each label is read from that first child.
		/// </summary>
		internal static List<string> ItemLabels (Widget view)
		{
			var ret = new List<string> ();
			for (Widget item = view.FirstChild; item != null; item = item.NextSibling)
				if (item.FirstChild != null)
					ret.Add ((string) item.FirstChild.GetProperty ("label"));
			return ret;
		}

		static string Bounds (Widget child, Widget parent)
		{
			// ComputeBounds fails if the two widgets share no common ancestor, so the assertion
			// guards the string below.
			Assert.True (child.ComputeBounds (parent, out Graphene.Rect r));
			return $"{r.X},{r.Y} {r.Width}x{r.Height}";
		}

		[Fact]
		public void GridViewShowsItemsFromUiXmlAndReportsActivation ()
		{
			Gui.Init ();
			var list = new StringList (new[] { "one", "two", "three" });
			var scope = new BuilderScopeAdapter (new ItemScope ());
			var factory = new BuilderListItemFactory (scope, new GLib.Bytes (Encoding.UTF8.GetBytes (ItemXml)));
			var view = new GridView (new SingleSelection (list), factory);
			// The maximum value is a marker that stays only if Activate never fires.
			uint activated = uint.MaxValue;
			view.Activate += (o, args) => activated = args.Position;
			var window = Gui.Show (view, 300, 200);
			Gui.RunUntil (() => ItemLabels (view).Count == 3);
			Assert.Equal (new[] { "one", "two", "three" }, ItemLabels (view));

			// Activating the list's item action with position 2 must raise Activate with that same
			// position.
			Assert.True (view.ActivateAction ("list.activate-item", new GLib.Variant (2u)));
			Assert.Equal (2u, activated);
			window.Destroy ();
			Assert.Equal ("/org/gtk/libgtk/ui/gtkvideo.ui", new ResourceFactory (scope, "/org/gtk/libgtk/ui/gtkvideo.ui").Resource);
		}

		[Fact]
		public void GridLayoutPlacesChildrenAtTheirCells ()
		{
			Gui.Init ();
			var parent = new Box ();
			var grid = new GridLayout { ColumnSpacing = 10, RowSpacing = 5 };
			parent.LayoutManager = grid;
			var a = parent.Add (new Box (30, 20));
			var b = parent.Add (new Box (40, 20));
			var c = parent.Add (new Box (-1, 10));
			var cell = (GridLayoutChild) grid.GetLayoutChild (b);
			cell.Column = 1;
			cell = (GridLayoutChild) grid.GetLayoutChild (c);
			cell.Row = 1;
			cell.ColumnSpan = 2;
			var window = Gui.Show (parent);
			// Column 1 starts at 40 (30 + 10 spacing). Row 1 starts at 25 (20 + 5). The spanning
			// cell covers 30 + 10 + 40 = 80.
			Assert.Equal ("0,0 30x20", Bounds (a, parent));
			Assert.Equal ("40,0 40x20", Bounds (b, parent));
			Assert.Equal ("0,25 80x10", Bounds (c, parent));
			window.Destroy ();
		}

		[Fact]
		public void FixedLayoutChildIsMovedByItsTransform ()
		{
			Gui.Init ();
			var parent = new Box ();
			var layout = new FixedLayout ();
			parent.LayoutManager = layout;
			var child = parent.Add (new Box (20, 20));
			((FixedLayoutChild) layout.GetLayoutChild (child)).Transform = Gsk.Transform.Parse ("translate(30, 40)");
			var window = Gui.Show (parent);
			Assert.Equal ("30,40 20x20", Bounds (child, parent));
			window.Destroy ();
		}

		[Fact]
		public void CSharpLayoutManagerMeasuresAndAllocates ()
		{
			Gui.Init ();
			var parent = new Box ();
			var layout = new DiagonalLayout ();
			parent.LayoutManager = layout;
			var a = parent.Add (new Box ());
			var b = parent.Add (new Box ());
			var window = Gui.Show (parent);
			Assert.Same (layout, parent.LayoutManager);
			Assert.Equal (SizeRequestMode.WidthForHeight, layout.RequestMode);
			// GTK roots the layout before it measures, so "root" is recorded first.
			Assert.Equal ("root", layout.Calls [0]);
			Assert.Contains ("measure", layout.Calls);
			Assert.Contains ("allocate 250x120", layout.Calls);
			Assert.Equal ("10,5 25x15", Bounds (a, parent));
			Assert.Equal ("40,25 25x15", Bounds (b, parent));
			window.Destroy ();
		}

		[Fact]
		public void LayoutManagerOverridingNothingKeepsGtkDefaults ()
		{
			Gui.Init ();
			var parent = new Box ();
			var layout = new NoOverrides ();
			parent.LayoutManager = layout;
			parent.Add (new Box (20, 20));
			var window = Gui.Show (parent);
			// With nothing overridden, measuring returns zero, even though the parent has a 20x20
			// child.
			layout.Measure (parent, Orientation.Horizontal, -1, out int min, out int nat, out int min_baseline, out int nat_baseline);
			Assert.Equal ((0, 0), (min, nat));
			Assert.Equal (SizeRequestMode.ConstantSize, layout.RequestMode);
			window.Destroy ();
		}

		[Fact]
		public void StackPageReadsAndSetsTitleAndName ()
		{
			Gui.Init ();
			var stack = new Stack ();
			var child = new Box ();
			var page = stack.AddTitled (child, "first", "First");
			Assert.Same (page, stack.GetPage (child));
			Assert.Same (child, page.Child);
			Assert.Equal (("first", "First"), (page.Name, page.Title));
			// Renaming the page changes the name lookups of the stack itself, not only the page
			// object.
			page.Name = "renamed";
			page.Title = "Renamed";
			Assert.Same (child, stack.GetChildByName ("renamed"));
			Assert.Equal (("renamed", "Renamed"), (stack.GetPage (child).Name, stack.GetPage (child).Title));
		}
	}
}
