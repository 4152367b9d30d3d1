/*
 * Searches word lists for keywords whose keyed square puts the typed letter groups together, each
 * group in one row or one column of a 5x5, 6x6 or 9x3 grid. keyWordSearch parses the row and
 * column groups into the static alignedText table and then calls searchDictionary.
 * searchDictionary builds a keyed alphabet for every dictionary word, plus one permuted copy per
 * route for the 5x5 and 6x6 grids. It tests each with testKeyedAlphabet and collects matching
 * squares into keySquaresSearchResult, which getAllSolutions returns. The dialog controls only
 * gather input; the search methods are static.
 */
using System.Collections;
using System;
using System.Text;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
namespace CryptoCrack
{
	public class KeySquareFinder : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Row 0 holds the row groups and row 1 the column groups, with ten slots each and ""
		/// marking an unused slot. It is shared static state, so keyWordSearch must fill it before
		/// testKeyedAlphabet reads it.
		/// </summary>
		private static System.Array alignedText = System.Array.CreateInstance(typeof(string), new int[]{2, 10});
		/// <summary>
		/// Report text from the latest search. It is reset to "" when searchDictionary starts and
		/// filled only when the search ends.
		/// </summary>
		private static string keySquaresSearchResult;
		public System.Windows.Forms.GroupBox Frame1;
		public System.Windows.Forms.RadioButton optGrid5;
		public System.Windows.Forms.RadioButton optGrid6;
		public System.Windows.Forms.TextBox txtColumn;
		public System.Windows.Forms.Button cmdOK;
		public System.Windows.Forms.TextBox txtRow;
		public System.Windows.Forms.Button cmdCancel;
		public System.Windows.Forms.Label lblColumnExample;
		public System.Windows.Forms.Label lblRowExample;
		public System.Windows.Forms.Label lblColumn;
		public System.Windows.Forms.Label lblRow;
		public System.Windows.Forms.RadioButton optGrid7;
		private System.ComponentModel.Container components;
		public KeySquareFinder() : base()
		{
			// If InitializeComponent throws, success stays false and the half-built form is
			// disposed before the exception propagates.
			bool success = false;
			try
			{
				//This call is required by the Windows Form Designer.
				InitializeComponent();
				success = true;
			}
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
		}
		/// <summary>
		/// gridType 0 is 5x5, 1 is 6x6 and 2 is 9x3, as the switch in searchDictionary handles
		/// them. The search runs synchronously on the calling thread.
		/// </summary>
		public static void  keyWordSearch(string searchRowText, string searchColText, int gridType)
		{
			int i;
			IEnumerator rowGroupEnumerator;
			char[] rowDelimiters;
			int slot;
			IEnumerator colGroupEnumerator;
			char[] colDelimiters;
			string colGroup;
			// The groups are looked up in upper-case grids, and the 5x5 grid holds the missing
			// letter's partner in its place.
			searchRowText = searchRowText.ToUpper();
			searchColText = searchColText.ToUpper();
			// Only the 5x5 grid folds letters, because the other grids keep all 26 letters.
			if (gridType == 0)
			{
				searchRowText = searchRowText.Replace(Options.getDefaultMissingGridLetter(), Options.getDefaultPairedGridLetter());
				searchColText = searchColText.Replace(Options.getDefaultMissingGridLetter(), Options.getDefaultPairedGridLetter());
			}
			// All ten slots are cleared, as testKeyedAlphabet reads all ten.
			for (i = 0; i <= alignedText.GetUpperBound(1); i++)
			{
				alignedText.SetValue("", 0, i);
				alignedText.SetValue("", 1, i);
			}
			if (searchRowText.Length > 0)
			{
				rowDelimiters = new char[]{' ', ','};
				// Splitting "JK,,VWXZ" yields an empty group, which the Trim test skips, so the
				// slots fill without gaps: slot 0 gets "JK" and slot 1 gets "VWXZ".
				rowGroupEnumerator = searchRowText.Split(rowDelimiters).GetEnumerator();
				slot = 0;
				while (rowGroupEnumerator.MoveNext())
				{
					string rowGroup = (string) rowGroupEnumerator.Current;
					if (!rowGroup.Trim().Equals(""))
					{
						
						// Slots run from 0 to 9, so each line holds at most ten groups.
						alignedText.SetValue(rowGroup, 0, slot);
						slot++;
					}
				}
			}
			
			if (searchColText.Length > 0)
			{
				
				colDelimiters = new char[]{' ', ','};
				colGroupEnumerator = searchColText.Split(colDelimiters).GetEnumerator();
				slot = 0;
				while (colGroupEnumerator.MoveNext())
				{
					colGroup = (string) colGroupEnumerator.Current;
					if (!colGroup.Trim().Equals(""))
					{
						alignedText.SetValue(colGroup, 1, slot);
						slot++;
					}
				}
			}
			searchDictionary(gridType);
		}
		/// <summary>
		/// Reads length limits, grid letters, dictionary path and language from Options and
		/// Module1, then tries every dictionary word against alignedText. Progress and cancellation
		/// go through Module1.
		/// </summary>
		public static void  searchDictionary(int gridType)
		{
			int gridSizeRow = 0;
			string dictionaryPath = null;
			int filePass;
			int keywordCount = 0;
			string line;
			bool isPatternFile = false;
			int keyLength = 0;
			int maxKeyLen;
			string baseAlphabet;
			string keyedAlphabet = null;
			System.Text.StringBuilder outputText = new System.Text.StringBuilder();
			int routeCount;
			int row;
			int cellPos;
			int mtrxPos;
			int matchCount = 0;
			int minKeyLen;
			string missingLetter;
			string pairedLetter;
			string[] alphabets = new string[3];
			string language;
			int keySquaresSize = 0;
			System.Array matrix6Row = null;
			System.Array workingMatrixRow = null;
			System.Text.Encoding encoding;
			string filePath;
			encoding = Encoding.Default;
			minKeyLen = Options.getDefaultMinDictKeyLen();
			maxKeyLen = Options.getDefaultMaxDictKeyLen();
			missingLetter = Options.getDefaultMissingGridLetter();
			pairedLetter = Options.getDefaultPairedGridLetter();
			Module1.setProgressMaximum(Module1.countDictionaryWords(minKeyLen, maxKeyLen, true, true));
			routeCount = Module1.getRouteCount();
			outputText = new System.Text.StringBuilder();
			alphabets = new string[3];
			// Both route tables are preallocated. getRoutes replaces only the one for the chosen
			// grid, and the 9x3 grid uses neither.
			workingMatrixRow = System.Array.CreateInstance(typeof(int), new int[]{routeCount, 25});
			matrix6Row = System.Array.CreateInstance(typeof(int), new int[]{routeCount, 36});
			if (gridType == 0)
			{
				//5x5
				gridSizeRow = 5;
				keySquaresSize = 25;
				workingMatrixRow = Module1.getRoutes(25);
			}
			else if (gridType == 1)
			{
				//6x6
				gridSizeRow = 6;
				keySquaresSize = 36;
				matrix6Row = Module1.getRoutes(36);
			}
			dictionaryPath = Options.getDefaultDictionaryPath();
			language = Module1.getKeywordLanguage();
			// The 25 letters fill a 5x5 grid. The 6x6 grid gets its ten digits in
			// getKeyedAlphabet6. The 9x3 grid adds "#" to 26 letters to make 27 cells.
			alphabets[0] = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Replace(missingLetter, "");
			alphabets[1] = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			alphabets[2] = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

			

			// getAllSolutions returns "" until this search finishes.
			keySquaresSearchResult = "";
			for (keyLength = minKeyLen; keyLength <= maxKeyLen; keyLength++)
			{
				for (filePass = 0; filePass < 2; filePass++)
				{
					// Each key length alternates between a NonPat file and a Patt file; isPatternFile
					// flips after every pass, starting with NonPat.
					if (isPatternFile)
					{
						filePath = dictionaryPath + "\\" + language + "\\" + "Patt" + System.Convert.ToString(keyLength) + ".txt";
					}
					else
					{
						filePath = dictionaryPath + "\\" + language + "\\" + "NonPat" + System.Convert.ToString(keyLength) + ".txt";
					}
					Module1.setStatusText(filePath);
					if (System.IO.File.Exists(filePath)) {
						using (System.IO.FileStream sr3 = System.IO.File.OpenRead(filePath)) {
							// The whole file is read at once with Encoding.Default.
							string[] all = System.IO.File.ReadAllLines(filePath, encoding);
							foreach (string eachLine in all) {

								line = eachLine;

								// Accented capitals are folded to plain letters so each keyword
								// spells only with A–Z; for example, "MÜNCHEN" becomes "MUNCHEN".
								if (line.Contains("Ä"))
								{
									line = line.Replace("Ä", "A");
								}
								if (line.Contains("Ö"))
								{
									line = line.Replace("Ö", "O");
								}
								if (line.Contains("Ü"))
								{
									line = line.Replace("Ü", "U");
								}
								if (line.Contains("Æ"))
								{
									line = line.Replace("Æ", "A");
								}
								if (line.Contains("Ø"))
								{
									line = line.Replace("Ø", "O");
								}
								if (line.Contains("Å"))
								{
									line = line.Replace("Å", "A");
								}
								if (line.Contains("Ñ"))
								{
									line = line.Replace("Ñ", "N");
								}

								//get active grid matrix for key
								
								switch (gridType)
								{
									case 0:
										//5x5
										if (line.Contains(missingLetter))
										{
											// The 5x5 alphabet lacks the missing letter, so it is
											// folded into its partner before the grid is built;
											// otherwise the keyword would add a 26th cell.
											line = line.Replace(missingLetter, pairedLetter);
										}
										// For "KEYWORD" the result is KEYWORD followed by the
										// unused letters in order.
										keyedAlphabet = getKeyedAlphabet(line, (string) alphabets.GetValue(0));
										break;
									case 1:
										//6x6
										keyedAlphabet = getKeyedAlphabet6(line, (string) alphabets.GetValue(1));
										break;
									case 2:
										//9x3
										keyedAlphabet = getKeyedAlphabet(line + "#", (string) alphabets.GetValue(2));
										// The 9x3 grid has no width set before the loop, so it is
										// set here.
										gridSizeRow = 9;
										if (testKeyedAlphabet(keyedAlphabet, 9))
										{
											outputText = outputText.AppendLine(line);
											for (mtrxPos = 0; mtrxPos < keyedAlphabet.Length; mtrxPos += gridSizeRow)
											{
												outputText = outputText.AppendLine(keyedAlphabet.Substring(mtrxPos, gridSizeRow));
											}
											outputText = outputText.AppendLine();
											matchCount++;
										}
										keyedAlphabet = getKeyedAlphabet(line, (string) alphabets.GetValue(gridType)) + "#";
										break;
								}

								// A match is printed as the keyword, then the square one row per
								// line, then a blank line.
								if (testKeyedAlphabet(keyedAlphabet, gridSizeRow))
								{
									outputText = outputText.AppendLine(line);
									for (mtrxPos = 0; mtrxPos < keyedAlphabet.Length; mtrxPos += gridSizeRow)
									{
										outputText = outputText.AppendLine(keyedAlphabet.Substring(mtrxPos, gridSizeRow));
									}
									outputText = outputText.AppendLine();
									matchCount++;
								}
								// Each route row from 1 up builds a permuted square: cell cellPos
								// takes the base letter at the position the route gives. Row 0 is
								// not read, because the unpermuted square was tested just above.
								if (gridType < 2)
								{
									baseAlphabet = keyedAlphabet;
									for (row = 1; row < routeCount; row++)
									{
										keyedAlphabet = "";
										if (gridType == 0)
										{
											for (cellPos = 0; cellPos < keySquaresSize; cellPos++)
											{
												// For example, a route value of 4 at cell 0 makes
												// baseAlphabet[4] the first letter of the new
												// square.
												keyedAlphabet = keyedAlphabet + baseAlphabet.Substring((int) workingMatrixRow.GetValue(row, cellPos), 1);
											}
										}
										else
										{
											for (cellPos = 0; cellPos < keySquaresSize; cellPos++)
											{
												keyedAlphabet = keyedAlphabet + baseAlphabet.Substring((int) matrix6Row.GetValue(row, cellPos), 1);
											}
										}
										if (testKeyedAlphabet(keyedAlphabet, gridSizeRow))
										{
											outputText = outputText.AppendLine(line);
											for (cellPos = 0; cellPos < keyedAlphabet.Length; cellPos += gridSizeRow)
											{
												outputText = outputText.AppendLine(keyedAlphabet.Substring(cellPos, gridSizeRow));
											}
											outputText = outputText.AppendLine();
											matchCount++;
										}
									}
								}
								keywordCount++;
								// This is keywordCount mod 200 in integer arithmetic (400 − 2×200
								// = 0), so progress and DoEvents run every 200 words. DoEvents
								// lets the form repaint and receive a stop request.
								if ((keywordCount - ((keywordCount/200) * 200)) == 0)
								{
									Module1.setProgressValue(keywordCount);
									System.Windows.Forms.Application.DoEvents();
								}
								// Once the solver stops, this break and the checks after it leave
								// every enclosing loop in turn.
								if (!(Module1.isSolverRunning()))
								{
									break;
								}
							}
						}

						// Breaking here skips the flip below, which does no harm because every
						// loop is exiting.
						if (!(Module1.isSolverRunning()))
						{
							break;
						}
					}

					isPatternFile = !isPatternFile;
					if (!(Module1.isSolverRunning()))
					{
						break;
					}
				}
				if (!(Module1.isSolverRunning()))
				{
					break;
				}
			}
			
			
			// Progress and status are settled even after an early stop, so partial results are
			// still reported.
			Module1.setStatusText("");
			Module1.setProgressValue(keywordCount);
			System.Windows.Forms.Application.DoEvents();
			
			outputText = outputText.AppendLine();
			outputText = outputText.Append("Found ");
			outputText = outputText.Append(matchCount);
			if (matchCount == 1)
			{
				outputText = outputText.AppendLine(" match");
			}
			else
			{
				outputText = outputText.AppendLine(" matches");
			}
			// The report is stored only here, so an early stop still yields the matches found so
			// far.
			keySquaresSearchResult = outputText.ToString();
		}
		public static string getAllSolutions()
		{
			return keySquaresSearchResult;
		}
		/// <summary>
		/// Adds the keyword's first occurrences in order, then the alphabet's remaining letters. A
		/// keyword character missing from the alphabet, such as "#", is still added and lengthens
		/// the result; the 9x3 grid depends on this. The keyword needs at least one character.
		/// </summary>
		private static string getKeyedAlphabet(string keyword, string alphabet)
		{
			string nextChar;
			int i;
			string returnAlphabet;
			nextChar = keyword.Substring(0, 1);
			returnAlphabet = nextChar;
			alphabet = alphabet.Replace(nextChar, "");
			for (i = 1; i < keyword.Length; i++)
			{
				nextChar = keyword.Substring(i, 1);
				if (!returnAlphabet.Contains(nextChar))
				{
					returnAlphabet = returnAlphabet + nextChar;
					alphabet = alphabet.Replace(nextChar, "");
				}
			}
			return (returnAlphabet + alphabet);
		}
		/// <summary>
		/// Like getKeyedAlphabet, but each of A–J is followed by its digit (1 to 10) as it is
		/// placed. For example, "CAB" gives "C3A1B2D4E5F6G7H8I9J0K…Z": 26 letters plus 10 digits,
		/// 36 cells.
		/// </summary>
		private static string getKeyedAlphabet6(string keyword, string alphabet)
		{
			string nextChar;
			string returnAlphabet;
			int i;
			int j;
			string sixes = "ABCDEFGHIJ";
			nextChar = keyword.Substring(0, 1);	
			returnAlphabet = nextChar;
			alphabet = alphabet.Replace(nextChar, "");
			i = sixes.IndexOf(nextChar);
			if (i >= 0)
			{
				returnAlphabet = nextChar + System.Convert.ToString(i + 1);
			}

			for (j = 1; j < keyword.Length; j++)
			{
				nextChar = keyword.Substring(j, 1);
				if (!(returnAlphabet.Contains(nextChar)))
				{
					returnAlphabet = returnAlphabet + nextChar;
					alphabet = alphabet.Replace(nextChar, "");
					i = sixes.IndexOf(nextChar);
					if (i >= 0)
					{
						returnAlphabet = returnAlphabet + System.Convert.ToString(i + 1);
					}
				}
			}
			for (i = 0; i < alphabet.Length; i++)
			{
				nextChar = alphabet.Substring(i, 1);
				returnAlphabet = returnAlphabet + nextChar;
				j = sixes.IndexOf(nextChar);
				if (j >= 0)
				{
					returnAlphabet = returnAlphabet + System.Convert.ToString(j + 1);
				}
			}
			// J's "10" becomes "0", so each digit takes a single cell. A "10" can arise only after
			// J, since every other digit is followed by a letter.
			return (returnAlphabet.Replace("10", "0"));
			
		}
		/// <summary>
		/// Returns true only if every row group of two or more letters lies in one row and every
		/// column group lies in one column. With "KEYWORDAB…" on 5 columns, "KE" shares row 0, but
		/// column group "KA" fails (0 % 5 = 0, 7 % 5 = 2). A letter absent from the square has
		/// index −1, which counts as row 0 but column −1.
		/// </summary>
		private static bool testKeyedAlphabet(string keyedAlphabet, int gridSizeRow)
		{
			int i;
			int j;
			string group;
			bool match;
			int firstLine;
			int nextLine;
			match = true;
			// GetUpperBound(1) is 9, the last of the ten slots.
			for (i = 0; i <= alignedText.GetUpperBound(1); i++)
			{
				if (alignedText.GetValue(0, i) != "")
				{
					group = (string) alignedText.GetValue(0, i);
					if (group.Length > 1)
					{
						// The row is the index divided by the row width, truncated.
						firstLine = ((int) (System.Convert.ToDouble(keyedAlphabet.IndexOf(group.Substring(0, 1))) / gridSizeRow));
						for (j = 1; j < group.Length; j++)
						{
							nextLine = ((int) ((System.Convert.ToDouble(keyedAlphabet.IndexOf(group.Substring(j, 1))) / gridSizeRow)));
							if (nextLine != firstLine)
							{
								match = false;
								// This leaves only the inner loop; later groups are still scanned,
								// but match stays false.
								break;
							}
						}
					}
				}
			}
			
			if (match)
			{
				for (i = 0; i <= alignedText.GetUpperBound(1); i++)
				{
					if (alignedText.GetValue(1, i) != "")
					{
						group = (string) alignedText.GetValue(1, i);
						if (group.Length > 1)
						{
							// The column is the index modulo the row width.
							firstLine = keyedAlphabet.IndexOf(group.Substring(0, 1)) % gridSizeRow;
							for (j = 1; j < group.Length; j++)
							{
								nextLine = keyedAlphabet.IndexOf(group.Substring(j, 1)) % gridSizeRow;
								if (nextLine != firstLine)
								{
									match = false;
									break;
								}
							}
						}
					}
				}
			}
			
			return match;
		}
		//System.Windows.Forms.Form overrides dispose to clean up the component list.
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected override void  Dispose([MarshalAs(UnmanagedType.U1)]
			bool disposing)
		{
			// Disposing releases the component list first, and the finally block still calls the
			// base Dispose if that fails.
			if (disposing)
			{
				try
				{
   
					DisposeComponents();
    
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
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		private void  InitializeComponent()
		{
			this.Frame1 = new System.Windows.Forms.GroupBox();
			this.optGrid7 = new System.Windows.Forms.RadioButton();
			this.optGrid5 = new System.Windows.Forms.RadioButton();
			this.optGrid6 = new System.Windows.Forms.RadioButton();
			this.txtColumn = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.txtRow = new System.Windows.Forms.TextBox();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.lblColumnExample = new System.Windows.Forms.Label();
			this.lblRowExample = new System.Windows.Forms.Label();
			this.lblColumn = new System.Windows.Forms.Label();
			this.lblRow = new System.Windows.Forms.Label();
			this.Frame1.SuspendLayout();
			this.SuspendLayout();
			//
			//Frame1
			//
			this.Frame1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this.optGrid7);
			this.Frame1.Controls.Add(this.optGrid5);
			this.Frame1.Controls.Add(this.optGrid6);
			this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame1.Location = new System.Drawing.Point(20, 133);
			this.Frame1.Name = "Frame1";
			this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame1.Size = new System.Drawing.Size(278, 49);
			this.Frame1.TabIndex = 4;
			this.Frame1.TabStop = false;
			this.Frame1.Text = "Grid size";
			//
			//optGrid7
			//
			this.optGrid7.BackColor = System.Drawing.SystemColors.Control;
			this.optGrid7.Cursor = System.Windows.Forms.Cursors.Default;
			this.optGrid7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optGrid7.Location = new System.Drawing.Point(181, 24);
			this.optGrid7.Name = "optGrid7";
			this.optGrid7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optGrid7.Size = new System.Drawing.Size(81, 17);
			this.optGrid7.TabIndex = 2;
			this.optGrid7.TabStop = true;
			this.optGrid7.Text = "9x3 Grid";
			this.optGrid7.UseVisualStyleBackColor = false;
			//
			//optGrid5
			//
			this.optGrid5.BackColor = System.Drawing.SystemColors.Control;
			this.optGrid5.Checked = true;
			this.optGrid5.Cursor = System.Windows.Forms.Cursors.Default;
			this.optGrid5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optGrid5.Location = new System.Drawing.Point(13, 24);
			this.optGrid5.Name = "optGrid5";
			this.optGrid5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optGrid5.Size = new System.Drawing.Size(81, 17);
			this.optGrid5.TabIndex = 0;
			this.optGrid5.TabStop = true;
			this.optGrid5.Text = "5x5 Grid";
			this.optGrid5.UseVisualStyleBackColor = false;
			//
			//optGrid6
			//
			this.optGrid6.BackColor = System.Drawing.SystemColors.Control;
			this.optGrid6.Cursor = System.Windows.Forms.Cursors.Default;
			this.optGrid6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.optGrid6.Location = new System.Drawing.Point(98, 24);
			this.optGrid6.Name = "optGrid6";
			this.optGrid6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.optGrid6.Size = new System.Drawing.Size(81, 17);
			this.optGrid6.TabIndex = 1;
			this.optGrid6.TabStop = true;
			this.optGrid6.Text = "6x6 Grid";
			this.optGrid6.UseVisualStyleBackColor = false;
			//
			//txtColumn
			//
			this.txtColumn.AcceptsReturn = true;
			this.txtColumn.BackColor = System.Drawing.SystemColors.Window;
			this.txtColumn.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtColumn.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtColumn.Location = new System.Drawing.Point(137, 77);
			this.txtColumn.MaxLength = 0;
			this.txtColumn.Name = "txtColumn";
			this.txtColumn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtColumn.Size = new System.Drawing.Size(161, 20);
			this.txtColumn.TabIndex = 1;
			//
			//cmdOK
			//
			this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
			this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdOK.Location = new System.Drawing.Point(57, 210);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdOK.Size = new System.Drawing.Size(81, 33);
			this.cmdOK.TabIndex = 2;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			//
			//txtRow
			//
            this.txtRow.AcceptsReturn = true;
			this.txtRow.BackColor = System.Drawing.SystemColors.Window;
			this.txtRow.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtRow.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtRow.Location = new System.Drawing.Point(137, 21);
			this.txtRow.MaxLength = 0;
			this.txtRow.Name = "txtRow";
			this.txtRow.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtRow.Size = new System.Drawing.Size(161, 20);
			this.txtRow.TabIndex = 0;
			//
			//cmdCancel
			//
			this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmdCancel.Location = new System.Drawing.Point(185, 210);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmdCancel.Size = new System.Drawing.Size(81, 33);
			this.cmdCancel.TabIndex = 3;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//lblColumnExample
			//
			this.lblColumnExample.BackColor = System.Drawing.SystemColors.Control;
			this.lblColumnExample.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblColumnExample.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblColumnExample.Location = new System.Drawing.Point(17, 101);
			this.lblColumnExample.Name = "lblColumnExample";
			this.lblColumnExample.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblColumnExample.Size = new System.Drawing.Size(265, 17);
			this.lblColumnExample.TabIndex = 8;
			this.lblColumnExample.Text = "Separate by commas or space e.g. JK VWXZ";
			//
			//lblRowExample
			//
			this.lblRowExample.BackColor = System.Drawing.SystemColors.Control;
			this.lblRowExample.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblRowExample.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblRowExample.Location = new System.Drawing.Point(17, 45);
			this.lblRowExample.Name = "lblRowExample";
			this.lblRowExample.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblRowExample.Size = new System.Drawing.Size(265, 17);
			this.lblRowExample.TabIndex = 6;
			this.lblRowExample.Text = "Separate by commas or space e.g. JK,VWXZ";
			//
			//lblColumn
			//
			this.lblColumn.AutoSize = true;
			this.lblColumn.BackColor = System.Drawing.SystemColors.Control;
			this.lblColumn.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblColumn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblColumn.Location = new System.Drawing.Point(17, 81);
			this.lblColumn.Name = "lblColumn";
			this.lblColumn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblColumn.Size = new System.Drawing.Size(117, 13);
			this.lblColumn.TabIndex = 7;
			this.lblColumn.Text = "Enter common columns";
			//
			//lblRow
			//
			this.lblRow.AutoSize = true;
			this.lblRow.BackColor = System.Drawing.SystemColors.Control;
			this.lblRow.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblRow.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblRow.Location = new System.Drawing.Point(17, 24);
			this.lblRow.Name = "lblRow";
			this.lblRow.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblRow.Size = new System.Drawing.Size(100, 13);
			this.lblRow.TabIndex = 5;
			this.lblRow.Text = "Enter common rows";
			//
			//KeySquareFinder
			//
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(314, 264);
			this.Controls.Add(this.Frame1);
			this.Controls.Add(this.txtColumn);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.txtRow);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.lblColumnExample);
			this.Controls.Add(this.lblRowExample);
			this.Controls.Add(this.lblColumn);
			this.Controls.Add(this.lblRow);
			this.Name = "KeySquareFinder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Key Square Finder";
			this.Frame1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		/// <summary>
		/// Both buttons only close the form. The DialogResult set on each button is what tells the
		/// caller which one was pressed.
		/// </summary>
		private void cmdOK_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void cmdCancel_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void DisposeComponents()
		{
			// The component list is disposed only if it was created.
			if (!(components == null))
			{
				components.Dispose();
			}
		}
	}
}
