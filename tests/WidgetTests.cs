namespace Tests {
	using System;
	using Gtk;
	using Xunit;

	public class WidgetTests {
		[Fact]
		public void StartShowsWidgetsInAWindow ()
		{
			Gui.Init ();
			var text = new TextWidget ();
			var window = Gui.Show (text);
			Assert.Same (text, window.Child);
			Assert.True (text.Width > 0 && text.Height > 0);
			window.Destroy ();
		}
	}
}
