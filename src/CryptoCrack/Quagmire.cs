/*
 * Runs a Quagmire cipher tip dialog and a keyword search solver that share static state. The
 * dialog keeps the letters of a typed tip and lists every 1-based cipher position where the tip
 * and the cipher repeat letters alike within each period column. It shows the chosen position
 * under the cipher in period blocks, and on OK stores the tip, the list count and the selected
 * indexes in static fields. initialiseSetup must run first, since it stores the cipher that the
 * location search reads. solveQuagmire reads tipText, which only findTipLocations sets; for each
 * keyword pair it fixes one alphabet offset per column from the tip, decrypts the whole cipher and
 * keeps the best scoring plaintext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace CryptoCrack
{
	public partial class Quagmire : Form
	{
		/// <summary>
		/// Shared by the dialog and the solver: initialiseSetup sets it to the setup cipher's
		/// length, solveQuagmire to the cipher it solves, and the decrypt helpers read it as the
		/// text length.
		/// </summary>
		private static int cipherLength;

		private int keyLength;

		private int alphabetLength;

		private int cipherType;

		/// <summary>
		/// One offset per period column, filled by getOffsetAlignments from the tip and read by the
		/// decrypt helpers and the indicator; allocated and freed within solveQuagmire, so it is
		/// valid only during a solve.
		/// </summary>
		private unsafe int* keyAlignment;

		private unsafe int** frequencyTable;

		private unsafe int** shiftTablePtr;

		private bool lowerCase;

		private bool isFirstAccess;

		/// <summary>
		/// The straight alphabet A to Z; decrypt maps cipher-alphabet places onto it, and
		/// afterwards it serves as the cipher alphabet of the rewritten cipher.
		/// </summary>
		private unsafe sbyte* plainAlphabetPtr;

		/// <summary>
		/// The cipher rewritten by decrypt as straight letters, one per cipher letter, null
		/// terminated.
		/// </summary>
		private unsafe sbyte* cipherPtr;

		/// <summary>
		/// Lowercase plaintext of the current keyword pair, null terminated, as handed to the
		/// scorer.
		/// </summary>
		private unsafe sbyte* plain;

		private static int setupPeriod;

		/// <summary>
		/// Holds a ComboBox SelectedIndex, not a cipher position; it is -1, the no-selection value,
		/// until OK is pressed.
		/// </summary>
		private static int lastUsedTipLocation = -1;

		/// <summary>
		/// Item count of the location list when OK was pressed; initialiseSetup sets it to 0 when
		/// the replayed tip yields a different count.
		/// </summary>
		private static int lastUsedListCount;

		/// <summary>
		/// The period ComboBox SelectedIndex, not the period itself.
		/// </summary>
		private static int lastUsedPeriod;

		private static string lastUsedTip = "";

		private static string setupCipher;

		/// <summary>
		/// The tip's letters A to Z in upper case, set by findTipLocations and read by
		/// solveQuagmire, getOffsetAlignments and the location display.
		/// </summary>
		private static string tipText;

		private static string[] setupValues = new string[50];

		public TextBox txtTip;

		private Label lblTip;

		private Button btnTipLocation;

		public Button cmdCancel;

		public Button cmdOK;

		private Label lblTipLocation;

		private GroupBox groupBox1;

		private Label label1;

		public ComboBox cmbQuagmirePeriod;

		private TextBox txtCipherLocation;

		public ComboBox cmbQuagmireTipLocation;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// If building the controls throws, the form is disposed before the exception is rethrown,
		/// so the controls already created are released.
		/// </summary>
		public Quagmire()
		{
			try
			{
				this.InitializeComponent();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		private void releaseComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		/// <summary>
		/// Must run before the dialog is used, since findTipLocations and the location display read
		/// setupCipher. With a stored tip, the tip is replayed: the location list is rebuilt with
		/// its first location selected, and a changed item count zeroes lastUsedListCount.
		/// </summary>
		public void initialiseSetup(string cipher)
		{
			Quagmire.setupCipher = string.Copy(cipher);
			Quagmire.cipherLength = Quagmire.setupCipher.Length;
			this.isFirstAccess = true;
			if (Quagmire.lastUsedTip.Length > 0)
			{
				this.txtTip.Text = Quagmire.lastUsedTip;
				this.cmbQuagmireTipLocation.Items.Clear();
				this.isFirstAccess = this.findTipLocations(this.isFirstAccess);
				this.isFirstAccess = false;
				if (this.cmbQuagmireTipLocation.Items.Count != Quagmire.lastUsedListCount)
				{
					Quagmire.lastUsedListCount = 0;
				}
			}
		}

		public static string getLastUsedTip()
		{
			return Quagmire.lastUsedTip;
		}

		public static int getLastUsedListCount()
		{
			return Quagmire.lastUsedListCount;
		}

		public static int getLastUsedTipLocation()
		{
			return Quagmire.lastUsedTipLocation;
		}

		public static int getLastUsedPeriod()
		{
			return Quagmire.lastUsedPeriod;
		}

		/// <summary>
		/// Solves a Quagmire of type 1 to 4 (cipher: letters A to Z only) from the tip placed at
		/// tipLocation, 1-based as listed. Type 1 keys the plain alphabet, type 2 the cipher alphabet,
		/// type 3 both with one keyword and type 4 each with its own keyword (plain keyword first);
		/// an alphabet not keyed is the straight one. A keyword the user has not typed is searched
		/// in the dictionary. The best scoring plaintext is published with its keywords and the
		/// indicator, the cipher letters under plain A.
		/// </summary>
		public unsafe void solveQuagmire(string cipher, int type, int period, int tipLocation, string userKeyword, int parentLeft, int parentTop)
		{
			this.cipherType = type;
			this.keyLength = period;
			Quagmire.cipherLength = cipher.Length;
			Module1.beginSolve();
			Module1.setStatusText("Reading keywords");
			// plainKeyword is the plain keyword, cipherKeyword the cipher keyword. The first keyword
			// typed keys the cipher alphabet for types 2 and 3; type 4 takes its cipher keyword second, so that
			// ",GARDEN" leaves the plain keyword to the dictionary. A run of delimiters, as the comma and
			// space of "CASTLE, GARDEN", splits once.
			string[] keywords = System.Text.RegularExpressions.Regex.Split(userKeyword.Trim().ToUpper(), @"[ ,:\-/\\]+");
			// Only the first two pieces are read; empty input splits to one empty piece, which
			// leaves both keywords empty.
			string plainKeyword = Module1.foldAccents(keywords[0]);
			string cipherKeyword = (keywords.Length > 1) ? Module1.foldAccents(keywords[1]) : "";
			if (type == 2 || type == 3)
			{
				cipherKeyword = plainKeyword;
				plainKeyword = "";
			}
			// For types 1, 2 and 4 this is true when each keyword the type needs was typed; after
			// the swap above, type 3 always gives false and the dictionary is read.
			bool keywordsKnown = (type == 2 || plainKeyword.Length > 0) && (type == 1 || cipherKeyword.Length > 0);
			List<string> dictionaryWords = new List<string>();
			if (!keywordsKnown)
			{
				// For each length from the minimum to the maximum dictionary key length, the
				// NonPat and Patt files of the keyword language are read when present; e.g. length
				// 6 reads NonPat6.txt and Patt6.txt.
				for (int i = Options.getDefaultMinDictKeyLen(); i <= Options.getDefaultMaxDictKeyLen(); i++)
				{
					foreach (string fileType in new string[] { "\\NonPat", "\\Patt" })
					{
						string path = Options.getDefaultDictionaryPath() + "\\" + Module1.getKeywordLanguage() + fileType + Convert.ToString(i) + ".txt";
						if (File.Exists(path))
						{
							foreach (string keyword in File.ReadAllLines(path))
							{
								dictionaryWords.Add(Module1.foldAccents(keyword));
							}
						}
					}
				}
			}
			// The keyword "" gives the straight alphabet.
			List<string> cipherKeywords = (type == 1) ? new List<string> { "" } : ((cipherKeyword.Length > 0) ? new List<string> { cipherKeyword } : dictionaryWords);
			// Type 3 does not read this list, since the loop pairs each cipher keyword with
			// itself.
			List<string> plainKeywords = (type == 2) ? new List<string> { "" } : ((plainKeyword.Length > 0) ? new List<string> { plainKeyword } : dictionaryWords);
			// Each text buffer gets one extra byte for the null terminator; narrowing char to
			// sbyte keeps the letters A to Z unchanged.
			sbyte* cipherCopy = (sbyte*)Module1.allocateMemory((uint)(Quagmire.cipherLength + 1));
			for (int i = 0; i < Quagmire.cipherLength; i++)
			{
				cipherCopy[i] = (sbyte)cipher[i];
			}
			this.cipherPtr = (sbyte*)Module1.allocateMemory((uint)(Quagmire.cipherLength + 1));
			this.plain = (sbyte*)Module1.allocateMemory((uint)(Quagmire.cipherLength + 1));
			// One 4-byte int per cipher letter.
			int* plainScore = (int*)Module1.allocateMemory((uint)(Quagmire.cipherLength * 4));
			this.keyAlignment = (int*)Module1.allocateMemory((uint)(period * 4));
			sbyte* plainKeyAlphabet = (sbyte*)Module1.allocateMemory(27u);
			sbyte* cipherKeyAlphabet = (sbyte*)Module1.allocateMemory(27u);
			this.plainAlphabetPtr = (sbyte*)Module1.allocateMemory(27u);
			// Writes the keyed alphabet: the keyword's letters A to Z in first-seen order, then
			// the rest of the alphabet, so "GARDEN" gives GARDENBCFHIJKLMOPQSTUVWXYZ; other
			// characters, lower case included, are skipped.
			void setAlphabet(sbyte* alphabet, string keyword)
			{
				string keyedAlphabet = "";
				foreach (char c in keyword + "ABCDEFGHIJKLMNOPQRSTUVWXYZ")
				{
					if (c >= 'A' && c <= 'Z' && keyedAlphabet.IndexOf(c) < 0)
					{
						keyedAlphabet += c;
					}
				}
				for (int i = 0; i < 26; i++)
				{
					alphabet[i] = (sbyte)keyedAlphabet[i];
				}
			}
			// The straight alphabet, against which every cipher alphabet is rewritten.
			setAlphabet(this.plainAlphabetPtr, "");
			Module1.setStatusText("Loading the plaintext dictionary");
			Module1.loadWordTrie(Module1.getPlaintextLanguage());
			// Within a period column the tip's plain letters stand as far apart in the plain alphabet as
			// their cipher letters in the cipher alphabet. With both keywords from the dictionary, the
			// plain keywords are indexed by the distances they give between the tip letters of each
			// column, and a cipher keyword is paired only with the plain keywords of its own distances.
			string getDistances(sbyte* alphabet, string letters)
			{
				string distances = "";
				for (int i = period; i < Quagmire.tipText.Length; i++)
				{
					// Each tip letter is measured against the one a period earlier in the same
					// column; e.g. in the straight alphabet with period 2, tip THE gives E minus T
					// = (4 - 19 + 26) % 26 = 11, written L.
					distances += (char)((Module1.strchr(alphabet, letters[i]) - Module1.strchr(alphabet, letters[i - period]) + 26) % 26 + 65);
				}
				return distances;
			}
			// Pruning applies only to type 4 with neither keyword typed, where the search would
			// otherwise try every pair of dictionary words.
			bool prunedSearch = type == 4 && plainKeyword.Length == 0 && cipherKeyword.Length == 0;
			Dictionary<string, List<string>> plainKeywordsByDistances = new Dictionary<string, List<string>>();
			if (prunedSearch)
			{
				foreach (string keyword in plainKeywords)
				{
					setAlphabet(plainKeyAlphabet, keyword);
					string key = getDistances(plainKeyAlphabet, Quagmire.tipText);
					if (!plainKeywordsByDistances.ContainsKey(key))
					{
						plainKeywordsByDistances[key] = new List<string>();
					}
					plainKeywordsByDistances[key].Add(keyword);
				}
			}
			// A pruned search counts its progress in cipher keywords.
			Module1.setProgressMaximum(prunedSearch ? cipherKeywords.Count : (int)Math.Min((long)cipherKeywords.Count * ((type == 3) ? 1 : plainKeywords.Count), int.MaxValue));
			Module1.setStatusText("Searching keywords");
			// Starting at int.MinValue lets the first pair scoring above it become the best.
			int bestScore = int.MinValue;
			int pairCount = 0;
			string bestPlain = "";
			string keys = "";
			// The search stops early once Module1.isSolverRunning returns false, keeping the best
			// found so far.
			for (int j = 0; j < cipherKeywords.Count && Module1.isSolverRunning(); j++)
			{
				setAlphabet(cipherKeyAlphabet, cipherKeywords[j]);
				// Rewrites the cipher as the straight letters at the places of its letters in the
				// cipher alphabet, so that every type is solved as a keyed plain alphabet over a
				// straight one.
				this.decrypt(cipherCopy, cipherKeyAlphabet, this.cipherPtr, plainScore);
				List<string> plainKeywordsToTry = (type == 3) ? new List<string> { cipherKeywords[j] } : plainKeywords;
				// TryGetValue sets the list to null when no plain keyword shares the cipher
				// keyword's distances, hence the empty list; the cipher side reads the original
				// cipher letters at the 1-based tipLocation.
				if (prunedSearch && !plainKeywordsByDistances.TryGetValue(getDistances(cipherKeyAlphabet, cipher.Substring(tipLocation - 1, Quagmire.tipText.Length)), out plainKeywordsToTry))
				{
					plainKeywordsToTry = new List<string>();
				}
				for (int k = 0; k < plainKeywordsToTry.Count && Module1.isSolverRunning(); k++)
				{
					setAlphabet(plainKeyAlphabet, plainKeywordsToTry[k]);
					// The plain side takes the keyed plain alphabet and the cipher side the
					// straight one, as cipherPtr now holds straight letters.
					this.getOffsetAlignments(plainKeyAlphabet, this.plainAlphabetPtr, tipLocation);
					if (keywordsKnown)
					{
						this.decryptUserKeywords(plainKeyAlphabet, this.plainAlphabetPtr, this.plain, plainScore, 0);
					}
					else
					{
						this.decryptDictionary(plainKeyAlphabet, this.plainAlphabetPtr, this.plain, plainScore, 0);
					}
					// The whole plaintext is scored and only a strictly higher score replaces the
					// best, so ties keep the earlier pair.
					int score = Module1.scorePlaintext(this.plain);
					if (score > bestScore)
					{
						bestScore = score;
						bestPlain = new string(this.plain);
						// The indicator: in each column the cipher letter that plain A gives.
						int plainAIndex = (int)(Module1.strchr(plainKeyAlphabet, 65) - plainKeyAlphabet);
						string indicator = "";
						for (int m = 0; m < period; m++)
						{
							// keyAlignment holds plain index minus cipher index minus 1, mod 26,
							// so plain A's cipher index is plainAIndex + 25 - keyAlignment; as
							// cipherPtr holds straight letters at cipher-alphabet places, that
							// index reads the cipher alphabet. E.g. plainAIndex 1 and alignment 2
							// give (1 + 25 - 2) % 26 = 24.
							indicator += (char)cipherKeyAlphabet[(plainAIndex + 25 - this.keyAlignment[m]) % 26];
						}
						keys = "Plain keyword: " + plainKeywordsToTry[k] + "\r\nCipher keyword: " + cipherKeywords[j] + "\r\nIndicator: " + indicator;
					}
					pairCount++;
					// Every 200 pairs the progress moves and pending window messages are handled,
					// keeping the window responsive; a pruned search reports its cipher keyword
					// index instead.
					if (pairCount % 200 == 0)
					{
						Module1.setProgressValue(prunedSearch ? j : pairCount);
						Application.DoEvents();
					}
				}
				// A pruned search may try no plain keyword for a cipher keyword, so its progress
				// is also updated here, every 200 cipher keywords.
				if (prunedSearch && j % 200 == 0)
				{
					Module1.setProgressValue(j);
					Application.DoEvents();
				}
			}
			// bestPlain stays empty when no pair was tried, and then nothing is published.
			if (bestPlain.Length > 0)
			{
				Module1.publishSolution(bestPlain, keys);
			}
			Module1.endSolve();
			// From here until the next solve allocates them again, keyAlignment, cipherPtr, plain
			// and plainAlphabetPtr point to freed memory.
			Module1.freeMemory(cipherCopy);
			Module1.freeMemory(this.cipherPtr);
			Module1.freeMemory(this.plain);
			Module1.freeMemory(plainScore);
			Module1.freeMemory(this.keyAlignment);
			Module1.freeMemory(plainKeyAlphabet);
			Module1.freeMemory(cipherKeyAlphabet);
			Module1.freeMemory(this.plainAlphabetPtr);
		}

		/// <summary>
		/// Each cipher letter is looked up in key two entries at a time; when neither entry of a
		/// pair matches, keyIndex advances by two.
		/// </summary>
		private unsafe void decrypt(sbyte* cipher, sbyte* key, sbyte* plain, int* plainScore)
		{
			int position = 0;
			if (position < Quagmire.cipherLength)
			{
				sbyte* plainPtr = plain;
				do
				{
					int keyIndex = 0;
					sbyte cipherLetter = cipher[position];
					do
					{
						if (cipherLetter == key[keyIndex])
						{
							break;
						}
						if (cipherLetter == key[keyIndex + 1])
						{
							keyIndex++;
							break;
						}
						keyIndex += 2;
					}
					while (keyIndex < 26);
					*plainPtr = this.plainAlphabetPtr[keyIndex];
					position++;
					plainPtr++;
				}
				while (position < Quagmire.cipherLength);
			}
			// The terminator goes at cipherLength, so the output buffer needs cipherLength + 1
			// bytes.
			plain[Quagmire.cipherLength] = 0;
		}

		/// <summary>
		/// Decrypts cipherPtr with the keyed plain alphabet key: the column's keyAlignment plus the
		/// letter's index in alphabet plus 1, mod 26, picks a key letter, lowered by adding 32.
		/// With the getOffsetAlignments example, alignment 2 over index 1 gives key[(2 + 1 + 1) %
		/// 26] = key[4], the tip letter back; offset shifts every column alike and the solver
		/// passes 0.
		/// </summary>
		private unsafe void decryptDictionary(sbyte* key, sbyte* alphabet, sbyte* plain, int* plainScore, int offset)
		{
			int i = 0;
			int column = 0;
			while (i < Quagmire.cipherLength)
			{
				int cipherLetter = this.cipherPtr[i];
				int alphabetIndex = (int)(Module1.strchr(alphabet, cipherLetter) - alphabet) / sizeof(sbyte);
				plain[i] = (sbyte)(key[(offset + (this.keyAlignment[column] + alphabetIndex) + 1) % 26] + 32);
				column++;
				// plainScore gets each letter's index, 0 for a to 25 for z.
				plainScore[i] = plain[i] - 97;
				// column follows i modulo keyLength, the same numbering getOffsetAlignments uses
				// for keyAlignment.
				if (column == this.keyLength)
				{
					column = 0;
				}
				i++;
			}
			plain[i] = 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool findTipLocations([MarshalAs(UnmanagedType.U1)] bool isFirstAccess)
		{
			string tipLetters = "";
			string upperTip = this.txtTip.Text.ToUpper();
			int charIndex = 0;
			while (charIndex < upperTip.Length)
			{
				char c = upperTip[charIndex];
				if (c >= 'A' && c <= 'Z')
				{
					tipLetters += upperTip[charIndex];
				}
				charIndex++;
			}
			string pattern = Quagmire.getPattern(tipLetters);
			if (pattern == "")
			{
				return isFirstAccess;
			}
			Quagmire.tipText = string.Copy(tipLetters);
			// The period comes from its ComboBox text, read the same way by btnTipLocation_Click
			// before calling.
			int period = Convert.ToInt32(this.cmbQuagmirePeriod.Text);
			int i = 0;
			// Starts run from 0 to setupCipher.Length minus the tip length, so the tip always fits
			// inside the cipher; a tip longer than the cipher tries none.
			if (i < Quagmire.setupCipher.Length + (1 - tipLetters.Length))
			{
				do
				{
					string cipherPart = Quagmire.setupCipher.Substring(i, tipLetters.Length);
					// Only letters of the same period column share an alphabet, so the tip and the
					// cipher must repeat alike within each column; across columns nothing is known.
					bool columnsMatch = true;
					for (int j = 0; j < period; j++)
					{
						string tipColumn = "";
						string cipherColumn = "";
						for (int k = j; k < tipLetters.Length; k += period)
						{
							tipColumn += tipLetters[k];
							cipherColumn += cipherPart[k];
						}
						// Patterns must match both ways: tip column TT gives AA, so a cipher
						// column QR (AB) fails, and so does QQ under tip column TE.
						columnsMatch = columnsMatch && Quagmire.getPattern(tipColumn) == Quagmire.getPattern(cipherColumn);
					}
					if (columnsMatch)
					{
						// Added as 1-based text; the display subtracts 1, as solveQuagmire does
						// with its tipLocation.
						this.cmbQuagmireTipLocation.Items.Add(Convert.ToString(i + 1));
						if (isFirstAccess)
						{
							this.cmbQuagmireTipLocation.Text = Convert.ToString(i + 1);
							isFirstAccess = false;
						}
					}
					i++;
				}
				while (i < Quagmire.setupCipher.Length + (1 - tipLetters.Length));
			}
			return isFirstAccess;
		}

		/// <summary>
		/// The letter-repeat pattern: each new letter gets the next of A, B, C..., a repeated letter
		/// the one it got before, so "LETTER" gives "ABCCBD" and "" gives "".
		/// </summary>
		private static string getPattern(string text)
		{
			string pattern = "";
			char c = 'A';
			for (int i = 0; i < text.Length; i++)
			{
				int firstIndex = text.IndexOf(text[i]);
				if (firstIndex < i)
				{
					pattern += pattern[firstIndex];
				}
				else
				{
					pattern += c;
					c++;
				}
			}
			return pattern;
		}
		
		/// <summary>
		/// Needs at least keyLength tip letters, since tipText[tipIndex] is read for tipIndex up to
		/// keyLength - 1.
		/// </summary>
		private unsafe void getOffsetAlignments(sbyte* plainAlphabet, sbyte* cipherAlphabet, int tipLocation)
		{
			int tipIndex = 0;
			if (tipIndex < this.keyLength)
			{
				// Only the first keyLength tip letters are used: letter t falls in column
				// (tipStart + t) % keyLength, so consecutive letters set every column once.
				int tipStart = tipLocation - 1;
				do
				{
					int tipLetter = Quagmire.tipText[tipIndex];
					int plainIndex = (int)(Module1.strchr(plainAlphabet, tipLetter) - plainAlphabet) / sizeof(sbyte);
					// cipherPtr holds the cipher already rewritten by decrypt, which is why the
					// caller passes the straight alphabet as cipherAlphabet.
					int cipherLetter = this.cipherPtr[tipIndex + tipStart];
					int cipherIndex = (int)(Module1.strchr(cipherAlphabet, cipherLetter) - cipherAlphabet) / sizeof(sbyte);
					// Stored by cipher column so the value lines up with keyAlignment[column] in the
					// decrypt helpers; e.g. plain index 4 over cipher index 1 gives (4 - 1 + 25) %
					// 26 = 2.
					this.keyAlignment[(tipIndex + tipStart) % this.keyLength] = (plainIndex - cipherIndex + 25) % 26;
					tipIndex++;
				}
				while (tipIndex < this.keyLength);
			}
		}

		private void setLastUsedTip(string tip)
		{
			Quagmire.lastUsedTip = tip;
		}

		private void setLastUsedTipLocation(int tipLocation)
		{
			Quagmire.lastUsedTipLocation = tipLocation;
		}

		private void setLastUsedListCount(int listCount)
		{
			Quagmire.lastUsedListCount = listCount;
		}

		private void setLastUsedPeriod(int period)
		{
			Quagmire.lastUsedPeriod = period;
		}

		/// <summary>
		/// Same mapping as decryptDictionary, with cipherKey as the alphabet the rewritten cipher
		/// letters are looked up in; solveQuagmire passes the straight alphabet there, so cipher B
		/// (index 1) in a column with alignment 2 gives plainKey[4] in lower case.
		/// </summary>
		private unsafe void decryptUserKeywords(sbyte* plainKey, sbyte* cipherKey, sbyte* plain, int* plainScore, int offset)
		{
			int i = 0;
			int column = 0;
			while (i < Quagmire.cipherLength)
			{
				int cipherLetter = this.cipherPtr[i];
				int alphabetIndex = (int)(Module1.strchr(cipherKey, cipherLetter) - cipherKey) / sizeof(sbyte);
				plain[i] = (sbyte)(plainKey[(offset + (this.keyAlignment[column] + alphabetIndex) + 1) % 26] + 32);
				column++;
				plainScore[i] = plain[i] - 97;
				if (column == this.keyLength)
				{
					column = 0;
				}
				i++;
			}
			plain[i] = 0;
		}

		/// <summary>
		/// Lays out the tip box, locate button, location and period lists, the read-only alignment
		/// view and OK and Cancel, with Enter and Esc mapped to them; OK starts disabled until a
		/// location is shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtTip = new TextBox();
			this.lblTip = new Label();
			this.btnTipLocation = new Button();
			this.cmdCancel = new Button();
			this.cmdOK = new Button();
			this.lblTipLocation = new Label();
			this.cmbQuagmireTipLocation = new ComboBox();
			this.groupBox1 = new GroupBox();
			this.txtCipherLocation = new TextBox();
			this.label1 = new Label();
			this.cmbQuagmirePeriod = new ComboBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.txtTip.Location = new Point(33, 24);
			this.txtTip.Name = "txtTip";
			this.txtTip.Size = new Size(232, 20);
			this.txtTip.TabIndex = 0;
			this.lblTip.AutoSize = true;
			this.lblTip.Location = new Point(5, 27);
			this.lblTip.Name = "lblTip";
			this.lblTip.Size = new Size(22, 13);
			this.lblTip.TabIndex = 1;
			this.lblTip.Text = "Tip";
			this.btnTipLocation.Location = new Point(91, 61);
			this.btnTipLocation.Name = "btnTipLocation";
			this.btnTipLocation.Size = new Size(80, 30);
			this.btnTipLocation.TabIndex = 2;
			this.btnTipLocation.Text = "Locate tip";
			this.btnTipLocation.UseVisualStyleBackColor = true;
			this.btnTipLocation.Click += new EventHandler(this.btnTipLocation_Click);
			this.cmdCancel.BackColor = SystemColors.Control;
			this.cmdCancel.Cursor = Cursors.Default;
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.cmdCancel.ForeColor = SystemColors.ControlText;
			this.cmdCancel.Location = new Point(164, 300);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = RightToLeft.No;
			this.cmdCancel.Size = new Size(80, 30);
			this.cmdCancel.TabIndex = 7;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
			this.cmdOK.BackColor = SystemColors.Control;
			this.cmdOK.Cursor = Cursors.Default;
			this.cmdOK.DialogResult = DialogResult.OK;
			this.cmdOK.Enabled = false;
			this.cmdOK.ForeColor = SystemColors.ControlText;
			this.cmdOK.Location = new Point(38, 300);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.RightToLeft = RightToLeft.No;
			this.cmdOK.Size = new Size(80, 30);
			this.cmdOK.TabIndex = 6;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
			this.lblTipLocation.AutoSize = true;
			this.lblTipLocation.Location = new Point(53, 113);
			this.lblTipLocation.Name = "lblTipLocation";
			this.lblTipLocation.Size = new Size(62, 13);
			this.lblTipLocation.TabIndex = 8;
			this.lblTipLocation.Text = "Tip location";
			this.cmbQuagmireTipLocation.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbQuagmireTipLocation.FlatStyle = FlatStyle.Popup;
			this.cmbQuagmireTipLocation.FormattingEnabled = true;
			this.cmbQuagmireTipLocation.Location = new Point(122, 110);
			this.cmbQuagmireTipLocation.Name = "cmbQuagmireTipLocation";
			this.cmbQuagmireTipLocation.Size = new Size(73, 21);
			this.cmbQuagmireTipLocation.TabIndex = 9;
			this.cmbQuagmireTipLocation.SelectedIndexChanged += new EventHandler(this.cmbQuagmireTipLocation_SelectedIndexChanged);
			this.groupBox1.Controls.Add(this.txtCipherLocation);
			this.groupBox1.Controls.Add(this.cmbQuagmireTipLocation);
			this.groupBox1.Controls.Add(this.lblTipLocation);
			this.groupBox1.Controls.Add(this.btnTipLocation);
			this.groupBox1.Controls.Add(this.lblTip);
			this.groupBox1.Controls.Add(this.txtTip);
			this.groupBox1.Location = new Point(5, 66);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(276, 213);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Tip details";
			this.txtCipherLocation.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.txtCipherLocation.Location = new Point(13, 146);
			this.txtCipherLocation.Multiline = true;
			this.txtCipherLocation.Name = "txtCipherLocation";
			this.txtCipherLocation.ReadOnly = true;
			this.txtCipherLocation.ScrollBars = ScrollBars.Horizontal;
			this.txtCipherLocation.Size = new Size(252, 56);
			this.txtCipherLocation.TabIndex = 10;
			this.txtCipherLocation.TabStop = false;
			this.txtCipherLocation.WordWrap = false;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(73, 30);
			this.label1.Name = "label1";
			this.label1.Size = new Size(69, 13);
			this.label1.TabIndex = 11;
			this.label1.Text = "Cipher period";
			this.cmbQuagmirePeriod.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbQuagmirePeriod.FlatStyle = FlatStyle.Popup;
			this.cmbQuagmirePeriod.FormattingEnabled = true;
			this.cmbQuagmirePeriod.Location = new Point(155, 27);
			this.cmbQuagmirePeriod.Name = "cmbQuagmirePeriod";
			this.cmbQuagmirePeriod.Size = new Size(53, 21);
			this.cmbQuagmirePeriod.TabIndex = 12;
			base.AcceptButton = this.cmdOK;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.cmdCancel;
			base.ClientSize = new Size(284, 348);
			base.Controls.Add(this.cmbQuagmirePeriod);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.cmdCancel);
			base.Controls.Add(this.cmdOK);
			base.Name = "Quagmire";
			base.StartPosition = FormStartPosition.Manual;
			base.Text = "Quagmire Tip Locator";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// The tip must be non-empty and hold at least as many letters A to Z as the period, which
		/// getOffsetAlignments needs; e.g. period 5 accepts a 5-letter tip. The list is then
		/// cleared and searched with isFirstAccess true, so the first location found is selected.
		/// </summary>
		private void btnTipLocation_Click(object sender, EventArgs e)
		{
			if (this.txtTip.Text.Length == 0)
			{
				MessageBox.Show("No tip entered.\nPlease enter a tip and try again.\n", "Quagmire Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				// Only the letters A to Z count toward the minimum tip length, as findTipLocations
				// keeps only them.
				if (System.Text.RegularExpressions.Regex.Replace(this.txtTip.Text.ToUpper(), "[^A-Z]", "").Length >= Convert.ToInt32(this.cmbQuagmirePeriod.Text))
				{
					this.cmbQuagmireTipLocation.Items.Clear();
					this.isFirstAccess = this.findTipLocations(true);
					// With no locations OK is disabled, so an earlier selection cannot be
					// confirmed.
					if (this.cmbQuagmireTipLocation.Items.Count == 0)
					{
						this.cmdOK.Enabled = false;
						MessageBox.Show("No valid tip location found.", "Quagmire Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					return;
				}
				MessageBox.Show("Tip length must be longer than the cipher period.\nPlease enter a longer tip and try again.\n", "Quagmire Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Stores the raw tip text and the selected indexes of both lists, not their values, with
		/// the location count that initialiseSetup compares against.
		/// </summary>
		private void cmdOK_Click(object sender, EventArgs e)
		{
			this.setLastUsedTip(this.txtTip.Text);
			this.setLastUsedTipLocation(this.cmbQuagmireTipLocation.SelectedIndex);
			this.setLastUsedListCount(this.cmbQuagmireTipLocation.Items.Count);
			this.setLastUsedPeriod(this.cmbQuagmirePeriod.SelectedIndex);
			base.Close();
		}

		/// <summary>
		/// Shows two lines: the cipher in period-size blocks from the block holding the tip's start
		/// through the block holding its end, and below it the tip in lower case, shifted by spaces
		/// to sit under its letters. Returns when no period is chosen.
		/// </summary>
		private void cmbQuagmireTipLocation_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.cmbQuagmirePeriod.Text == "")
			{
				return;
			}
			StringBuilder stringBuilder = new StringBuilder();
			string separator = " ";
			int tipStart = Convert.ToInt32(this.cmbQuagmireTipLocation.SelectedItem) - 1;
			int period = Convert.ToInt32(this.cmbQuagmirePeriod.Text);
			bool appendLastBlock = false;
			// E.g. period 5, tip start 7 and a 6-letter tip give blockStart 5 and (13 / 5) * 5 =
			// 10, raised to 15 as 13 is not a multiple of 5: blocks 5 to 9 and 10 to 14.
			int blockStart = tipStart / period * period;
			int blockEnd = (Quagmire.tipText.Length + tipStart) / period * period;
			if ((Quagmire.tipText.Length + tipStart) % period != 0)
			{
				blockEnd = period + blockEnd;
			}
			// When the blocks would reach the cipher end, the loop stops a period short and the
			// rest is appended as one piece; e.g. cipher length 20, tip start 15 and 5 tip letters
			// append letters 15 to 19.
			if (blockEnd >= Quagmire.cipherLength)
			{
				blockEnd = Quagmire.cipherLength - period;
				appendLastBlock = true;
			}
			int leadLength;
			int startIndex = blockStart;
			if (blockStart < blockEnd)
			{
				do
				{
					stringBuilder = stringBuilder.Append(Quagmire.setupCipher.Substring(startIndex, period));
					stringBuilder = stringBuilder.Append(separator);
					startIndex = period + startIndex;
				}
				while (startIndex < blockEnd);
			}
			if (appendLastBlock)
			{
				stringBuilder = stringBuilder.Append(Quagmire.setupCipher.Substring(startIndex, Quagmire.cipherLength - startIndex));
			}
			stringBuilder = stringBuilder.AppendLine();
			// In the example, offset 7 % 5 = 2 puts two spaces first, and the first 3 tip letters
			// fill the rest of block 5 to 9, under cipher letters 7 to 9.
			int offset = tipStart % period;
			if (offset != 0)
			{
				stringBuilder = stringBuilder.Append(Convert.ToChar(separator), offset);
				leadLength = period - offset;
				stringBuilder = stringBuilder.Append(Quagmire.tipText.ToLower().Substring(0, leadLength));
				stringBuilder = stringBuilder.Append(separator);
			}
			else
			{
				leadLength = 0;
			}
			int tipIndex = leadLength;
			// Whole periods of tip follow, bounded by (tip length - leadLength) / period * period
			// so each Substring stays inside the tip; the rest is appended after. In the example,
			// (6 - 3) / 5 * 5 = 0 skips the loop and the last 3 letters follow.
			if (leadLength < (Quagmire.tipText.Length - leadLength) / period * period)
			{
				do
				{
					stringBuilder = stringBuilder.Append(Quagmire.tipText.ToLower().Substring(tipIndex, period));
					stringBuilder = stringBuilder.Append(separator);
					tipIndex = period + tipIndex;
				}
				while (tipIndex < (Quagmire.tipText.Length - leadLength) / period * period);
			}
			if (tipIndex < Quagmire.tipText.Length)
			{
				stringBuilder = stringBuilder.Append(Quagmire.tipText.ToLower().Substring(tipIndex));
			}
			this.txtCipherLocation.Text = stringBuilder.ToString();
			// A shown location makes OK available.
			this.cmdOK.Enabled = true;
		}

		/// <summary>
		/// With disposing, components are released first and base disposal sits in finally, so it
		/// runs even if that release throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.releaseComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
