/*
 * Drives text widgets, event controllers, gestures, shortcut actions and widget actions, mostly
 * with real input sent by xdotool to a shown window. Each test then checks the C# events,
 * properties and overrides that GTK called. The subclasses record the text and position they
 * receive from the insertion signals and then call the base method, so the assertions can confirm
 * both the values seen and that the text still changed. Widget actions are installed once in a
 * static constructor and recorded in a static list.
 */
namespace Tests {
	using System;
	using System.Collections.Generic;
	using Gtk;
	using Xunit;

	public class WidgetTests {
		[Fact]
		public void StartRunsTheMainLoopUntilTheWindowCloses ()
		{
			Gui.Init ();
			var text = new TextWidget ();
			var window = Gui.Show (text);
			// The pointer starts outside the widget so that the later move into it raises Enter.
			Gui.Xdotool ("mousemove 190 190");
			var motion = new EventControllerMotion ();
			motion.Enter += (o, args) => window.Close ();
			text.AddController (motion);
			var loop = new GLib.MainLoop ();
			bool asked = false;
			// Quitting here is the only thing that makes loop.Run return.
			window.CloseRequest += (o, args) => { asked = true; loop.Quit (); };
			// The pointer moves in while the loop runs: entering closes the window, which ends the loop.
			System.Diagnostics.Process.Start ("xdotool", "mousemove 10 10");
			loop.Run ();
			Assert.True (asked);
		}

		[Fact]
		public void TextWidgetEditsAndReportsTypedText ()
		{
			Gui.Init ();
			// MaxLength 8 means only "abcdefgh" of the ten typed letters are kept.
			var text = new TextWidget { PlaceholderText = "name", MaxLength = 8 };
			var window = Gui.Show (text);
			var inserted = new List<string> ();
			var deleted = new List<(int, int)> ();
			int changed = 0, activated = 0, backspaces = 0;
			text.TextInserted += (o, args) => inserted.Add (args.Text);
			text.TextDeleted += (o, args) => deleted.Add ((args.StartPos, args.EndPos));
			text.Changed += (o, args) => changed++;
			text.Activate += (o, args) => activated++;
			text.Backspace += (o, args) => backspaces++;
			var moves = new List<(MovementStep, int, bool)> ();
			text.MoveEntryCursor += (o, args) => moves.Add ((args.Step, args.Count, args.Extend));
			text.GrabFocus ();
			Gui.Xdotool ("type abcdefghij");
			Gui.Xdotool ("key BackSpace Return shift+Left");
			// Backspace removes the eighth character, (7,8). Return counts as one activation, and
			// shift+Left is one step left that extends the selection.
			Assert.Equal ("abcdefg", text.Text);
			Assert.Equal ("a", inserted [0]);
			Assert.Equal ((7, 8), deleted [0]);
			Assert.Equal (1, backspaces);
			Assert.Equal (1, activated);
			Assert.Equal (new[] { (MovementStep.VisualPositions, -1, true) }, moves);
			// At least eight single-character insertions and one deletion.
			Assert.True (changed >= 9);
			Assert.Equal ("name", text.PlaceholderText);

			// 0 removes the length limit.
			text.MaxLength = 0;
			int position = 2;
			text.InsertText ("XY", ref position);
			// InsertText moves the position past the inserted text: 2 plus 2 gives 4.
			Assert.Equal (4, position);
			Assert.Equal ("abXYcdefg", text.Text);
			text.DeleteText (0, 2);
			Assert.Equal ("XYc", text.GetChars (0, 3));
			text.SelectRegion (1, 3);
			Assert.True (text.GetSelectionBounds (out int start, out int end));
			Assert.Equal ((1, 3), (start, end));

			text.Visibility = false;
			text.InvisibleChar = '*';
			Assert.Equal ('*', text.InvisibleChar);
			text.Attributes = Pango.AttrList.FromString ("0 2 weight bold");
			Assert.Contains ("weight bold", text.Attributes.ToString ());
			text.Tabs = Pango.TabArray.FromString ("100px");
			Assert.Contains ("100", text.Tabs.ToString ());
			// A second widget on the same buffer sees the same text.
			var shared = new TextWidget (text.Buffer);
			Assert.Equal ("XYcdefg", shared.Text);
			window.Destroy ();
		}

