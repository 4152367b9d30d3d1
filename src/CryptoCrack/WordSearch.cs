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
		private static int numberFound;

		private static bool searchStopped;

		private static string wordSearchResult;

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

		private static void startWordSearch(string searchText, int searchType)
		{
			wordSearchResult = "";
			numberFound = 0;
			searchStopped = false;
			// Searches compare in upper case: dictionary lines are matched as they stand, and
			// getPattern, getOrder and the anagram checks are case-sensitive, so the input is
			// upper-cased once here.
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
			for (int length = searchText.Length; length <= 30 && !searchStopped; length++)
			{
				foreach (string fileType in new string[] { "\\NonPat", "\\Patt" })
				{
					string text = defaultDictionaryPath + "\\" + language + fileType + Convert.ToString(length) + ".txt";
					if (File.Exists(text))
					{
						string[] array = File.ReadAllLines(text);
						for (int i = 0; i < array.Length && !searchStopped; i++)
						{
							if (array[i].Contains(searchText))
							{
								stringBuilder = stringBuilder.AppendLine(array[i]);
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
			stringBuilder = stringBuilder.AppendLine().Append("Found ").Append(numberFound).AppendLine(numberFound == 1 ? " match" : " matches");
			wordSearchResult = stringBuilder.ToString();
		}

		private static void getSearchWords(string searchText)
		{
			// With a '*' wildcard the match can be any length, so every file from 3 to 30 letters
			// is scanned; without one only the file for the input's own length can match.
			int num = 3;
			int num2 = 30;
			StringBuilder stringBuilder;
			if (!searchText.Contains("*"))
			{
				num = searchText.Length;
				num2 = searchText.Length;
			}
			Regex regex = new Regex(getSearchExpression(searchText), RegexOptions.Compiled | RegexOptions.IgnoreCase);
			stringBuilder = new StringBuilder();
			bool flag = false;
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			int searchText2 = num;
			while (searchText2 <= num2)
			{
				// Each length has two files, NonPat (no repeated letter) and Patt (a repeated
				// letter); flag switches between them on every pass.
				for (int i = 0; i < 2; i++)
				{
					string text;
					if (flag)
					{
						text = defaultDictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(searchText2) + ".txt";
					}
					else
					{
						text = defaultDictionaryPath + "\\" + language + "\\NonPat" + Convert.ToString(searchText2) + ".txt";
					}
					if (File.Exists(text))
					{
						FileStream fileStream = File.OpenRead(text);
						try
						{
							string[] array = File.ReadAllLines(text);
							int num6 = array.GetLowerBound(0);
							while (num6 <= array.GetUpperBound(0))
							{
								if (regex.Match(array[num6]).Success)
								{
									stringBuilder = stringBuilder.AppendLine(array[num6]);
									numberFound = numberFound + 1;
								}
								// Every 500 lines the UI gets to run its events so the Stop button
								// can set searchStopped; moving the index to the end ends the
								// current file only, and later files are still opened.
								if (num6 % 500 == 0)
								{
									Application.DoEvents();
									if (searchStopped)
									{
										num6 = array.GetUpperBound(0);
									}
								}
								num6 = num6 + 1;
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
					flag = !flag;
				}
				searchText2++;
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

		private static void getPatternWords(string searchText)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string pattern = getPattern(searchText);
			// getPattern hands out a new letter for each unseen character, so when no letter
			// repeats the last char is 'A' plus length minus 1. For "CAT" the pattern is "ABC" and
			// 'C' is 64 + 3, so the word has no repeated letter and the Patt file holds no match.
			if (pattern[pattern.Length - 1] == (pattern.Length - 64 & 127))
			{
				MessageBox.Show("Search string is not a pattern word.", "Pattern Word Search", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			string text = defaultDictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(searchText.Length) + ".txt";
			if (File.Exists(text))
			{
				FileStream fileStream = File.OpenRead(text);
				try
				{
					string[] array = File.ReadAllLines(text);
					int num2 = array.GetLowerBound(0);
					while (num2 <= array.GetUpperBound(0))
					{
						if (pattern == getPattern(array[num2]))
						{
							stringBuilder = stringBuilder.AppendLine(array[num2]);
							numberFound = numberFound + 1;
						}
						if (num2 % 500 == 0)
						{
							Application.DoEvents();
							if (searchStopped)
							{
								num2 = array.GetUpperBound(0);
							}
						}
						num2 = num2 + 1;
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

		private static void getAnagrams(string searchText)
		{
			bool flag = true;
			StringBuilder stringBuilder = new StringBuilder();
			string pattern = getPattern(searchText);
			bool flag2;
			// The same no-repeat test as in getPattern's caller: a word with a repeated letter is
			// looked up in Patt<n>.txt, one without in NonPat<n>.txt, where every anagram of it
			// must lie.
			if (pattern[pattern.Length - 1] != (pattern.Length - 64 & 127))
			{
				flag2 = true;
			}
			else
			{
				flag2 = false;
			}
			flag = flag2;
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			string text;
			if (flag)
			{
				text = defaultDictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(searchText.Length) + ".txt";
			}
			else
			{
				text = defaultDictionaryPath + "\\" + language + "\\NonPat" + Convert.ToString(searchText.Length) + ".txt";
			}
			if (File.Exists(text))
			{
				FileStream fileStream = File.OpenRead(text);
				try
				{
					string[] array = File.ReadAllLines(text);
					int num2 = array.GetLowerBound(0);
					while (num2 <= array.GetUpperBound(0))
					{
						// matchesAnagram only checks that each letter of the test word occurs
						// somewhere in the search word. With repeated letters that is too loose
						// ("AAB" would accept "ABB"), so for Patt words matchesPatternAnagram also
						// takes one matching letter out per use.
						if (matchesAnagram(searchText, array[num2]) && (!flag || matchesPatternAnagram(searchText, array[num2])))
						{
							stringBuilder = stringBuilder.AppendLine(array[num2]);
							numberFound = numberFound + 1;
						}
						if (num2 % 500 == 0)
						{
							Application.DoEvents();
							if (searchStopped)
							{
								num2 = array.GetUpperBound(0);
							}
						}
						num2 = num2 + 1;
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

		private static void getLetterOrderWords(string searchText)
		{
			string order = getOrder(searchText);
			if (order.Length == 0)
			{
				wordSearchResult = "";
				return;
			}
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			StringBuilder stringBuilder = new StringBuilder();
			bool flag = false;
			int num2 = 0;
			while (num2 < 2)
			{
				string text;
				if (flag)
				{
					text = defaultDictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(searchText.Length) + ".txt";
				}
				else
				{
					text = defaultDictionaryPath + "\\" + language + "\\NonPat" + Convert.ToString(searchText.Length) + ".txt";
				}
				if (File.Exists(text))
				{
					FileStream fileStream = File.OpenRead(text);
					try
					{
						string[] array = File.ReadAllLines(text);
						int num4 = array.GetLowerBound(0);
						while (num4 <= array.GetUpperBound(0))
						{
							if (order == getOrder(array[num4]))
							{
								stringBuilder = stringBuilder.AppendLine(array[num4]);
								numberFound = numberFound + 1;
								Application.DoEvents();
							}
							if (num4 % 500 == 0)
							{
								Application.DoEvents();
								if (searchStopped)
								{
									num4 = array.GetUpperBound(0);
								}
							}
							num4 = num4 + 1;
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
				flag = !flag;
				num2++;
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

		private static string getWordSearchResult()
		{
			return wordSearchResult;
		}

		/// <summary>
		/// Maps a word to its repeated-letter shape: the first letter becomes 'A' and each new
		/// letter takes the next letter, so "LETTER" gives "ABCCBD". Two words match when their
		/// shapes are equal, whatever the letters are.
		/// </summary>
		private static string getPattern(string searchText)
		{
			string text = "A";
			sbyte b = 66;
			int num = 1;
			if (num < searchText.Length)
			{
				do
				{
					// Only the part before the current position is searched, so a repeat copies
					// the code already given to its first occurrence.
					int num2 = searchText.Substring(0, num).IndexOf(searchText[num]);
					if (num2 != -1)
					{
						text = text + text[num2];
					}
					else
					{
						text = text + Convert.ToChar((int)b);
						b = unchecked((sbyte)(b + 1));
					}
					num++;
				}
				while (num < searchText.Length);
			}
			return text;
		}

		private static string getSearchExpression(string searchText)
		{
			string text = "^" + Regex.Escape(searchText) + "$";
			text = text.Replace("\\?", "[A-Z]");
			return text.Replace("\\*", "[A-Z]*");
		}

		/// <summary>
		/// Gives each position the rank of its letter in alphabetical order, written as letters.
		/// For "CAB", positions 0,1,2 rank 2,0,1, so it gives "CAB" back, and every word whose
		/// letters sort the same way gets the same string. Ties keep their left-to-right order
		/// because the bubble sort swaps only on strictly greater.
		/// </summary>
		private static string getOrder(string searchText)
		{
			string result = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			string result2 = "";
			if (searchText.Length > result.Length)
			{
				// The ranks are drawn from the 26 letters, so a longer input has no code; an empty
				// result tells the caller to stop.
				MessageBox.Show("Entered search text must be less than 27 letters.", "Letter Order Search", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return result2;
			}
			char[] array = searchText.ToCharArray();
			char[] sourceArray = result.ToCharArray();
			Array array2 = Array.CreateInstance(typeof(char), searchText.Length);
			Array.Copy(sourceArray, array2, searchText.Length);
			int lowerBound = array.GetLowerBound(0);
			if (lowerBound < array.GetUpperBound(0))
			{
				do
				{
					int lowerBound2 = array.GetLowerBound(0);
					if (lowerBound2 < array.GetUpperBound(0) - lowerBound)
					{
						do
						{
							if (Convert.ToInt32(array.GetValue(lowerBound2)) > Convert.ToInt32(array.GetValue(lowerBound2 + 1)))
							{
								object value = array2.GetValue(lowerBound2 + 1);
								array2.SetValue(array2.GetValue(lowerBound2), lowerBound2 + 1);
								array2.SetValue(value, lowerBound2);
								object value2 = array.GetValue(lowerBound2 + 1);
								array.SetValue(array.GetValue(lowerBound2), lowerBound2 + 1);
								array.SetValue(value2, lowerBound2);
							}
							lowerBound2 = lowerBound2 + 1;
						}
						while (lowerBound2 < array.GetUpperBound(0) - lowerBound);
					}
					lowerBound = lowerBound + 1;
				}
				while (lowerBound < array.GetUpperBound(0));
			}
			int num = 0;
			if (0 < searchText.Length)
			{
				do
				{
					result2 = result2 + array2.GetValue(num);
					num = num + 1;
				}
				while (num < searchText.Length);
			}
			return result2;
		}

		private static bool matchesAnagram(string searchWord, string testWord)
		{
			bool result = true;
			int num = 0;
			if (0 < searchWord.Length)
			{
				do
				{
					// Indexes testWord by searchWord's positions, so both must be the same length;
					// the callers ensure that by reading only the file for searchText.Length.
					string value = testWord.Substring(num, 1);
					if (searchWord.IndexOf(value) == -1)
					{
						result = false;
						num = searchWord.Length;
					}
					num = num + 1;
				}
				while (num < searchWord.Length);
			}
			return result;
		}

		private static bool matchesPatternAnagram(string searchWord, string testWord)
		{
			bool result = true;
			int num = 0;
			if (0 < searchWord.Length)
			{
				do
				{
					string value = searchWord.Substring(num, 1);
					int num2 = testWord.IndexOf(value);
					if (num2 == -1)
					{
						result = false;
						num = searchWord.Length;
					}
					else
					{
						// Taking out the matched letter makes each letter count only once, so
						// letter counts must agree and not just the set of letters.
						testWord = testWord.Remove(num2, 1);
					}
					num = num + 1;
				}
				while (num < searchWord.Length);
			}
			return result;
		}

		private static bool wordInDictionary(string searchText)
		{
			int len = searchText.Length;
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			language = Module1.getPlaintextLanguage();
			bool flag = false;
			bool result = false;
			int num2 = 0;
			while (num2 < 2)
			{
				string path;
				if (flag)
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
						// BinarySearch needs each word file sorted in ordinal order and matching
						// the case of searchText; otherwise words in it can be missed.
						if (Array.BinarySearch(File.ReadAllLines(path), searchText) >= 0)
						{
							result = true;
							// Setting the counter to 1 lets the following increment end the loop,
							// so the second file is skipped once the word is found.
							num2 = 1;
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
				flag = !flag;
				num2++;
			}
			return result;
		}

		/// <summary>
		/// Splits running text into words from longest to shortest. ptr maps each letter's index in
		/// the letters-only text back to its place in solution; ptr3 marks letters already used by
		/// a word with -1; ptr2 holds the length of the word that starts at each letter.
		/// </summary>
		public static unsafe string getWordBreaks(string solution)
		{
			bool flag = true;
			string text = "";
			int num = 21;
			string text2 = solution.ToUpper();
			uint num2 = (uint)(solution.Length + 1);
			uint num3;
			if (num2 <= 1073741823)
			{
				num3 = num2 * 4;
			}
			else
			{
				num3 = uint.MaxValue;
			}
			int* ptr = (int*)(void*)Module1.allocateMemory(num3);
			int num4 = 0;
			int num6 = 0;
			while (num6 < text2.Length)
			{
				if (text2[num6] >= 'A' && text2[num6] <= 'Z')
				{
					text = text + text2[num6];
					ptr[num4] = num6;
					num4++;
				}
				num6++;
			}
			// text is empty when solution holds no A–Z letter.
			int num7 = text.Length;
			uint num8 = (uint)(num7 + 1);
			int num9;
			if (num8 <= 1073741823)
			{
				num9 = (int)(num8 * 4);
			}
			else
			{
				num9 = -1;
			}
			int* ptr2 = (int*)(void*)Module1.allocateMemory((uint)num9);
			uint num10 = (uint)(num7 + 1);
			int num11;
			if (num10 <= 1073741823)
			{
				num11 = (int)(num10 * 4);
			}
			else
			{
				num11 = -1;
			}
			int* ptr3 = (int*)(void*)Module1.allocateMemory((uint)num11);
			for (int num13 = 0; num13 < num7; num13++)
			{
				ptr2[num13] = 0;
				ptr3[num13] = 0;
			}
			// The longest word tried is 20 letters, or fewer for short input; the count uses
			// the letters of solution, so that every window stays inside them.
			if (21 > num7)
			{
				num = num7;
			}
			Module1.setProgressMaximum(num - 2);
			int num14 = num - 1;
			if (num14 > 1)
			{
				int num17 = num7 - num14;
				int num18 = num - num7;
				do
				{
					Application.DoEvents();
					if (!Module1.isSolverRunning())
					{
						break;
					}
					Module1.setProgressValue(num18 + num17);
					Module1.setStatusText("Searching word length " + Convert.ToString(num14));
					Application.DoEvents();
					int num19 = num17;
					int num20 = num14 + num17;
					// Slides a window of num14 letters from right to left. On a dictionary hit the
					// window jumps back by its own length so the next word cannot overlap this
					// one.
					do
					{
						Application.DoEvents();
						if (!Module1.isSolverRunning())
						{
							break;
						}
						// A window is tried only when its two end letters are free. Letters inside
						// can already be taken, as the marks are not checked there.
						if (ptr3[num19] != -1 && ptr3[num20 - 1] != -1)
						{
							if (wordInDictionary(text.Substring(num19, num14)) == flag)
							{
								for (int num21 = num19; num21 < num20; num21++)
								{
									ptr3[num21] = -1;
								}
								ptr2[num19] = num14;
								num19 -= num14;
								num20 -= num14;
							}
							else
							{
								num19--;
								num20--;
							}
						}
						else
						{
							num19--;
							num20--;
						}
					}
					while (num19 >= 0);
					num14--;
					num17++;
				}
				while (num14 > 1);
			}
			Module1.setProgressValue(num - 1);
			Module1.setStatusText("");
			Application.DoEvents();
			if (Module1.isSolverRunning())
			{
				int num22 = num7 - 1;
				while (num22 > 0)
				{
					// Inserting from the end keeps the earlier ptr offsets valid, since each space
					// only moves text to the right of it. A break goes before every word start and
					// before every letter that no word covered.
					if (ptr2[num22] > 0 || ptr3[num22] == 0)
					{
						solution = solution.Insert(ptr[num22], " ");
					}
					num22--;
				}
				int num25 = solution.Length - 1;
				while (num25 > 0)
				{
					// Also puts a space where a digit follows a letter, so numbers stay apart from
					// the words next to them.
					if (Module1.isdigit(solution[num25]) != 0 && Module1.isalpha(solution[num25 - 1]) != 0)
					{
						solution = solution.Insert(num25, " ");
					}
					num25--;
				}
			}
			// The three buffers are released here on every path, including when the search is
			// stopped.
			Module1.freeMemory(ptr2);
			Module1.freeMemory(ptr3);
			Module1.freeMemory(ptr);
			return solution;
		}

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
			if (e.KeyChar == '\r')
			{
				result.Text = "";
				string value = wordSearchTextBox.Text.Trim();
				// A dash is treated like '?', so each one stands for a single letter.
				value = value.Replace('-', '?');
				wordSearchStopSearch.Enabled = true;
				// The form's caption has the shape "<mode> ... [<language>]": the part in brackets
				// picks the dictionary folder and the first four characters pick the search type.
				int num = Text.IndexOf("[");
				language = Text.Substring(num + 1, Text.Length - 2 - num);
				if (value.Length > 0)
				{
					result.Text = "Searching. Please wait...";
					if (Text.Substring(0, 4) == "Word")
					{
						startWordSearch(value, 0);
					}
					if (Text.Substring(0, 4) == "Patt")
					{
						startWordSearch(value, 1);
					}
					if (Text.Substring(0, 4) == "Anag")
					{
						startWordSearch(value, 2);
					}
					if (Text.Substring(0, 4) == "Lett")
					{
						startWordSearch(value, 3);
					}
					if (Text.Substring(0, 4) == "n-Gr")
					{
						startWordSearch(value, 4);
					}
					result.Text = getWordSearchResult();
				}
				wordSearchStopSearch.Enabled = false;
			}
		}

		private void wordSearchCloseButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void wordSearchStopSearch_Click(object sender, EventArgs e)
		{
			searchStopped = true;
		}
	}
}
