/*
 * Tests of the binding's accessibility layer against a live GTK. The tests read and set roles, and
 * they probe and reset properties, states and relations through the Gtk.Test helpers. They also
 * list the registered types, wait for a window to be drawn, and check C# widget subclasses that
 * implement GTK's accessible interfaces. Those interfaces are checked from both sides: calls that
 * GTK makes into the C# object, and calls that C# makes into GTK objects. One test follows a
 * widget past garbage collection. It needs the locals of a helper method to be out of reach before
 * it collects.
 */
namespace Tests {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;
	using Gtk;
	using Xunit;

	public class AccessibleTests {
		public AccessibleTests ()
		{
			// xUnit builds a new instance of the class for each test, so Gui.Init runs ahead of
			// every test here.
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
			// The title and the mnemonic label are what the asserts below expect as the Label
			// property and the LabelledBy relation. The window is never presented, and the test
			// expects it Hidden.
			win.Title = "Accessible";
			win.AddMnemonicLabel (label);
			Assert.True (Gtk.Test.AccessibleHasProperty (acc, AccessibleProperty.Label));
			Assert.False (Gtk.Test.AccessibleHasProperty (acc, AccessibleProperty.Description));
			Assert.True (Gtk.Test.AccessibleHasState (acc, AccessibleState.Hidden));
			Assert.False (Gtk.Test.AccessibleHasState (acc, AccessibleState.Disabled));
			Assert.True (Gtk.Test.AccessibleHasRelation (acc, AccessibleRelation.LabelledBy));
			Assert.False (Gtk.Test.AccessibleHasRelation (acc, AccessibleRelation.Controls));

			// Resetting removes each value rather than setting it to false, so every Has check
			// afterwards reports it absent.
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
			// ListAllTypes gives a pointer to n GType values, each one pointer-sized. Item i is
			// read i * IntPtr.Size bytes in; on a 64-bit process the third is at offset 16.
			var listed = Enumerable.Range (0, (int) n).Select (i => Marshal.ReadIntPtr (types.Val, i * IntPtr.Size));
			Assert.Contains (Window.GType.Val, listed);
		}

		[Fact]
		public void WaitForDrawReturnsOnceAShownWidgetIsLaidOut ()
		{
			var win = new Window ();
			win.SetDefaultSize (120, 80);
			win.Present ();
			// This blocks until GTK has drawn the presented window, so its allocated Width can be
			// checked right after.
			Gtk.Test.WidgetWaitForDraw (win);
			Assert.True (win.Width > 0);
			win.Destroy ();
		}

		/// <summary>A C# text widget whose text holds links: GTK's hypertext interface on a widget subclass.</summary>
		class LinkedText : TextWidget, IAccessibleHypertextImplementor {
		}

		/// <summary>A C# widget with a value in a range: GTK's range interface on a widget subclass.</summary>
		class Level : Widget, IAccessibleRangeImplementor {
		}

		/// <summary>A C# widget that answers GTK's accessible interface itself.</summary>
		class Answering : Widget, IAccessibleImplementor {
			/// <summary>
			/// The calls GTK or the test made into the implementor, in order: "context" for each
			/// AtContext read, otherwise the name of the platform state asked for.
			/// </summary>
			public readonly List<string> Asked = new List<string> ();
			ATContext context;

			ATContext IAccessibleImplementor.AtContext {
				get {
					Asked.Add ("context");
					// The context is made once, on first read, with the Meter role for this widget
					// on the default display. The true hands the new reference over to the
					// wrapper.
					if (context == null)
						context = (ATContext) GLib.Object.GetObject (gtk_at_context_create ((int) AccessibleRole.Meter, Handle, gdk_display_get_default ()), true);
					return context;
				}
			}
			bool IAccessibleImplementor.GetPlatformState (AccessiblePlatformState state)
			{
				Asked.Add (state.ToString ());
				// Only Focusable is reported as set, so Focused and every other state read false.
				return state == AccessiblePlatformState.Focusable;
			}
			IAccessible IAccessibleImplementor.AccessibleParent => null;
			IAccessible IAccessibleImplementor.FirstAccessibleChild => null;
			IAccessible IAccessibleImplementor.NextAccessibleSibling => null;
			bool IAccessibleImplementor.GetBounds (out int x, out int y, out int width, out int height)
			{
				x = y = width = height = 0;
				// False with all four values zero tells the caller that no bounds are given.
				return false;
			}
			string IAccessibleImplementor.AccessibleId => null;

			[DllImport ("libgtk-4.so.1")] static extern IntPtr gtk_at_context_create (int role, IntPtr accessible, IntPtr display);
			[DllImport ("libgtk-4.so.1")] static extern IntPtr gdk_display_get_default ();
		}

		[Fact]
		public void AWidgetAnsweringTheAccessibleCallsInCSharpIsAsked ()
		{
			List<string> asked = ShowAnswering ();
			// Apart from context reads, the implementor must have been asked exactly Focusable and
			// then Focused, the order in which ShowAnswering queries them.
			Assert.Equal (new[] { "Focusable", "Focused" }, asked.FindAll (a => a != "context"));
			// Once the wrappers of its window and then its own are collected, GTK disposes the
			// widget, which asks for its context once more: the wrapper answers still.
			int before = asked.Count;
			// Collection and finalisation are repeated while the main loop runs, until a new call
			// reaches the implementor.
			Gui.RunUntil (() => {
				GC.Collect ();
				GC.WaitForPendingFinalizers ();
				return asked.Count > before;
			});
			// The first call after the collection must be a context read.
			Assert.Equal ("context", asked [before]);
		}

