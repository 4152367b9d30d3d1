/*
 * Tests the statistics behind cipher identification: the layout of MainForm.kasiski's repeat
 * table, which type identifyCipher ranks first for a columnar and a Vigenere text, and Statistics
 * functions on tiny strings whose values are worked by hand and compared to 10 decimal places.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class CToolsTests
	{
		private const string Plain = "When the river rose in the spring the people of the valley carried their grain up to the old mill on the hill, " +
			"where the floor stayed dry and the walls were thick enough to keep out the cold wind that came down from the mountains " +
			"every night until the end of the month, and the children slept on sacks while their parents watched the water.";

		private static string MostLikely(string cipher)
		{
			using (var window = new MainForm())
			{
				window.txtCipher.Text = cipher;
				// identifyCipher's text is split at blank lines; the second section begins with
				// the most likely type, taken up to its first full stop.
				return window.identifyCipher().Split(new[] { "\r\n\r\n" }, System.StringSplitOptions.None)[1].Split('.')[0];
			}
		}

		[Fact]
		public void KasiskiListsARepeatWithTheFactorsOfItsSpacing()
		{
			TestEnvironment.Setup("THE");
			using (var window = new MainForm())
			{
				// ABCD at 4 and 16, 12 apart; ABC, BCD, AB, BC and CD with it: six repeats of spacing 12
				window.txtCipher.Text = "QRSABCDEFG\r\nHIJKLABCD";
				// Letters are numbered from 1 and the line break is skipped: the first ABCD starts
				// at letter 4, and the second starts at letter 16, after the ten letters of the
				// first line.
				string[] lines = window.kasiski().Split(new[] { "\r\n" }, System.StringSplitOptions.None);
				Assert.Equal("Rpts   1st  2nd Diff", lines[0]);
				Assert.Equal("ABCD     4   16   12    3    4         6" + new string(' ', 28) + "12", lines[1].TrimEnd());
				Assert.Equal(6, lines.Count(l => l.Contains("   12    3    4         6" + new string(' ', 28) + "12")));
				// Factor columns start at 3: six repeats of spacing 12 count 6 under 3, 4, 6 and
				// 12 and 0 elsewhere, and the weighted row multiplies each count by its factor, 6
				// × 3 = 18, 6 × 4 = 24, 6 × 6 = 36, 6 × 12 = 72.
				Assert.StartsWith("Number of factors       6    6    0    6    0    0    0    0    0    6    0", lines[8]);
				Assert.StartsWith("Weighted factors       18   24    0   36    0    0    0    0    0   72    0", lines[9]);
			}
		}

		[Fact]
		public void IdentificationPutsTheCipherTypeFirst()
		{
			TestEnvironment.Setup("THE");
			string letters = new string(Plain.ToUpperInvariant().Where(char.IsLetter).ToArray());
			// Cut to a multiple of 6 so every column of the columnar text has the same length.
			letters = letters.Substring(0, letters.Length - letters.Length % 6);
			// The columns of period 6 are read out in the order 4, 1, 5, 0, 3, 2.
			string columnar = string.Concat(new[] { 4, 1, 5, 0, 3, 2 }.Select(col => new string(letters.Where((c, i) => i % 6 == col).ToArray())));
			// Each letter is shifted by the LEMON letter at its place modulo 5; for example W (22)
			// plus L (11) is 33, and 33 mod 26 = 7 gives H.
			string vigenere = new string(letters.Select((c, i) => (char)('A' + (c - 'A' + "LEMON"[i % 5] - 'A') % 26)).ToArray());
			Assert.Equal("Complete Columnar", MostLikely(columnar));
			Assert.Equal("Vigenere", MostLikely(vigenere));
		}

		[Fact]
		public void IdentificationWithoutReferenceDataShowsNoOldTable()
		{
			TestEnvironment.Setup("THE");
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "ABCDEABCDE";
				Assert.NotEqual("", window.kasiski());
				// After switching to German, identifyCipher gives an empty string, while kasiski
				// above still produced text.
				Module1.setPlaintextLanguage("German");
				Assert.Equal("", window.identifyCipher());
			}
		}

		[Fact]
		public void IOCOfTheTextAndOfAColumn()
		{
			// A4 B2: (4*3 + 2*1) / (6*5); columns of period 2 are A,B,A and A,B,A: 2 / 6
			Assert.Equal(14.0 / 30, Statistics.calculateIOC("AABBAA", 1, 1, 2), 10);
			Assert.Equal(1.0 / 3, Statistics.calculateIOC("AABBAA", 2, 2, 2), 10);
		}

		[Fact]
		public void KappaCountsTheAgreementsAtTheShift()
		{
			// ABC against ABD: two of three agree
			Assert.Equal(2.0 / 3, Statistics.calculateKappa("ABCABD", 3), 10);
		}

		[Fact]
		public void DigraphicIOCOfAllAndOfEvenPairs()
		{
			// AB BA AB BA AB: (3*2 + 2*1) / (5*4); even pairs AB AB AB: 6 / 6
			Assert.Equal(0.4, Statistics.calculateDigraphicIOC("ABABAB", 1, 1, 2, 1), 10);
			Assert.Equal(1.0, Statistics.calculateDigraphicIOC("ABABAB", 1, 1, 2, 2), 10);
		}

		[Fact]
		public void LongRepeatsAreTheShareOfRepeatedTrigrams()
		{
			// ABC BCX CXA XAB ABC BCY: only the first ABC occurs again
			Assert.Equal(1.0 / 6, Statistics.calculateLongRepeats("ABCXABCY", 3), 10);
		}

		[Fact]
		public void OddSpacedRepeatsAreTheShareOfOddSpacings()
		{
			// AB at 0, 3 and 5: spacings 3, 5 and 2
			Assert.Equal(2.0 / 3, Statistics.calculateOddSpacedRepeats("ABXABAB"), 10);
		}

		[Fact]
		public void DigraphScoreAveragesTheTableOverTheLetterPairs()
		{
			var table = new double[26, 26];
			table[0, 1] = 10;
			table[1, 0] = 20;
			// aB, BA, then pairs with the digit left out
			Assert.Equal(15.0, Statistics.calculateDigraphScore("aBA7", table), 10);
		}
	}
}
