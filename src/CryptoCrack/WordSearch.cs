/*
 * Runs dictionary word searches behind a small form and splits solved text into words. Pressing
 * Enter in the text box takes a search mode from the first four characters of the form's caption
 * and a language folder from the text inside its brackets, then runs the search synchronously on
 * the UI thread. Each search reads word lists named NonPat or Patt plus a word length under that
 * folder and keeps its state in static fields that startWordSearch resets. Application.DoEvents
 * calls inside the loops let a Stop click set searchStopped mid-search. getWordBreaks is public:
 * it finds dictionary words in running text, longest first, through wordInDictionary, and inserts
 * spaces between them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CryptoCrack
{
	public partial class WordSearch : Form
	{
		/// <summary>
		/// Matches counted by the current search; reset by startWordSearch and used for the closing
		/// "Found N matches" line.
		/// </summary>
		private static int numberFound;

		/// <summary>
		/// Set by the Stop Search button; the search loops read it after an Application.DoEvents
		/// call and end early.
		/// </summary>
		private static bool searchStopped;

		/// <summary>
		/// Text built by the last search, handed back through getWordSearchResult into the result
		/// box.
		/// </summary>
		private static string wordSearchResult;

		/// <summary>
		/// Name of the dictionary subfolder; set from the form caption on Enter, and also
		/// overwritten by wordInDictionary with the plaintext language from Module1.
		/// </summary>
		private static string language;

		private Button wordSearchCloseButton;

		private TextBox result;

		private TextBox wordSearchTextBox;

		public Label searchTip;

		private Button wordSearchStopSearch;

		public Label searchExample;

		private IContainer components;

		public WordSearch()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Disposes components only on an explicit dispose and only when it exists; the finally
		/// block makes the base Form disposal run even if that throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Resets the shared result, counter and stop flag before every search, upper-cases the
		/// input and passes it to one search by searchType (0 wildcard, 1 pattern, 2 anagram, 3
		/// letter order, 4 n-gram). Any other value runs nothing and leaves the result empty.
		/// </summary>
		private static void startWordSearch(string searchText, int searchType)
		{
			wordSearchResult = "";
			numberFound = 0;
			searchStopped = false;
			searchText = searchText.ToUpper();
			switch (searchType)
			{
				case 0:
					getSearchWords(searchText);
					break;
				case 1:
					getPatternWords(searchText);
					break;
				case 2:
					getAnagrams(searchText);
					break;
				case 3:
					getLetterOrderWords(searchText);
					break;
				case 4:
					getNGrams(searchText);
					break;
			}
		}

		/// <summary>
		/// Lists the dictionary words that hold searchText. Such a word is at least as long as it,
		/// so the files from its length up to 30 letters are read.
		/// </summary>
		private static void getNGrams(string searchText)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			// Testing searchStopped in both loop conditions ends the whole search on Stop, not
			// only the current file. For searchText "ING" the lengths read are 3 through 30.
			for (int length = searchText.Length; length <= 30 && !searchStopped; length++)
			{
				foreach (string fileType in new string[] { "\\NonPat", "\\Patt" })
				{
					string path = defaultDictionaryPath + "\\" + language + fileType + Convert.ToString(length) + ".txt";
					if (File.Exists(path))
					{
						string[] words = File.ReadAllLines(path);
						for (int i = 0; i < words.Length && !searchStopped; i++)
						{
							// Contains is an ordinal, case-sensitive test, and searchText is
							// already upper case.
							if (words[i].Contains(searchText))
							{
								stringBuilder = stringBuilder.AppendLine(words[i]);
								numberFound = numberFound + 1;
							}
							// lets the Stop button set searchStopped
							if (i % 500 == 0)
							{
								Application.DoEvents();
							}
						}
					}
				}
			}
			// Closes with a blank line and the total, e.g. "Found 1 match" or "Found 0 matches".
			stringBuilder = stringBuilder.AppendLine().Append("Found ").Append(numberFound).AppendLine(numberFound == 1 ? " match" : " matches");
			wordSearchResult = stringBuilder.ToString();
		}

		/// <summary>
		/// Lists words matching searchText where ? stands for exactly one letter and * for any run
		/// of letters, including none.
		/// </summary>
		private static void getSearchWords(string searchText)
		{
			int minLength = 3;
			int maxLength = 30;
			StringBuilder stringBuilder;
			// Without * the match length is fixed, so only the files for that one length are read;
			// with * lengths 3 to 30 are read, so no word under three letters is listed.
			if (!searchText.Contains("*"))
			{
				minLength = searchText.Length;
				maxLength = searchText.Length;
			}
			// IgnoreCase lets the [A-Z] classes built by getSearchExpression match lower-case
			// dictionary entries as well.
			Regex regex = new Regex(getSearchExpression(searchText), RegexOptions.Compiled | RegexOptions.IgnoreCase);
			stringBuilder = new StringBuilder();
			bool usePattFile = false;
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			int length = minLength;
			while (length <= maxLength)
			{
				// Each length has two files, NonPat (no repeated letter) and Patt (a repeated
				// letter); usePattFile switches between them on every pass.
				for (int i = 0; i < 2; i++)
				{
					string path;
					if (usePattFile)
					{
						path = defaultDictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(length) + ".txt";
					}
					else
					{
						path = defaultDictionaryPath + "\\" + language + "\\NonPat" + Convert.ToString(length) + ".txt";
					}
					if (File.Exists(path))
					{
						FileStream fileStream = File.OpenRead(path);
						try
						{
							string[] words = File.ReadAllLines(path);
							int lineIndex = words.GetLowerBound(0);
							while (lineIndex <= words.GetUpperBound(0))
							{
								if (regex.Match(words[lineIndex]).Success)
								{
									stringBuilder = stringBuilder.AppendLine(words[lineIndex]);
									numberFound = numberFound + 1;
								}
								// Index 0 passes this test too, so after Stop each later file is
								// still read but its loop ends after its first line; the outer
								// length loop does not check searchStopped.
								if (lineIndex % 500 == 0)
								{
									Application.DoEvents();
									if (searchStopped)
									{
										// Jumping to the upper bound makes the increment below end
										// the loop.
										lineIndex = words.GetUpperBound(0);
									}
								}
								lineIndex = lineIndex + 1;
							}
						}
						finally
						{
							if (fileStream != null)
							{
								((IDisposable)fileStream).Dispose();
							}
						}
					}
					usePattFile = !usePattFile;
				}
				length++;
			}
			stringBuilder = stringBuilder.AppendLine();
			stringBuilder = stringBuilder.Append("Found ");
			stringBuilder = stringBuilder.Append(numberFound);
			if (numberFound == 1)
			{
				stringBuilder = stringBuilder.AppendLine(" match");
			}
			else
			{
				stringBuilder = stringBuilder.AppendLine(" matches");
			}
			wordSearchResult = stringBuilder.ToString();
		}

		/// <summary>
		/// Lists same-length words whose letter-repeat pattern equals that of searchText, e.g.
		/// "TOOT" (ABBA) finds other ABBA words.
		/// </summary>
		private static void getPatternWords(string searchText)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string pattern = getPattern(searchText);
			// The last pattern code equals (length − 64) & 127, which is 'A' + length − 1 for
			// lengths up to 63, only when every letter is new. "CAT" gives "ABC" and (3 − 64) &
			// 127 = 67 = 'C', so it is rejected; "TOOT" gives "ABBA", whose last 'A' (65) differs
			// from 68, so it is searched.
			if (pattern[pattern.Length - 1] == (pattern.Length - 64 & 127))
			{
				MessageBox.Show("Search string is not a pattern word.", "Pattern Word Search", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Returning here leaves wordSearchResult as the empty string startWordSearch set.
				return;
			}
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			// Only the Patt file is read, since a word with this pattern has a repeated letter.
			string path = defaultDictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(searchText.Length) + ".txt";
			if (File.Exists(path))
			{
				FileStream fileStream = File.OpenRead(path);
				try
				{
					string[] words = File.ReadAllLines(path);
					int lineIndex = words.GetLowerBound(0);
					while (lineIndex <= words.GetUpperBound(0))
					{
						if (pattern == getPattern(words[lineIndex]))
						{
							stringBuilder = stringBuilder.AppendLine(words[lineIndex]);
							numberFound = numberFound + 1;
						}
						if (lineIndex % 500 == 0)
						{
							Application.DoEvents();
							if (searchStopped)
							{
								lineIndex = words.GetUpperBound(0);
							}
						}
						lineIndex = lineIndex + 1;
					}
				}
				finally
				{
					if (fileStream != null)
					{
						((IDisposable)fileStream).Dispose();
					}
				}
			}
			stringBuilder = stringBuilder.AppendLine();
			stringBuilder = stringBuilder.Append("Found ");
			stringBuilder = stringBuilder.Append(numberFound);
			if (numberFound == 1)
			{
				stringBuilder = stringBuilder.AppendLine(" match");
			}
			else
			{
				stringBuilder = stringBuilder.AppendLine(" matches");
			}
			wordSearchResult = stringBuilder.ToString();
		}

		/// <summary>
		/// Lists words of the same length that use exactly the letters of searchText.
		/// </summary>
		private static void getAnagrams(string searchText)
		{
			bool usePattFile = true;
			StringBuilder stringBuilder = new StringBuilder();
			string pattern = getPattern(searchText);
			// Same repeated-letter test as in getPatternWords: search text with a repeat is looked
			// up in the Patt file, text without one in the NonPat file.
			if (pattern[pattern.Length - 1] != (pattern.Length - 64 & 127))
			{
				usePattFile = true;
			}
			else
			{
				usePattFile = false;
			}
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			string path;
			if (usePattFile)
			{
				path = defaultDictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(searchText.Length) + ".txt";
			}
			else
			{
				path = defaultDictionaryPath + "\\" + language + "\\NonPat" + Convert.ToString(searchText.Length) + ".txt";
			}
			if (File.Exists(path))
			{
				FileStream fileStream = File.OpenRead(path);
				try
				{
					string[] words = File.ReadAllLines(path);
					int lineIndex = words.GetLowerBound(0);
					while (lineIndex <= words.GetUpperBound(0))
					{
						// matchesAnagram only checks that each letter of the word occurs in
						// searchText; that suffices for NonPat words, which repeat no letter, but
						// with repeats the counts must agree too, so matchesPatternAnagram is
						// added. For "TOOT", "OTTO" passes both while "TOTT" passes the first and
						// fails the second.
						if (matchesAnagram(searchText, words[lineIndex]) && (!usePattFile || matchesPatternAnagram(searchText, words[lineIndex])))
						{
							stringBuilder = stringBuilder.AppendLine(words[lineIndex]);
							numberFound = numberFound + 1;
						}
						if (lineIndex % 500 == 0)
						{
							Application.DoEvents();
							if (searchStopped)
							{
								lineIndex = words.GetUpperBound(0);
							}
						}
						lineIndex = lineIndex + 1;
					}
				}
				finally
				{
					if (fileStream != null)
					{
						((IDisposable)fileStream).Dispose();
					}
				}
			}
			stringBuilder = stringBuilder.AppendLine();
			stringBuilder = stringBuilder.Append("Found ");
			stringBuilder = stringBuilder.Append(numberFound);
			if (numberFound == 1)
			{
				stringBuilder = stringBuilder.AppendLine(" match");
			}
			else
			{
				stringBuilder = stringBuilder.AppendLine(" matches");
			}
			wordSearchResult = stringBuilder.ToString();
		}

		/// <summary>
		/// Lists same-length words whose letters sort into the same order of positions as
		/// searchText, as computed by getOrder.
		/// </summary>
		private static void getLetterOrderWords(string searchText)
		{
			string order = getOrder(searchText);
			// An empty order means getOrder refused text over 26 letters; the result stays empty,
			// with no count line.
			if (order.Length == 0)
			{
				wordSearchResult = "";
				return;
			}
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			StringBuilder stringBuilder = new StringBuilder();
			bool usePattFile = false;
			int pass = 0;
			// Two passes read the NonPat file, then the Patt file, for the search text's length.
			while (pass < 2)
			{
				string path;
				if (usePattFile)
				{
					path = defaultDictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(searchText.Length) + ".txt";
				}
				else
				{
					path = defaultDictionaryPath + "\\" + language + "\\NonPat" + Convert.ToString(searchText.Length) + ".txt";
				}
				if (File.Exists(path))
				{
					FileStream fileStream = File.OpenRead(path);
					try
					{
						string[] words = File.ReadAllLines(path);
						int lineIndex = words.GetLowerBound(0);
						while (lineIndex <= words.GetUpperBound(0))
						{
							if (order == getOrder(words[lineIndex]))
							{
								stringBuilder = stringBuilder.AppendLine(words[lineIndex]);
								numberFound = numberFound + 1;
								Application.DoEvents();
							}
							if (lineIndex % 500 == 0)
							{
								Application.DoEvents();
								if (searchStopped)
								{
									lineIndex = words.GetUpperBound(0);
								}
							}
							lineIndex = lineIndex + 1;
						}
					}
					finally
					{
						if (fileStream != null)
						{
							((IDisposable)fileStream).Dispose();
						}
					}
				}
				usePattFile = !usePattFile;
				pass++;
			}
			stringBuilder = stringBuilder.AppendLine();
			stringBuilder = stringBuilder.Append("Found ");
			stringBuilder = stringBuilder.Append(numberFound);
			if (numberFound == 1)
			{
				stringBuilder = stringBuilder.AppendLine(" match");
			}
			else
			{
				stringBuilder = stringBuilder.AppendLine(" matches");
			}
			wordSearchResult = stringBuilder.ToString();
		}

		/// <summary>
		/// Read by the key handler after the search returns; empty when the search stopped with a
		/// message or the mode was not recognised.
		/// </summary>
		private static string getWordSearchResult()
		{
			return wordSearchResult;
		}

		/// <summary>
		/// Codes each letter by first appearance: the first letter is A, each new letter takes the
		/// next code, and a repeat copies the code of its first occurrence. "LETTER" becomes
		/// "ABCCBD"; an empty string still yields "A".
		/// </summary>
		private static string getPattern(string searchText)
		{
			string pattern = "A";
			sbyte nextCode = 66;
			int position = 1;
			if (position < searchText.Length)
			{
				do
				{
					int firstIndex = searchText.Substring(0, position).IndexOf(searchText[position]);
					if (firstIndex != -1)
					{
						// pattern[firstIndex] is the code already given to this letter's first
						// occurrence.
						pattern = pattern + pattern[firstIndex];
					}
					else
					{
						pattern = pattern + Convert.ToChar((int)nextCode);
						nextCode = unchecked((sbyte)(nextCode + 1));
					}
					position++;
				}
				while (position < searchText.Length);
			}
			return pattern;
		}

		/// <summary>
		/// Escapes the text, then turns the escaped ? and * back into letter classes and anchors
		/// them to the whole word: "C?T*" becomes "^C[A-Z]T[A-Z]*$". Any other punctuation stays
		/// literal.
		/// </summary>
		private static string getSearchExpression(string searchText)
		{
			string expression = "^" + Regex.Escape(searchText) + "$";
			expression = expression.Replace("\\?", "[A-Z]");
			return expression.Replace("\\*", "[A-Z]*");
		}

		/// <summary>
		/// Bubble-sorts the letters by character code while carrying a parallel array of position
		/// labels A, B, C…, so the result names the original positions in alphabetical order of
		/// their letters. "CAB" yields "BCA", and "TAN" also yields "BCA", so the two match. Equal
		/// letters are never swapped and keep their order.
		/// </summary>
		private static string getOrder(string searchText)
		{
			string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			string order = "";
			// Position labels come from the 26-letter alphabet, so longer text cannot be labelled;
			// the empty return tells the caller to stop.
			if (searchText.Length > alphabet.Length)
			{
				MessageBox.Show("Entered search text must be less than 27 letters.", "Letter Order Search", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return order;
			}
			char[] letters = searchText.ToCharArray();
			char[] alphabetLetters = alphabet.ToCharArray();
			Array ranks = Array.CreateInstance(typeof(char), searchText.Length);
			// Labels start as the first searchText.Length letters of the alphabet, one per
			// position.
			Array.Copy(alphabetLetters, ranks, searchText.Length);
			int pass = letters.GetLowerBound(0);
			if (pass < letters.GetUpperBound(0))
			{
				do
				{
					int position = letters.GetLowerBound(0);
					if (position < letters.GetUpperBound(0) - pass)
					{
						do
						{
							if (Convert.ToInt32(letters.GetValue(position)) > Convert.ToInt32(letters.GetValue(position + 1)))
							{
								object rank = ranks.GetValue(position + 1);
								ranks.SetValue(ranks.GetValue(position), position + 1);
								ranks.SetValue(rank, position);
								object letter = letters.GetValue(position + 1);
								letters.SetValue(letters.GetValue(position), position + 1);
								letters.SetValue(letter, position);
							}
							position = position + 1;
						}
						while (position < letters.GetUpperBound(0) - pass);
					}
					pass = pass + 1;
				}
				while (pass < letters.GetUpperBound(0));
			}
			int i = 0;
			if (0 < searchText.Length)
			{
				do
				{
					order = order + ranks.GetValue(i);
					i = i + 1;
				}
				while (i < searchText.Length);
			}
			return order;
		}

		/// <summary>
		/// Checks that each of the first searchWord.Length letters of testWord occurs somewhere in
		/// searchWord, ignoring how often; testWord must be at least that long, which the
		/// same-length files give.
		/// </summary>
		private static bool matchesAnagram(string searchWord, string testWord)
		{
			bool result = true;
			int position = 0;
			if (0 < searchWord.Length)
			{
				do
				{
					string letter = testWord.Substring(position, 1);
					if (searchWord.IndexOf(letter) == -1)
					{
						result = false;
						// Moving position past the end stops the loop after the first miss.
						position = searchWord.Length;
					}
					position = position + 1;
				}
				while (position < searchWord.Length);
			}
			return result;
		}

		/// <summary>
		/// Removes each letter of searchWord from a local copy of testWord in turn and fails at the
		/// first one missing, so every letter must occur at least as often in testWord as in
		/// searchWord.
		/// </summary>
		private static bool matchesPatternAnagram(string searchWord, string testWord)
		{
			bool result = true;
			int position = 0;
			if (0 < searchWord.Length)
			{
				do
				{
					string letter = searchWord.Substring(position, 1);
					int foundAt = testWord.IndexOf(letter);
					if (foundAt == -1)
					{
						result = false;
						position = searchWord.Length;
					}
					else
					{
						testWord = testWord.Remove(foundAt, 1);
					}
					position = position + 1;
				}
				while (position < searchWord.Length);
			}
			return result;
		}

		/// <summary>
		/// Looks the exact text up in the NonPat and then the Patt file of its length by binary
		/// search, so each file must be sorted in the order Array.BinarySearch's default comparer
		/// uses; the lookup is case-sensitive.
		/// </summary>
		private static bool wordInDictionary(string searchText)
		{
			int len = searchText.Length;
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			// This writes the shared language field that the form's searches also use.
			language = Module1.getPlaintextLanguage();
			bool usePattFile = false;
			bool result = false;
			int pass = 0;
			while (pass < 2)
			{
				string path;
				if (usePattFile)
				{
					path = defaultDictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(len) + ".txt";
				}
				else
				{
					path = defaultDictionaryPath + "\\" + language + "\\NonPat" + Convert.ToString(len) + ".txt";
				}
				if (File.Exists(path))
				{
					FileStream fileStream = File.OpenRead(path);
					try
					{
						if (Array.BinarySearch(File.ReadAllLines(path), searchText) >= 0)
						{
							result = true;
							// pass becomes 2 after the increment, so a hit in NonPat skips the
							// Patt file.
							pass = 1;
						}
					}
					finally
					{
						if (fileStream != null)
						{
							((IDisposable)fileStream).Dispose();
						}
					}
				}
				usePattFile = !usePattFile;
				pass++;
			}
			return result;
		}

		/// <summary>
		/// Splits running text into words from longest to shortest. letterPositions maps each
		/// letter's index in the letters-only text back to its place in solution; usedMarks marks
		/// letters already used by a word with -1; wordLengths holds the length of the word that
		/// starts at each letter.
		/// </summary>
		public static unsafe string getWordBreaks(string solution)
		{
			bool flag = true;
			string letters = "";
			int windowLimit = 21;
			string upperSolution = solution.ToUpper();
			uint positionCount = (uint)(solution.Length + 1);
			uint positionBytes;
			// The cap keeps count × 4 within uint: 1073741823 × 4 is 4294967292.
			if (positionCount <= 1073741823)
			{
				positionBytes = positionCount * 4;
			}
			else
			{
				positionBytes = uint.MaxValue;
			}
			int* letterPositions = (int*)Module1.allocateMemory(positionBytes);
			int letterIndex = 0;
			int charIndex = 0;
			// Only A–Z after upper-casing counts as a letter; digits, spaces and punctuation are
			// skipped but keep their places in solution.
			while (charIndex < upperSolution.Length)
			{
				if (upperSolution[charIndex] >= 'A' && upperSolution[charIndex] <= 'Z')
				{
					letters = letters + upperSolution[charIndex];
					letterPositions[letterIndex] = charIndex;
					letterIndex++;
				}
				charIndex++;
			}
			// letters is empty when solution holds no A–Z letter.
			int letterCount = letters.Length;
			uint wordLengthCount = (uint)(letterCount + 1);
			int wordLengthBytes;
			if (wordLengthCount <= 1073741823)
			{
				wordLengthBytes = (int)(wordLengthCount * 4);
			}
			else
			{
				wordLengthBytes = -1;
			}
			int* wordLengths = (int*)Module1.allocateMemory((uint)wordLengthBytes);
			uint usedCount = (uint)(letterCount + 1);
			int usedBytes;
			if (usedCount <= 1073741823)
			{
				usedBytes = (int)(usedCount * 4);
			}
			else
			{
				usedBytes = -1;
			}
			int* usedMarks = (int*)Module1.allocateMemory((uint)usedBytes);
			for (int i = 0; i < letterCount; i++)
			{
				wordLengths[i] = 0;
				usedMarks[i] = 0;
			}
			// The longest word tried is 20 letters, or fewer for short input; the count uses
			// the letters of solution, so that every window stays inside them.
			if (21 > letterCount)
			{
				windowLimit = letterCount;
			}
			// Progress runs from 1 to windowLimit − 2, because the value set below, progressOffset
			// + firstStart, equals windowLimit − wordLength. With 30 letters, lengths 20 down to 2
			// show progress 1 to 19.
			Module1.setProgressMaximum(windowLimit - 2);
			// Lengths go from windowLimit − 1 down to 2, so with 5 letters only 4-, 3- and
			// 2-letter words are tried and the whole text is never tried as one word.
			int wordLength = windowLimit - 1;
			if (wordLength > 1)
			{
				// firstStart = letterCount − wordLength is the rightmost start, so each first
				// window ends at the last letter; it rises by one as wordLength falls by one.
				int firstStart = letterCount - wordLength;
				int progressOffset = windowLimit - letterCount;
				do
				{
					Application.DoEvents();
					if (!Module1.isSolverRunning())
					{
						// Leaving here skips the breaks below, so when the solver has stopped,
						// solution comes back unchanged.
						break;
					}
					Module1.setProgressValue(progressOffset + firstStart);
					Module1.setStatusText("Searching word length " + Convert.ToString(wordLength));
					Application.DoEvents();
					int windowStart = firstStart;
					int windowEnd = wordLength + firstStart;
					// Slides a window of wordLength letters from right to left. On a dictionary hit
					// the window jumps back by its own length so the next word cannot overlap this
					// one.
					do
					{
						Application.DoEvents();
						if (!Module1.isSolverRunning())
						{
							break;
						}
						// Checking just the two end letters is enough: every word already marked
						// is at least wordLength long, so it cannot lie inside this window without
						// covering one of its ends.
						if (usedMarks[windowStart] != -1 && usedMarks[windowEnd - 1] != -1)
						{
							if (wordInDictionary(letters.Substring(windowStart, wordLength)) == flag)
							{
								for (int j = windowStart; j < windowEnd; j++)
								{
									usedMarks[j] = -1;
								}
								wordLengths[windowStart] = wordLength;
								windowStart -= wordLength;
								windowEnd -= wordLength;
							}
							else
							{
								windowStart--;
								windowEnd--;
							}
						}
						else
						{
							windowStart--;
							windowEnd--;
						}
					}
					while (windowStart >= 0);
					wordLength--;
					firstStart++;
				}
				while (wordLength > 1);
			}
			Module1.setProgressValue(windowLimit - 1);
			Module1.setStatusText("");
			Application.DoEvents();
			if (Module1.isSolverRunning())
			{
				// Index 0 is skipped, so no space goes before the first letter. Spaces go into
				// solution, not the upper-cased copy, so case and non-letters are kept: "thecat"
				// with THE and CAT found becomes "the cat".
				int breakIndex = letterCount - 1;
				while (breakIndex > 0)
				{
					// Inserting from the end keeps the earlier letterPositions offsets valid, since
					// each space only moves text to the right of it. A break goes before every word
					// start and before every letter that no word covered.
					if (wordLengths[breakIndex] > 0 || usedMarks[breakIndex] == 0)
					{
						solution = solution.Insert(letterPositions[breakIndex], " ");
					}
					breakIndex--;
				}
				int digitIndex = solution.Length - 1;
				// Then, scanning from the end, a space goes between a letter and a digit right
				// after it, so "AB12" becomes "AB 12".
				while (digitIndex > 0)
				{
					if (Module1.isdigit(solution[digitIndex]) != 0 && Module1.isalpha(solution[digitIndex - 1]) != 0)
					{
						solution = solution.Insert(digitIndex, " ");
					}
					digitIndex--;
				}
			}
			Module1.freeMemory(wordLengths);
			Module1.freeMemory(usedMarks);
			Module1.freeMemory(letterPositions);
			return solution;
		}

		/// <summary>
		/// Lays out the form: the Stop Search button starts disabled, and results go in a
		/// multiline, non-wrapping monospaced box.
		/// </summary>
		private void InitializeComponent()
		{
			this.wordSearchCloseButton = new System.Windows.Forms.Button();
			this.result = new System.Windows.Forms.TextBox();
			this.wordSearchTextBox = new System.Windows.Forms.TextBox();
			this.searchTip = new System.Windows.Forms.Label();
			this.wordSearchStopSearch = new System.Windows.Forms.Button();
			this.searchExample = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.wordSearchCloseButton.Location = new System.Drawing.Point(161, 479);
			this.wordSearchCloseButton.Name = "wordSearchCloseButton";
			this.wordSearchCloseButton.Size = new System.Drawing.Size(75, 23);
			this.wordSearchCloseButton.TabIndex = 11;
			this.wordSearchCloseButton.Text = "Close";
			this.wordSearchCloseButton.UseVisualStyleBackColor = true;
			this.wordSearchCloseButton.Click += new System.EventHandler(this.wordSearchCloseButton_Click);
			System.Drawing.Color info = System.Drawing.SystemColors.Info;
			this.result.BackColor = info;
			this.result.Font = new System.Drawing.Font("Courier New", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.result.Location = new System.Drawing.Point(7, 74);
			this.result.Multiline = true;
			this.result.Name = "result";
			this.result.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.result.Size = new System.Drawing.Size(278, 397);
			this.result.TabIndex = 10;
			this.result.WordWrap = false;
			this.wordSearchTextBox.Location = new System.Drawing.Point(7, 31);
			this.wordSearchTextBox.Name = "wordSearchTextBox";
			this.wordSearchTextBox.Size = new System.Drawing.Size(278, 20);
			this.wordSearchTextBox.TabIndex = 9;
			this.wordSearchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.wordSearchTextBox_KeyPress);
			this.searchTip.AutoSize = true;
			this.searchTip.Location = new System.Drawing.Point(7, 15);
			this.searchTip.Name = "searchTip";
			this.searchTip.Size = new System.Drawing.Size(171, 13);
			this.searchTip.TabIndex = 8;
			this.searchTip.Text = "Enter Search text then press return";
			this.wordSearchStopSearch.Enabled = false;
			this.wordSearchStopSearch.Location = new System.Drawing.Point(47, 479);
			this.wordSearchStopSearch.Name = "wordSearchStopSearch";
			this.wordSearchStopSearch.Size = new System.Drawing.Size(75, 23);
			this.wordSearchStopSearch.TabIndex = 12;
			this.wordSearchStopSearch.Text = "Stop Search";
			this.wordSearchStopSearch.UseVisualStyleBackColor = true;
			this.wordSearchStopSearch.Click += new System.EventHandler(this.wordSearchStopSearch_Click);
			this.searchExample.AutoSize = true;
			this.searchExample.Location = new System.Drawing.Point(7, 58);
			this.searchExample.Name = "searchExample";
			this.searchExample.Size = new System.Drawing.Size(83, 13);
			this.searchExample.TabIndex = 13;
			this.searchExample.Text = "Search example";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(293, 514);
			this.Controls.Add(this.searchExample);
			this.Controls.Add(this.wordSearchStopSearch);
			this.Controls.Add(this.wordSearchCloseButton);
			this.Controls.Add(this.result);
			this.Controls.Add(this.wordSearchTextBox);
			this.Controls.Add(this.searchTip);
			this.Name = "WordSearch";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Word Search";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void wordSearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only Enter starts a search; other keys reach the text box as usual.
			if (e.KeyChar == '\r')
			{
				result.Text = "";
				string searchText = wordSearchTextBox.Text.Trim();
				// A hyphen acts as the one-letter wildcard, so "C-T" searches like "C?T".
				searchText = searchText.Replace('-', '?');
				wordSearchStopSearch.Enabled = true;
				int bracketIndex = Text.IndexOf("[");
				// The language is the text between "[" and the caption's last character, so a
				// caption "Anagram Search [English]" gives "English".
				language = Text.Substring(bracketIndex + 1, Text.Length - 2 - bracketIndex);
				if (searchText.Length > 0)
				{
					result.Text = "Searching. Please wait...";
					// Each mode test is separate, and a caption matching none of the five prefixes
					// leaves the result empty.
					if (Text.Substring(0, 4) == "Word")
					{
						startWordSearch(searchText, 0);
					}
					if (Text.Substring(0, 4) == "Patt")
					{
						startWordSearch(searchText, 1);
					}
					if (Text.Substring(0, 4) == "Anag")
					{
						startWordSearch(searchText, 2);
					}
					if (Text.Substring(0, 4) == "Lett")
					{
						startWordSearch(searchText, 3);
					}
					if (Text.Substring(0, 4) == "n-Gr")
					{
						startWordSearch(searchText, 4);
					}
					result.Text = getWordSearchResult();
				}
				// Stop is enabled only while the synchronous search above runs; clicks on it are
				// handled through the DoEvents calls inside that search.
				wordSearchStopSearch.Enabled = false;
			}
		}

		private void wordSearchCloseButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Only sets the flag; the running search notices it at its next DoEvents check, up to 500
		/// lines later.
		/// </summary>
		private void wordSearchStopSearch_Click(object sender, EventArgs e)
		{
			searchStopped = true;
		}
	}
}