		/// <summary>
		/// Without inlining, the widget and window locals live only in this frame. Once it returns,
		/// nothing in the test holds them and the wrappers can be collected.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static List<string> ShowAnswering ()
		{
			var widget = new Answering ();
			Window win = Gui.Show (widget);
			// GTK asks for the context of a widget that it shows.
			Assert.Contains ("context", widget.Asked);
			// The explicit getter and the public AtContext give the same object, so the lazily
			// made context is kept and reused.
			Assert.Same (((IAccessibleImplementor) widget).AtContext, widget.AtContext);
			Assert.True (widget.GetPlatformState (AccessiblePlatformState.Focusable));
			Assert.False (widget.GetPlatformState (AccessiblePlatformState.Focused));
			win.Destroy ();
			return widget.Asked;
		}

		[Fact]
		public void WidgetsAnswerTheNewerAccessibleCalls ()
		{
			var box = new Gtk.Box (Orientation.Vertical, 0);
			var first = new PasswordEntry ();
			var second = new LinkedText ();
			box.Append (first);
			box.Append (second);
			Window win = Gui.Show (box);
			Assert.Same (win, box.AccessibleParent);
			Assert.Same (first, box.FirstAccessibleChild);
			Assert.Same (second, first.NextAccessibleSibling);
			Assert.Null (second.NextAccessibleSibling);
			Assert.Null (second.FirstAccessibleChild);
			// Bounds are relative to the parent widget.
			Assert.True (first.GetBounds (out int x, out int y, out int width, out int height));
			// The box is vertical with no spacing, so the first child sits at 0,0 with the box's
			// full width. The second starts at y equal to the first's height.
			Assert.Equal (new[] { 0, 0, box.Width }, new[] { x, y, width });
			Assert.True (second.GetBounds (out x, out y, out width, out int second_height));
			Assert.Equal (new[] { 0, height, box.Width, second.Height }, new[] { x, y, width, second_height });
			Assert.NotNull (box.AtContext);

			first.GrabFocus ();
			// Focus moves asynchronously, so the main loop runs until the first child reports
			// Focused.
			Gui.RunUntil (() => first.DelegateGetAccessiblePlatformState (AccessiblePlatformState.Focused));
			Assert.True (second.GetPlatformState (AccessiblePlatformState.Focusable));
			Assert.False (second.GetPlatformState (AccessiblePlatformState.Focused));
			// The box itself is not focusable, unlike the text widget.
			Assert.False (box.GetPlatformState (AccessiblePlatformState.Focusable));
			second.Announce ("Saved", AccessibleAnnouncementPriority.Medium);

			var list = new AccessibleList (new IAccessible[] { second, first });
			var listed = new List<IntPtr> ();
			// The GList is walked by hand: a node's data pointer is at offset 0 and its next
			// pointer at IntPtr.Size. The order must match the array given to the list.
			using (GLib.List objects = list.Objects)
				for (IntPtr l = objects.Handle; l != IntPtr.Zero; l = Marshal.ReadIntPtr (l, IntPtr.Size))
					listed.Add (Marshal.ReadIntPtr (l));
			Assert.Equal (new[] { second.Handle, first.Handle }, listed);

			// A link is an accessible of its own whose parent is the hypertext it was made for.
			var text = new AccessibleHypertextAdapter (second);
			// Link 0 covers characters 0 to 3 and link 1 covers characters 5 to 8 of the same
			// text.
			var link = new AccessibleHyperlink (text, 0, "https://www.gtk.org", new AccessibleTextRange { Start = 0, Length = 4 });
			var next = new AccessibleHyperlink (text, 1, "https://docs.gtk.org", new AccessibleTextRange { Start = 5, Length = 4 });
			Assert.Equal (AccessibleRole.Link, link.AccessibleRole);
			Assert.Same (second, link.AccessibleParent);
			Assert.NotNull (link.AtContext);
			link.SetPlatformState (AccessiblePlatformState.Focusable, true);
			Assert.True (link.GetPlatformState (AccessiblePlatformState.Focusable));
			Assert.False (link.GetPlatformState (AccessiblePlatformState.Focused));
			link.SetPlatformState (AccessiblePlatformState.Focusable, false);
			Assert.False (link.GetPlatformState (AccessiblePlatformState.Focusable));
			Assert.Null (link.NextAccessibleSibling);
			link.UpdateNextAccessibleSibling (next);
			Assert.Same (next, link.NextAccessibleSibling);
			// A parent once set stays.
			link.SetAccessibleParent (box, null);
			Assert.Same (second, link.AccessibleParent);

			var level = new Level ();
			// An adapter made from the raw handle must give back the same C# Level instance as its
			// implementor, not a new wrapper.
			Assert.Same (level, new AccessibleRangeAdapter (level.Handle).Implementor);
			win.Destroy ();
		}
	}
}
