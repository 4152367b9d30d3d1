using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class TwoSquareTests
	{
		private const string Alphabet = "ABCDEFGHIKLMNOPQRSTUVWXYZ";
		private const string Plain = "THEREISNOTHINGMOREDIFFICULTTOTAKEINHANDMOREPERILOUSTOCONDUCTORMOREUNCERTAININITSSUCCESSX";
		private static readonly string[] Words = { "THERE", "IS", "NOTHING", "MORE", "DIFFICULT", "TO", "TAKE", "IN", "HAND",
			"PERILOUS", "CONDUCT", "OR", "UNCERTAIN", "ITS", "SUCCESS", "EXAMPLE", "KEYWORD", "SQUARE", "CIPHER" };

		// The keyed square: the keyword's letters once each, then the rest of the alphabet.
		private static string Square(string keyword)
		{
			return new string((keyword + Alphabet).Distinct().ToArray());
		}

		// Two Square: the first letter of a plaintext pair is in the left square, the second in the right.
		// In one row the pair is swapped; else the first cipher letter is the right square's letter in the
		// first letter's row and the second letter's column, the second cipher letter the left square's
		// letter in the second letter's row and the first letter's column.
		private static string Encrypt(string plain, string left, string right)
		{
			string cipher = "";
			for (int i = 0; i < plain.Length; i += 2)
			{
				int a = left.IndexOf(plain[i]), b = right.IndexOf(plain[i + 1]);
				if (a / 5 == b / 5)
					cipher += plain[i + 1].ToString() + plain[i];
				else
					cipher += right[a / 5 * 5 + b % 5].ToString() + left[b / 5 * 5 + a % 5];
			}
			return cipher;
		}

		// The dialog as the user works it: type the tip, "Locate tip", pick the location, OK.
		private static TwoSquare Locate(MainForm window, string tip, int position, bool showTable, int width = 5)
		{
			var dialog = new TwoSquare();
			dialog.initialiseSetup(window.cipherText(), width);
			dialog.Show();
			dialog.txtTip.Text = tip;
			TestEnvironment.Field<Button>(dialog, "btnTipLocation").PerformClick();
			Assert.Contains((position + 1).ToString(), dialog.cmbTwoSquareTipLocation.Items.Cast<string>());
			dialog.cmbTwoSquareTipLocation.SelectedItem = (position + 1).ToString();
			dialog.chkShowTable.Checked = showTable;
			dialog.cmdOK.PerformClick();
			return dialog;
		}

		private static string CloseTable()
		{
			Form2 table = Application.OpenForms.OfType<Form2>().Single();
			string text = table.Form2TextBox.Text;
			table.Close();
			return text;
		}

		[Fact]
		public void MainWindowLocatesTheTipAndFindsBothKeywordsInTheDictionary()
		{
			TestEnvironment.Setup(Words);
			using (var window = new MainForm())
			{
				// typed in lower case: the main window hands the solver the cipher in upper case
				window.txtCipher.Text = Encrypt(Plain, Square("EXAMPLE"), Square("KEYWORD")).ToLower();
				window.solveTwoSquare(Locate(window, "difficult", Plain.IndexOf("DIFFICULT"), true));
				Assert.Equal(Plain.ToLower() + "\r\n\r\nLeft key: EXAMPLE " + Square("EXAMPLE") + "\r\nRight key: KEYWORD " + Square("KEYWORD"), window.txtPlaintext.Text);
				Assert.Contains("Table from best match", CloseTable());
			}
		}

		[Fact]
		public void ARightSquareWhoseRowsMissTheLeftSquaresRowsOfTheTipIsNotOffered()
		{
			// the dictionary's right square is LANTERN's with its first two rows swapped: its rows and columns hold
			// the tip's right letters as the tip's table does, but its E is not in the row of WHISKEY's K, where the
			// table puts it; with these squares the tip would read "morf", so no keywords are offered
			string right = Square("LANTERN");
			TestEnvironment.Setup("WHISKEY", right.Substring(5, 5) + right.Substring(0, 5) + right.Substring(10));
			using (var window = new MainForm())
			{
				window.txtCipher.Text = Encrypt(Plain, Square("WHISKEY"), right);
				window.solveTwoSquare(Locate(window, "more", Plain.IndexOf("MORE"), false));
				Assert.Equal("", window.txtPlaintext.Text);
			}
		}

		[Fact]
		public void BothKeywordsGivenDecryptOnAFreshDialogAndLeaveTheTipTableAsItWas()
		{
			TestEnvironment.Setup(Words);
			using (var window = new MainForm())
			{
				string cipher = Encrypt(Plain, Square("SQUARE"), Square("CIPHER"));
				// the keywords as the solver's message asks for them: "left key, right key"
				TestEnvironment.AnswerMessageBoxes(() => new TwoSquare().solveTwoSquare(cipher, 5, 0, "square, cipher", 0, 0));
				Assert.Equal(Plain.ToLower() + "\r\n\r\nLeft key: SQUARE " + Square("SQUARE") + "\r\nRight key: CIPHER " + Square("CIPHER"), Module1.solutionText);
				// a 6x6 solve with both keywords, then the tip is located again in a 6x6 table
				new TwoSquare().solveTwoSquare(cipher, 6, 0, "square,cipher", 0, 0);
				window.txtCipher.Text = cipher;
				Locate(window, "difficult", Plain.IndexOf("DIFFICULT"), false, 6);
			}
		}

		[Fact]
		public void ATipThatCannotMeetTheLastCipherPairIsNotOfferedThere()
		{
			TestEnvironment.Setup(Words);
			using (var window = new MainForm())
			{
				string cipher = Encrypt(Plain, Square("EXAMPLE"), Square("KEYWORD"));
				window.txtCipher.Text = cipher;
				// a plaintext letter in the left square equal to the second cipher letter needs a swapped pair
				string tip = cipher.Substring(cipher.Length - 1) + (cipher[cipher.Length - 2] == 'A' ? "B" : "A");
				TwoSquare dialog = Locate(window, tip, 0, false);
				Assert.DoesNotContain(cipher.Length - 1 + "", dialog.cmbTwoSquareTipLocation.Items.Cast<string>());
			}
		}

		[Fact]
		public void TheTableListsAGivenKeywordLongerThanTheDictionaryKeywords()
		{
			TestEnvironment.Setup(Words);
			using (var window = new MainForm())
			{
				string keyword = "THEQUICKBROWNFOXLEAPSOVERTHELAZYDOG";
				window.txtCipher.Text = Encrypt(Plain, Square(keyword), Square(keyword));
				window.txtKeyword.Text = keyword + ",";
				window.solveTwoSquare(Locate(window, "the", 0, true));
				string table = CloseTable();
				Assert.Contains(keyword, table);
				Assert.Contains("SUCCESS", table);
			}
		}

		[Fact]
		public void BruteForceWithoutTheDictionaryFindsThePlaintext()
		{
			TestEnvironment.Setup(File.ReadAllLines("/usr/share/dict/american-english").Where(w => w.Length >= 3 && w.All(c => c >= 'a' && c <= 'z')).ToArray());
			// 258 letters, keys WHISKEY, LANTERN
			string plain = "theoldlighthousekeeperclimbedthenarrowstairseveryeveningiustbeforesunsethecarriedasmalllampandabasketofbread" +
				"forthegullsthatwaitedontherailfromthetophecouldseethefishingboatscominghomeacrossthebayandhecountedthemonebyone" +
				"untilthelasthadreachedtheharboursafelyx";
			using (var window = new MainForm())
			{
				string cipher = Encrypt(plain.ToUpper(), Square("WHISKEY"), Square("LANTERN"));
				window.txtCipher.Text = cipher;
				TwoSquare dialog = Locate(window, "theold", 0, false);
				window.mnuDictionarySearch.PerformClick();
				// the search ends by itself
				window.solveTwoSquare(dialog);
				string[] lines = window.txtPlaintext.Text.Split(new[] { "\r\n" }, StringSplitOptions.None);
				Assert.True(lines[0].Length == plain.Length && plain.Where((c, i) => lines[0][i] == c).Count() >= plain.Length * 95 / 100, lines[0]);
				// the published squares are those of the plaintext
				Assert.Equal(cipher, Encrypt(lines[0].ToUpper(), lines[2].Split(' ').Last(), lines[3].Split(' ').Last()));
			}
		}
	}
}
