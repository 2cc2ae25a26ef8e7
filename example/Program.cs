namespace Example {
	using System;
	using Gtk;

	/// <summary>
	/// Builds a list from its arguments (or a few fruit names), filters it by a search text and
	/// sorts it through GTK's list models, and prints what comes out; then shows a window with a
	/// picture drawn in C# and the controls of a media stream, until the window closes.
	/// </summary>
	static class Program {
		static void Main (string[] args)
		{
			string[] words = args.Length > 0 ? args : new[] { "pear", "Apple", "banana", "apricot", "cherry", "grape" };
			var list = new StringList (words);
			var property = new PropertyExpression (StringObject.GType, null, "string");
			var filter = new StringFilter (property) { Search = "a", MatchMode = StringFilterMatchMode.Substring };
			var sorted = new SortListModel (new FilterListModel (list, filter), new StringSorter (property));
			GLib.IListModel model = sorted;
			for (uint i = 0; i < model.NItems; i++)
				Console.WriteLine (((StringObject) model.GetObject (i)).String);

			Global.Init ();
			var box = new Box (Orientation.Vertical, 6);
			box.Append (new Picture (Drawing.Paint (words)) { ContentFit = ContentFit.Contain, AlternativeText = "The fruit names drawn in C#" });
			var stream = new Drawing.ClockStream ();
			box.Append (new MediaControls (stream));
			var window = new Window { Title = "GTK 4 from C#", Child = box };
			window.SetDefaultSize (420, 320);
			var loop = new GLib.MainLoop ();
			window.CloseRequest += (sender, e) => loop.Quit ();
			window.Present ();
			loop.Run ();
		}
	}
}
