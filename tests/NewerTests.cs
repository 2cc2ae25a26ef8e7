/*
 * Covers GTK calls added after 4.8: alert and font dialogs, file launching, graphics offload,
 * popover bins, list sections, watched filters, sorter collation and grid scrolling. The async
 * tests share one pattern. They start a call with a callback, and the callback runs the matching
 * Finish through Outcome, which stores either the value or the GException in a variable that
 * starts out null. Gui.RunUntil then polls until that variable is set, and only then does the test
 * assert. Dialog windows are located through GTK's list of toplevels and a recursive search for a
 * button by its label.
 */
namespace Tests {
	using System;
	using System.IO;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Text;
	using Gtk;
	using Xunit;

	/// <summary>The calls GTK gained after 4.8, run on the native stand-in beside the tests.</summary>
	public class NewerTests {
		/// <summary>The window shown last, such as one a dialog opened.</summary>
		static Window Newest ()
		{
			// Wraps the GListModel that gtk_window_get_toplevels returns and takes its last item.
			var toplevels = new GLib.ListModelAdapter (gtk_window_get_toplevels ());
			return (Window) toplevels.GetObject (toplevels.NItems - 1);
		}

		/// <summary>
		/// Searches depth-first in document order and returns the first match. The match needs the
		/// exact GtkButton type name, so a subclass of GtkButton is not found.
		/// </summary>
		static Widget FindButton (Widget widget, string label)
		{
			for (Widget child = widget.FirstChild; child != null; child = child.NextSibling) {
				if (child.NativeType.Name == "GtkButton" && (string) child.GetProperty ("label") == label)
					return child;
				Widget found = FindButton (child, label);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>What a Finish call gave: its value, or the error it threw.</summary>
		static object Outcome<T> (Func<T> finish)
		{
			// Only GException is caught; any other exception still fails the test. The value comes
			// back boxed, so an int answer compares directly with Assert.Equal (1, answer).
			try {
				return finish ();
			} catch (GLib.GException e) {
				return e;
			}
		}

		[Fact]
		public void AlertDialogAnswersWithTheButtonPressed ()
		{
			Gui.Init ();
			var parent = Gui.Show (new Picture ());
			// Button indices follow the argument order: _Cancel 0, _Discard 1, _Save 2.
			var dialog = new AlertDialog ("Save the changes?", "_Cancel", "_Discard", "_Save") { Detail = "They are lost otherwise.", CancelButton = 0, DefaultButton = 2 };
			Assert.Equal (new[] { "_Cancel", "_Discard", "_Save" }, dialog.Buttons);
			Assert.True (dialog.Modal);
			object answer = null;
			// The same callback serves every Choose below, so answer is reset to null before each
			// one and RunUntil waits for the new result.
			GLib.AsyncReadyCallback done = (o, result) => answer = Outcome (() => dialog.ChooseFinish (result));

			dialog.Choose (parent, null, done);
			// Choose has already put the dialog on screen, so the newest toplevel is the dialog
			// and not the parent.
			Window shown = Newest ();
			Assert.NotSame (parent, shown);
			// _Discard is index 1, which is the answer expected next.
			Gui.Emit (FindButton (shown, "_Discard"), "clicked");
			Gui.RunUntil (() => answer != null);
			Assert.Equal (1, answer);
			// Once it has answered, the dialog window is gone and the parent is the newest
			// toplevel again.
			Assert.Same (parent, Newest ());

			// A cancelled choice answers with the cancel button.
			answer = null;
			var cancellable = new GLib.Cancellable ();
			dialog.Choose (parent, cancellable, done);
			cancellable.Cancel ();
			Gui.RunUntil (() => answer != null);
			Assert.Equal (0, answer);

			// Escape closes the window; with no cancel button that is the "dismissed" error.
			answer = null;
			// -1 leaves the dialog with no cancel button.
			dialog.CancelButton = -1;
			dialog.Choose (parent, null, done);
			// Lets the dialog window appear before the real key events are sent to it.
			Gui.Pump ();
			Gui.Xdotool ("mousemove 10 10 key Escape");
			Gui.RunUntil (() => answer != null);
			var dismissed = Assert.IsType<GLib.GException> (answer);
			Assert.Equal (("gtk-dialog-error-quark", 2), (dismissed.Domain, dismissed.Code));

			// Return answers with the default button.
			answer = null;
			dialog.Choose (parent, null, done);
			Gui.Pump ();
			Gui.Xdotool ("mousemove 10 10 key Return");
			Gui.RunUntil (() => answer != null);
			// Return picks DefaultButton, index 2.
			Assert.Equal (2, answer);

			// Show has no callback; the window it opens is found and closed by hand, and Pump
			// gives GTK time to remove it.
			dialog.Show (parent);
			shown = Newest ();
			Assert.NotNull (FindButton (shown, "_Save"));
			shown.Close ();
			Gui.Pump (100);
			Assert.Same (parent, Newest ());
			parent.Destroy ();
		}

		[Fact]
		public void FileLauncherAsksGioForTheDefaultApplication ()
		{
			Gui.Init ();
			string path = Path.Combine (Path.GetTempPath (), "gtk4-test-" + Guid.NewGuid ().ToString ("N"));
			File.WriteAllBytes (path, new byte[] { 0, 1, 2, 0xff });
			var launcher = new FileLauncher (GLib.FileAdapter.NewForPath (path)) { AlwaysAsk = true, Writable = true };
			Assert.Equal (path, launcher.File.Path);
			Assert.True (launcher.AlwaysAsk && launcher.Writable);
			object launched = null, opened = null, nothing = null;
			// Both launches are started before waiting, and the wait ends only when both callbacks
			// have stored an outcome.
			launcher.Launch (null, null, (o, result) => launched = Outcome (() => launcher.LaunchFinish (result)));
			launcher.OpenContainingFolder (null, null, (o, result) => opened = Outcome (() => launcher.OpenContainingFolderFinish (result)));
			Gui.RunUntil (() => launched != null && opened != null);
			// No application on the test machines opens raw bytes or folders: GIO's own answer names the type.
			Assert.Contains ("application/octet-stream", Assert.IsType<GLib.GException> (launched).Message);
			Assert.Contains ("inode/directory", Assert.IsType<GLib.GException> (opened).Message);

			// The cast picks the GFile constructor for the null argument; launching then fails
			// with the message checked below.
			var empty = new FileLauncher ((GLib.IFile) null);
			empty.Launch (null, null, (o, result) => nothing = Outcome (() => empty.LaunchFinish (result)));
			Gui.RunUntil (() => nothing != null);
			Assert.Equal ("No file to launch", Assert.IsType<GLib.GException> (nothing).Message);
			File.Delete (path);
		}

		[Fact]
		public void FontDialogButtonShowsItsFontAndChoosesAnother ()
		{
			Gui.Init ();
			var dialog = new FontDialog ();
			// Every property is set in the initializer, before the button is shown, and read back
			// unchanged below.
			var button = new FontDialogButton (dialog) {
				FontDesc = Pango.FontDescription.FromString ("DejaVu Serif Bold 14"),
				FontFeatures = "\"liga\" 0",
				Language = Pango.Language.FromString ("de"),
				Level = FontLevel.Font,
				UseFont = true,
				UseSize = true,
			};
			Assert.Same (dialog, button.Dialog);
			Assert.Equal ("DejaVu Serif Bold 14", button.FontDesc.ToString ());
			Assert.Equal ("\"liga\" 0", button.FontFeatures);
			Assert.Equal ("de", button.Language.ToString ());
			Assert.Equal ((FontLevel.Font, true, true), (button.Level, button.UseFont, button.UseSize));
			var window = Gui.Show (button);
			// Reads the label two levels down inside the button, which shows the font description
			// as text.
			Assert.Equal ("DejaVu Serif Bold 14", (string) button.FirstChild.FirstChild.GetProperty ("label"));

			int activated = 0;
			button.Activate += (o, e) => activated++;
			Gui.Emit (button, "activate");
			Assert.Equal (1, activated);
			// The button's press shows a moment before the chooser opens.
			Gui.RunUntil (() => Newest ().NativeType.Name == "GtkFontChooserDialog");
			Window chooser = Newest ();
			// The chooser opens on the button's font, once it has filled its list.
			Gui.RunUntil (() => (string) chooser.GetProperty ("font") == "DejaVu Serif Bold 14");
			// Picks a new font in the chooser, then confirms it with the chooser's _Select button.
			chooser.SetProperty ("font", new GLib.Value ("DejaVu Sans Mono 20"));
			Gui.Emit (FindButton (chooser, "_Select"), "clicked");
			// The button's FontDesc changes only after the chooser has answered, so the test waits
			// for it.
			Gui.RunUntil (() => button.FontDesc.ToString () == "DejaVu Sans Mono 20");
			// The chooser is closed, so the button's window is the newest toplevel again.
			Assert.Same (window, Newest ());

			// Setting null clears the font description.
			button.FontDesc = null;
			Assert.Null (button.FontDesc);
			window.Destroy ();
		}

		[Fact]
		public void GraphicsOffloadLaysOutItsChildOnABlackBackground ()
		{
			Gui.Init ();
			var child = new Picture ();
			var offload = new GraphicsOffload (child) { Enabled = GraphicsOffloadEnabled.Disabled, BlackBackground = true };
			Assert.Same (child, offload.Child);
			Assert.Equal ((GraphicsOffloadEnabled.Disabled, true), (offload.Enabled, offload.BlackBackground));
			var window = Gui.Show (offload);
			// The offload gives its child its whole allocation.
			Assert.Equal ((offload.Width, offload.Height), (child.Width, child.Height));
			var snapshot = new Gtk.Snapshot ();
			// Renders the widget through a WidgetPaintable; with BlackBackground set, the root
			// node asserted next is a color node.
			new WidgetPaintable (offload).Snapshot (snapshot, offload.Width, offload.Height);
			Assert.Equal (Gsk.RenderNodeType.ColorNode, snapshot.ToNode ().NodeType);

			offload.Child = null;
			Assert.Null (offload.Child);
			window.Destroy ();
		}

		static bool Visible (Widget widget)
		{
			return (bool) widget.GetProperty ("visible");
		}

		[Fact]
		public void PopoverBinPopsItsPopoverOrMenuUpAndDown ()
		{
			Gui.Init ();
			// Nothing to pop up: nothing happens.
			new PopoverBin ().Popup ();

			var child = new Picture ();
			var popover = new Popover ();
			var bin = new PopoverBin { Child = child, Popover = popover };
			Assert.Same (child, bin.Child);
			Assert.Same (popover, bin.Popover);
			var window = Gui.Show (bin);
			// GTK 4.8's popover looks for the window's focus widget when it pops up.
			child.SetProperty ("focusable", new GLib.Value (true));
			child.GrabFocus ();
			bin.Popup ();
			Gui.RunUntil (() => Visible (popover));
			bin.Popdown ();
			Gui.RunUntil (() => !Visible (popover));

			// A secondary click pops it up only while the bin handles input.
			Gui.Xdotool ("mousemove 50 50 click 3");
			// HandleInput is off by default, so the secondary click is ignored.
			Assert.False (Visible (popover));
			bin.HandleInput = true;
			Gui.Xdotool ("click 3");
			Assert.True (Visible (popover));
			bin.Popdown ();

			var menu = new GLib.Menu ();
			menu.Append ("Copy", "win.copy");
			// Setting a menu model replaces the popover, which is why Popover reads null next.
			bin.MenuModel = menu;
			Assert.Same (menu, bin.MenuModel);
			Assert.Null (bin.Popover);
			bin.Popup ();
			// The popover menu made from the model sits as the child's next sibling inside the
			// bin.
			Widget shown = child.NextSibling;
			Assert.Equal ("GtkPopoverMenu", shown.NativeType.Name);
			Gui.RunUntil (() => Visible (shown));
			// A shown popover holds the pointer and keyboard: it goes down before its window goes.
			bin.Popdown ();
			Gui.RunUntil (() => !Visible (shown));
			window.Destroy ();
		}

		[Fact]
		public void StringListFindsAString ()
		{
			var list = new StringList (new[] { "a", "b", "c", "b" });
			// With "b" at indices 1 and 3, Find returns the first one, 1.
			Assert.Equal (1u, list.Find ("b"));
			// A string that is not in the list gives uint.MaxValue.
			Assert.Equal (uint.MaxValue, list.Find ("z"));
		}

		/// <summary>
		/// Walks a section model from position 0. GetSection overwrites start with the section's
		/// first item and sets end one past its last item, and the next pass begins at that end.
		/// For sections (0,3) and (3,5) the passes give (0,3), then (3,5), and stop at 5.
		/// </summary>
		static (uint, uint)[] Sections (ISectionModel model)
		{
			var ret = new System.Collections.Generic.List<(uint, uint)> ();
			for (uint start = 0, end; start < ((GLib.IListModel) model).NItems; start = end) {
				model.GetSection (start, out start, out end);
				ret.Add ((start, end));
			}
			return ret.ToArray ();
		}

		[Fact]
		public void SortModelSectionsFollowItsSectionSorter ()
		{
			var list = new StringList (new[] { "bb", "AB", "ab", "BB", "Ab" });
			// A case-sensitive sorter, so "AB", "Ab" and "ab" are all different to it.
			var sorter = new StringSorter (ListModelTests.StringProperty ()) { IgnoreCase = false };
			var sorted = new SortListModel (list, sorter);
			var changes = new System.Collections.Generic.List<(uint, uint)> ();
			sorted.SectionsChanged += (o, args) => changes.Add ((args.Position, args.NItems));
			// With no section sorter, all five items form one section.
			Assert.Equal (new[] { (0u, 5u) }, Sections (sorted));

			// Items the section sorter finds equal (here: equal but for case) come together, in the
			// sorter's order, and share a section; the model's sorter is still the one set.
			var sections = new StringSorter (ListModelTests.StringProperty ());
			// This sorter keeps its default case handling, so it groups items that match apart
			// from case. The main sorter then orders items within each group.
			sorted.SectionSorter = sections;
			Assert.Equal (new[] { "AB", "Ab", "ab", "BB", "bb" }, ListModelTests.Strings (sorted));
			Assert.Same (sections, sorted.SectionSorter);
			Assert.Same (sorter, sorted.Sorter);
			// Setting the section sorter raises one SectionsChanged covering all five items.
			Assert.Equal (new[] { (0u, 5u) }, changes);
			Assert.Equal (new[] { (0u, 3u), (3u, 5u) }, Sections (sorted));
			// SingleSelection passes its model's sections through unchanged.
			Assert.Equal (new[] { (0u, 3u), (3u, 5u) }, Sections (new SingleSelection (sorted)));
			// Any position at or past the end (here 9, with 5 items) gives the section (5,
			// uint.MaxValue).
			sorted.GetSection (9, out uint start, out uint end);
			Assert.Equal ((5u, uint.MaxValue), (start, end));

			// A filter model narrows its model's sections to the items that pass; each model of a
			// flatten model is a section.
			var filter = new StringFilter (ListModelTests.StringProperty ()) { Search = "b", IgnoreCase = false };
			// Case-sensitive "b" keeps "Ab" and "ab" from the first section and "bb" from the
			// second, which gives (0,2) and (2,3).
			Assert.Equal (new[] { (0u, 2u), (2u, 3u) }, Sections (new FilterListModel (sorted, filter)));
			var groups = new MapListModel (new StringList (new[] { "a b", "c" }), item => new StringList (((StringObject) item).String.Split (' ')));
			// "a b" maps to two items and "c" to one, so the sections are (0,2) and (2,3).
			Assert.Equal (new[] { (0u, 2u), (2u, 3u) }, Sections (new FlattenListModel (groups)));
		}

		[Fact]
		public void WatchedItemsRefilterAndCollationReorders ()
		{
			// Items whose text changes: entry buffers, handed out by a map model.
			var buffers = new[] { new EntryBuffer ("pear"), new EntryBuffer ("apple"), new EntryBuffer ("fig") };
			var ids = new StringList (new[] { "0", "1" });
			// Each id is mapped to the buffer at that index, so the same buffer objects are handed
			// out every time.
			var items = new MapListModel (ids, item => buffers [int.Parse (((StringObject) item).String)]);
			var filter = new StringFilter (new PropertyExpression (EntryBuffer.GType, null, "text")) { Search = "apple" };
			var filtered = new FilterListModel (items, filter);
			// Reads the filter's current output as the texts of its buffers.
			Func<string[]> shown = () => Enumerable.Range (0, (int) filtered.NItems).Select (i => ((EntryBuffer) filtered.GetObject ((uint) i)).Text).ToArray ();
			// WatchItems is still off here, so this change is not refiltered and only "apple"
			// shows.
			buffers [0].Text = "apple pie";
			Assert.Equal (new[] { "apple" }, shown ());
			filtered.WatchItems = true;
			buffers [1].Text = "banana";
			// With WatchItems on, changes to the text refilter the list: "banana" drops out and
			// "apple pie" is in.
			Assert.Equal (new[] { "apple pie" }, shown ());
			ids.Append ("2");
			// The new id maps to buffer 2. Its text was "fig", which did not match; the change to
			// "apple tart" brings it in.
			buffers [2].Text = "apple tart";
			Assert.Equal (new[] { "apple pie", "apple tart" }, shown ());
			filtered.WatchItems = false;
			buffers [1].Text = "apple";
			// Once WatchItems is off again, buffer 1 going back to "apple" is not noticed.
			Assert.Equal (new[] { "apple pie", "apple tart" }, shown ());

			var sorter = new StringSorter (ListModelTests.StringProperty ());
			var sorted = new SortListModel (new StringList (new[] { "file10", "File2", "file9", "file1" }), sorter);
			// Filename collation compares the digits as numbers and ignores case, so "file9" comes
			// before "file10".
			sorter.Collation = Collation.Filename;
			Assert.Equal (new[] { "file1", "File2", "file9", "file10" }, ListModelTests.Strings (sorted));
			// A change that GTK's own string sorter announces (a new expression) keeps the collation.
			sorter.Expression = ListModelTests.StringProperty ();
			Assert.Equal (new[] { "file1", "File2", "file9", "file10" }, ListModelTests.Strings (sorted));
			sorter.Collation = Collation.None;
			// With no collation the strings compare character by character, so "file10" comes
			// before "File2".
			Assert.Equal (new[] { "file1", "file10", "File2", "file9" }, ListModelTests.Strings (sorted));
		}

		[Fact]
		public void NewerSettingsStartAtGtksDefaultsAndKeepWhatIsSet ()
		{
			Gui.Init ();
			var stylus = new GestureStylus ();
			var picture = new Picture ();
			var video = new Video ();
			// Checks the defaults before anything is set.
			Assert.Equal ((true, true, GraphicsOffloadEnabled.Disabled), (stylus.StylusOnly, picture.IsolateContents, video.GraphicsOffload));
			stylus.StylusOnly = false;
			picture.IsolateContents = false;
			video.GraphicsOffload = GraphicsOffloadEnabled.Enabled;
			Assert.Equal ((false, false, GraphicsOffloadEnabled.Enabled), (stylus.StylusOnly, picture.IsolateContents, video.GraphicsOffload));
		}

		[Fact]
		public void GridViewScrollsToAnItemFocusesOrSelectsItAndTabsOut ()
		{
			Gui.Init ();
			var list = new StringList (Enumerable.Range (0, 200).Select (i => "item" + i).ToArray ());
			var scope = new BuilderScopeAdapter (new ItemScope ());
			// Each grid item is built from ListLayoutTests.ItemXml through a C# builder scope.
			var factory = new BuilderListItemFactory (scope, new GLib.Bytes (Encoding.UTF8.GetBytes (ListLayoutTests.ItemXml)));
			// Without a model there is nothing to scroll to.
			new GridView (null, factory).ScrollTo (3, ListScrollFlags.Select, null);

			var selection = new SingleSelection (list);
			var view = new GridView (selection, factory);
			var after = new TextWidget ();
			var box = new Gtk.Box (Orientation.Vertical, 0);
			box.Append (view);
			box.Append (after);
			var window = Gui.Show (box, 300, 200);
			// focus-widget is the window's current focus; the next line reads the label inside the
			// focused item.
			Func<Widget> focus = () => (Widget) window.GetProperty ("focus-widget").Val;
			Func<string> focused = () => (string) focus ().FirstChild.GetProperty ("label");
			Gui.RunUntil (() => ListLayoutTests.ItemLabels (view).Contains ("item0"));
			view.ScrollTo (150, ListScrollFlags.Select | ListScrollFlags.Focus, null);
			// Select together with Focus both selects and focuses item 150.
			Assert.Equal (("item150", 150u), (focused (), selection.Selected));
			view.ScrollTo (30, ListScrollFlags.Focus, null);
			// Focus alone moves the focus to item 30 but leaves the selection on 150.
			Assert.Equal (("item30", 150u), (focused (), selection.Selected));

			// Tab moves on to the next item; with the Item behavior, out of the grid.
			Gui.Xdotool ("mousemove 10 10 key Tab");
			Assert.Equal ("item31", focused ());
			view.TabBehavior = ListTabBehavior.Item;
			Gui.Xdotool ("key Tab");
			Assert.Same (after, focus ());
			window.Destroy ();
		}

		/// <summary>
		/// Returns the GListModel of all toplevel windows, which Newest wraps.
		/// </summary>
		[DllImport ("libgtk-4.so.1")] static extern IntPtr gtk_window_get_toplevels ();
	}
}
