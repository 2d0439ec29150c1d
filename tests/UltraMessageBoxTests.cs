/*
 * Runs the message box through UltraMessageBox.Show as a caller would, and does each check from a
 * timer whose Tick fires inside the modal ShowDialog loop. The shared Show helper hands the open
 * box to a test's action once, and closes any box that is still open on a later tick. The tests
 * check which buttons appear and where, the result of a click, the Enter and Escape keys sent
 * through X11 and XTest, the fallback for a blank caption, label and form height per line, and the
 * icon picture. Press needs an X display and the libX11 and libXtst libraries.
 */
namespace Bralerio.Windows.Forms.InfragisticsExtended.Tests
{
	/// <summary>
	/// Shows the box through UltraMessageBox.Show as a caller does, and acts on the open box from
	/// a timer whose Tick runs in ShowDialog's message loop.
	/// </summary>
	public class UltraMessageBoxTests
	{
		/// <summary>
		/// The timer starts before ShowDialog blocks, so its Tick runs in the dialog's loop. The
		/// first tick passes the box to act. Any later tick closes the box by force. The check that
		/// ticks equals 1 then fails a test whose act left the box open.
		/// </summary>
		static System.Windows.Forms.DialogResult Show(string text, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon, System.Action<System.Windows.Forms.Form> act)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			System.Windows.Forms.DialogResult result;
			int ticks = 0;
			timer.Interval = 200;
			timer.Tick += delegate
			{
				// Finds the box by its form name among the open forms; if no form has that name,
				// box is null.
				System.Windows.Forms.Form box = System.Windows.Forms.Application.OpenForms["MessageForm"];
				//a box that the act leaves open is closed on the next tick, and its test fails instead of hanging
				timer.Interval = 2000;
				// Only true on the first tick, because the post-increment compares the old value.
				if(ticks++ == 0)
					act(box);
				else
					box.Close();
			};
			timer.Start();
			try
			{
				result = UltraMessageBox.Show(text, caption, buttons, icon, System.Windows.Forms.MessageBoxDefaultButton.Button1, 0);
			}
			finally
			{
				// Disposing in finally stops the timer even when Show throws, so it cannot fire
				// into a later test's box.
				timer.Dispose();
			}

			Xunit.Assert.Equal(1, ticks);
			return result;
		}

		/// <summary>
		/// Searches child controls recursively; indexing [0] throws IndexOutOfRangeException when
		/// no control has the name.
		/// </summary>
		static System.Windows.Forms.Control Find(System.Windows.Forms.Form box, string name)
		{
			return box.Controls.Find(name, true)[0];
		}

		[System.Runtime.InteropServices.DllImport("libX11.so.6")]
		static extern System.IntPtr XOpenDisplay(System.IntPtr name);

		[System.Runtime.InteropServices.DllImport("libX11.so.6")]
		static extern int XSetInputFocus(System.IntPtr display, System.IntPtr window, int revertTo, System.IntPtr time);

		[System.Runtime.InteropServices.DllImport("libX11.so.6")]
		static extern int XKeysymToKeycode(System.IntPtr display, System.IntPtr keysym);

		[System.Runtime.InteropServices.DllImport("libXtst.so.6")]
		static extern int XTestFakeKeyEvent(System.IntPtr display, int keycode, bool press, System.IntPtr delay);

		[System.Runtime.InteropServices.DllImport("libX11.so.6")]
		static extern int XCloseDisplay(System.IntPtr display);

		/// <summary>
		/// presses a key on the X server as a user does. Xvfb runs no window manager, so the test
		/// gives the box the input focus first.
		/// </summary>
		static void Press(System.Windows.Forms.Form box, int keysym)
		{
			// A zero pointer opens the default display. None of the X calls' return values are
			// checked.
			System.IntPtr display = XOpenDisplay(System.IntPtr.Zero);
			XSetInputFocus(display, box.Handle, 2, System.IntPtr.Zero);
			int keycode = XKeysymToKeycode(display, (System.IntPtr)keysym);
			// Sends a press and then a release, so the key does not stay down on the server.
			XTestFakeKeyEvent(display, keycode, true, System.IntPtr.Zero);
			XTestFakeKeyEvent(display, keycode, false, System.IntPtr.Zero);
			XCloseDisplay(display);
		}

