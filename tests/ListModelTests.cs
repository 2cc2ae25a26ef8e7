/*
 * Tests for GTK list models, filters, sorters and selection models used from C#. Strings turns any
 * model of StringObject items into its strings in order, and StringProperty gives the expression
 * that reads each item's "string" property, which the string filter and sorter use. The tests
 * change a filter, sorter, map function or selection and then read the model again to check that
 * the change has spread. Some tests subclass Filter in C#. Others check that GLib wrappers keep no
 * extra references and survive garbage collection while native code holds them.
 */
namespace Tests {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;
	using Gtk;
	using Xunit;

	public class ListModelTests {
		internal static List<string> Strings (GLib.IListModel model)
		{
			var ret = new List<string> ();
			for (uint i = 0; i < model.NItems; i++)
				ret.Add (((StringObject) model.GetObject (i)).String);
			return ret;
		}

		internal static Expression StringProperty ()
		{
			// With a null source expression, the property is read from the item being evaluated.
			return new PropertyExpression (StringObject.GType, null, "string");
		}

		[Fact]
		public void StringListEditsAndReportsChanges ()
		{
			var list = new StringList (new[] { "a", "b", "c", "d" });
			var changes = new List<(uint, uint, uint)> ();
			// The first change gives (4,0,1) for the append and (5,0,1) for Take. Removing index 0
			// gives (0,1,0), leaving b c d e f. The splice replaces c and d at 1 with x, giving
			// (1,2,1).
			list.ItemsChanged += (o, args) => changes.Add ((args.Position, args.Removed, args.Added));
			list.Append ("e");
			list.Take ("f");
			list.Remove (0);
			list.Splice (1, 2, new[] { "x" });
			Assert.Equal (new[] { "b", "x", "e", "f" }, Strings (list));
			Assert.Equal ("x", list.GetString (1));
			Assert.Equal (4u, list.NItems);
			Assert.Equal (new[] { (4u, 0u, 1u), (5u, 0u, 1u), (0u, 1u, 0u), (1u, 2u, 1u) }, changes);
			// Asking twice for the same item returns the same C# wrapper.
			Assert.Same (list.GetObject (0), list.GetObject (0));
		}

		[Fact]
		public void HandlerFaultsGoToTheExceptionManagerAndRemovedHandlersStop ()
		{
			var list = new StringList (new[] { "a" });
			var raised = new List<(string, bool)> ();
			// Setting ExitApplication to false keeps the run going, and the handler records each
			// message with IsTerminating.
			GLib.UnhandledExceptionHandler record = args => { raised.Add ((((Exception) args.ExceptionObject).Message, args.IsTerminating)); args.ExitApplication = false; };
			GLib.ExceptionManager.UnhandledException += record;
			int calls = 0;
			GLib.ItemsChangedHandler failing = (o, args) => throw new InvalidOperationException ("handler fault");
			GLib.ItemsChangedHandler counting = (o, args) => calls++;
			list.ItemsChanged += failing;
			list.ItemsChanged += counting;
			// The throwing handler does not stop the counting handler on the first append. The
			// second append, after counting is removed, only raises the fault again.
			list.Append ("b");
			list.ItemsChanged -= counting;
			list.Append ("c");
			GLib.ExceptionManager.UnhandledException -= record;
			Assert.Equal (new[] { ("handler fault", false), ("handler fault", false) }, raised);
			Assert.Equal (1, calls);
			Assert.Throws<ArgumentException> (() => list.GetProperty ("no-such-property"));
		}

		[Fact]
		public void StringFilterFollowsSearchAndMatchMode ()
		{
			var list = new StringList (new[] { "Apple", "pineapple", "Banana", "apple" });
			var filter = new StringFilter (StringProperty ());
			var model = new FilterListModel (list, filter);
			int changed = 0;
			model.ItemsChanged += (o, args) => changed++;

			// By default the search matches substrings and ignores case, so Banana alone is
			// dropped.
			filter.Search = "apple";
			Assert.Equal (new[] { "Apple", "pineapple", "apple" }, Strings (model));
			Assert.True (changed > 0);

			filter.MatchMode = StringFilterMatchMode.Prefix;
			Assert.Equal (new[] { "Apple", "apple" }, Strings (model));

			// Prefix matching with case counted leaves only the lower-case "apple".
			filter.IgnoreCase = false;
			Assert.Equal (new[] { "apple" }, Strings (model));

			filter.MatchMode = StringFilterMatchMode.Exact;
			filter.Search = "Apple";
			Assert.Equal (new[] { "Apple" }, Strings (model));
			Assert.Same (filter, model.Filter);
			Assert.Equal (StringFilterMatchMode.Exact, filter.MatchMode);
		}