		[Fact]
		public void PasswordEntryHidesTextInItsTextWidget ()
		{
			Gui.Init ();
			var entry = new PasswordEntry { PlaceholderText = "secret", ShowPeekIcon = true, ActivatesDefault = true };
			var window = Gui.Show (entry);
			int activated = 0;
			entry.Activate += (o, args) => activated++;
			// PasswordEntry edits through an inner TextWidget whose Visibility is off.
			var inner = Assert.IsType<TextWidget> (entry.Delegate);
			Assert.False (inner.Visibility);
			inner.GrabFocus ();
			Gui.Xdotool ("type pw1");
			Gui.Xdotool ("key Return");
			Assert.Equal ("pw1", entry.Text);
			Assert.Equal (1, activated);
			Assert.True (entry.ShowPeekIcon);
			Assert.Equal ("secret", entry.PlaceholderText);
			entry.Text = "";
			// Text set on the entry reaches its inner widget.
			Assert.Equal ("", inner.Text);
			window.Destroy ();
		}

		[Fact]
		public void EditableLabelKeepsOrDropsAnEdit ()
		{
			Gui.Init ();
			var label = new EditableLabel ("first");
			var window = Gui.Show (label);
			int changed = 0;
			label.Changed += (o, args) => changed++;
			label.StartEditing ();
			Assert.True (label.Editing);
			label.Text = "second";
			// true keeps the edit, so Text stays "second".
			label.StopEditing (true);
			Assert.False (label.Editing);
			Assert.Equal ("second", label.Text);

			label.StartEditing ();
			((TextWidget) label.Delegate).Text = "dropped";
			// false drops the edit made in the inner widget, and the label goes back to "second".
			label.StopEditing (false);
			Assert.Equal ("second", label.Text);
			Assert.True (changed >= 1);
			window.Destroy ();
		}

		class WatchedText : TextWidget {
			public readonly List<string> Seen = new List<string> ();
			protected override void OnTextInserted (string text, ref IntPtr position)
			{
				Seen.Add (text + " " + position);
				// Calling the base lets GTK's own handling insert the text, which the test checks
				// through Text.
				base.OnTextInserted (text, ref position);
			}
			protected override void OnInsertAtCursor (string str1ng)
			{
				Seen.Add ("cursor " + str1ng);
				base.OnInsertAtCursor (str1ng);
			}
			protected override void OnPreeditChanged (string preedit)
			{
				Seen.Add ("preedit " + preedit);
				base.OnPreeditChanged (preedit);
			}
		}

		class WatchedPassword : PasswordEntry {
			public readonly List<string> Seen = new List<string> ();
			protected override void OnTextInserted (string text, ref IntPtr position)
			{
				Seen.Add (text + " " + position);
				base.OnTextInserted (text, ref position);
			}
		}

		class Hawthorn : EditableLabel {
			public readonly List<string> Seen = new List<string> ();
			public Hawthorn () : base ("Hawthorn") {}
			protected override void OnTextInserted (string text, ref IntPtr position)
			{
				Seen.Add (text + " " + position);
				base.OnTextInserted (text, ref position);
			}
		}

		[Fact]
		public void SubclassesOverridingTheTextSignalsSeeTheTextAndGoOn ()
		{
			Gui.Init ();
			var text = new WatchedText ();
			int position = 0;
			text.InsertText ("plum", ref position);
			position = 2;
			text.InsertText ("XY", ref position);
			Assert.Equal (("plXYum", 4), (text.Text, position));
			Gui.Emit (text, "insert-at-cursor", "!");
			Gui.Emit (text, "preedit-changed", "ab");
			// insert-at-cursor reaches OnInsertAtCursor first and then arrives as an insertion
			// seen by OnTextInserted, in the order asserted here.
			Assert.Equal (new[] { "plum 0", "XY 2", "cursor !", "! 0", "preedit ab" }, text.Seen);

			var password = new WatchedPassword ();
			position = 0;
			password.InsertText ("pw", ref position);
			Assert.Equal (("pw", 2, "pw 0"), (password.Text, position, password.Seen [0]));

			var label = new Hawthorn ();
			Assert.Equal ("Hawthorn", label.Text);
			position = 4;
			label.InsertText ("-", ref position);
			// Inserting "-" at 4 splits "Hawthorn" into "Hawt-horn" and moves the position to 5.
			Assert.Equal (("Hawt-horn", 5, "- 4"), (label.Text, position, label.Seen [0]));
		}

