namespace Tests {
	using System;
	using System.Linq;
	using System.Runtime.InteropServices;
	using Gtk;
	using Xunit;

	public class AccessibleTests {
		public AccessibleTests ()
		{
			Gui.Init ();
		}

		[Fact]
		public void WidgetRoleIsReadAndSetThroughTheLibrary ()
		{
			var win = new Window ();
			Assert.Equal (AccessibleRole.Window, win.AccessibleRole);
			Assert.True (Gtk.Test.AccessibleHasRole (win, AccessibleRole.Window));
			Assert.False (Gtk.Test.AccessibleHasRole (win, AccessibleRole.Dialog));
			win.AccessibleRole = AccessibleRole.Dialog;
			Assert.Equal (AccessibleRole.Dialog, win.AccessibleRole);
			Assert.True (Gtk.Test.AccessibleHasRole (win, AccessibleRole.Dialog));
			win.Destroy ();
		}

		[Fact]
		public void ResetDropsWhatGtkSet ()
		{
			var win = new Window ();
			var label = new TextWidget ();
			IAccessible acc = win;
			win.Title = "Accessible";
			win.AddMnemonicLabel (label);
			Assert.True (Gtk.Test.AccessibleHasProperty (acc, AccessibleProperty.Label));
			Assert.False (Gtk.Test.AccessibleHasProperty (acc, AccessibleProperty.Description));
			Assert.True (Gtk.Test.AccessibleHasState (acc, AccessibleState.Hidden));
			Assert.False (Gtk.Test.AccessibleHasState (acc, AccessibleState.Disabled));
			Assert.True (Gtk.Test.AccessibleHasRelation (acc, AccessibleRelation.LabelledBy));
			Assert.False (Gtk.Test.AccessibleHasRelation (acc, AccessibleRelation.Controls));

			acc.ResetProperty (AccessibleProperty.Label);
			acc.ResetState (AccessibleState.Hidden);
			acc.ResetRelation (AccessibleRelation.LabelledBy);
			Assert.False (Gtk.Test.AccessibleHasProperty (acc, AccessibleProperty.Label));
			Assert.False (Gtk.Test.AccessibleHasState (acc, AccessibleState.Hidden));
			Assert.False (Gtk.Test.AccessibleHasRelation (acc, AccessibleRelation.LabelledBy));
			win.Destroy ();
		}

		[Fact]
		public void RegisteredTypesAreListed ()
		{
			Gtk.Test.RegisterAllTypes ();
			GLib.GType types = Gtk.Test.ListAllTypes (out uint n);
			var listed = Enumerable.Range (0, (int) n).Select (i => Marshal.ReadIntPtr (types.Val, i * IntPtr.Size));
			Assert.Contains (Window.GType.Val, listed);
		}

		[Fact]
		public void WaitForDrawReturnsOnceAShownWidgetIsLaidOut ()
		{
			var win = new Window ();
			win.SetDefaultSize (120, 80);
			win.Present ();
			Gtk.Test.WidgetWaitForDraw (win);
			Assert.True (win.Width > 0);
			win.Destroy ();
		}
	}
}
