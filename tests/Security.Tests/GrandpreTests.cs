using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class GrandpreTests
	{
		// "the enemy will attack the northern bridge at dawn tomorrow send every available unit to the river
		// crossing" on an 8x8 grid whose rows are the eight keywords below; each letter takes one of its cells.
		private const string Cipher =
			"15 35 44 25 77 67 73 12 42 43 75 24 55 33 88 14 64 65 33 35 86 18 37 13 15 35 86 13 77 74\r\n" +
			"13 82 21 11 67 55 88 21 46 42 18 33 37 31 37 13 13 57 42 28 44 77 21 44 56 86 58 12 14 56\r\n" +
			"32 82 75 32 45 83 44 22 77 43 15 88 37 33 35 25 58 16 56 86 58 64 13 17 53 28 63 18 78";
		private const string Plaintext = "theenemywillattackthenorthernbridgeatdawntomorrowsendeveryavailableunittotherivercrossing";
		private const string Keywords = "GYRATION DUPLEXES MATCHBOX ZWIEBACK DISFAVOR QUICKIES JUMBLING FILMIEST";

		private static void setupDictionary(params string[] decoys)
		{
			TestEnvironment.Setup((Keywords + " THE ENEMY WILL ATTACK NORTHERN BRIDGE DAWN TOMORROW SEND EVERY AVAILABLE UNIT RIVER CROSSING").Split(' ').Concat(decoys).ToArray());
		}

		// Opens the tip locator on the main window's cipher as Solve > Grandpre does, and locates the tip.
		private static Grandpre locateTip(MainForm window, string tip)
		{
			var dialog = new Grandpre();
			dialog.initialiseSetup(new string(window.cipherText().Where(char.IsDigit).ToArray()));
			dialog.Show();
			dialog.chkShowRepeatedPairs.Checked = true;
			dialog.txtTip.Text = tip;
			TestEnvironment.Field<Button>(dialog, "btnTipLocation").PerformClick();
			return dialog;
		}

		// "meet our agent at the old bridge near the harbor at sunset and bring the documents quickly" on a 10x10
		// grid whose rows are BLACKSMITH QUESTIONED BACKGROUND WATERPROOF PLAYGROUND JOURNALIST FRIENDSHIP
		// VOLUNTEERS LIGHTHOUSE SKYSCRAPER
		private const string BridgeCipher =
			"06 33 77 75 86 87 34 55 24 98 48 75 21 14 84 85 98 71 41 29 00 99 62 29 82 12 74 18 21 25 32 09 76 85 55 78 20\r\n" +
			"71 95 21 32 13 11 28 93 63 32 96 54 49 20 99 62 64 44 75 85 63 49 16 22 73 06 77 64 75 13 10 87 68 22 23 01 43";
		private const string BridgePlaintext = "meetouragentattheoldbridgeneartheharboratsunsetandbringthedocumentsquickly";

		[Fact]
		public void TheTipIsLocatedAndTheSolveFindsThePlaintextAmongDecoyRowWords()
		{
			// the whole shipped word list: up to thousands of its 10-letter words fit each row's used cells
			TestEnvironment.Setup(System.IO.File.ReadAllLines("/usr/share/dict/american-english").Where(w => w.All(c => c >= 'a' && c <= 'z')).ToArray());
			using (var window = new MainForm())
			{
				window.txtCipher.Text = BridgeCipher;
				using (var dialog = locateTip(window, "old bridge"))
				{
					// "old bridge" starts at the 18th pair, digit 35
					Assert.Contains("35", dialog.cmbGrandpreTipLocation.Items.Cast<string>());
					dialog.cmbGrandpreTipLocation.SelectedItem = "35";
					Assert.True(dialog.cmdOK.Enabled);
					Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => window.solveGrandpre(dialog)));
				}
				// rows that no tip letter fixes may leave a word open ("lent" for "meet"): 95% of the letters
				string plaintext = window.txtPlaintext.Text.Split('\r')[0];
				Assert.Equal(BridgePlaintext.Length, plaintext.Length);
				Assert.True(plaintext.Where((letter, i) => letter == BridgePlaintext[i]).Count() * 100 >= BridgePlaintext.Length * 95, plaintext);
				Assert.Equal(10, window.txtPlaintext.Text.Split('\n')[2].Split(' ').Length);
				Assert.False(Module1.isSolverRunning());
			}
		}

		[Fact]
		public void KeywordsTypedInDecryptOnlyWhenOneIsGivenPerRow()
		{
			setupDictionary();
			using (var window = new MainForm())
			{
				window.txtCipher.Text = Cipher;
				using (var dialog = locateTip(window, "northern bridge"))
				{
					dialog.cmbGrandpreTipLocation.SelectedIndex = 1;
					window.txtKeyword.Text = "GYRATION DUPLEXES MATCHBOX ZWIEBACK DISFAVOR QUICKIES JUMBLING";
					Assert.Equal(new[] { "Not enough keywords entered for a 8 x 8 grid." }, TestEnvironment.AnswerMessageBoxes(() => window.solveGrandpre(dialog)));
					window.txtKeyword.Text = Keywords + " ANYTHING";
					Assert.Equal(new[] { "Too many keywords entered for a 8 x 8 grid." }, TestEnvironment.AnswerMessageBoxes(() => window.solveGrandpre(dialog)));
					window.txtKeyword.Text = Keywords.Replace("FILMIEST", "FILMIES");
					Assert.Equal(new[] { "Keyword FILMIES does not have 8 letters for a 8 x 8 grid." }, TestEnvironment.AnswerMessageBoxes(() => window.solveGrandpre(dialog)));
					Assert.Equal("", window.txtPlaintext.Text);
					// the typed keywords decrypt whatever location was picked, one that the dictionary lacks
					// too (QILMIEST: FILMIEST in the columns the cipher uses), some after a comma and a space
					window.txtKeyword.Text = "gyration, duplexes/matchbox zwieback, disfavor quickies jumbling, qilmiest";
					Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => window.solveGrandpre(dialog)));
				}
				Assert.Equal(Plaintext + "\r\n\r\n" + Keywords.Replace("FILMIEST", "QILMIEST"), window.txtPlaintext.Text);
			}
		}

		[Fact]
		public void ATipThatIsNotFoundLeavesNothingToSolve()
		{
			setupDictionary();
			using (var window = new MainForm())
			{
				window.txtCipher.Text = Cipher;
				using (var dialog = locateTip(window, "northern bridge"))
				{
					Assert.True(dialog.cmdOK.Enabled);
					var button = TestEnvironment.Field<Button>(dialog, "btnTipLocation");
					// five different letters never hold a repeated pair
					dialog.txtTip.Text = "wrong";
					Assert.Equal(new[] { "Valid tip location not found." }, TestEnvironment.AnswerMessageBoxes(() => button.PerformClick()));
					Assert.False(dialog.cmdOK.Enabled);
					window.solveGrandpre(dialog);
				}
				Assert.Equal("", window.txtPlaintext.Text);
			}
		}

		[Fact]
		public void AnInvalidTipPlacementEndsTheSolve()
		{
			setupDictionary();
			using (var window = new MainForm())
			{
				window.txtCipher.Text = Cipher;
				Module1.solutionText = "";
				using (var dialog = locateTip(window, "northern bridge"))
				{
					// the pairs from digit 11 on do not fit the tip
					string digits = new string(window.cipherText().Where(char.IsDigit).ToArray());
					Assert.Equal(new[] { "Tip placement invalid." }, TestEnvironment.AnswerMessageBoxes(() => dialog.solveGrandpre(digits, 10, "", 0, 0)));
				}
				Assert.Equal("", Module1.solutionText);
				Assert.False(Module1.isSolverRunning());
			}
		}
	}
}