		[Fact]
		public void EventControllersSeeRealPointerInput ()
		{
			Gui.Init ();
			var text = new TextWidget ();
			var window = Gui.Show (text);
			Gui.Xdotool ("mousemove 190 190");
			var seen = new List<string> ();
			var motion = new EventControllerMotion ();
			motion.Enter += (o, args) => seen.Add ("enter");
			motion.Motion += (o, args) => seen.Add ($"motion {args.X},{args.Y}");
			motion.Leave += (o, args) => seen.Add ("leave");
			var scroll = new EventControllerScroll (EventControllerScrollFlags.Vertical);
			// Setting RetVal true marks the scroll as handled.
			scroll.Scroll += (o, args) => { seen.Add ($"scroll {args.Dy}"); args.RetVal = true; };
			var click = new GestureClick ();
			click.Pressed += (o, args) => seen.Add ($"pressed {args.NPress}");
			click.Released += (o, args) => seen.Add ($"released {args.NPress}");
			// A mouse button the gesture does not take is released unpaired, with no sequence.
			click.UnpairedRelease += (o, args) => seen.Add ($"unpaired {args.Button} {args.Sequence == null}");
			text.AddController (motion);
			text.AddController (scroll);
			text.AddController (click);
			Assert.Same (text, motion.Widget);

			Gui.Xdotool ("mousemove 20 30");
			Assert.True (motion.ContainsPointer ());
			// X button 5 is wheel-down, which comes through as a vertical scroll with Dy 1.
			Gui.Xdotool ("click 5");
			Gui.Xdotool ("click 1");
			Gui.Xdotool ("click 2");
			Gui.Xdotool ("mousemove 190 190");
			Assert.False (motion.ContainsPointer ());
			// Keeps only the first motion entry, since the later moves add a number of motion
			// events that can vary.
			Assert.Equal (new[] { "enter", "motion 20,30", "scroll 1", "pressed 1", "released 1", "unpaired 2 True", "leave" }, seen.FindAll (s => !s.StartsWith ("motion ") || s == "motion 20,30"));
			Assert.Equal (EventControllerScrollFlags.Vertical, scroll.Flags);
			Assert.Equal (Gdk.ScrollUnit.Wheel, scroll.Unit);
			window.Destroy ();
		}

		[Fact]
		public void StylusGestureRaisesItsEvents ()
		{
			Gui.Init ();
			var stylus = new GestureStylus ();
			var seen = new List<string> ();
			stylus.Proximity += (o, args) => seen.Add ($"proximity {args.X},{args.Y}");
			stylus.Down += (o, args) => seen.Add ($"down {args.X},{args.Y}");
			stylus.Motion += (o, args) => seen.Add ($"motion {args.X},{args.Y}");
			stylus.Up += (o, args) => seen.Add ($"up {args.X},{args.Y}");
			// The signals are emitted directly, with no real stylus, so no axis value and no
			// device tool are available.
			Gui.Emit (stylus, "proximity", 1.0, 2.0);
			Gui.Emit (stylus, "down", 3.0, 4.0);
			Gui.Emit (stylus, "motion", 5.0, 6.0);
			Gui.Emit (stylus, "up", 7.0, 8.0);
			Assert.Equal (new[] { "proximity 1,2", "down 3,4", "motion 5,6", "up 7,8" }, seen);
			Assert.False (stylus.GetAxis (Gdk.AxisUse.Pressure, out double pressure));
			Assert.Null (stylus.DeviceTool);
		}

		[Fact]
		public void ShortcutActionsRunOnAWidget ()
		{
			Gui.Init ();
			var text = new TextWidget ();
			Widget target = null;
			var action = new CallbackAction ((widget, args) => { target = widget; return true; });
			// The callback receives the widget it runs on, and its true result becomes the return
			// of Activate.
			Assert.True (action.Activate (ShortcutActionFlags.Exclusive, text, null));
			Assert.Same (text, target);
			// NothingAction.Get returns a single shared object each time, and activating it
			// reports false.
			Assert.Same (NothingAction.Get (), NothingAction.Get ());
			Assert.False (NothingAction.Get ().Activate (0, text, null));
			Assert.Same (MnemonicAction.Get (), MnemonicAction.Get ());
			// The keyval for 'a' is its Latin-1 code, 0x61.
			Assert.Equal (0x61u, new MnemonicTrigger ((uint) 'a').Keyval);
		}

		class ActionWidget : Widget {
			public static readonly List<string> Activated = new List<string> ();

			static ActionWidget ()
			{
				// The static constructor registers "demo.run" on the class's GType once, before
				// any instance exists. The handler records the action name and whether it got an
				// ActionWidget.
				InstallAction (GLib.GType.LookupGType (typeof (ActionWidget)), "demo.run", null, (widget, name, parameter) => Activated.Add (name + " " + (widget is ActionWidget)));
			}
		}

		[Fact]
		public void WidgetActionRunsCSharpCode ()
		{
			Gui.Init ();
			var widget = new ActionWidget ();
			Assert.True (widget.ActivateAction ("demo.run", null));
			// An action name that was never installed is not activated and adds nothing to the
			// list.
			Assert.False (widget.ActivateAction ("demo.missing", null));
			Assert.Equal (new[] { "demo.run True" }, ActionWidget.Activated);
		}
	}
}
