using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class TriSquareTests
	{
		// "The enemy will attack at dawn from the northern hills bring every man" (X to make it even)
		// with the left key MONARCHY, the top key JUPITER (J as I) and the base key SECRET.
		private const string Cipher = "ZPHEMENTTCRVYVIEUKBRTZORUFGARUTBBYWQHHRHSSZPKCINOSRDPGCHAGCHBMLCUNBACIIMGMTHZUKRVEEBWCZ";
		private const string Plain = "theenemywillattackatdawnfromthenorthernhillsbringeverymanx";
		private static readonly string[] PlainWords = { "ENEMY", "WILL", "ATTACK", "DAWN", "FROM", "THE", "NORTHERN", "HILLS", "BRING", "EVERY", "MAN" };

		private static void LocateTip(TriSquare dialog, string tip)
		{
			dialog.txtTip.Text = tip;
			TestEnvironment.Field<Button>(dialog, "btnTipLocation").PerformClick();
		}

		[Fact]
		public void SolveMenuFindsTheKeysFromTheTipAndShowsTheTable()
		{
			TestEnvironment.Setup(PlainWords.Concat(new[] { "MONARCHY", "JUPITER", "SECRET", "PLANET", "GARDEN", "WINTER" }).ToArray());
			using (var window = new MainForm())
			using (var timer = new Timer { Interval = 100 })
			{
				window.txtCipher.Text = Cipher;
				Exception failure = null;
				// Plays the user in the modal tip locator: type the tip, locate it, pick cipher position 19, tick the table, OK.
				timer.Tick += (sender, e) =>
				{
					timer.Stop();
					var dialog = Application.OpenForms.OfType<TriSquare>().Single();
					try
					{
						LocateTip(dialog, "attack at dawn");
						dialog.cmbTriSquareTipLocation.SelectedItem = "19";
						dialog.chkShowTable.Checked = true;
						dialog.cmdOK.PerformClick();
					}
					catch (Exception ex)
					{
						failure = ex;
						dialog.Close();
					}
				};
				timer.Start();
				window.mnuTriSquare.PerformClick();
				Assert.Null(failure);
				Assert.Equal(Plain + "\r\n\r\nLeft key: MONARCHY  Top key: IUPITER  Base key: SECRET", window.txtPlaintext.Text);
				Form2 table = Application.OpenForms.OfType<Form2>().Single();
				Assert.Equal("Tri-Square Table and Possible Keys", table.Text);
				Assert.Contains("Table from best match", table.Form2TextBox.Text);
				Assert.Contains("MONARCHY", table.Form2TextBox.Text);
				table.Close();
			}
		}

		[Fact]
		public void KnownKeysAreCleanedAndDecryptWithoutTheDictionary()
		{
			// The keys are not in the dictionary; the typed JUPITER needs its J made I, and SECRET its full stop dropped.
			TestEnvironment.Setup(PlainWords);
			using (var window = new MainForm())
			using (var dialog = new TriSquare())
			{
				window.txtCipher.Text = Cipher;
				window.txtKeyword.Text = "monarchy,jupiter,secret.";
				dialog.initialiseSetup(window.cipherText());
				window.solveTriSquare(dialog);
				Assert.Equal(Plain + "\r\n\r\nLeft key: MONARCHY  Top key: IUPITER  Base key: SECRET", window.txtPlaintext.Text);
			}
		}

		[Fact]
		public void EachLocatePreselectsALocationAndListsNoneRunningPastTheCipher()
		{
			TestEnvironment.Setup("THE");
			using (var dialog = new TriSquare())
			{
				dialog.initialiseSetup(Cipher);
				dialog.Show();
				// 87 letters: an even tip starting on the third letter of the last-but-one trigram (84) and an odd
				// tip starting on the last trigram (85) or its third letter (87) would need a trigram past the end.
				foreach (var (tip, last) in new[] { ("MANX", "82"), ("ANX", "84") })
				{
					LocateTip(dialog, tip);
					Assert.Equal(0, dialog.cmbTriSquareTipLocation.SelectedIndex);
					Assert.Equal(last, dialog.cmbTriSquareTipLocation.Items.Cast<string>().Last());
					dialog.cmbTriSquareTipLocation.SelectedItem = last;
				}
				dialog.Close();
			}
		}
	}
}
