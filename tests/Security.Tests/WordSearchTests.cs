/*
 * Checks the word search modes and word breaking against a small dictionary that
 * TestEnvironment.Setup installs from Words. Each search sets the query and sends a carriage
 * return through the private key-press handler, as pressing Enter would. Word breaking runs the
 * menu item on the plaintext box and reads the box back.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class WordSearchTests
	{
		private static readonly string[] Words = { "CAT", "BAT", "HAT", "COT", "CUT", "SAT", "THE", "THAT", "TSAR", "STAR", "RATS", "ARTS", "QUIT", "QUOTE", "HI", "THERE" };

		[Theory]
		[InlineData("Word Search", "c?t", "CAT|COT|CUT||Found 3 matches|")]
		[InlineData("Pattern Word Search", "ABCA", "THAT||Found 1 match|")]
		[InlineData("Anagram Search", "rast", "ARTS|RATS|STAR|TSAR||Found 4 matches|")]
		[InlineData("Letter Order Search", "CAT", "BAT|CAT|HAT|SAT||Found 4 matches|")]
		[InlineData("n-Gram Search", "QU", "QUIT|QUOTE||Found 2 matches|")]
		public void EachModeListsTheMatchingDictionaryWords(string mode, string query, string expected)
		{
			TestEnvironment.Setup(Words);
			using (var window = new MainForm())
			using (WordSearch dialog = window.showWordSearch(mode, ""))
			{
				TestEnvironment.Field<TextBox>(dialog, "wordSearchTextBox").Text = query;
				typeof(WordSearch).GetMethod("wordSearchTextBox_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, new KeyPressEventArgs('\r') });
				Assert.Equal(expected.Replace("|", Environment.NewLine), TestEnvironment.Field<TextBox>(dialog, "result").Text);
			}
		}

		private static string WordBreaks(string plaintext)
		{
			using (var window = new MainForm())
			{
				window.txtPlaintext.Text = plaintext;
				window.mnuWordBreaks.PerformClick();
				return window.txtPlaintext.Text;
			}
		}

		[Fact]
		public void WordBreaksSplitsAPlaintextIntoDictionaryWords()
		{
			TestEnvironment.Setup(Words);
			Assert.Equal("the cat sat there", WordBreaks("thecatsatthere"));
			// the key lines after the blank line stay as they are
			Assert.Equal("the cat sat\r\n\r\nLeft key: CAT", WordBreaks("thecatsat\r\n\r\nLeft key: CAT"));
		}

		[Fact]
		public void WordBreaksTakesTextsWithFewLettersOrNone()
		{
			TestEnvironment.Setup(Words);
			// Splitting on spaces lets the check ignore how many spaces separate the words.
			Assert.Equal(new[] { "HI", "THERE." }, WordBreaks("HI THERE.").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			// With no letters to split, the text comes back unchanged.
			Assert.Equal("12.", WordBreaks("12."));
		}
	}
}
