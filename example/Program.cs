namespace Example {
	using System;
	using Gtk;

	/// <summary>
	/// Builds a list from its arguments (or a few fruit names), filters it by a search text and
	/// sorts it through GTK's list models, and prints what comes out.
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
		}
	}
}
