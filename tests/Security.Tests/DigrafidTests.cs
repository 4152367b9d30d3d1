/*
 * Drives the Digrafid dialog and MainForm.solveDigrafid. LocateTip sets up the dialog as the Solve
 * menu does, with even periods 2 to 40, chooses the period before initialiseSetup, shows it, types
 * the tip, clicks the non-public locate button and asserts that the wanted location is offered
 * before selecting it. The tests check the plaintext and key lines and the table window, solve
 * with typed keys, open the dialog through the real menu with a timer, and run a brute-force solve
 * against a system word list.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class DigrafidTests
	{
		// The ciphers were made from English text with two keyed alphabets, period 8 (10 for the '#' one).
		private const string Plain = "itwasthebestoftimesitwastheworstoftimesitwastheageofwisdomitwastheageoffoolishness";
		// keys PLANET, GARDEN ('#' last in both squares)
		private const string Cipher = "IIHYQALLBPTFNLSTBMHCAWGHKPLJVSETOYGAVQGITXEULEPASLGDZEDKOEGMYXLIAWFGGERFCIIICBLESS";
		// keys GARDEN, MOUNTAIN with '#' after the keyword: '#' is the first letter of the pairs at 12 and 18
		private const string HashCipher = "IQSFXTHHERSE#JVTMF#XREVLTELSLRSE#JVTMF#XREEBTCHSLROQBVXFJIATNDHJMDFVIDQHHVJ#HOMRSS";
		private static readonly string[] Words = ("PLANET GARDEN MOUNTAIN ISLAND HOUSE WATER BRIDGE CASTLE DRAGON FOREST HUNTER " +
			"KNIGHT MARBLE NUMBER GOLDEN HAMMER GRADES DANGER TIMES BEST WORST WISDOM FOOLISHNESS THE WAS AGE").Split(' ');

		// The dialog as Solve > Digrafid sets it up, with the tip located and a location picked.
		private static Digrafid LocateTip(MainForm window, string period, string tip, string location)
		{
			var dialog = new Digrafid();
			for (int p = 2; p <= 40; p += 2)
				dialog.cmbDigrafidPeriod.Items.Add(p.ToString());
			// The period is chosen before initialiseSetup here, whereas the CM Bifid tests set it
			// afterwards.
			dialog.cmbDigrafidPeriod.SelectedItem = period;
			dialog.initialiseSetup(window.cipherText());
			dialog.Show();
			dialog.txtTip.Text = tip;
			TestEnvironment.Field<Button>(dialog, "btnTipLocation").PerformClick();
			// Fails at once if the wanted location is not among those offered, before it is
			// selected.
			Assert.Contains(location, dialog.cmbDigrafidTipLocation.Items.Cast<string>());
			dialog.cmbDigrafidTipLocation.SelectedItem = location;
			return dialog;
		}

		[Fact]
		public void TheTipIsLocatedAndTheDictionaryGivesThePlaintextKeysAndTable()
		{
			TestEnvironment.Setup(Words);
			using (var window = new MainForm())
			{
				window.txtCipher.Text = Cipher;
				Digrafid dialog = LocateTip(window, "8", "wisdom", "53");
				// Location 53 = 6 × 8 + 5 is the fifth letter of the block from 49 to 56, so four
				// spaces come before wisd, and om runs into the next block.
				Assert.Equal("SLGDZEDK OEGMYXLI \r\n    wisd om", TestEnvironment.Field<TextBox>(dialog, "txtCipherLocation").Text.Replace(Environment.NewLine, "\r\n"));
				dialog.chkShowTable.Checked = true;
				dialog.cmdOK.PerformClick();
				window.solveDigrafid(dialog);
				// Keyed alphabets have 27 symbols: the keyword, then the unused letters with J
				// kept, then '#', e.g. PLANET, 20 more letters, '#'.
				Assert.Equal(Plain + "\r\n\r\nHorizontal key: PLANET PLANETBCDFGHIJKMOQRSUVWXYZ#\r\nVertical key: GARDEN GARDENBCFHIJKLMOPQSTUVWXYZ#", window.txtPlaintext.Text);
				Form2 table = Application.OpenForms.OfType<Form2>().Last();
				Assert.Equal("Digrafid Table and Possible Keys", table.Text);
				Assert.Contains("PLANETBCD / 123", table.Form2TextBox.Text);
				// ISLAND puts d and e, which share a vertical column by the tip, in different columns
				Assert.DoesNotContain("ISLAND", table.Form2TextBox.Text);
				table.Close();
			}
		}

		[Fact]
		public void KnownKeysAndTheDictionaryReadAHashThatStartsACipherPair()
		{
			TestEnvironment.Setup(Words);
			using (var window = new MainForm())
			{
				window.txtCipher.Text = HashCipher;
				Digrafid dialog = LocateTip(window, "10", "timesitwastheworst", "15");
				dialog.cmdOK.PerformClick();
				// Here '#' follows the keyword in both alphabets, GARDEN# and MOUNTAI#, and
				// MOUNTAIN drops its second N.
				string solution = Plain + "\r\n\r\nHorizontal key: GARDEN GARDEN#BCFHIJKLMOPQSTUVWXYZ\r\nVertical key: MOUNTAIN MOUNTAI#BCDEFGHJKLPQRSVWXYZ";
				window.solveDigrafid(dialog);
				Assert.Equal(solution, window.txtPlaintext.Text);
				window.txtKeyword.Text = "garden, mountain";
				// The same dialog is solved again with typed keys; this must raise no message box
				// and give the same text.
				Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => window.solveDigrafid(dialog)));
				Assert.Equal(solution, window.txtPlaintext.Text);
			}
		}

		[Fact]
		public void TheDialogOffersEvenPeriodsAndShowsAShortTipUnderItsBlock()
		{
			TestEnvironment.Setup(Words);
			using (var window = new MainForm())
			{
				window.txtCipher.Text = Cipher;
				string periods = null, shown = null;
				// The menu click does not return while the dialog is open, so a WinForms timer,
				// whose ticks run on the UI thread inside that dialog's message loop, does the
				// work on the dialog.
				var timer = new Timer { Interval = 100 };
				timer.Tick += (sender, e) =>
				{
					Digrafid dialog = Application.OpenForms.OfType<Digrafid>().FirstOrDefault();
					if (dialog == null)
						return;
					timer.Stop();
					try
					{
						// Records the first four periods, and whether one is already selected,
						// before anything is changed.
						periods = string.Join(",", dialog.cmbDigrafidPeriod.Items.Cast<string>().Take(4)) + (dialog.cmbDigrafidPeriod.SelectedIndex >= 0 ? " chosen" : "");
						dialog.cmbDigrafidPeriod.SelectedItem = "8";
						dialog.txtTip.Text = "wisdom";
						TestEnvironment.Field<Button>(dialog, "btnTipLocation").PerformClick();
						// the tip starts 1 letter into a block of 8: it ends before the block does
						dialog.cmbDigrafidTipLocation.SelectedItem = "50";
						shown = TestEnvironment.Field<TextBox>(dialog, "txtCipherLocation").Text;
					}
					catch (Exception ex)
					{
						// Keeps the exception text in shown, so the assertion below displays it
						// instead of the error escaping the tick handler.
						shown = ex.ToString();
					}
					finally
					{
						// Cancelling in finally lets the menu click return even when a step above
						// fails.
						dialog.cmdCancel.PerformClick();
					}
				};
				timer.Start();
				window.mnuDigrafid.PerformClick();
				// Reached only after the dialog has been cancelled, so the timer has no more work.
				timer.Dispose();
				Assert.Equal("2,4,6,8 chosen", periods);
				Assert.Equal("SLGDZEDK \r\n wisdom ", shown.Replace(Environment.NewLine, "\r\n"));
			}
		}

		[Fact]
		public void BruteForceWithoutTheDictionaryFindsThePlaintext()
		{
			// The system word list is cut to words of 3 or more letters made only of a to z.
			TestEnvironment.Setup(File.ReadAllLines("/usr/share/dict/american-english").Where(w => w.Length >= 3 && w.All(c => c >= 'a' && c <= 'z')).ToArray());
			// 250 letters, keys ANCHOR, SHIPWRECK, period 8
			string plain = "whentherailwayfinallyreachedthevalleythefarmerswerenotpleasedatfirstthetrainsfrightenedthecattleandthesmoke" +
				"blackenedthewashingonthelinesbutwithinafewyearsthemarkettownhaddoubledinsizeandthechildrenwhohadoncewalkedfor" +
				"hourstoschoolnowrodethereincomfort";
			string cipher = "WQ#HBHEJFOAPIIWIGYEGBAMOUQEHBQCGFYHFEEBYF#FBSSPV#VDHIJEYECNLTABPCHQKBXCDRORGDSQINBPEAQYIHQRHQEAYSFADSNUCWXCHOK" +
				"NK#QEBBKCGFHOSNAINTT#HOHYOBDHYRPOTNWEFEAYSRNAENSTJOGGKAEIBSDRDPIALDDESRDSANNHLAITDLQJAATMAVBEDASSGFMOFNEMRHOOY" +
				"ESROIJOIOHSVXBEOBSBJEGASGTZART";
			using (var window = new MainForm())
			{
				window.txtCipher.Text = cipher;
				window.mnuDictionarySearch.PerformClick();
				var dialog = new Digrafid();
				dialog.cmbDigrafidPeriod.Items.Add("8");
				dialog.cmbDigrafidPeriod.SelectedIndex = 0;
				dialog.initialiseSetup(window.cipherText());
				// the search ends by itself
				window.solveDigrafid(dialog);
				string found = window.txtPlaintext.Text.Split('\r')[0];
				Assert.Equal(plain.Length, found.Length);
				// 250 × 95 / 100 is 237 in integer division, so up to 13 letters may differ; found
				// is passed as the failure message.
				Assert.True(plain.Where((c, i) => found[i] == c).Count() >= plain.Length * 95 / 100, found);
			}
		}
	}
}
