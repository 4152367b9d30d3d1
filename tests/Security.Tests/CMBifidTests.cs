/*
 * Drives the CM Bifid tip dialog and MainForm.solveCMBifid the way the window does.
 * TestEnvironment.Setup gets the words each test needs, a MainForm takes the cipher, and LocateTip
 * builds the dialog: it fills periods 3 to 15, calls initialiseSetup with the window's cipher,
 * shows the dialog, sets period and tip, clicks the non-public Locate tip button and picks a
 * position. The tests then check the plaintext box, the keyword lines and the table window. The
 * last test shows that the chosen period and locations outlive the dialog that chose them.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class CMBifidTests
	{
		/// <summary>
		/// The tip locator as the main window opens it, with the period chosen, the tip typed, "Locate tip"
		/// clicked and the tip's 1-based position chosen.
		/// </summary>
		private static CMBifid LocateTip(MainForm window, int period, string tip, int position)
		{
			// The list is filled before initialiseSetup, so a period that initialiseSetup restores
			// has an item to match, as the last test checks with "7".
			var dialog = new CMBifid();
			for (int p = 3; p <= 15; p++)
				dialog.cmbCMBifidPeriod.Items.Add(Convert.ToString(p));
			dialog.initialiseSetup(window.cipherText());
			// Button.PerformClick only fires when the button can be selected, which needs the form
			// visible, so the dialog is shown before the Locate tip click.
			dialog.Show();
			dialog.cmbCMBifidPeriod.Text = Convert.ToString(period);
			dialog.txtTip.Text = tip;
			// btnTipLocation is not public, so TestEnvironment.Field is given its name as a
			// string; renaming the field breaks this at run time rather than at compile time.
			TestEnvironment.Field<Button>(dialog, "btnTipLocation").PerformClick();
			// The locate step offers positions as strings, so the 1-based number is converted to
			// match an item.
			dialog.cmbCMBifidTipLocation.SelectedItem = Convert.ToString(position);
			return dialog;
		}

		[Fact]
		public void TheDictionarySolveFindsBothKeysFromTheTip()
		{
			// DRAWBRIDGE is the longest word, so it is the last one the dictionary search reads.
			TestEnvironment.Setup("KNIGHT", "DRAWBRIDGE", "CASTLE", "ENEMY", "WILL", "ATTACK", "DAWN", "FROM", "NORTHERN",
				"HILLS", "BRING", "AVAILABLE", "BRIDGE", "THE", "MEN", "ALL", "HORSE", "TOWER", "BISHOP", "QUEEN");
			using (var window = new MainForm())
			{
				// period 7, cipher square keyed by KNIGHT, plain square keyed by DRAWBRIDGE
				window.txtCipher.Text = "RAFOIOMVBESPLOPBGHMBVKFGLUWGRBPUIVDFIFEFVIMKBBUTWIEVBLFEEIBBOLRMSFHVVONNAKB";
				using (var dialog = LocateTip(window, 7, "ATTACKATDAWN", 13))
				{
					// OK is enabled only once a valid tip location is chosen; the not-found test
					// shows it switched off again.
					Assert.True(dialog.cmdOK.Enabled);
					dialog.chkShowTable.Checked = true;
					dialog.cmdOK.PerformClick();
					// solveCMBifid reads its settings from the dialog after OK, while still inside
					// the using block and before the dialog is disposed.
					window.solveCMBifid(dialog);
				}
				Assert.StartsWith("theenemywillattackatdawnfromthenorthernhillsbringallavailablementothebridge\r\n", window.txtPlaintext.Text);
				// The keyed alphabet is the keyword's letters, then the unused letters of A to Z
				// in order with J left out: KNIGHT plus ABCDEFLMOPQRSUVWXYZ gives 25 letters.
				Assert.Contains("Cipher keyword: KNIGHT (KNIGHTABCDEFLMOPQRSUVWXYZ)", window.txtPlaintext.Text);
				// Repeated letters are dropped: DRAWBRIDGE keeps D R A W B I G E, and C F H K L M
				// N O P Q S T U V X Y Z follow.
				Assert.Contains("Plain keyword: DRAWBRIDGE (DRAWBIGECFHKLMNOPQSTUVXYZ)", window.txtPlaintext.Text);
				Form2 table = Application.OpenForms.OfType<Form2>().Last();
				Assert.Equal("CM Bifid Table and Possible Keys", table.Text);
				// The table's first row sets the first five letters of each keyed alphabet, K N I
				// G H and D R A W B, side by side with a bar between them.
				Assert.Contains("K N I G H | D R A W B", table.Form2TextBox.Text);
				table.Close();
			}
		}

		[Fact]
		public void KnownKeysAreTypedWithJAndTheLastBlockIsShort()
		{
			TestEnvironment.Setup("MEET", "THE", "OLD", "MILL", "AFTER", "MIDNIGHT", "AND", "BRING", "MAP", "CAVES");
			using (var window = new MainForm())
			{
				// period 6, 55 letters, cipher square keyed by JUMBLE (IUMBLE), plain square keyed by CIPHER
				window.txtCipher.Text = "GBGTYTDPBDSVHGKNQKAPCFTBUGGDWBQHAQYGMNIFBTHBDQGYIUVTULR";
				// Both keywords are typed lowercase and separated by a comma and a space; the J of
				// JUMBLE is read as I, as the IUMBLE line below shows.
				window.txtKeyword.Text = "jumble, cipher";
				using (var dialog = LocateTip(window, 6, "MIDNIGHT", 24))
				{
					dialog.cmdOK.PerformClick();
					// Solving with the typed keys must raise no message box.
					Assert.Empty(TestEnvironment.AnswerMessageBoxes(() => window.solveCMBifid(dialog)));
				}
				// 55 letters at period 6 is nine full blocks and a last block of one letter (55 =
				// 9 × 6 + 1), and that short block still decrypts.
				Assert.StartsWith("meetmeattheoldmillaftermidnightandbringthemapofthecaves\r\n", window.txtPlaintext.Text);
				Assert.Contains("Cipher keyword: IUMBLE (IUMBLEACDFGHKNOPQRSTVWXYZ)", window.txtPlaintext.Text);
				Assert.Contains("Plain keyword: CIPHER (CIPHERABDFGKLMNOQSTUVWXYZ)", window.txtPlaintext.Text);
			}
		}

		[Fact]
		public void ADictionaryWithABlankLineAndMoreLettersThanTheWordTrieHoldsStillSolves()
		{
			TestEnvironment.Setup("MEET", "THE", "OLD", "MILL", "AFTER", "MIDNIGHT", "AND", "BRING", "MAP", "CAVES");
			string english = System.IO.Path.Combine(TestEnvironment.Folder, "Dictionary", "English");
			// A blank line is appended to NonPat3.txt, so the word reader meets an empty entry.
			System.IO.File.AppendAllText(System.IO.Path.Combine(english, "NonPat3.txt"), "\r\n");
			// 40,000 random 30-letter words need more than the trie's 1,000,000 nodes
			var random = new Random(1);
			// Seeded with 1, so the same 40,000 words are made on every run: 40,000 × 30 =
			// 1,200,000 letters, and random words share few prefixes.
			System.IO.File.WriteAllLines(System.IO.Path.Combine(english, "Patt30.txt"), Enumerable.Range(0, 40000)
				.Select(w => new string(Enumerable.Range(0, 30).Select(i => (char)('A' + random.Next(26))).ToArray())));
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "GBGTYTDPBDSVHGKNQKAPCFTBUGGDWBQHAQYGMNIFBTHBDQGYIUVTULR";
				// No space after the comma here, against ", " in the test above, so both
				// separators are taken.
				window.txtKeyword.Text = "jumble,cipher";
				using (var dialog = LocateTip(window, 6, "MIDNIGHT", 24))
				{
					dialog.cmdOK.PerformClick();
					window.solveCMBifid(dialog);
				}
				Assert.StartsWith("meetmeattheoldmillaftermidnightandbringthemapofthecaves\r\n", window.txtPlaintext.Text);
			}
		}

		[Fact]
		public void ALaterTipThatIsNotFoundIsReportedAndCannotBeTaken()
		{
			TestEnvironment.Setup("THE");
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "GBGTYTDPBDSVHGKNQKAPCFTBUGGDWBQHAQYGMNIFBTHBDQGYIUVTULR";
				using (var dialog = LocateTip(window, 6, "MIDNIGHT", 24))
				{
					// 60 letters cannot fit in the 55-letter cipher, so this second search, made
					// after MIDNIGHT was located, finds no place.
					dialog.txtTip.Text = new string('E', 60);
					var messages = TestEnvironment.AnswerMessageBoxes(() => TestEnvironment.Field<Button>(dialog, "btnTipLocation").PerformClick());
					Assert.Equal(new[] { "Valid tip location not found." }, messages);
					// The failed search switches OK back off, so the location found before cannot
					// be taken.
					Assert.False(dialog.cmdOK.Enabled);
				}
			}
		}

		[Fact]
		public void ATipShorterThanTheRestOfItsBlockIsShownUnderItsLetters()
		{
			TestEnvironment.Setup("THE");
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "RAFOIOMVBESPLOPBGHMBVKFGLUWGRBPUIVDFIFEFVIMKBBUTWIEVBLFEEIBBOLRMSFHVVONNAKB";
				// at position 2 six letters of the first block of seven are left for a tip of three
				using (var dialog = LocateTip(window, 7, "ATT", 2))
				{
					// Position 2 puts one space before att, under A F O of RAFOIOM, with one space
					// after it.
					Assert.Equal("RAFOIOM " + Environment.NewLine + " att ", TestEnvironment.Field<TextBox>(dialog, "txtCipherLocation").Text);
					Assert.True(dialog.cmdOK.Enabled);
				}
			}
		}

		[Fact]
		public void TheChosenPeriodIsThePeriodRestored()
		{
			TestEnvironment.Setup("THE");
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "RAFOIOMVBESPLOPBGHMBVKFGLUWGRBPUIVDFIFEFVIMKBBUTWIEVBLFEEIBBOLRMSFHVVONNAKB";
				string[] locations;
				using (var dialog = LocateTip(window, 7, "ATTACKATDAWNFROMTHENORTH", 13))
				{
					// The offered locations are saved before OK, so the new dialog's list can be
					// compared with them.
					locations = dialog.cmbCMBifidTipLocation.Items.Cast<string>().ToArray();
					dialog.cmdOK.PerformClick();
				}
				using (var dialog = new CMBifid())
				{
					for (int p = 3; p <= 15; p++)
						dialog.cmbCMBifidPeriod.Items.Add(Convert.ToString(p));
					// initialiseSetup on a new dialog brings back period 7 and the same locations,
					// so both outlive the first dialog, which is disposed by then.
					dialog.initialiseSetup(window.cipherText());
					Assert.Equal("7", dialog.cmbCMBifidPeriod.Text);
					Assert.Equal(locations, dialog.cmbCMBifidTipLocation.Items.Cast<string>());
				}
			}
		}
	}
}
