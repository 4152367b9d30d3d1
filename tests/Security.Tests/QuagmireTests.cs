using System.IO;
using System.Linq;
using System.Reflection;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// Ciphers made for these tests from "THE SOLDIERS WILL MARCH AT DAWN ACROSS THE RIVER AND TAKE THE BRIDGE
	/// BEFORE THE ENEMY CAN DESTROY IT WITH FIRE", the indicator under plain A; the tip BEFORE THE ENEMY is at 57.
	/// </summary>
	public class QuagmireTests
	{
		private const string Plaintext = "thesoldierswillmarchatdawnacrosstheriverandtakethebridgebeforetheenemycandestroyitwithfire";
		private static readonly string[] PlaintextWords = { "THE", "SOLDIERS", "WILL", "MARCH", "DAWN", "ACROSS", "RIVER",
			"AND", "TAKE", "BRIDGE", "BEFORE", "ENEMY", "CAN", "DESTROY", "WITH", "FIRE" };

		/// <summary>
		/// Opens the tip locator as the main window does, with the tip of the last use restored, picks the
		/// location 57, presses OK and runs the main window's solve. Returns the locations that were listed.
		/// </summary>
		private static string[] Solve(MainForm window, int type, int period)
		{
			typeof(Quagmire).GetField("lastUsedTip", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "BEFORE THE ENEMY");
			var dialog = new Quagmire();
			dialog.cmbQuagmirePeriod.Items.AddRange(new object[] { "4", "5", "6" });
			dialog.cmbQuagmirePeriod.SelectedItem = period.ToString();
			dialog.initialiseSetup(new string(window.cipherText().Where(char.IsLetter).ToArray()));
			dialog.Show();
			string[] locations = dialog.cmbQuagmireTipLocation.Items.Cast<string>().ToArray();
			dialog.cmbQuagmireTipLocation.SelectedItem = "57";
			dialog.cmdOK.PerformClick();
			window.solveQuagmire(dialog, type);
			return locations;
		}

		[Fact]
		public void QuagmireThreeTipIsLocatedAndTheSolveFindsKeywordAndIndicator()
		{
			TestEnvironment.Setup(PlaintextWords.Concat(new[] { "PLANET", "HOUSE", "GARDEN", "MOUNTAIN" }).ToArray());
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "KZUGR GWAVU AGARN YODYJ HSYSY IOXFR ACVAB LPHVU HQYWE\r\nXRVAB MBAZI JUUPR LRVAB JQUBP OOSZB ASDCP VSINC UXAFB";
				// the tip repeats E across columns: only a search by column lists its place
				Assert.Equal(new[] { "16", "57", "64" }, Solve(window, 3, 5));
				Assert.Equal(Plaintext + "\r\n\r\nPlain keyword: PLANET\r\nCipher keyword: PLANET\r\nIndicator: HORSE", window.txtPlaintext.Text);
			}
		}

		[Fact]
		public void EveryLocatePreselectsTheFirstLocation()
		{
			TestEnvironment.Setup(PlaintextWords);
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "KZUGR GWAVU AGARN YODYJ HSYSY IOXFR ACVAB LPHVU HQYWE\r\nXRVAB MBAZI JUUPR LRVAB JQUBP OOSZB ASDCP VSINC UXAFB";
				typeof(Quagmire).GetField("lastUsedTip", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "BEFORE THE ENEMY");
				using (var dialog = new Quagmire())
				{
					dialog.cmbQuagmirePeriod.Items.AddRange(new object[] { "4", "5", "6" });
					dialog.cmbQuagmirePeriod.SelectedItem = "5";
					// reopened with the last tip, then located again
					dialog.initialiseSetup(window.cipherText());
					dialog.Show();
					Assert.Equal(0, dialog.cmbQuagmireTipLocation.SelectedIndex);
					dialog.cmbQuagmireTipLocation.SelectedItem = "57";
					TestEnvironment.Field<System.Windows.Forms.Button>(dialog, "btnTipLocation").PerformClick();
					Assert.Equal("16", dialog.cmbQuagmireTipLocation.SelectedItem);
					Assert.True(dialog.cmdOK.Enabled);
				}
			}
		}

		[Fact]
		public void ATipOfFewerLettersThanThePeriodIsRefused()
		{
			TestEnvironment.Setup(PlaintextWords);
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "KZUGR GWAVU AGARN YODYJ HSYSY IOXFR ACVAB LPHVU HQYWE\r\nXRVAB MBAZI JUUPR LRVAB JQUBP OOSZB ASDCP VSINC UXAFB";
				using (var dialog = new Quagmire())
				{
					dialog.cmbQuagmirePeriod.Items.AddRange(new object[] { "4", "5", "6" });
					dialog.cmbQuagmirePeriod.SelectedItem = "5";
					dialog.initialiseSetup(window.cipherText());
					dialog.Show();
					// five characters, four of them letters: the solve would read a fifth tip letter
					dialog.txtTip.Text = "the-1";
					Assert.Equal(new[] { "Tip length must be longer than the cipher period.\nPlease enter a longer tip and try again.\n" },
						TestEnvironment.AnswerMessageBoxes(() => TestEnvironment.Field<System.Windows.Forms.Button>(dialog, "btnTipLocation").PerformClick()));
				}
			}
		}

		[Theory]
		[InlineData(1, 5, "QQATNCMWJFGZWPCMIJHZRHZEIPIYSNGXUMWFJLJFRGZDRBNUMWTWWIYWKAKNFNUMWWGAZKUITIWGHJAKSHMFQZOWSW", "Plain keyword: MOUNTAIN\r\nCipher keyword: \r\nIndicator: RIVER")]
		[InlineData(2, 4, "FCCLMJBDWTXSKJQBSTAGSVBWLPOYCQXLFCCJKXCJSPBPSHCPZMMJKOFKTMEECMYGWMSKDKAWOOCLFTTUKVIDFCEDCM", "Plain keyword: \r\nCipher keyword: KINGDOM\r\nIndicator: SNOW")]
		[InlineData(4, 6, "YTHUTNRUHJNXBLFBEUVTNVIRQYNSWQXJCRFUBEHJEPRKNNFENMIJMFEMIXJQMMCRFBIMSPDRIPHUBUJCOVZKYTKDWB", "Plain keyword: CASTLE\r\nCipher keyword: GARDEN\r\nIndicator: WINTER")]
		public void EachTypeKeysItsOwnAlphabetsFromTheDictionary(int type, int period, string cipher, string keys)
		{
			TestEnvironment.Setup(PlaintextWords.Concat(new[] { "MOUNTAIN", "KINGDOM", "CASTLE", "GARDEN", "PLANET", "HOUSE" }).ToArray());
			using (var window = new MainForm())
			{
				window.txtCipher.Text = cipher;
				Assert.Contains("57", Solve(window, type, period));
				Assert.Equal(Plaintext + "\r\n\r\n" + keys, window.txtPlaintext.Text);
			}
		}

		[Fact]
		public void QuagmireFourWithNeitherKeywordTypedPairsOnlyTheKeywordsThatAgreeWithTheTip()
		{
			// every keyword of the system's word list, so pairing each with each would take days
			TestEnvironment.Setup(File.ReadAllLines("/usr/share/dict/american-english").Where(w => w.All(c => c >= 'a' && c <= 'z')).ToArray());
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "KMZYHNQBZXRXNPTRLRPMRABEEERGQITXQNCRNYZXLTQDRPCLVJVXECUJVKWISJQNCFJJLIAEJGZYTRFHUAVDKMMCQF";
				Solve(window, 4, 6);
				Assert.Equal(Plaintext + "\r\n\r\nPlain keyword: FOUNTAIN\r\nCipher keyword: WHISTLED\r\nIndicator: MARBLE", window.txtPlaintext.Text);
			}
		}

		[Theory]
		[InlineData("castle, garden", "PLANET")]
		[InlineData(",GARDEN", "CASTLE")]
		public void TypedKeywordsAreUsedAndAMissingOneIsSearched(string keywords, string dictionaryKeyword)
		{
			// a keyword missing from the dictionary can only come from the keyword box
			TestEnvironment.Setup(PlaintextWords.Concat(new[] { dictionaryKeyword, "HOUSE" }).ToArray());
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "YTHUTNRUHJNXBLFBEUVTNVIRQYNSWQXJCRFUBEHJEPRKNNFENMIJMFEMIXJQMMCRFBIMSPDRIPHUBUJCOVZKYTKDWB";
				window.txtKeyword.Text = keywords;
				Solve(window, 4, 6);
				Assert.Equal(Plaintext + "\r\n\r\nPlain keyword: CASTLE\r\nCipher keyword: GARDEN\r\nIndicator: WINTER", window.txtPlaintext.Text);
			}
		}
	}
}