		[Xunit.Theory]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.OK, "&OK")]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.OKCancel, "&OK &Cancel")]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.YesNo, "&Yes &No")]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.RetryCancel, "&Retry &Cancel")]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.YesNoCancel, "&Yes &No &Cancel")]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, "&Abort &Retry &Ignore")]
		public void ButtonsShowTheirLayoutAndAClickReturnsTheButtonsResult(System.Windows.Forms.MessageBoxButtons buttons, string captions)
		{
			// For example, "&Yes &No &Cancel" splits into three captions. Each pass of the loop
			// opens a new box and clicks one button, so this case shows the box three times.
			string[] expected = captions.Split(' ');
			for(int clicked = 0; clicked < expected.Length; clicked++)
			{
				string shown = null;
				// Holds the positions of all three button slots, hidden ones included.
				System.Drawing.Point[] locations = new System.Drawing.Point[3];
				System.Windows.Forms.DialogResult result = Show("", "", buttons, System.Windows.Forms.MessageBoxIcon.None, box =>
				{
					System.Collections.Generic.List<string> visible = new System.Collections.Generic.List<string>();
					// Reads Button1 to Button3 whether or not they are visible. Only the texts of
					// visible buttons go into shown, so a hidden button is missing from the
					// compared string.
					for(int i = 0; i < 3; i++)
					{
						System.Windows.Forms.Control button = Find(box, "Button" + (i + 1));
						locations[i] = button.Location;
						if(button.Visible)
							visible.Add(button.Text);
					}
					shown = string.Join(" ", visible);
					((System.Windows.Forms.Button)Find(box, "Button" + (clicked + 1))).PerformClick();
				});

				Xunit.Assert.Equal(captions, shown);
				// Substring(1) drops the leading ampersand, so "&Retry" parses to
				// DialogResult.Retry.
				Xunit.Assert.Equal(System.Enum.Parse(typeof(System.Windows.Forms.DialogResult), expected[clicked].Substring(1)), result);
				// With a single button, the shown button must sit where the second slot sits.
				if(expected.Length == 1)
					Xunit.Assert.Equal(locations[1], locations[0]);
				if(expected.Length == 2)
					Xunit.Assert.Equal(new[] { new System.Drawing.Point(167, 1), new System.Drawing.Point(261, 1) }, new[] { locations[0], locations[1] });
			}
		}

		[Xunit.Theory]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.DialogResult.OK, System.Windows.Forms.DialogResult.None)]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.DialogResult.Cancel, System.Windows.Forms.DialogResult.Cancel)]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.DialogResult.No, System.Windows.Forms.DialogResult.No)]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.DialogResult.Retry, System.Windows.Forms.DialogResult.Cancel)]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.DialogResult.Cancel, System.Windows.Forms.DialogResult.Cancel)]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.DialogResult.Retry, System.Windows.Forms.DialogResult.Retry)]
		public void EnterPressesTheFocusButtonAndEscapeReturnsThePreset(System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.DialogResult enter, System.Windows.Forms.DialogResult escape)
		{
			// Each key goes to its own new box, and the Enter and Escape results come from the
			// theory's data.
			Xunit.Assert.Equal(enter, Show("", "", buttons, System.Windows.Forms.MessageBoxIcon.None, box => Press(box, 0xFF0D)));
			Xunit.Assert.Equal(escape, Show("", "", buttons, System.Windows.Forms.MessageBoxIcon.None, box => Press(box, 0xFF1B)));
		}

		[Xunit.Theory]
		[Xunit.InlineData("Title", "Title")]
		[Xunit.InlineData(" ", "Test App")]
		public void ABlankCaptionTakesTheAppNameSetting(string caption, string expected)
		{
			string shown = null;
			// The act reads the form's Text as the shown caption and closes the box itself, so the
			// dialog result is ignored.
			Show("", caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, box => { shown = box.Text; box.Close(); });
			Xunit.Assert.Equal(expected, shown);
		}

		[Xunit.Fact]
		public void EachLinePastTheFirstAddsThirteenPixels()
		{
			// "one" is one line and "one\ntwo\nthree" is three, so two extra lines × 13 pixels add
			// 26 to both the label and the form.
			string[] texts = { "one", "one\ntwo\nthree" };
			string[] shown = new string[2];
			int[] labelHeights = new int[2], boxHeights = new int[2];
			for(int i = 0; i < 2; i++)
			{
				Show(texts[i], "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None, box =>
				{
					System.Windows.Forms.Control label = Find(box, "lblMessage");
					shown[i] = label.Text;
					labelHeights[i] = label.Height;
					boxHeights[i] = box.Height;
					box.Close();
				});
			}

			Xunit.Assert.Equal(texts, shown);
			Xunit.Assert.Equal(labelHeights[0] + 26, labelHeights[1]);
			Xunit.Assert.Equal(boxHeights[0] + 26, boxHeights[1]);
		}

		[Xunit.Theory]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxIcon.None, -1)]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxIcon.Asterisk, 0)]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxIcon.Question, 1)]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxIcon.Exclamation, 2)]
		[Xunit.InlineData(System.Windows.Forms.MessageBoxIcon.Hand, 3)]
		public void TheIconShowsItsImageOrNoneHidesThePanel(System.Windows.Forms.MessageBoxIcon icon, int image)
		{
			bool panelShown = false;
			int shownImage = -1;
			Show("", "", System.Windows.Forms.MessageBoxButtons.OK, icon, box =>
			{
				panelShown = Find(box, "pnlIcon").Visible;
				System.Drawing.Bitmap picture = (System.Drawing.Bitmap)((System.Windows.Forms.PictureBox)Find(box, "picIcon")).Image;
				// Reads the form's private imgListIcon field by reflection. If the field is
				// absent, GetField returns null and GetValue throws.
				System.Windows.Forms.ImageList images = (System.Windows.Forms.ImageList)box.GetType().GetField("imgListIcon", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
				//the placeholder images differ by one shade each
				for(int i = 0; picture != null && i < images.Images.Count; i++)
				{
					// Compares only the top-left pixel. A null picture skips the loop and leaves
					// shownImage at -1.
					if(((System.Drawing.Bitmap)images.Images[i]).GetPixel(0, 0) == picture.GetPixel(0, 0))
						shownImage = i;
				}
				box.Close();
			});

			// The panel must be visible exactly when an image index is expected. Icon None expects
			// -1 and a hidden panel.
			Xunit.Assert.Equal(image >= 0, panelShown);
			Xunit.Assert.Equal(image, shownImage);
		}
	}
}
