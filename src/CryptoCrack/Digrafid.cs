using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace CryptoCrack
{
	public partial class Digrafid : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox txtTip;
		private System.Windows.Forms.Label lblTip;
		private System.Windows.Forms.Button btnTipLocation;
		public System.Windows.Forms.Button cmdCancel;
		public System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Label lblTipLocation;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblPeriod;
		private System.Windows.Forms.TextBox txtCipherLocation;
		public System.Windows.Forms.CheckBox chkShowTable;
		public System.Windows.Forms.ComboBox cmbDigrafidPeriod;
		public System.Windows.Forms.ComboBox cmbDigrafidTipLocation;
		private System.ComponentModel.Container components = null;

		public Digrafid()
		{

			// This call is required by the Windows Form Designer.
			InitializeComponent();

		}

		private static int lastUsedTipLocation = -1;
		private static string lastUsedTip = "";

		//Created arrays which will be re-dimensioned prior to use.
		private static Array possibleKeysHorz = Array.CreateInstance(typeof(string), new int[] {2, 5000});
		private static Array possibleKeysVert = Array.CreateInstance(typeof(string), new int[] {2, 5000});
		private static Array table = Array.CreateInstance(typeof(string), new int[] {3, 100});
		private static Array sameRowColumns = Array.CreateInstance(typeof(string), new int[] {2, 50});
		private static Array sameRows = Array.CreateInstance(typeof(string), new int[] {2, 50});
		private static Array tipRows = Array.CreateInstance(typeof(string), new int[] {2, 3});
		private static Array cipherRows = Array.CreateInstance(typeof(string), 3);
		private static Array usedTableGroups = Array.CreateInstance(typeof(string), 3);
		private unsafe sbyte* cipherPtr;
		private static int cipherLength;
		private unsafe sbyte* plainPtr;
		private bool lowerCase;
		private static Array usedTableGroupRows = Array.CreateInstance(typeof(int), new int[] {3, 100});
		private static int lastUsedListCount;
		private static int lastUsedPeriod;
		private static int cipherPeriod;
		private static int nextTableRow;
		private static bool lastUsedShowTable;
		private bool isFirstAccess;

		private static string cipherText;
		private static string tipText;
		private static string tipGroup;
		private static string cipherGroup;
		private static string bestKeyHorizontal;
		private static string bestKeyVertical;
		private static bool isSucceeded;
		private static Array keyedAlphabets;

		public unsafe void solveDigrafid(string originalCipher, int period, int tipLocation, string userKeyword, int parentLeft, int parentTop)
		{
			int horizontalKeyCount = default, verticalKeyCount = default;

			//Split user entered keyword. Allow for primary delimiters and additional delimiters.
			string[] usrKeysArray;
			// Blank input means both keys are unknown, which leads to the dictionary search or
			// brute force.
			if (userKeyword.Length == 0) {
				usrKeysArray = new string[] {"", ""};
			} else {
				userKeyword = userKeyword.ToUpper();
				// Any run of these delimiters splits the input once, as the comma and space of
				// "GARDEN, MOUNTAIN". ",ABC" therefore leaves the horizontal key blank and searches
				// only for it.
				usrKeysArray = System.Text.RegularExpressions.Regex.Split(userKeyword, @"[ ,:\-/\\]+");
				// The upper bound is parts minus one, so more than two parts or just one part is
				// rejected before any memory is allocated.
				if (usrKeysArray.GetUpperBound(0) > 1) {
					MessageBox.Show("A maximum of two keywords must be entered;\nhorizontal key, vertical key", "Digrafid Solver", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				} else if (usrKeysArray.GetUpperBound(0) < 1) {
					MessageBox.Show("Two keywords must be entered; horizontal key, vertical key\nor use ',' for unknown key", "Digrafid Solver", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
			}

			// The cipher is copied to unmanaged ANSI memory. The scan below relies on its
			// terminating zero to find the length.
			System.IntPtr cipherIntPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(originalCipher);
			cipherPtr = (sbyte*)cipherIntPtr.ToPointer();

			sbyte* cipherChrPtr = cipherPtr;
			while (*cipherChrPtr != 0x0) {
				cipherChrPtr += 1;
			}
			// This length in bytes replaces the value set by initialiseSetup.
			cipherLength = (int)(cipherChrPtr - cipherPtr);

			//Allocate memory to plainPtr.
			plainPtr = (sbyte*)Module1.allocateMemory((uint)(cipherLength + 1));
			Module1.beginSolve();

			//Perform preliminary procedures: get same rows/columns; get possible squares keys.
			if ((usrKeysArray[0].Length > 0) && (usrKeysArray[1].Length > 0)) {
				//User keywords entered.
				setLastUsedShowTable(false);
				initialiseTable();
				createKeyedAlphabets(usrKeysArray);
				horizontalKeyCount = searchDictionary(possibleKeysHorz, usrKeysArray[0], 0);
				verticalKeyCount = searchDictionary(possibleKeysVert, usrKeysArray[1], 1);
				testPossibleKeywords(horizontalKeyCount, verticalKeyCount, usrKeysArray[1]);
			} else if ((Module1.isDictionarySearch() == false)) {
				//No dictionary words. Proceed with brute force attack like Bifid.
				bruteForce(cipherPtr, period);
			} else {
				//Create keyed alphabets in prepartion for searching dictionary.
				createKeyedAlphabets(usrKeysArray);

				//Find keys by using tip.
				bestKeyHorizontal = "";
				bestKeyVertical = "";
				// The tip check rebuilds the table and same-row sets that the dictionary filter
				// below depends on.
				if (isTipLocationValid(tipLocation)) {
					getSameRows();
					if ((Module1.isSolverRunning())) {
						Module1.setStatusText("Searching for horizontal keys");
						horizontalKeyCount = searchDictionary(possibleKeysHorz, usrKeysArray[0], 0);
					}
					if ((Module1.isSolverRunning())) {
						Module1.setStatusText("Searching for vertical keys");
						verticalKeyCount = searchDictionary(possibleKeysVert, usrKeysArray[1], 1);
					}
				}

				//Finished dictionary search. Test possible square key combinations.
				if ((Module1.isSolverRunning())) {
					Module1.setStatusText("Searching for best matches");
					testPossibleKeywords(horizontalKeyCount, verticalKeyCount, usrKeysArray[1]);
				}
			}

			Module1.endSolve();

			//Free allocated memory.
			System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(cipherPtr));
			Module1.freeMemory(plainPtr);

			// The table is shown only when the option is on, after cleanup has been done.
			if (getLastUsedShowTable() && Module1.isDictionarySearch()) {
				showTable(parentLeft, parentTop, tipLocation);
			}
		}

		/// <summary>
		/// Sets the class variables to the defaults.
		/// </summary>
		/// <param name="cipher"></param>
		/// <remarks></remarks>
		public void initialiseSetup(string cipher)
		{
			cipherText = string.Copy(cipher);
			cipherLength = cipherText.Length;
			isFirstAccess = true;
			// Restoring the last tip clears the old locations, so the user must locate the tip
			// again.
			if (lastUsedTip.Length > 0) {
				txtTip.Text = lastUsedTip;
				cmbDigrafidTipLocation.Items.Clear();
				isFirstAccess = false;
				// The list was just cleared, so its count is 0 here, and any saved non-zero count
				// is reset.
				if (cmbDigrafidTipLocation.Items.Count != lastUsedListCount) {
					lastUsedListCount = 0;
				}
			}

			if ((getLastUsedShowTable())) {
				chkShowTable.Checked = true;
			} else {
				chkShowTable.Checked = false;
			}
		}

		//*** 'Public gettors'.

		/// <summary>
		/// Returns Global variable lastUsedTip.
		/// </summary>
		/// <remarks></remarks>
		public static string getLastUsedTip()
		{
			return lastUsedTip;
		}

		public static int getLastUsedListCount()
		{
			return lastUsedListCount;
		}

		public static int getLastUsedTipLocation()
		{
			return lastUsedTipLocation;
		}

		public static bool getLastUsedShowTable()
		{
			return lastUsedShowTable;
		}

		public static int getLastUsedPeriod()
		{
			return lastUsedPeriod;
		}

		//*** 'Private functions'.

		private static void addLettersToRow(int column, int row, string letterGroup)
		{
			//Add letters to current table row.
			table.SetValue(table.GetValue(column, row).ToString() + letterGroup, column, row);

			//Add letters to row tracker.
			usedTableGroups.SetValue(usedTableGroups.GetValue(column).ToString() + letterGroup, column);

			//Add current table row number to row tracker.
			if ((letterGroup.Length == 1)) {
				// Single letters occupy one character each, so the last index is the slot. For
				// example, "ABC" gives slot 2.
				usedTableGroupRows.SetValue(row, column, usedTableGroups.GetValue(column).ToString().Length - 1);
			} else {
				// Middle-column groups are letter pairs, so the character index is halved. For
				// example, "ABcd" has length 4 and gives (4 - 1) / 2 = 1, the second pair.
				usedTableGroupRows.SetValue(row, column, (usedTableGroups.GetValue(column).ToString().Length - 1) / 2);
			}
		}

		/// <summary>
		/// Clears table for fresh attempt.
		/// </summary>
		/// <remarks></remarks>
		private void initialiseTable()
		{
			//Clears table for fresh attempt.
			int maxTableRowRef = table.GetUpperBound(1) + 1;
			Array.Clear(table, 0, (table.GetUpperBound(0) + 1) * maxTableRowRef);
			Array.Clear(usedTableGroups, 0, usedTableGroups.GetUpperBound(0) + 1);
			int maxTableRowGrpRef = usedTableGroupRows.GetUpperBound(1) + 1;
			Array.Clear(usedTableGroupRows, 0, (usedTableGroupRows.GetUpperBound(0) + 1) * maxTableRowGrpRef);

			usedTableGroups.SetValue("", 0);
			usedTableGroups.SetValue("", 1);
			usedTableGroups.SetValue("", 2);

			for (int i = 0; i <= table.GetUpperBound(1); i++) {
				//Initialise every grids.
				table.SetValue("", 0, i);
				table.SetValue("", 1, i);
				table.SetValue("", 2, i);
			}

			for (int i = 0; i <= usedTableGroupRows.GetUpperBound(1); i++) {
				usedTableGroupRows.SetValue(-1, 0, i);
				usedTableGroupRows.SetValue(-1, 1, i);
				usedTableGroupRows.SetValue(-1, 2, i);
			}
		}

		/// <summary>
		/// Evaluates cipher group to determine which grid(s) and row to put combinations in.
		/// </summary>
		/// <param name="cipherGroup"></param>
		/// <param name="tipGroup"></param>
		/// <remarks></remarks>
		private void addLettersToTable(string cipherGroup, string tipGroup, bool isCipherHorizontal)
		{
			//Evaluates cipher group to determine which grid(s) and row to put combinations in.

			//Determine which grids the cipher group and tip group belong to.
			int cipherGridNumber;
			if ((cipherGroup.Length == 2)) {
				//Split cipher.
				cipherGridNumber = 1;
			} else if (isCipherHorizontal) {
				cipherGridNumber = 0;
			} else {
				cipherGridNumber = 2;
			}
			int tipGridNumber;
			if ((tipGroup.Length == 2)) {
				tipGridNumber = 1;
			} else if (char.IsUpper(tipGroup, 0)) {
				tipGridNumber = 0;
			} else {
				tipGridNumber = 2;
			}

			//Get respective rows.
			int cipherRow = usedTableGroups.GetValue(cipherGridNumber).ToString().IndexOf(cipherGroup);
			if ((cipherRow > -1) & (cipherGridNumber == 1)) {
				// The middle column stores pairs, so the character index is halved to get the slot
				// number, as in addLettersToRow.
				cipherRow = cipherRow / 2;
			}
			if ((cipherRow > -1)) {
				cipherRow = (int)usedTableGroupRows.GetValue(cipherGridNumber, cipherRow);
			}

			int tipRow = usedTableGroups.GetValue(tipGridNumber).ToString().IndexOf(tipGroup);
			if ((tipRow > -1) & (tipGridNumber == 1)) {
				tipRow = tipRow / 2;
			}
			if ((tipRow > -1)) {
				tipRow = (int)usedTableGroupRows.GetValue(tipGridNumber, tipRow);
			}

			//Row numbers now determined.
			if ((cipherRow == -1) & (tipRow == -1)) {
				//Nothing is in either groups. Check if there are room for these new groups.
				if ((nextTableRow < table.GetUpperBound(1))) {
					//Add letters to blank row.
					addLettersToRow(cipherGridNumber, nextTableRow, cipherGroup);
					addLettersToRow(tipGridNumber, nextTableRow, tipGroup);
					nextTableRow += 1;
				}
			} else if ((cipherRow == -1) & (tipRow > -1)) {
				//Add cipher group next to tip group.
				addLettersToRow(cipherGridNumber, tipRow, cipherGroup);
			} else if ((cipherRow > -1) & (tipRow == -1)) {
				//Add tip group next to cipher group.
				addLettersToRow(tipGridNumber, cipherRow, tipGroup);
			} else if ((cipherRow != tipRow)) {
				//Combine if not on line.
				if ((cipherRow < tipRow)) {
					combineRows(tipRow, cipherRow, nextTableRow);
				} else {
					combineRows(cipherRow, tipRow, nextTableRow);
				}
				// A merge frees one row, because combineRows moves the bottom row into the emptied
				// source slot.
				nextTableRow -= 1;
			}
		}

		private void setLastUsedTip(string tip)
		{
			lastUsedTip = tip;
		}

		private void setLastUsedTipLocation(int tipLocation)
		{
			lastUsedTipLocation = tipLocation;
		}

		private void setLastUsedListCount(int listCount)
		{
			lastUsedListCount = listCount;
		}

		private void setLastUsedPeriod(int period)
		{
			lastUsedPeriod = period;
		}

		private void setLastUsedShowTable(bool showTable)
		{
			lastUsedShowTable = showTable;
		}

		private void createKeyedAlphabets(Array userKeywords)
		{
			int alphabetIndex = 0;
			int wordCount = 0;
			bool dictionaryLoaded = false;
			string keyword;

			//Create and populate keyed alphabets array.
			string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			int minKeyLength = Options.getDefaultMinDictKeyLen();
			int maxKeyLength = Options.getDefaultMaxDictKeyLen();
			int arraySize = Module1.countDictionaryWords(minKeyLength, maxKeyLength, true, true);

			int userKeyCount = 0;
			int keywordIndex = 0;
			// Two given keywords need exactly four alphabets: two variants for each. Otherwise
			// room is made for every dictionary word, plus any given keyword, times two variants.
			if ((0 <= userKeywords.GetUpperBound(0))) {
				do {
					if ((userKeywords.GetValue(keywordIndex).ToString().Length > 0)) {
						userKeyCount += 1;
					}
					keywordIndex += 1;
				} while (keywordIndex <= userKeywords.GetUpperBound(0));
				if (userKeyCount == 2) {
					keyedAlphabets = Array.CreateInstance(typeof(string), 2, 4);
				} else {
					keyedAlphabets = Array.CreateInstance(typeof(string), 2, (userKeyCount + arraySize) * 2);
				}
			} else {
				keyedAlphabets = Array.CreateInstance(typeof(string), 2, (userKeyCount + arraySize) * 2);
			}

			for (int t = 0; t <= userKeywords.GetUpperBound(0); t++) {
				//Process user entered keywords first.
				keyword = userKeywords.GetValue(t).ToString();
				if ((keyword.Length > 0)) {
					keyword = Module1.foldAccents(keyword);
					//Create keyed alphabet.
					string keyedAlphabet = getKeyedAlphabet(keyword, alphabet);

					//Add keyword and keyed alphabet to array.
					keyedAlphabets.SetValue(keyword, 0, alphabetIndex);
					keyedAlphabets.SetValue(keyedAlphabet + "#", 1, alphabetIndex);
					alphabetIndex += 1;

					//Create '#' version of above for row bias.
					keyedAlphabet = getKeyedAlphabet(keyword + "#", alphabet);

					//Add keyword and keyed alphabet to array.
					keyedAlphabets.SetValue(keyword, 0, alphabetIndex);
					keyedAlphabets.SetValue(keyedAlphabet, 1, alphabetIndex);
					alphabetIndex += 1;
				} else {
					//Load words from file only for unknown key search.
					if (!dictionaryLoaded) {
						Module1.setProgressMaximum(arraySize);
						string dictPath = Options.getDefaultDictionaryPath();
						string language = Module1.getKeywordLanguage();

						// For each key length in the configured range, both the "Patt" and
						// "NonPat" files are read when present.
						for (int keyLength = minKeyLength; keyLength <= maxKeyLength; keyLength++) {
							for (int jj = 0; jj <= 1; jj++) {
								string pathName;
								if (jj == 1) {
									pathName = dictPath + @"\" + language + @"\Patt" + Convert.ToString(keyLength) + ".txt";
								} else {
									pathName = dictPath + @"\" + language + @"\NonPat" + Convert.ToString(keyLength) + ".txt";
								}
								Module1.setStatusText(pathName);
								if ((File.Exists(pathName))) {
									using (FileStream fs_use = File.OpenRead(pathName)) {
										var lines = File.ReadAllLines(pathName, Encoding.Default);
										for (int j = lines.GetLowerBound(0); j <= lines.GetUpperBound(0); j++) {
											keyword = lines[j];
											//Filter keyword.
											keyword = Module1.foldAccents(keyword);
											string keyedAlphabet = getKeyedAlphabet(keyword, alphabet);

											//Add keyword and keyed alphabet to array.
											keyedAlphabets.SetValue(keyword, 0, alphabetIndex);
											keyedAlphabets.SetValue(keyedAlphabet + "#", 1, alphabetIndex);
											alphabetIndex += 1;

											//Create '#' version of above for row bias.
											keyedAlphabet = getKeyedAlphabet(keyword + "#", alphabet);

											//Add keyword and keyed alphabet to array.
											keyedAlphabets.SetValue(keyword, 0, alphabetIndex);
											keyedAlphabets.SetValue(keyedAlphabet, 1, alphabetIndex);
											alphabetIndex += 1;

											wordCount += 1;

											// Reports progress every 800 words.
											if ((wordCount - wordCount / 800 * 800 == 0)) {
												Module1.setProgressValue(wordCount);
												Application.DoEvents();
											}
										}
									}
								}
							}
						}
					}
					//Dictionary searches done.
					dictionaryLoaded = true;
				}
			}
			Module1.setStatusText("");
			Module1.setProgressValue(wordCount);
			Application.DoEvents();
		}

		/// <summary>
		/// Compares tipGroup and cipherGroup array for common letters in same columns, find out tip group not in table.
		/// </summary>
		/// <remarks></remarks>
		private void getSameRows()
		{
			//Compares tipGroup and cipherGroup array for common letters in same columns, find out tip group not in table.

			//Initialise arrays.
			int maxSameRowRef = sameRows.GetUpperBound(1) + 1;
			Array.Clear(sameRows, 0, (sameRows.GetUpperBound(0) + 1) * maxSameRowRef);
			for (int i = 0; i < sameRows.GetUpperBound(1) + 1; i++) {
				sameRows.SetValue("", 0, i);
				sameRows.SetValue("", 1, i);
			}

			//Get same rows.
			int horzSetCount = 0;
			int vertSetCount = 0;
			for (int i = 0; i < nextTableRow; i++) {
				int horzSetIndex = 0;
				int vertSetIndex = 0;
				string horzLetters = "";
				string vertLetters = "";
				if ((table.GetValue(1, i).ToString().Length > 0)) {
					//Create temporary 1st and 2nd group string containing all letters in same columns in table.
					int ctr = 0;
					if ((0 < table.GetValue(1, i).ToString().Length)) {
						do {
							// Middle cells are pairs. The first letter goes to the horizontal set
							// and the second to the vertical set, without duplicates.
							if (horzLetters.IndexOf(table.GetValue(1, i).ToString().Substring(ctr, 1)) == -1) {
								horzLetters += table.GetValue(1, i).ToString().Substring(ctr, 1);
							}
							if (vertLetters.IndexOf(table.GetValue(1, i).ToString().Substring(ctr + 1, 1)) == -1) {
								vertLetters += table.GetValue(1, i).ToString().Substring(ctr + 1, 1);
							}
							ctr += 2;
						} while (ctr < table.GetValue(1, i).ToString().Length);
					}

					//Populate same rows array.
					if (horzLetters.Length > 1) {
						horzSetIndex = -1;
						// If any letter already appears in a stored same-row set, the new letters
						// join that set. Otherwise a new set is started.
						if ((0 < horzSetCount)) {
							int j1 = 0;
							do {
								int jj1 = 0;
								if ((0 < horzLetters.Length)) {
									do {
										if (sameRows.GetValue(0, j1).ToString().IndexOf(horzLetters.Substring(jj1, 1)) > -1) {
											horzSetIndex = j1;
											break;
										}
										jj1 += 1;
									} while (jj1 < horzLetters.Length);
								}
								if ((horzSetIndex > -1))
									break;
								j1 += 1;
							} while (j1 < horzSetCount);
						}
					}

					if (vertLetters.Length > 1) {
						vertSetIndex = -1;
						if ((0 < vertSetCount)) {
							int k = 0;
							do {
								int jj2 = 0;
								if ((0 < vertLetters.Length)) {
									do {
										if (sameRows.GetValue(1, k).ToString().IndexOf(vertLetters.Substring(jj2, 1)) > -1) {
											vertSetIndex = k;
											break;
										}
										jj2 += 1;
									} while (jj2 < vertLetters.Length);
								}
								if ((vertSetIndex > -1))
									break;
								k += 1;

							} while (k < vertSetCount);
						}
					}
				}

				if (horzLetters.Length > 1) {
					if ((horzSetIndex == -1)) {
						sameRows.SetValue(horzLetters, 0, horzSetCount);
						horzSetCount += 1;
					} else {
						//Add letter to existing row.
						int x = 0;
						if ((0 < horzLetters.Length)) {
							do {
								if (sameRows.GetValue(0, horzSetIndex).ToString().IndexOf(horzLetters.Substring(x, 1)) == -1) {
									sameRows.SetValue(sameRows.GetValue(0, horzSetIndex).ToString() + horzLetters.Substring(x, 1), 0, horzSetIndex);
								}
								x += 1;
							} while (x < horzLetters.Length);
						}
					}
				}

				if (vertLetters.Length > 1) {
					if ((vertSetIndex == -1)) {
						sameRows.SetValue(vertLetters, 1, vertSetCount);
						vertSetCount += 1;
					} else {
						//Add letter to existing row.
						int t = 0;
						if ((0 < vertLetters.Length)) {
							do {
								if (sameRows.GetValue(1, vertSetIndex).ToString().IndexOf(vertLetters.Substring(t, 1)) == -1) {
									sameRows.SetValue(sameRows.GetValue(1, vertSetIndex).ToString() + vertLetters.Substring(t, 1), 1, vertSetIndex);
								}
								t += 1;
							} while (t < vertLetters.Length);
						}
					}
				}
			}

			// A set added early may overlap with one found later, so a final pass merges
			// overlapping sets per side.
			compressSameRows(0, horzSetCount);
			compressSameRows(1, vertSetCount);
		}

		/// <summary>
		/// Decrypts cipher then creates plaintext.
		/// </summary>
		/// <param name="horzSqr"></param>
		/// <param name="vertSqr"></param>
		/// <param name="gridSizeRow"></param>
		/// <remarks></remarks>
		private unsafe void decrypt(string horzSqr, string vertSqr, int gridSizeRow)
		{
			int divResult;
			//Decrypts cipher then creates plaintext.
			Array cipherCharPosn = Array.CreateInstance(typeof(int), 3);
			int plainPtrPosn = 0;
			// Each step consumes one two-character cell from every cipher row and writes two
			// plaintext letters.
			for (int i = 0; i < cipherLength; i += 2) {
				//Evaluate cipher.
				for (int j = 0; j <= cipherCharPosn.GetUpperBound(0); j++) {
					cipherGroup = cipherRows.GetValue(j).ToString().Substring(i, 2).Trim();
					if ((cipherGroup.Length == 2)) {
						//Determine if cipher is a '2*3' or '3*3' group.
						divResult = horzSqr.IndexOf(cipherGroup.Substring(0, 1)) / gridSizeRow * 3;
						int vertRow = vertSqr.IndexOf(cipherGroup.Substring(1, 1).ToUpper()) / gridSizeRow;
						cipherCharPosn.SetValue(vertRow + divResult, j);
					} else {
						//Determine if cipher is in upper/lower grid.
						if (isHorizontalCell(j, i / 2)) {
							//Horizontal square.
							divResult = horzSqr.IndexOf(cipherGroup) % gridSizeRow;
						} else {
							//Vertical square.
							divResult = vertSqr.IndexOf(cipherGroup.ToUpper()) % gridSizeRow;
						}
						cipherCharPosn.SetValue(divResult, j);
					}
				}

				//Store letter in plain pointer.
				int firstBit = System.Convert.ToInt32(cipherCharPosn.GetValue(1)) / 3 * 9;
				if ((horzSqr[System.Convert.ToInt32(cipherCharPosn.GetValue(0)) + firstBit] == '#')) {
					// '#' is the 27th symbol of each square and is copied as is, not case-shifted.
					plainPtr[plainPtrPosn] = (sbyte)'#';
					plainPtrPosn += 1;
				} else {
					int secondBit = System.Convert.ToInt32(cipherCharPosn.GetValue(1)) / 3 * 9;
					// Adding 32 turns the uppercase ASCII letter into lowercase for the plaintext
					// buffer.
					plainPtr[plainPtrPosn] = (sbyte)((byte)horzSqr[System.Convert.ToInt32(cipherCharPosn.GetValue(0)) + secondBit] + 32);
					plainPtrPosn += 1;
				}

				// The remainder of position 1 picks the band of the vertical alphabet. Position 2
				// then picks the column inside it.
				divResult = System.Convert.ToInt32(cipherCharPosn.GetValue(1)) % 3;
				if ((vertSqr[divResult * 9 + System.Convert.ToInt32(cipherCharPosn.GetValue(2))] == '#')) {
					plainPtr[plainPtrPosn] = (sbyte)'#';
					plainPtrPosn += 1;
				} else {
					plainPtr[plainPtrPosn] = (sbyte)((byte)vertSqr[divResult * 9 + System.Convert.ToInt32(cipherCharPosn.GetValue(2))] + 32);
					plainPtrPosn += 1;
				}
			}

			//Add end of text charater.
			plainPtr[plainPtrPosn] = 0x0;
		}

		/// <summary>
		/// Decrypts with every pair of possible horizontal and vertical keys, keeps the pair whose plaintext
		/// scores best and publishes that plaintext with both keys.
		/// </summary>
		/// <param name="horizontalCount"></param>
		/// <param name="verticalCount"></param>
		/// <param name="verticalKey"></param>
		/// <remarks></remarks>
		private unsafe void testPossibleKeywords(int horizontalCount, int verticalCount, string verticalKey)
		{
			int bestScore = int.MinValue;
			string bestPlain = "";
			string bestKeys = "";

			isSucceeded = false;
			Module1.loadWordTrie(Module1.getPlaintextLanguage());
			Module1.setProgressMaximum(horizontalCount * verticalCount);
			for (int i = 0; i < horizontalCount && Module1.isSolverRunning(); i++) {
				for (int j = 0; j < verticalCount; j++) {
					string horzSqr = possibleKeysHorz.GetValue(1, i).ToString();
					string vertSqr = possibleKeysVert.GetValue(1, j).ToString();
					decrypt(horzSqr, vertSqr, 9);
					int score = Module1.scorePlaintext(plainPtr);
					if (score > bestScore) {
						bestScore = score;
						bestKeyHorizontal = horzSqr;
						bestKeyVertical = vertSqr;
						bestPlain = new string(plainPtr);
						bestKeys = "Horizontal key: " + possibleKeysHorz.GetValue(0, i).ToString() + " " + horzSqr + "\r\nVertical key: " + possibleKeysVert.GetValue(0, j).ToString() + " " + vertSqr;
						isSucceeded = true;
					}
				}
				Module1.setProgressValue((i + 1) * verticalCount);
				Application.DoEvents();
			}

			if (isSucceeded) {
				Module1.publishSolution(bestPlain, bestKeys);
			}
		}

		/// <summary>
		/// Searches for both keys without the dictionary, like Bifid: the keyed alphabets are changed a step at
		/// a time (a keyword letter replaced, added or removed, or the '#' moved) and a step is kept when its
		/// plaintext scores better (Module1.bruteForceScore: words, led by digraphs while there are few), or now
		/// and then worse, less often as each round cools. A round starts from random keywords until the best
		/// plaintext found scores a point a letter in words; then every other round carries on from the best keys
		/// found. Once the best reads as English (about 4 points a letter; 3 will do) the search ends when four
		/// rounds in a row find nothing better. Rounds are fewer for longer ciphers, whose steps take longer. Last,
		/// the best keys are polished (Module1.polishKeywords), and the best plaintext found is published with
		/// both keys.
		/// </summary>
		/// <param name="cipher"></param>
		/// <param name="period"></param>
		/// <remarks></remarks>
		private unsafe void bruteForce(sbyte* cipher, int period)
		{
			const int steps = 100000;
			int maxRounds = 40000 / cipherLength + 1;
			string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			int maxKeyLength = Options.getDefaultMaxBruteForceKeyLen();
			//The keyed square of a keyword: a keyword that ends in '#' has the '#' right after its letters, else
			//the '#' comes last.
			Func<string, string> keyedSquare = keyword => keyword.EndsWith("#") ? getKeyedAlphabet(keyword, alphabet) : getKeyedAlphabet(keyword, alphabet) + "#";
			//A step that loses d points is kept with the chance exp(-d / temperature); scores grow with the length
			//of the text, and each round cools to a fiftieth of its first temperature.
			double firstTemperature = cipherLength / 10.0;
			Random random = new Random();
			int bestScore = int.MinValue;
			int bestWords = int.MinValue;
			string[] bestKeywords = null;
			bool[] bestHashAfter = null;
			int lastBetterRound = 0;

			Module1.setStatusText("Brute force search");
			Module1.loadWordTrie(Module1.getPlaintextLanguage());
			Module1.loadBruteForceDigraphs();
			Module1.setProgressMaximum(maxRounds * steps);
			for (int round = 0; round < maxRounds && Module1.isSolverRunning(); round++) {
				bool readable = bestWords >= 3 * cipherLength;
				if (readable && round - lastBetterRound > 4) {
					break;
				}
				bool fromBest = bestWords >= cipherLength && round % 2 == 0;
				//Keywords and '#' placement of the horizontal [0] and vertical [1] squares.
				string[] keywords = fromBest ? (string[])bestKeywords.Clone() : new string[] {"", ""};
				bool[] hashAfterKeyword = fromBest ? (bool[])bestHashAfter.Clone() : new bool[2];
				string[] squares = new string[2];
				for (int side = 0; side <= 1; side++) {
					while (!fromBest && keywords[side].Length < 6) {
						string letter = alphabet.Substring(random.Next(26), 1);
						if (!keywords[side].Contains(letter)) {
							keywords[side] += letter;
						}
					}
					squares[side] = keyedSquare(keywords[side] + (hashAfterKeyword[side] ? "#" : ""));
				}
				decryptCipher(cipher, period, squares[0], squares[1]);
				int score = Module1.bruteForceScore(plainPtr);
				//A round from the best keys starts cooler, so that it stays near them.
				double temperature = fromBest ? firstTemperature / 4 : firstTemperature;
				double cooling = Math.Pow(0.02, 1.0 / steps);

				for (int step = 0; step < steps && Module1.isSolverRunning(); step++) {
					temperature *= cooling;
					//Change one square.
					int side = random.Next(2);
					string keyword = keywords[side];
					bool hashAfter = hashAfterKeyword[side];
					int change = random.Next(10);
					int posn = random.Next(keyword.Length);
					string letter = alphabet.Substring(random.Next(26), 1);
					if (change == 0) {
						hashAfter = !hashAfter;
					} else if (change <= 2) {
						if (keyword.Length < maxKeyLength && !keyword.Contains(letter)) {
							keyword = keyword.Insert(random.Next(keyword.Length + 1), letter);
						}
					} else if (change <= 4) {
						if (keyword.Length > 1) {
							keyword = keyword.Remove(posn, 1);
						}
					} else {
						//Replace a letter; a letter already in the keyword changes places with it.
						keyword = keyword.Replace(letter, keyword.Substring(posn, 1)).Remove(posn, 1).Insert(posn, letter);
					}
					string oldSquare = squares[side];
					squares[side] = keyedSquare(keyword + (hashAfter ? "#" : ""));
					decryptCipher(cipher, period, squares[0], squares[1]);
					int newScore = Module1.bruteForceScore(plainPtr);

					if (newScore >= score || random.NextDouble() < Math.Exp((newScore - score) / temperature)) {
						score = newScore;
						keywords[side] = keyword;
						hashAfterKeyword[side] = hashAfter;
						if (score > bestScore) {
							bestScore = score;
							bestWords = Module1.scorePlaintext(plainPtr);
							bestKeywords = (string[])keywords.Clone();
							bestHashAfter = (bool[])hashAfterKeyword.Clone();
							lastBetterRound = round;
							bestKeyHorizontal = squares[0];
							bestKeyVertical = squares[1];
							Module1.publishSolution(new string(plainPtr), "Horizontal key: " + keywords[0] + " " + squares[0] + "\r\nVertical key: " + keywords[1] + " " + squares[1]);
							isSucceeded = true;
						}
					} else {
						squares[side] = oldSquare;
					}

					if (((step + 1) % 800 == 0)) {
						Module1.setProgressValue(round * steps + step + 1);
						Application.DoEvents();
					}
				}
			}

			//The best keys are polished.
			if (isSucceeded && Module1.isSolverRunning()) {
				Func<string[], int> scoreKeys = keys => {
					bestKeyHorizontal = keyedSquare(keys[0]);
					bestKeyVertical = keyedSquare(keys[1]);
					decryptCipher(cipher, period, bestKeyHorizontal, bestKeyVertical);
					return Module1.scorePlaintext(plainPtr);
				};
				string[] polished = Module1.polishKeywords(new string[] {bestKeywords[0] + (bestHashAfter[0] ? "#" : ""), bestKeywords[1] + (bestHashAfter[1] ? "#" : "")}, alphabet, maxKeyLength, true, scoreKeys);
				scoreKeys(polished);
				Module1.setProgressValue(maxRounds * steps);
				Module1.publishSolution(new string(plainPtr), "Horizontal key: " + polished[0].TrimEnd('#') + " " + bestKeyHorizontal + "\r\nVertical key: " + polished[1].TrimEnd('#') + " " + bestKeyVertical);
			}
		}

		/// <summary>
		/// Decrypts the cipher with the two squares into plainPtr a period block at a time, the quick way for
		/// the brute force search: the square positions of each cipher pair give three numbers, and the
		/// numbers of a block, read as three rows, give the plaintext pairs column by column.
		/// </summary>
		/// <param name="cipher"></param>
		/// <param name="period"></param>
		/// <param name="horzSqr"></param>
		/// <param name="vertSqr"></param>
		/// <remarks></remarks>
		private unsafe void decryptCipher(sbyte* cipher, int period, string horzSqr, string vertSqr)
		{
			int[] numbers = new int[period / 2 * 3];
			for (int blockStart = 0; blockStart < cipherLength; blockStart += period) {
				int pairs = Math.Min(period, cipherLength - blockStart) / 2;
				for (int i = 0; i < pairs; i++) {
					int horzPosn = horzSqr.IndexOf((char)cipher[blockStart + 2 * i]);
					int vertPosn = vertSqr.IndexOf((char)cipher[blockStart + 2 * i + 1]);
					numbers[3 * i] = horzPosn % 9;
					numbers[3 * i + 1] = horzPosn / 9 * 3 + vertPosn / 9;
					numbers[3 * i + 2] = vertPosn % 9;
				}
				for (int i = 0; i < pairs; i++) {
					char horzChr = horzSqr[numbers[pairs + i] / 3 * 9 + numbers[i]];
					char vertChr = vertSqr[numbers[pairs + i] % 3 * 9 + numbers[2 * pairs + i]];
					// '#' is copied as is; letters are made lowercase.
					plainPtr[blockStart + 2 * i] = (sbyte)(horzChr == '#' ? '#' : horzChr + 32);
					plainPtr[blockStart + 2 * i + 1] = (sbyte)(vertChr == '#' ? '#' : vertChr + 32);
				}
			}
			plainPtr[cipherLength] = 0;
		}

		/// <summary>
		/// Displays table and all possible keys.
		/// </summary>
		/// <param name="parentLeft">
		/// </param>
		/// <param name="parentTop">
		/// </param>
		/// <param name="tipLocation">
		/// </param>
		/// <remarks>
		/// </remarks>
		private void showTable(int parentLeft, int parentTop, int tipLocation)
		{
			//Instantiate new form.
			Form2 tableForm = new Form2();
			tableForm.Size = new Size(400, 600);
			tableForm.Text = "Digrafid Table and Possible Keys";
			tableForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			tableForm.Left = parentLeft + 30;
			tableForm.Top = parentTop + 30;
			tableForm.Form2TextBox.Visible = true;

			//Get maximum length of various strings.
			int maxStringLen = 12;
			for (int i = 0; i < nextTableRow; i++) {
				if (table.GetValue(1, i).ToString().Length > maxStringLen) {
					maxStringLen = table.GetValue(1, i).ToString().Length;
				}
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			//Print key table.
			sb = sb.AppendLine("Uppercase: Horz grid, Lowercase: Vert grid");
			sb = sb.AppendLine();
			sb = sb.AppendLine("Table from tip");
			sb = sb.AppendLine("Horz Sq Cols | Intersection | Vert Sq Rows");
			sb = sb.Append(new string('-', maxStringLen + 29));
			sb = sb.AppendLine();
			string tmpStr;
			for (int i = 0; i < nextTableRow; i++) {
				tmpStr = table.GetValue(0, i).ToString();
				sb = sb.Append(' ', maxStringLen - tmpStr.Length);
				sb = sb.Append(tmpStr);
				sb = sb.Append(" | ");

				tmpStr = table.GetValue(1, i).ToString();
				sb = sb.Append(tmpStr);
				sb = sb.Append(' ', maxStringLen - tmpStr.Length);
				sb = sb.Append(" | ");
				sb = sb.AppendLine(table.GetValue(2, i).ToString());
			}

			//Print existing keys.
			sb = sb.AppendLine();
			sb = sb.AppendLine();
			sb = sb.AppendLine("Horz Sq Rows | Vert Sq Cols");
			sb = sb.Append(new string('-', maxStringLen + 15));
			sb = sb.AppendLine();
			for (int i = 0; i < sameRows.GetUpperBound(1); i++) {
				if (sameRows.GetValue(0, i).ToString().Length > 0 || sameRows.GetValue(1, i).ToString().Length > 0) {
					tmpStr = sameRows.GetValue(0, i).ToString();
					sb = sb.Append(' ', maxStringLen - tmpStr.Length);
					sb = sb.Append(tmpStr);
					sb = sb.Append(" | ");
					tmpStr = sameRows.GetValue(1, i).ToString();
					sb = sb.AppendLine(tmpStr);
				}
			}
			sb = sb.AppendLine();

			//Print horizontal square key.
			if ((bestKeyVertical.Length > 0) && (bestKeyHorizontal.Length > 0)) {
				sb = sb.AppendLine();
				sb = sb.AppendLine("Table from best match");
				sb = sb.Append(new string('-', 21));
				sb = sb.AppendLine();
				sb = sb.AppendLine("123456789");
				sb = sb.Append(bestKeyHorizontal.Substring(0, 9));
				sb = sb.AppendLine(" / 123");
				sb = sb.Append(bestKeyHorizontal.Substring(9, 9));
				sb = sb.AppendLine(" / 456");
				sb = sb.Append(bestKeyHorizontal.Substring(18, 9));
				sb = sb.AppendLine(" / 789");
				for (int i = 0; i < 9; i++) {
					sb = sb.Append(' ', 12);
					int vertPosn = i;
					int cellsLeft = 3;
					do {
						sb = sb.Append(bestKeyVertical.Substring(vertPosn, 1).ToLower());
						vertPosn += 9;
						cellsLeft -= 1;
					} while (cellsLeft > 0);
					sb = sb.Append(' ');
					sb = sb.Append(System.Convert.ToString(i + 1));
					sb = sb.AppendLine();
				}
				sb = sb.AppendLine();
			}

			//Print possible keys.
			int numOfKeysHorz = getNumberOfKeys(possibleKeysHorz);
			int numOfKeysVert = getNumberOfKeys(possibleKeysVert);

			//Determine column widths of horiz and vert square keys.
			string keyPrintTextHorz = "Horz sq keys";
			string keyPrintTextVert = "Vert sq keys";
			int lenHorz = keyPrintTextHorz.Length + 3;
			if ((numOfKeysHorz >= 0)) {
				if ((possibleKeysHorz.GetValue(0, numOfKeysHorz).ToString().Length + 3 > lenHorz)) {
					lenHorz = possibleKeysHorz.GetValue(0, numOfKeysHorz).ToString().Length + 3;
				}
			}

			int lenVert = keyPrintTextVert.Length + 3;
			if ((numOfKeysVert >= 0)) {
				if ((possibleKeysVert.GetValue(0, numOfKeysVert).ToString().Length + 3 > lenVert)) {
					lenVert = possibleKeysVert.GetValue(0, numOfKeysVert).ToString().Length + 3;
				}
			}

			sb = sb.Append(keyPrintTextHorz);
			sb = sb.Append(' ', lenHorz - keyPrintTextHorz.Length);
			sb = sb.Append(keyPrintTextVert);
			sb = sb.AppendLine();
			sb = sb.AppendLine();
			int keyNo = 0;
			while (keyNo <= numOfKeysHorz || keyNo <= numOfKeysVert) {
				if (keyNo <= numOfKeysHorz) {
					sb = sb.Append(possibleKeysHorz.GetValue(0, keyNo).ToString());
					sb = sb.Append(' ', lenHorz - possibleKeysHorz.GetValue(0, keyNo).ToString().Length);
				} else {
					sb = sb.Append(' ', lenHorz);
				}
				if (keyNo <= numOfKeysVert) {
					sb = sb.Append(possibleKeysVert.GetValue(0, keyNo).ToString());
					sb = sb.Append(' ', lenVert - possibleKeysVert.GetValue(0, keyNo).ToString().Length);
				}
				sb = sb.AppendLine();

				int alphChrCtr = 0;
				do {
					if (keyNo <= numOfKeysHorz) {
						//Print horizontal key.
						tmpStr = possibleKeysHorz.GetValue(1, keyNo).ToString().Substring(alphChrCtr, 9);
						sb = sb.Append(tmpStr);
						sb = sb.Append(' ', lenHorz - 9);
					} else {
						sb = sb.Append(' ', lenHorz);
					}

					//Print vertical key.
					if (keyNo <= numOfKeysVert) {
						tmpStr = possibleKeysVert.GetValue(1, keyNo).ToString().Substring(alphChrCtr, 9);
						sb = sb.Append(tmpStr);
						sb = sb.Append(' ', lenVert - 9);
					}

					sb = sb.AppendLine();
					alphChrCtr += 9;
				} while (alphChrCtr < 27);
				sb = sb.AppendLine();
				keyNo += 1;
			}

			//Show Form2.
			tableForm.Form2TextBox.Text = sb.ToString();
			tableForm.Show();
			tableForm.Form2TextBox.DeselectAll();
		}

		/// <summary>
		/// Rearranges cipherText into groups for easy comparison for same rows/columns.
		/// </summary>
		/// <param name="period"></param>
		/// <remarks></remarks>
		private void rearrangeCipher(int period)
		{
			//Rearrange cipherText into groups.
			int cipherPosn = 0;
			int iState;
			cipherPeriod = period;

			Array.Clear(cipherRows, 0, tipRows.GetUpperBound(1) + 1);
			for (int i = 0; i < cipherRows.GetUpperBound(0) + 1; i++) {
				cipherRows.SetValue("", i);
			}

			//Whole periods: every row receives half a period of groups.
			for (int i = 0; i < cipherLength / period; i++) {
				iState = 0;
				for (int row = 0; row <= 2; row++) {
					for (int j = 0; j < period / 2; j++) {
						if ((iState == 0)) {
							cipherRows.SetValue(cipherRows.GetValue(row).ToString() + cipherText[cipherPosn] + " ", row);
						} else if ((iState == 1)) {
							// The second letter of a pair is lowercased so that it reads as the
							// vertical grid, matching the case rules in addLettersToTable.
							cipherRows.SetValue(cipherRows.GetValue(row).ToString() + cipherText[cipherPosn] + char.ToLower(cipherText[cipherPosn + 1]), row);
						} else {
							cipherRows.SetValue(cipherRows.GetValue(row).ToString() + char.ToLower(cipherText[cipherPosn + 1]) + " ", row);
							cipherPosn += 2;
						}
						iState = (iState + 1) % 3;
					}
				}
			}

			//Remaining partial period.
			iState = 0;
			// The final partial period gives each row half of the leftover letters. For example, a
			// length of 50 with period 8 leaves 2, so each row gets 1 cell.
			int partialCells = (cipherLength % period) / 2;
			for (int row = 0; row <= 2; row++) {
				for (int j = 0; j < partialCells; j++) {
					if ((iState == 0)) {
						cipherRows.SetValue(cipherRows.GetValue(row).ToString() + cipherText[cipherPosn] + " ", row);
					} else if ((iState == 1)) {
						cipherRows.SetValue(cipherRows.GetValue(row).ToString() + cipherText[cipherPosn] + char.ToLower(cipherText[cipherPosn + 1]), row);
					} else {
						cipherRows.SetValue(cipherRows.GetValue(row).ToString() + char.ToLower(cipherText[cipherPosn + 1]) + " ", row);
						cipherPosn += 2;
					}
					iState = (iState + 1) % 3;
				}
			}
		}

		/// <summary>
		/// Tells whether a one-letter cell of the rearranged cipher holds the first letter of its pair
		/// (horizontal square) rather than the second (vertical square), from its place in the period
		/// block ('#' has no case to tell it by).
		/// </summary>
		/// <param name="row"></param>
		/// <param name="cell"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private static bool isHorizontalCell(int row, int cell)
		{
			int blockCells = cipherPeriod / 2;
			int wholeCells = cipherLength / cipherPeriod * blockCells;
			if (cell >= wholeCells) {
				return ((cipherLength % cipherPeriod) / 2 * row + cell - wholeCells) % 3 == 0;
			}
			return (blockCells * row + cell % blockCells) % 3 == 0;
		}

		/// <summary>
		/// Rearranges tipText into groups for easy comparison for same rows/columns.
		/// </summary>
		/// <param name="period"></param>
		/// <remarks></remarks>
		private void rearrangeTip(int period)
		{
			//Rearranges tipText into groups.
			int tipCharPosn;
			int tipLen = tipText.Length;

			int maxRowRef = tipRows.GetUpperBound(1) + 1;
			Array.Clear(tipRows, 0, (tipRows.GetUpperBound(0) + 1) * maxRowRef);

			//Initialise values in array.
			for (int j = 0; j <= 1; j++) {
				for (int i = 0; i < tipRows.GetUpperBound(1) + 1; i++) {
					tipRows.SetValue("", j, i);
				}
			}

			//Create flipping state to 'a 2/1*3' for possible 2*3 rectangle occurances.
			for (int i = 0; i < 2; i++) {
				if (i == 0) {
					tipRows.SetValue(tipRows.GetValue(0, 0).ToString() + tipText[0] + " ", 0, 0);
					tipRows.SetValue(tipRows.GetValue(0, 1).ToString() + tipText[0] + char.ToLower(tipText[1]), 0, 1);
					tipRows.SetValue(tipRows.GetValue(0, 2).ToString() + char.ToLower(tipText[1]) + " ", 0, 2);
					tipCharPosn = 2;
				} else {
					tipRows.SetValue(tipRows.GetValue(i, 0).ToString() + "  ", i, 0);
					tipRows.SetValue(tipRows.GetValue(i, 1).ToString() + "  ", i, 1);
					tipRows.SetValue(tipRows.GetValue(i, 2).ToString() + char.ToLower(tipText[0]) + " ", i, 2);
					tipCharPosn = 1;
				}

				//Break up tip.
				int tipCtr = tipCharPosn;
				if ((tipCharPosn < tipText.Length)) {
					int lastTipIndex = tipText.Length - 1;
					do {
						tipRows.SetValue(tipRows.GetValue(i, 0).ToString() + tipText[tipCharPosn] + " ", i, 0);
						// Without a following letter, only the upper row gets a cell, so a
						// trailing odd letter is not paired.
						if (tipCtr < lastTipIndex) {
							tipRows.SetValue(tipRows.GetValue(i, 1).ToString() + tipText[tipCharPosn] + char.ToLower(tipText[tipCharPosn + 1]), i, 1);
							tipRows.SetValue(tipRows.GetValue(i, 2).ToString() + char.ToLower(tipText[tipCharPosn + 1]) + " ", i, 2);
							tipCharPosn += 2;
						}
						tipCtr += 2;
					} while (tipCtr < tipLen);
				}
			}
		}

		/// <summary>
		/// Compresses table by evaluating 5 * 3 digrafid square. For every comibnation found, row number is recorded. Check recorded rows to compress table rows.
		/// </summary>
		/// <remarks></remarks>
		private void compressTable()
		{
			//Compress table.

			int maxTableRow = nextTableRow;
			string rowGroups;
			for (int j = table.GetLowerBound(0); j <= table.GetUpperBound(0); j++) {
				// The middle grid stores pairs, so shared groups are tested two characters at a
				// time there.
				int charBlkSize = j == 1 ? 2 : 1;

				//Find if a row shares a letter group with a prior row.
				for (int i = maxTableRow - 1; i >= 0; i += -1) {
					rowGroups = table.GetValue(j, i).ToString();
					if ((rowGroups.Length > 0)) {
						for (int priorRow = i - 1; priorRow >= 0; priorRow += -1) {
							if (table.GetValue(j, priorRow).ToString().Length > 0) {
								bool isShared = false;
								for (int k = 0; k < rowGroups.Length; k += charBlkSize) {
									if ((table.GetValue(j, priorRow).ToString().Contains(rowGroups.Substring(k, charBlkSize)))) {
										isShared = true;
										break;
									}
								}
								if (isShared) {
									combineRows(i, priorRow, maxTableRow);
									maxTableRow -= 1;
									// Setting priorRow to 0 ends the inner scan after one merge for this
									// row.
									priorRow = 0;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Combine rows specified by source and target. Target stays, source copied to bottom row and deleted. Combination is recorded on tracking rows.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="target"></param>
		/// <param name="maxRow"></param>
		/// <remarks></remarks>
		private void combineRows(int source, int target, int maxRow)
		{
			//Update table and row tracker.

			//Update table rows.
			for (int i = 0; i <= table.GetUpperBound(0); i++) {
				// The middle column (index 1) holds letter pairs, so it steps by 2. The outer
				// columns step by 1.
				int k = i != 1 ? 1 : 2;
				string charGroup = table.GetValue(i, source).ToString();
				for (int j = 0; j < charGroup.Length; j += k) {
					// Only groups the target row lacks are appended, so a row never repeats a
					// group.
					if (!(table.GetValue(i, target).ToString()).Contains(charGroup.Substring(j, k))) {
						table.SetValue(table.GetValue(i, target).ToString() + charGroup.Substring(j, k), i, target);
						int slot = usedTableGroups.GetValue(i).ToString().IndexOf(charGroup.Substring(j, k));
						if ((i == 1)) {
							slot = slot / 2;
						}
						// Points the tracker slot for the moved group at the target row.
						usedTableGroupRows.SetValue(target, i, slot);
					}
				}
			}

			//Copy bottom row to source.
			for (int tableColumn = 0; tableColumn <= table.GetUpperBound(0); tableColumn++) {
				table.SetValue(table.GetValue(tableColumn, nextTableRow - 1).ToString(), tableColumn, source);
				table.SetValue("", tableColumn, nextTableRow - 1);
			}

			//Parse through existing keys replacing bottom row numbers with current row #.
			for (int k = 0; k <= table.GetUpperBound(0); k++) {
				int j = 0;
				// Slots hold -1 from initialiseTable onward. The first -1 marks the end of used
				// slots in that column.
				if ((int)usedTableGroupRows.GetValue(k, 0) != -1) {
					do {
						// The order matters: references to source become target first. Only then
						// do references to the old bottom row become source, its new home.
						if ((int)usedTableGroupRows.GetValue(k, j) == source) {
							usedTableGroupRows.SetValue(target, k, j);
						}

						if ((int)usedTableGroupRows.GetValue(k, j) == nextTableRow - 1) {
							usedTableGroupRows.SetValue(source, k, j);
						}
						j += 1;

						//Move to next row.
					} while ((int)usedTableGroupRows.GetValue(k, j) != -1);
				}
			}
		}

		/// <summary>
		/// Removes same row that may be left in a line when rows were compared initially.
		/// </summary>
		/// <param name="column"></param>
		/// <param name="maxRow"></param>
		/// <remarks></remarks>
		private void compressSameRows(int column, int maxRow)
		{

			//Compress 'sameRow' attribute.
			int remainingRows = maxRow;
			string letters;
			for (int row = maxRow - 1; row >= 0; row += -1) {
				letters = sameRows.GetValue(column, row).ToString();
				if ((letters.Length > 0)) {
					for (int priorRow = row - 1; priorRow >= 0; priorRow += -1) {
						bool isShared = false;
						for (int n = 0; n < letters.Length; ++n) {
							if ((sameRows.GetValue(column, priorRow).ToString()).Contains(letters.Substring(n, 1))) {
								isShared = true;
								break;
							}
						}
						if (isShared) {
							//Add missing letters to the prior row.
							for (int k = 0; k < letters.Length; k++) {
								int tmpInt = sameRows.GetValue(column, priorRow).ToString().IndexOf(letters.Substring(k, 1));
								if (tmpInt == -1) {
									sameRows.SetValue(sameRows.GetValue(column, priorRow).ToString() + letters.Substring(k, 1), column, priorRow);
								}
							}
							remainingRows -= 1;
							sameRows.SetValue(sameRows.GetValue(column, remainingRows).ToString(), column, row);
							sameRows.SetValue("", column, remainingRows);
							// Only one merge per row per pass. Letters are copied into the earlier
							// row before the slot is reused.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Searches dictionary.
		/// </summary>
		/// <param name="square"></param>
		/// <param name="givenKeyword"></param>
		/// <param name="column"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private int searchDictionary(Array square, string givenKeyword, int column)
		{
			//Searches dictionary.

			int storedCount = 0;
			int testedCount = 0;
			// Two alphabets are stored per word, so the progress size is the alphabet count, not
			// the word count.
			Module1.setProgressMaximum(keyedAlphabets.GetUpperBound(1));
			int maxSquareRow = square.GetUpperBound(1) + 1;
			Array.Clear(square, 0, (square.GetUpperBound(0) + 1) * maxSquareRow);

			string squareName;
			if (column == 0) {
				squareName = "Horizontal";
			} else {
				squareName = "Vertical";
			}

			//Populate square keys with suggested keys first, if provided.
			string sKeyedAlphabet;
			string uKeyedAlphabet;
			if (givenKeyword.Length > 0) {
				// Two candidates are kept per keyword: one with '#' appended after the whole
				// alphabet, and one with '#' placed right after the keyword letters. The two
				// differ in where the 27th cell falls, which is the row bias.
				uKeyedAlphabet = getKeyedAlphabet(givenKeyword, "ABCDEFGHIJKLMNOPQRSTUVWXYZ") + "#";
				//Add keyword and keyed alphabet to array.
				if ((square.GetUpperBound(1) > 0)) {
					square.SetValue(givenKeyword, 0, 0);
					square.SetValue(uKeyedAlphabet, 1, 0);
					storedCount = 1;
					Module1.setStatusText("Possible " + squareName + " keyword: " + givenKeyword);
				}

				//Create normal version of the keyed alphabet.
				sKeyedAlphabet = getKeyedAlphabet(givenKeyword + "#", "ABCDEFGHIJKLMNOPQRSTUVWXYZ");
				//Add keyword and keyed alphabet to array.
				if ((storedCount < square.GetUpperBound(1))) {
					square.SetValue(givenKeyword, 0, storedCount);
					square.SetValue(sKeyedAlphabet, 1, storedCount);
					storedCount += 1;
					Module1.setStatusText("Possible " + squareName + " keyword: " + givenKeyword);
				}
			} else {
				//Search dictionary for keys.
				for (int i = 0; i <= keyedAlphabets.GetUpperBound(1); i++) {
					if ((Module1.isSolverRunning())) {
						//Extract two alphabets, one with normal letter order and another with '#' separating the two 3*3 squares.
						sKeyedAlphabet = keyedAlphabets.GetValue(1, i).ToString();
						// A candidate is kept only if it agrees with both the same-row sets and
						// the table. Once the array is full, later matches are counted but not
						// stored.
						if ((testKeyedAlphabet(sKeyedAlphabet, 9, column) && (storedCount < square.GetUpperBound(1)))) {
							square.SetValue(keyedAlphabets.GetValue(0, i), 0, storedCount);
							square.SetValue(sKeyedAlphabet, 1, storedCount);
							storedCount += 1;
							Module1.setStatusText("Possible " + squareName + " keyword: " + keyedAlphabets.GetValue(0, i).ToString());
						}
						testedCount += 1;
						// Equivalent to testedCount % 800 == 0. Progress is reported and the UI is pumped
						// every 800 alphabets.
						if ((testedCount - testedCount / 800 * 800 == 0)) {
							Module1.setProgressValue(testedCount);
							Application.DoEvents();
						}
					}
				}
			}

			Module1.setStatusText("");
			Module1.setProgressValue(testedCount);
			Application.DoEvents();
			// Returns the number of stored keys, which is also the next free slot.
			return storedCount;
		}

		/// <summary>
		/// Calculates number of possible keys.
		/// </summary>
		/// <param name="square"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private int getNumberOfKeys(Array square)
		{
			// Counts entries up to the first null. The result is the last used index, and -1 when
			// the array is empty.
			int keyCount = 0;
			//Calculates number of possible keys.
			if (square.GetValue(0, 0) != null) {
				do {
					keyCount += 1;
					if ((square.GetValue(0, keyCount) == null))
						break;
				} while (keyCount < square.GetUpperBound(1));
			}
			return keyCount - 1;
		}

		/// <summary>
		/// Tests the key for collision.
		/// </summary>
		/// <param name="keyedAlphabet"></param>
		/// <param name="gridSizeRow"></param>
		/// <param name="side"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool testKeyedAlphabet(string keyedAlphabet, int gridSizeRow, int side)
		{
			//Tests the key for collision.
			bool fits = true;

			//Check 'sameRows'.
			for (int rowNo = 0; rowNo < sameRows.GetUpperBound(1) && fits; rowNo++) {
				if ((sameRows.GetValue(side, rowNo).ToString().Length > 1)) {
					string tmpStr = sameRows.GetValue(side, rowNo).ToString();
					// Division by the row size gives the row of a letter in the 9-wide square. All
					// letters of a same-row set must share it.
					int firstLine = (keyedAlphabet.IndexOf(tmpStr.Substring(0, 1).ToUpper())) / gridSizeRow;
					for (int jj = 1; jj < tmpStr.Length; jj++) {
						if (((keyedAlphabet.IndexOf(tmpStr.Substring(jj, 1).ToUpper())) / gridSizeRow) != firstLine) {
							fits = false;
							break;
						}
					}
				}
			}

			//Check 'table'.
			if (0 < table.GetUpperBound(1)) {
				int rowNo = 0;
				while (fits) {
					// side * 2 picks table column 0 for the horizontal square or 2 for the
					// vertical square. Those letters must share a column, hence the modulo.
					if ((table.GetValue(side * 2, rowNo).ToString().Length > 1)) {
						string tmpStr = table.GetValue(side * 2, rowNo).ToString();
						// The table holds lowercase for the vertical grid, while the alphabets are
						// uppercase.
						int firstLine = (keyedAlphabet.IndexOf(tmpStr.Substring(0, 1).ToUpper())) % gridSizeRow;
						for (int jj = 1; jj < tmpStr.Length; jj++) {
							if (((keyedAlphabet.IndexOf(tmpStr.Substring(jj, 1).ToUpper())) % gridSizeRow) != firstLine) {
								fits = false;
								break;
							}
						}
					}
					rowNo = rowNo + 1;
					// Like addLettersToTable, this stops before the last table row.
					if (rowNo >= table.GetUpperBound(1))
						break;
				}
			}

			return fits;
		}

		/// <summary>
		/// Finds tip using 10*10 digrafid group.
		/// </summary>
		/// <param name="isFirstAccess"></param>
		/// <param name="period"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool findTipLocations(bool isFirstAccess, int period)
		{
			//Finds tip using 10*10 digrafid group.

			//Create no-space tip.
			tipText = "";
			string upperTip = txtTip.Text.ToUpper();
			// Only A–Z are kept, so spaces and punctuation in the tip are ignored.
			for (int i = 0; i < upperTip.Length; i++) {
				if ((upperTip[i] >= 65) && (upperTip[i] <= 90)) {
					tipText += upperTip[i];
				}
			}

			//Break up cipher and tip.
			rearrangeCipher(period);
			rearrangeTip(period);

			// The bound is inclusive, so a tip may end exactly at the cipher's last letter.
			// Displayed locations are 1-based.
			for (int i = 0; i <= (cipherText.Length - tipText.Length); i++) {
				if ((isTipLocationValid(i))) {
					cmbDigrafidTipLocation.Items.Add(System.Convert.ToString(i + 1));

					//If no presets, use 1st tip location calculated.
					if ((isFirstAccess)) {
						cmbDigrafidTipLocation.Text = System.Convert.ToString(i + 1);
						//First entry in list box 1.
						isFirstAccess = false;
					}
				}
			}
			// Still true means no valid location was found. The caller shows a message in that
			// case.
			return isFirstAccess;
		}

		/// <summary>
		/// Tests if tip location is possible, if squares are not going to collide later on.
		/// </summary>
		/// <param name="startCipherPosn"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool isTipLocationValid(int startCipherPosn)
		{
			//Tests if tip location is possible, if squares are not going to collide later on.

			int rowElementCount;
			bool isValid = true;
			string tipLetters = string.Copy((tipText));

			//Advance tip.
			int tipLayout = (startCipherPosn % 2 != 0) ? 1 : 0;

			//Check if cipher letters do not contradict tip letters.
			initialiseTable(); //Clears the 'table' var.
			nextTableRow = 0;

			// Rounds the start down to an even offset because the cipher rows are laid out in
			// two-character cells. For example, start 7 begins at cell offset 6.
			rowElementCount = (startCipherPosn / 2) * 2;
			// Walks cipher and tip cells side by side, two characters at a time, until the cipher
			// offset passes the end of the tip. The tip string is only read here, never changed.
			for (int tipElementCount = 0; rowElementCount < (tipLetters.Length + startCipherPosn); rowElementCount += 2, tipElementCount += 2) {

				// Each step compares the three cipher rows (upper, split, lower) with the matching
				// three tip rows.
				for (int row = 0; row <= cipherRows.GetUpperBound(0); row++) { // Goes through the 3 sets
					cipherGroup = cipherRows.GetValue(row).ToString().Substring(rowElementCount, 2);
					// Stops one character short so the two-character Substring of the tip row
					// stays in range.
					if ((tipElementCount < (tipLetters.Length - 1))) {
						tipGroup = tipRows.GetValue(tipLayout, row).ToString().Substring(tipElementCount, 2);
						// A blank tip cell is padding from the shifted layout and carries no
						// letter. Identical cells add nothing to the table.
						if ((tipGroup != "  " && string.Compare(cipherGroup, tipGroup) != 0)) {
							//Add letters to table.
							addLettersToTable(cipherGroup.Trim(), tipGroup.Trim(), isHorizontalCell(row, rowElementCount / 2));
						}
					}
				}
			}

			//Pare down the 'table' var.
			compressTable();

			//Mark as false to not add tip location if square will not fit later.
			if (isTablePossible()) {
				isValid = true;
			} else {
				isValid = false;
			}
			return isValid;
		}

		/// <summary>
		/// Checks if table is compliant with 5*3 digrafid, by checking all rows for at least three columns.
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool isTablePossible()
		{
			//Checks if table is compliant with 5*3 digrafid, by checking all rows for at least three columns.

			//Result.
			bool isPossible = true;
			// Each outer-grid row represents one line of a square, which holds at most three
			// letters. Any row with more than three letters rules the location out.
			for (int ctr = nextTableRow - 1; ctr >= 0; ctr += -1) {
				if ((table.GetValue(table.GetLowerBound(0), ctr).ToString().Length > 3 || table.GetValue(table.GetUpperBound(0), ctr).ToString().Length > 3)) {
					isPossible = false;
					break;
				}
			}
			return isPossible;
		}

		/// <summary>
		/// Function that returns a keyed alphabet basd on the key and k1.
		/// </summary>
		/// <param name="keyword"></param>
		/// <param name="alphabet"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private string getKeyedAlphabet(string keyword, string alphabet)
		{
			//Function that returns a keyed alphabet basd on the key and k1.
			string nextChr = keyword.Substring(0, 1);
			string mixedKeyword = nextChr;
			// Letters are removed from the alphabet so each appears once. A '#' in the keyword is
			// kept in the keyword part, so it lands right after the keyword letters.
			alphabet = alphabet.Replace(nextChr, "");

			for (int i = 1; i < keyword.Length; i++) {
				nextChr = keyword.Substring(i, 1);
				if ((!mixedKeyword.Contains(nextChr))) {
					mixedKeyword += nextChr;
					alphabet = alphabet.Replace(nextChr, "");
				}
			}

			return mixedKeyword + alphabet;
		}

		private void InitializeComponent()
		{
			this.txtTip = new System.Windows.Forms.TextBox();
			this.lblTip = new System.Windows.Forms.Label();
			this.btnTipLocation = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.chkShowTable = new System.Windows.Forms.CheckBox();
			this.lblTipLocation = new System.Windows.Forms.Label();
			this.cmbDigrafidTipLocation = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtCipherLocation = new System.Windows.Forms.TextBox();
			this.cmbDigrafidPeriod = new System.Windows.Forms.ComboBox();
			this.lblPeriod = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// lblPeriod
			this.lblPeriod.AutoSize = true;
			this.lblPeriod.Location = new System.Drawing.Point(58, 30);
			this.lblPeriod.Name = "lblPeriod";
			this.lblPeriod.Size = new System.Drawing.Size(69, 13);
			this.lblPeriod.Text = "Cipher period";
			// cmbDigrafidPeriod
			this.cmbDigrafidPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDigrafidPeriod.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmbDigrafidPeriod.FormattingEnabled = true;
			this.cmbDigrafidPeriod.Location = new System.Drawing.Point(142, 27);
			this.cmbDigrafidPeriod.Name = "cmbDigrafidPeriod";
			this.cmbDigrafidPeriod.Size = new System.Drawing.Size(53, 21);
			this.cmbDigrafidPeriod.TabIndex = 0;
			// txtTip
			this.txtTip.Location = new System.Drawing.Point(33, 24);
			this.txtTip.Name = "txtTip";
			this.txtTip.Size = new System.Drawing.Size(232, 20);
			this.txtTip.TabIndex = 2;
			// lblTip
			this.lblTip.AutoSize = true;
			this.lblTip.Location = new System.Drawing.Point(5, 27);
			this.lblTip.Name = "lblTip";
			this.lblTip.Size = new System.Drawing.Size(22, 13);
			this.lblTip.Text = "Tip";
			// btnTipLocation
			this.btnTipLocation.Location = new System.Drawing.Point(91, 60);
			this.btnTipLocation.Name = "btnTipLocation";
			this.btnTipLocation.Size = new System.Drawing.Size(80, 30);
			this.btnTipLocation.TabIndex = 3;
			this.btnTipLocation.Text = "Locate tip";
			this.btnTipLocation.UseVisualStyleBackColor = true;
			this.btnTipLocation.Click += new System.EventHandler(this.btnTipLocation_Click);
			// lblTipLocation
			this.lblTipLocation.AutoSize = true;
			this.lblTipLocation.Location = new System.Drawing.Point(53, 113);
			this.lblTipLocation.Name = "lblTipLocation";
			this.lblTipLocation.Size = new System.Drawing.Size(62, 13);
			this.lblTipLocation.Text = "Tip location";
			// cmbDigrafidTipLocation
			this.cmbDigrafidTipLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDigrafidTipLocation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmbDigrafidTipLocation.FormattingEnabled = true;
			this.cmbDigrafidTipLocation.Location = new System.Drawing.Point(122, 110);
			this.cmbDigrafidTipLocation.Name = "cmbDigrafidTipLocation";
			this.cmbDigrafidTipLocation.Size = new System.Drawing.Size(73, 21);
			this.cmbDigrafidTipLocation.TabIndex = 4;
			this.cmbDigrafidTipLocation.SelectedIndexChanged += new System.EventHandler(this.cmbDigrafidTipLocation_SelectedIndexChanged);
			// txtCipherLocation
			this.txtCipherLocation.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtCipherLocation.Location = new System.Drawing.Point(12, 142);
			this.txtCipherLocation.Multiline = true;
			this.txtCipherLocation.Name = "txtCipherLocation";
			this.txtCipherLocation.ReadOnly = true;
			this.txtCipherLocation.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.txtCipherLocation.Size = new System.Drawing.Size(252, 56);
			this.txtCipherLocation.WordWrap = false;
			this.txtCipherLocation.TabStop = false;
			// groupBox1
			this.groupBox1.Controls.Add(this.cmbDigrafidTipLocation);
			this.groupBox1.Controls.Add(this.lblTipLocation);
			this.groupBox1.Controls.Add(this.btnTipLocation);
			this.groupBox1.Controls.Add(this.lblTip);
			this.groupBox1.Controls.Add(this.txtTip);
			this.groupBox1.Controls.Add(this.txtCipherLocation);
			this.groupBox1.Location = new System.Drawing.Point(5, 66);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(276, 208);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Tip details";
			// chkShowTable
			this.chkShowTable.AutoSize = true;
			this.chkShowTable.BackColor = System.Drawing.SystemColors.Control;
			this.chkShowTable.Checked = false;
			this.chkShowTable.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowTable.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkShowTable.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkShowTable.Location = new System.Drawing.Point(20, 280);
			this.chkShowTable.Name = "chkShowTable";
			this.chkShowTable.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkShowTable.Size = new System.Drawing.Size(129, 17);
			this.chkShowTable.TabIndex = 5;
			this.chkShowTable.Text = "Show table and possible keys";
			this.chkShowTable.UseVisualStyleBackColor = true;
			// cmdOK
			this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
			this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Enabled = false;
			this.cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdOK.Location = new System.Drawing.Point(36, 310);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdOK.Size = new System.Drawing.Size(80, 30);
			this.cmdOK.TabIndex = 6;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// cmdCancel
			this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCancel.Location = new System.Drawing.Point(164, 310);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCancel.Size = new System.Drawing.Size(80, 30);
			this.cmdCancel.TabIndex = 7;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// Digrafid
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(284, 350);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.lblPeriod);
			this.Controls.Add(this.cmbDigrafidPeriod);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.chkShowTable);
			this.Name = "Digrafid";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Digrafid Tip Locator";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Handles btnCancel.Click event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks></remarks>
		private void cmdCancel_Click(System.Object sender, System.EventArgs e)
		{
			//Form close by means of 'Cancel' button.
			Close();
		}

		private void cmdOK_Click(System.Object sender, System.EventArgs e)
		{
			//Store global vars.
			setLastUsedTip(txtTip.Text);
			// Indexes are stored, not text, so restoring them assumes the same list contents.
			setLastUsedTipLocation(cmbDigrafidTipLocation.SelectedIndex);
			setLastUsedListCount(cmbDigrafidTipLocation.Items.Count);
			setLastUsedPeriod(cmbDigrafidPeriod.SelectedIndex);
			setLastUsedShowTable(chkShowTable.Checked);

			//Close form if variables stored succesfully.
			Close();
		}

		/// <summary>
		/// Handles btnTipLocation.Click event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks></remarks>
		private void btnTipLocation_Click(System.Object sender, System.EventArgs e)
		{
			if (txtTip.Text.Length == 0) {
				MessageBox.Show("No tip entered.\nPlease enter a tip and try again.\n", "Digrafid Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			} else {
				cmbDigrafidTipLocation.Items.Clear();
				// Every search starts afresh: the first location found is picked, and none found
				// leaves nothing that OK could store.
				isFirstAccess = findTipLocations(true, System.Convert.ToInt32(cmbDigrafidPeriod.Text));
				if ((isFirstAccess)) {
					cmdOK.Enabled = false;
					MessageBox.Show("Valid tip location not found.", "Digrafid Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		private void cmbDigrafidTipLocation_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			//Arrange cipher according cipher period chosen.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// Nothing is shown until a period is chosen.
			if (!(cmbDigrafidPeriod.Text == "")) {
				int selectedTipPosn = System.Convert.ToInt32(cmbDigrafidTipLocation.SelectedItem) - 1;
				int period = System.Convert.ToInt32(cmbDigrafidPeriod.Text);

				// Shows the cipher from the period block holding the tip start to the block
				// holding its end. For example, period 8, tip start 10 and tip length 12 give
				// start 8 and end 24.
				int startCipherPosn = (selectedTipPosn / period) * period;
				int endCipherPosn = ((tipText.Length + selectedTipPosn) / period) * period;
				if ((tipText.Length + selectedTipPosn) % period != 0) {
					endCipherPosn = period + endCipherPosn;
				}
				bool partial = false;
				// If the end passes the cipher, it is pulled back one period and the remaining
				// tail is appended whole.
				if ((endCipherPosn >= cipherLength)) {
					endCipherPosn = cipherLength - period;
					partial = true;
				}

				string spaceChr = new string(' ', 1);
				int i;
				for (i = startCipherPosn; i < endCipherPosn; i += period) {
					sb = sb.Append(cipherText.Substring(i, period));
					sb = sb.Append(spaceChr);
				}
				if ((partial == true)) {
					sb = sb.Append(cipherText.Substring(i, cipherLength - i));
				}

				sb = sb.AppendLine();

				int tipPosn = 0;
				// Indents the tip line so the tip sits under its cipher letters. The first chunk
				// is shortened to finish the current block.
				int blockOffset = selectedTipPosn % period;
				if ((blockOffset != 0)) {
					sb = sb.Append(System.Convert.ToChar(spaceChr), blockOffset);
					int firstChunkLength = Math.Min(period - blockOffset, tipText.Length);
					sb = sb.Append(tipText.ToLower().Substring(0, firstChunkLength));
					sb = sb.Append(spaceChr);
					tipPosn = firstChunkLength;
				}

				for (i = tipPosn; i < ((tipText.Length - tipPosn) / period) * period; i += period) {
					sb = sb.Append(tipText.ToLower().Substring(i, period));
					sb = sb.Append(spaceChr);
				}

				if ((i < tipText.Length)) {
					sb = sb.Append(tipText.ToLower().Substring(i));
				}
				txtCipherLocation.Text = sb.ToString();
				// OK stays disabled until a location has been shown.
				cmdOK.Enabled = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
