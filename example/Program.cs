namespace Example {
	using System;
	using System.Text;
	using Gtk;

	/// <summary>
	/// Builds a list from its arguments (or a few fruit names), filters it by a search text and
	/// sorts it through GTK's list models and prints what comes out; then shows a window with that
	/// list in a grid view, a font button, a picture drawn in C# and the controls of a media stream,
	/// until the window closes.
	/// </summary>
	static class Program {
		// Each item of the grid is a label bound to its StringObject's text.
		const string ItemXml = @"<?xml version='1.0' encoding='UTF-8'?>
<interface>
  <template class='GtkListItem'>
    <property name='child'>
      <object class='GtkLabel'>
        <property name='margin-top'>12</property>
        <property name='margin-bottom'>12</property>
        <binding name='label'>
          <lookup name='string' type='GtkStringObject'>
            <lookup name='item'>GtkListItem</lookup>
          </lookup>
        </binding>
      </object>
    </property>
  </template>
</interface>";

		static void Main (string[] args)
		{
			Global.Init ();
			string[] words = args.Length > 0 ? args : new[] { "pear", "Apple", "banana", "apricot", "cherry", "grape" };
			var list = new StringList (words);
			var property = new PropertyExpression (StringObject.GType, null, "string");
			var filter = new StringFilter (property) { Search = "a", MatchMode = StringFilterMatchMode.Substring };
			var sorted = new SortListModel (new FilterListModel (list, filter), new StringSorter (property));
			GLib.IListModel model = sorted;
			for (uint i = 0; i < model.NItems; i++)
				Console.WriteLine (((StringObject) model.GetObject (i)).String);

			var factory = new BuilderListItemFactory (new BuilderScopeAdapter (new Drawing.Scope ()), new GLib.Bytes (Encoding.UTF8.GetBytes (ItemXml)));
			var grid = new GridView (new SingleSelection (sorted), factory) { MaxColumns = 3, SingleClickActivate = true };
			grid.Activate += (o, e) => Console.WriteLine ("Activated " + ((StringObject) model.GetObject (e.Position)).String);
			var box = new Box (Orientation.Vertical, 6);
			box.Append (grid);

			// A search field that filters the grid as the user types; Return runs a shortcut
			// action written in C#.
			var search = new TextWidget { PlaceholderText = "Filter the fruit", Text = filter.Search };
			search.Changed += (o, e) => filter.Search = search.Text;
			var report = new CallbackAction ((widget, arguments) => { Console.WriteLine ("Searching for " + ((TextWidget) widget).Text); return true; });
			search.Activate += (o, e) => report.Activate (ShortcutActionFlags.Exclusive, search, null);
			box.Append (search);
			box.Append (new PasswordEntry { PlaceholderText = "Password", ShowPeekIcon = true });
			var label = new EditableLabel ("Click twice to rename");
			var clicks = new GestureClick ();
			clicks.Pressed += (o, e) => Console.WriteLine ($"Pressed {e.NPress} times at {e.X:0},{e.Y:0}");
			label.AddController (clicks);
			box.Append (label);
			// A button showing a font in that font; a click opens a font chooser.
			box.Append (new FontDialogButton (new FontDialog ()) { FontDesc = Pango.FontDescription.FromString ("DejaVu Serif Italic 12"), UseFont = true, UseSize = true });
			box.Append (new Picture (Drawing.Paint (words)) { ContentFit = ContentFit.Contain, AlternativeText = "The fruit names drawn in C#" });
			var stream = new Drawing.ClockStream ();
			box.Append (new MediaControls (stream));
			var window = new Window { Title = "GTK 4 from C#", Child = box };
			window.SetDefaultSize (420, 480);
			var loop = new GLib.MainLoop ();
			window.CloseRequest += (o, e) => loop.Quit ();
			window.Present ();
			loop.Run ();
		}
	}
}