		[Fact]
		public void IncrementalFilteringFinishesOnTheMainContext ()
		{
			var list = new StringList (Enumerable.Range (0, 5000).Select (i => "item" + i).ToArray ());
			var filter = new StringFilter (StringProperty ());
			var model = new FilterListModel (list, filter) { Incremental = true };
			filter.Search = "7";
			Assert.True (model.Incremental);
			// Incremental filtering leaves work pending right after the search changes, and each
			// blocking Iteration processes part of it.
			Assert.True (model.Pending > 0);
			while (model.Pending > 0)
				GLib.MainContext.Iteration (true);
			// The "item" prefix contains no 7, so the expected count is the number of values from
			// 0 to 4999 whose digits include 7.
			Assert.Equal (Enumerable.Range (0, 5000).Count (i => i.ToString ().Contains ('7')), (int) ((GLib.IListModel) model).NItems);
		}

		class LengthFilter : Filter {
			public int MaxLength = 3;
			public int Calls;

			protected override bool OnMatch (IntPtr item)
			{
				// Calls counts every match request GTK makes, so the test can see the C# override
				// was used.
				Calls++;
				return ((StringObject) GLib.Object.GetObject (item)).String.Length <= MaxLength;
			}

			protected override FilterMatch OnGetStrictness ()
			{
				return FilterMatch.Some;
			}
		}

		class PrefixFilter : Filter {
			protected override bool OnMatch (IntPtr item)
			{
				return ((StringObject) GLib.Object.GetObject (item)).String.StartsWith ("b");
			}
		}

		[Fact]
		public void FilterSubclassFiltersAndCombines ()
		{
			var list = new StringList (new[] { "ab", "abcd", "b", "bcdef", "x" });
			var length = new LengthFilter ();
			var model = new FilterListModel (list, length);
			Assert.Equal (new[] { "ab", "b", "x" }, Strings (model));
			// GTK must have asked about each of the five items at least once.
			Assert.True (length.Calls >= 5);
			Assert.Equal (FilterMatch.Some, length.Strictness);
			// The C# subclass has a native type of its own, registered as a subtype of Filter.
			Assert.NotEqual (Filter.GType, length.NativeType);
			Assert.True (length.NativeType.IsA (Filter.GType));

			length.MaxLength = 4;
			// The filter's state is plain C# fields, so the model re-filters only after
			// EmitChanged. "abcd" (length 4) then passes.
			length.EmitChanged (FilterChange.LessStrict);
			Assert.Equal (new[] { "ab", "abcd", "b", "x" }, Strings (model));

			var every = new EveryFilter ();
			every.Append (length);
			every.Append (new PrefixFilter ());
			Assert.Equal (2u, every.NItems);
			Assert.Same (length, every.GetObject (0));
			model.Filter = every;
			// Both filters must pass: "b" is short enough and starts with b, while "bcdef" is too
			// long.
			Assert.Equal (new[] { "b" }, Strings (model));
			// Removing the length filter leaves only the prefix check.
			every.Remove (0);
			Assert.Equal (new[] { "b", "bcdef" }, Strings (model));
		}

		[Fact]
		public void FilterSubclassWrapperLivesWhileNativeHoldsIt ()
		{
			var list = new StringList (new[] { "abcdef", "a" });
			var model = new FilterListModel (list, new LengthFilter ());
			// The C# filter is reachable only through the native model here. The collection and
			// pending work check that the wrapper survives.
			GC.Collect ();
			GC.WaitForPendingFinalizers ();
			GLib.MainContext.RunPending ();
			// The cast succeeding shows model.Filter returns the same LengthFilter, not a new base
			// wrapper.
			var filter = (LengthFilter) model.Filter;
			filter.MaxLength = 10;
			filter.EmitChanged (FilterChange.LessStrict);
			Assert.Equal (new[] { "abcdef", "a" }, Strings (model));
		}

		[Fact]
		public void SortListModelSortsAndResorts ()
		{
			var list = new StringList (new[] { "b", "C", "a", "D" });
			var sorter = new StringSorter (StringProperty ());
			var model = new SortListModel (list, sorter);
			Assert.Equal (new[] { "a", "b", "C", "D" }, Strings (model));
			sorter.IgnoreCase = false;
			// When case counts, upper-case strings sort before lower-case ones, and the appended
			// "B" takes its place at once.
			Assert.Equal (new[] { "C", "D", "a", "b" }, Strings (model));
			list.Append ("B");
			Assert.Equal (new[] { "B", "C", "D", "a", "b" }, Strings (model));
			Assert.Same (sorter, model.Sorter);
		}

		[Fact]
		public void MapListModelMapsThroughCSharp ()
		{
			var list = new StringList (new[] { "a", "b" });
			var model = new MapListModel (list, item => new StringObject (((StringObject) item).String.ToUpper ()));
			Assert.True (model.HasMap);
			Assert.Equal (new[] { "A", "B" }, Strings (model));
			model.MapFunc = item => new StringObject (((StringObject) item).String + "!");
			Assert.Equal (new[] { "a!", "b!" }, Strings (model));
			// Clearing the map function makes HasMap false.
			model.MapFunc = null;
			Assert.False (model.HasMap);
		}

