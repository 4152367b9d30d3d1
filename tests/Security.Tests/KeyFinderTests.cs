using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class KeyFinderTests
	{
		// Plain and cipher alphabets are both keyed with KEYWORD (KEYWORDABCFGHIJLMNPQSTUVXZ), the
		// cipher one shifted by three; J, Q, X and Z do not occur in the plaintext.
		private const string Plaintext = "we attack the bridge at dawn from the south hills keep your voice low";
		private const string Cipher = "DO FXXFHW XLO GBMCJO FX CFDS IBAQ XLO VAZXL LMPPV WOOT RAZB KAMHO PAD";

		private static string findKeyword(MainForm window, string keyType, string plaintext = Plaintext)
		{
			using (var dialog = new KeywordFinder())
			{
				dialog.setCipherText(window.cipherText());
				dialog.setbestMatchText(plaintext.Replace(" ", ""));
				TestEnvironment.Field<RadioButton>(dialog, keyType).Checked = true;
				using (Form2 results = window.findKeyword(dialog))
				{
					return results.Form2TextBox.Text;
				}
			}
		}

		[Fact]
		public void KeywordFinderFindsTheKeywordInTheDictionary()
		{
			TestEnvironment.Setup("KEYWORD", "CIPHER", "SECURITY", "ZEBRAS");
			using (var window = new MainForm())
			{
				window.txtCipher.Text = Cipher;
				string found = findKeyword(window, "optK2");
				Assert.StartsWith("KEYWORD\r\nKEYWO\r\nRDABC\r\n", found);
				Assert.DoesNotContain("CIPHER", found);
				Assert.DoesNotContain("SECURITY", found);
				Assert.EndsWith("Finished\r\n", found);
			}
		}

		[Fact]
		public void KeywordFinderChecksTheFirstCellWithNoCellBelow()
		{
			TestEnvironment.Setup("KEYWORD", "MIXED");
			using (var window = new MainForm())
			{
				// in MIXED's alphabet six wide the T of "the" is the first cell of the last row
				window.txtCipher.Text = "DO FXXFHW XLO";
				string found = findKeyword(window, "optK2", "we attack the");
				Assert.StartsWith("KEYWORD\r\n", found);
				Assert.DoesNotContain("MIXED", found);
			}
		}

		[Fact]
		public void KeywordFinderFindsAK3KeywordByPermutingTheUnknownLetters()
		{
			TestEnvironment.Setup("THE");
			using (var window = new MainForm())
			{
				window.txtCipher.Text = Cipher;
				Assert.StartsWith("ABCFGHIJLMNPQSTUVXZKEYWORD  18\r\n", findKeyword(window, "optK3"));
			}
		}

		[Fact]
		public void AK3RerunKeepsNothingOfThePreviousRun()
		{
			TestEnvironment.Setup("THE");
			using (var window = new MainForm())
			{
				// a straight alphabet shifted by three scores 25, more than KEYWORD's 18
				window.txtCipher.Text = "ZH DWWDFN WKH EULGJH DW GDZQ IURP WKH VRXWK KLOOV NHHS BRXU YRLFH ORZ";
				Assert.StartsWith("ABCDEFGHIJKLMNOPQRSTUVWXYZ  25\r\n", findKeyword(window, "optK3"));
				window.txtCipher.Text = Cipher;
				string found = findKeyword(window, "optK3");
				Assert.StartsWith("ABCFGHIJLMNPQSTUVXZKEYWORD  18\r\n", found);
				Assert.DoesNotContain("ABCDEFGHIJKLMNOPQRSTUVWXYZ", found);
			}
		}

		[Fact]
		public void KeywordFinderWithNoKnownLetterSearchesNothing()
		{
			TestEnvironment.Setup("KEYWORD");
			using (var window = new MainForm())
			using (var dialog = new KeywordFinder())
			{
				// OK with no keyword type chosen: the keyed alphabet is empty
				dialog.setCipherText("");
				dialog.setbestMatchText("");
				using (Form2 results = window.findKeyword(dialog))
				{
					Assert.Equal("", results.Form2TextBox.Text);
				}
				dialog.optK1.Checked = true;
				Assert.Equal(new string('-', 26), dialog.txtVariableText.Text);
				using (Form2 results = window.findKeyword(dialog))
				{
					Assert.Equal("", results.Form2TextBox.Text);
				}
				dialog.optK3.Checked = true;
				dialog.txtVariableText.Text = "";
				using (Form2 results = window.findKeyword(dialog))
				{
					Assert.Equal("", results.Form2TextBox.Text);
				}
			}
		}

		[Fact]
		public void KeyedAlphabetFinderRecoversTheKeyedAlphabetOfAScrambledSquare()
		{
			TestEnvironment.Setup("THE");
			using (var window = new MainForm())
			using (var dialog = new KeyedAlphFinder())
			{
				// ZEBRASCDFGHIKLMNOPQTUVWXY read along route 5, rows and columns reordered 3,1,0,4,2
				dialog.setbestMatchText("WOEIXUQRGTDSAFCLNZKMVPBHY");
				dialog.Show();
				TestEnvironment.Field<Button>(dialog, "cmdFindBestKey").PerformClick();
				var best = TestEnvironment.Field<TextBox>(dialog, "txtBestKey");
				Assert.Equal("ZEBRASCDFGHIKLMNOPQTUVWXY", best.Text);
				Assert.Equal(48, Module1.getRouteCount());
			}
		}

		private static string findKeySquares(MainForm window, string rows, string columns)
		{
			using (var dialog = new KeySquareFinder())
			{
				dialog.txtRow.Text = rows;
				dialog.txtColumn.Text = columns;
				using (Form2 results = window.findKeySquares(dialog))
				{
					// the search ends its lines with Environment.NewLine
					return results.Form2TextBox.Text.Replace("\r\n", "\n");
				}
			}
		}

		[Fact]
		public void KeySquareFinderFindsTheKeywordFromRowsAndColumns()
		{
			TestEnvironment.Setup("ZEBRAS", "KEYWORD", "CIPHER", "SECURITY", "QUICKLY");
			using (var window = new MainForm())
			{
				string found = findKeySquares(window, "ZEA,SDG", "ZSN");
				Assert.StartsWith("ZEBRAS\nZEBRA\nSCDFG\nHIKLM\nNOPQT\nUVWXY\n", found);
				Assert.EndsWith("Found 4 matches\n", found);
			}
		}

		[Fact]
		public void KeySquareFinderTakesLowerCaseGroupsAndTheMissingLetter()
		{
			TestEnvironment.Setup("ZEBRAS", "KEYWORD", "CIPHER", "SECURITY", "QUICKLY");
			using (var window = new MainForm())
			{
				// J is I's place in the 5x5 grid: I and K share ZEBRAS' row HIKLM
				string found = findKeySquares(window, "zea sdg jk", "zsn");
				Assert.StartsWith("ZEBRAS\n", found);
				Assert.EndsWith("Found 4 matches\n", found);
			}
		}

		[Fact]
		public void KeySquareFinderLeavesOutTheMissingLetterOfTheSettings()
		{
			TestEnvironment.Setup("JUMBO");
			File.WriteAllText(TestEnvironment.IniFile, File.ReadAllText(TestEnvironment.IniFile).Replace("PairedGridLetter=I", "PairedGridLetter=K").Replace("MissingGridLetter=J", "MissingGridLetter=Q"));
			Options.setDefaultOptionSettings();
			using (var window = new MainForm())
			{
				// with Q the missing letter, J has a cell of its own and Q none
				Assert.StartsWith("JUMBO\nJUMBO\nACDEF\nGHIKL\nNPRST\nVWXYZ\n", findKeySquares(window, "jum", ""));
			}
		}

		[Fact]
		public void KeySquareFinderStopsAtTheKeyLengthItIsStoppedIn()
		{
			// 200 four-letter keywords, then ZEBRAS
			TestEnvironment.Setup(Enumerable.Range(0, 200).Select(i => "QQ" + (char)('A' + i / 26) + (char)('A' + i % 26)).Concat(new[] { "ZEBRAS" }).ToArray());
			using (var window = new MainForm())
			using (var timer = new Timer { Interval = 1 })
			{
				// Stop is taken when the search lets the window work, after its 200th keyword
				timer.Tick += (sender, e) => { timer.Stop(); window.mnuStop.PerformClick(); };
				timer.Start();
				Assert.DoesNotContain("ZEBRAS", findKeySquares(window, "ZEA,SDG", "ZSN"));
			}
		}
	}
}
