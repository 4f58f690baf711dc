/*
 * Runs a preview scenario as its own program start through StartTests.InProgram, with the window
 * shown by StartTests.Shown. PlayAndStop fills the file list with two rows and drives play, stop,
 * a double-click and the player's own stop through MainForm's private handlers. After each step it
 * logs the player and button state, and hands the log back as the domain's "result" for
 * comparison.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AxWMPLib;
using CommonGUI;
using NUnit.Framework;

namespace D2P.Tests
{
	/// <summary>
	/// Play and stop through MainForm's own handlers on a track list the test fills: what the player
	/// gets and which of the play and stop buttons shows.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class PreviewTests
	{
		static string State(MainForm form)
		{
			AxWindowsMediaPlayer player = StartTests.Field<AxWindowsMediaPlayer>(form, "axWindowsMediaPlayer");
			SNItem item = StartTests.Field<SNItem>(form, "playItem");
			// One entry per step: URL file name, play state, the playing row's name or "none",
			// then whether the play and stop buttons are visible, ended by "; ".
			return string.Format("{0} {1} row={2} play={3} stop={4}; ", Path.GetFileName(player.URL), player.playState,
				item == null ? "none" : ((MediaItem)item.Tag).Name, StartTests.Field<Control>(form, "playButton").Visible,
				StartTests.Field<Control>(form, "stopButton").Visible);
		}

		static void PlayAndStop()
		{
			MainForm form = StartTests.Shown();
			SNListView list = StartTests.Field<SNListView>(form, "fileListView");
			foreach (string name in new string[] { "a", "b" })
			{
				SNItem item = new SNItem();
				item.Tag = new MediaItem(Path.Combine(Path.GetTempPath(), name + ".mp3"));
				item.SubItems[0].Text = name;
				list.Items.Add(item);
			}
			list.Items[0].Selected = true;
			string log = "";
			StartTests.Call(form, "playButton_Click", form, EventArgs.Empty);
			log += State(form);
			StartTests.Call(form, "stopButton_Click", form, EventArgs.Empty);
			log += State(form);

			// A double-click on the second row plays it; the player then reports the end of the track
			Cursor.Position = list.PointToScreen(new Point(20, list.RowsRect.Y + list.ItemHeight * 3 / 2));
			StartTests.Call(form, "fileListView_DoubleClick", list, EventArgs.Empty);
			log += State(form);
			// Stopping the player itself, not through stopButton_Click, stands for the track's
			// end; the expected log shows the form clearing the row and swapping the buttons on
			// that event alone.
			StartTests.Field<AxWindowsMediaPlayer>(form, "axWindowsMediaPlayer").Ctlcontrols.stop();
			log += State(form);
			AppDomain.CurrentDomain.SetData("result", log);
			form.Close();
		}

		[Test]
		public void PlayStopAndTrackEnd()
		{
			// A copy, so what the form saves at close leaves D2P.exe.config as it was; the finally
			// deletes it even when the assertion fails.
			string config = Path.GetTempFileName();
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(PreviewTests).Assembly.Location), "D2P.exe.config"), config, true);
			try
			{
				Assert.AreEqual("a.mp3 wmppsPlaying row=a play=False stop=True; a.mp3 wmppsStopped row=none play=True stop=False; "
					+ "b.mp3 wmppsPlaying row=b play=False stop=True; b.mp3 wmppsStopped row=none play=True stop=False; ",
					StartTests.InProgram(config, PlayAndStop));
			}
			finally
			{
				File.Delete(config);
			}
		}
	}
}