		[Fact]
		public void FlattenListModelReadsModelsAsOne ()
		{
			var groups = new StringList (new[] { "a b", "c" });
			// Each group string is split on spaces into its own StringList, and the flatten model
			// joins those lists.
			var models = new MapListModel (groups, item => new StringList (((StringObject) item).String.Split (' ')));
			var flat = new FlattenListModel (models);
			Assert.Equal (new[] { "a", "b", "c" }, Strings (flat));
			// Item 2 is "c", which belongs to the second list, and appending to that list also
			// extends the flat model.
			var second = (StringList) flat.GetModelForItem (2);
			Assert.Equal ("c", second.GetString (0));
			second.Append ("d");
			Assert.Equal (new[] { "a", "b", "c", "d" }, Strings (flat));
		}

		[Fact]
		public void SelectionModelsSelectAndReport ()
		{
			var list = new StringList (new[] { "a", "b", "c", "d", "e" });
			var single = new SingleSelection (list);
			// A new single selection already selects item 0.
			Assert.Equal (0u, single.Selected);
			single.Selected = 3;
			Assert.True (single.IsSelected (3));
			Assert.False (single.IsSelected (0));

			var multi = new MultiSelection (list);
			var changes = new List<(uint, uint)> ();
			multi.SelectionChanged += (o, args) => changes.Add ((args.Position, args.NItems));
			Assert.True (multi.SelectItem (1, false));
			Assert.True (multi.SelectRange (3, 2, false));
			Bitset selection = multi.Selection;
			Assert.Equal (3ul, selection.Size);
			Assert.True (selection.Contains (1) && selection.Contains (3) && selection.Contains (4));
			Bitset range = multi.GetSelectionInRange (2, 3);
			Assert.True (!range.Contains (2) && range.Contains (3) && range.Contains (4));
			Assert.True (multi.UnselectItem (3));
			// Each change is reported as (position, count): item 1, range 3 to 4, then item 3
			// again.
			Assert.Equal (new[] { (1u, 1u), (3u, 2u), (3u, 1u) }, changes);

			var wanted = new Bitset ();
			wanted.Add (0);
			var mask = new Bitset ();
			mask.Add (0);
			mask.Add (1);
			// Only items inside the mask change: 0 is selected and 1 is unselected, while 4 stays
			// selected.
			Assert.True (multi.SetSelection (wanted, mask));
			Assert.True (multi.IsSelected (0) && !multi.IsSelected (1) && multi.IsSelected (4));
			Assert.True (multi.SelectAll ());
			Assert.Equal (5ul, multi.Selection.Size);
			Assert.True (multi.UnselectAll ());
			Assert.Equal (0ul, multi.Selection.Size);

			var none = new NoSelection (list);
			Assert.False (none.SelectItem (0, true));
			Assert.Equal (0ul, none.Selection.Size);
		}

		[Fact]
		public void SelectionFilterModelFollowsTheSelection ()
		{
			var list = new StringList (new[] { "a", "b", "c" });
			var multi = new MultiSelection (list);
			var selected = new SelectionFilterModel (multi);
			Assert.Empty (Strings (selected));
			multi.SelectItem (2, false);
			multi.SelectItem (0, false);
			// Results follow list order, not the order in which items were selected.
			Assert.Equal (new[] { "a", "c" }, Strings (selected));
			multi.UnselectItem (0);
			Assert.Equal (new[] { "c" }, Strings (selected));
			Assert.Same (multi, selected.Model);
		}

		[Fact]
		public void GetObjectKeepsNoReferenceOfItsOwn ()
		{
			var list = new StringList (new[] { "a" });
			var multi = new MultiSelection (list);
			multi.SelectItem (0, true);
			var every = new EveryFilter ();
			every.Append (new StringFilter (StringProperty ()));
			var lists = new MapListModel (list, item => new StringList (new[] { "b" }));
			var getters = new Func<uint, GLib.Object>[] { list.GetObject, new FilterListModel (list, null).GetObject,
				new SortListModel (list, null).GetObject, new MapListModel (list, item => item).GetObject,
				new FlattenListModel (lists).GetObject, new NoSelection (list).GetObject, new SingleSelection (list).GetObject,
				multi.GetObject, new SelectionFilterModel (multi).GetObject, every.GetObject };
			foreach (var get in getters) {
				IntPtr item = get (0).Handle;
				// Each item is a GObject, whose reference count follows the class pointer. Two
				// more lookups must leave that count unchanged.
				int refs = Marshal.ReadInt32 (item, IntPtr.Size);
				get (0);
				get (0);
				Assert.Equal (refs, Marshal.ReadInt32 (item, IntPtr.Size));
			}
		}
	}
}
