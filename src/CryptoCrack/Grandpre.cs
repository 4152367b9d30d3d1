using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

using System.Runtime.InteropServices;
namespace CryptoCrack
{
	public partial class Grandpre : System.Windows.Forms.Form
	{
        public System.Windows.Forms.TextBox txtTip;
        private System.Windows.Forms.Label lblTip;
        public System.Windows.Forms.Label lblLangInfo;
        private System.Windows.Forms.Button btnTipLocation;
        public System.Windows.Forms.Button cmdCancel;
        public System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Label lblTipLocation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtCipherLocation;
        public System.Windows.Forms.CheckBox chkShowRepeatedPairs;
        public System.Windows.Forms.ComboBox cmbGrandpreTipLocation;
		private int cipherLength;
        private static int gridWidth;     //gridWidth: number of rows and columns of grid

		private static  int lastUsedTipLocation = -1;
        private static  string lastUsedTip = "";
        private static  int lastUsedListCount;
        private static  int lastUsedGridWidth;
        private static  bool lastUsedShowRepeatedPairs;
        private bool lowerCase;
        private bool isFirstAccess;

        //cipherText: Original cipher input
        //tipText:                      Tip input, Capitals only
        //keyedAlphabets(,):            Array of possible keywords for each grid row
        //cipherPairs(,):               Array of rows,columns from grid for all cipher pairs '(row,column)'
        //maxKeywords():                Number of possible keywords found for each grid row
        //keywordGrid(,):               n x n array containing keywords
        //gridFrequency(,):             Cipher row frequency table
        private static string cipherText;
        private static string tipText;
        private static string alphabet;
        private static  Array keyedAlphabets;
        private static  Array cipherPairs;
        private static  Array maxKeywords;
        private static  Array keywordGrid;
        private static  Array gridFrequency;
        static private Array possibleKeysLeft = Array.CreateInstance(typeof(string), 2, 5000);
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        public Grandpre()
		{
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        public  void  solveGrandpre(string  originalCipher,  int  tipLocation,  string  userKeyword,  int  parentLeft,  int  parentTop)
		{
			char [] delimChars = new char[6]{' ', ',', ':', '-', '/', '\\'};
			string [] keywordArray=null;
			IntPtr cipherHandle;
             unsafe
             {
                 sbyte* cipherStart;
                 //Determine length of cipherText
                 if (originalCipher.Length % 2 != 0)
                 {
                     MessageBox.Show("Cipher length must be multiple of two.\nLength is " + originalCipher.Length.ToString() + " characters."  , "Grandpre Solver",MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    

                     return;
                 }
                 // The grid width is taken from the digits in use: a 9 with a 0 means digits 0-9
                 // on a 10x10 grid, a 9 alone means 1-9, otherwise 1-8.
                 if (originalCipher.Contains("9"))
                 {
                     if (originalCipher.Contains("0"))
                     {
                         gridWidth = 10;
                     }
                     else
                     {
                         gridWidth = 9;
                     }
                 }
                 else
                 {
                     gridWidth = 8;
                 }
			
                 if (userKeyword.Length > 0)
                 {
                     userKeyword = userKeyword.ToUpper();
                     keywordArray = userKeyword.Split(delimChars, StringSplitOptions.RemoveEmptyEntries);
                     // Split yields one entry per word, however many delimiters stand between
                     // two words, so exactly gridWidth keywords are needed, one per grid row.
                     if (keywordArray.GetUpperBound(0) > gridWidth - 1)
                     {
                         MessageBox.Show("Too many keywords entered for a " + Convert.ToString(gridWidth) + " x " + Convert.ToString(gridWidth) + " grid.", "Grandpre Solver",MessageBoxButtons.OK, MessageBoxIcon.Information);

                         return;
                     }
                     if (keywordArray.GetUpperBound(0) < gridWidth - 1)
                     {
                         MessageBox.Show("Not enough keywords entered for a " + Convert.ToString(gridWidth) + " x " + Convert.ToString(gridWidth) + " grid.", "Grandpre Solver", MessageBoxButtons.OK, MessageBoxIcon.Information);

                         return;
                     }
                     // Each keyword is a grid row, so it must be as long as the grid is wide
                     foreach (string keyword in keywordArray)
                     {
                         if (keyword.Length != gridWidth)
                         {
                             MessageBox.Show("Keyword " + keyword + " does not have " + Convert.ToString(gridWidth) + " letters for a " + Convert.ToString(gridWidth) + " x " + Convert.ToString(gridWidth) + " grid.", "Grandpre Solver", MessageBoxButtons.OK, MessageBoxIcon.Information);

                             return;
                         }
                     }
                 }
                 
                 // The ANSI copy is used only to measure length up to its terminating null. It is
                 // freed after the solve.
                 cipherHandle = Marshal.StringToHGlobalAnsi(originalCipher);
                 //cipherStart is now a pointer to the first character (as SByte)
                 cipherStart = (sbyte*)cipherHandle.ToPointer();
                 sbyte* cipherEnd = cipherStart;
                 //loop through to set cipherEnd to the null byte at the end of the string
                 while (*cipherEnd != 0)
                 {
                     cipherEnd++;
                 }
                 //the size of the string will be the difference between the cipherEnd and cipherStart pointers
                 cipherLength = (int)(cipherEnd - cipherStart);
                
                 void* plainBuffer = Module1.allocateMemory((uint)(cipherLength + 1));
             
                 Module1.beginSolve();
                 lowerCase = Options.getDefaultLowerCasePlaintext();
			
                 if (userKeyword.Length > 0)
                 {
                     // With user keywords the tip is not placed (-1); fillKeywordGrid then loads
                     // the keywords row by row, each as its row's only keyword, whether the
                     // dictionary holds it or not.
                     initialiseKeywordGrid(-1);
                     fillKeywordGrid(keywordArray);
                 }
                 else
                 {
                     // An invalid tip placement ends the solve: the grid would be half filled
                     if (!initialiseKeywordGrid(tipLocation))
                     {
                         Module1.endSolve();
                         Marshal.FreeHGlobal(cipherHandle);
                         Module1.freeMemory(plainBuffer);
                         return;
                     }
                     readKeywords();
                 }
                
                 readCipherPairs(originalCipher);
                 findKeywords();
                 Module1.endSolve();
                 Marshal.FreeHGlobal(new IntPtr(cipherStart));
                 Module1.freeMemory(plainBuffer);
             }
		}

		public  void  initialiseSetup(string  cipher)
		{
			cipherText = string.Copy(cipher);
            isFirstAccess = true;
            //Find if it is 0-9 decrypt
            if (cipherText.Contains("9"))
            {
                if (cipherText.Contains("0"))
                {
                    gridWidth = 10;
                }
                else
                {
                    gridWidth = 9;
                }
            }
            else
            {
                gridWidth = 8;
            }

            //Restore last used tip and find its locations
            if (lastUsedTip.Length > 0)
            {
                txtTip.Text = lastUsedTip;

                cmbGrandpreTipLocation.Items.Clear();
                // Restoring the last tip rescans the current cipher. If the number of hits differs
                // from last time, the stored list count is reset to 0 so callers can tell the
                // saved location no longer matches this list.
                findTipLocations(isFirstAccess);
                isFirstAccess = false;
                if (cmbGrandpreTipLocation.Items.Count != lastUsedListCount)
                {
                    lastUsedListCount = 0;
                }
            }
		}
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
		
		public static int getLastUsedGridWidth()
		{
			return lastUsedGridWidth;
		}
		
		public static bool getLastUsedShowRepeatedPairs()
		{
			return lastUsedShowRepeatedPairs;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
        private void  disposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                disposeComponents();
            }
            base.Dispose(disposing);
        }
		
		
		private bool  findTipLocations(bool  isFirstAccess)
		{
			//For all potential start locations, verify a tip location
			
			int  TipHitPoint;
			int  startCipherPosn;
			int  i;
			
			tipText = "";
			
			//isFirstAccess: True if no tip locations found
			//if not function returns false
			
			i = 0;
			string upperTip = txtTip.Text.ToUpper();
			if (0 < upperTip.Length)
			{
				do 
				{
					// Only A-Z are kept, so spaces, digits and punctuation in the tip are dropped
					// before matching.
					if (upperTip[i] >= 65 && upperTip[i] <= 90)
					{
						tipText = tipText + upperTip[i];
					}
					i++;
				}
				while(i < upperTip.Length);
			}
			setLastUsedShowRepeatedPairs(chkShowRepeatedPairs.Checked);
			cmbGrandpreTipLocation.Items.Clear();
			TipHitPoint = 0;
			// Only even offsets are tried, so every start lies on a pair boundary. The bound lets
			// the last start take the whole tip; e.g. 20 digits and a 3-letter tip try 0, 2, ...,
			// 14.
			for (startCipherPosn = TipHitPoint; startCipherPosn < cipherText.Length + 1 - tipText.Length * 2; startCipherPosn += 2)
			{
				
				//Reset grid
				initialiseKeywordGrid(- 1);
				//verify tip
				if (isTipLocationValid(startCipherPosn))
				{
					// Positions are listed 1-based, and the preview handler subtracts 1 again.
					cmbGrandpreTipLocation.Items.Add(Convert.ToString(startCipherPosn + 1));
					
					//Add first tip location to text box
					if (isFirstAccess == true)
					{
						cmbGrandpreTipLocation.Text = Convert.ToString(startCipherPosn + 1);
						isFirstAccess = false;
					}
					
				}
            }
			
			// True means no valid location was added; a caller that passes false gets false back
			// even if nothing was found.
			return isFirstAccess;
		}
		
		
		private bool  isTipLocationValid(int  startCipherPosn)
		{
			
			bool  returnValue = true;
			int  currentCipherPosn;
			
			System.Text.StringBuilder cipherWord = new System.Text.StringBuilder();
			
			int  x;
			int  y;
			string  tip;
			int  clearTipPosn;
			bool  repeatPairFound = false;
			//Convert tip to temporary string
			tip = string.Copy(tipText);

			//Insert tip in grid
			clearTipPosn = 0;
			// Walks one cipher pair per tip letter, two digits per pair; e.g. tip "THE" at
			// position 4 reads the pairs at offsets 4, 6 and 8.
			for (currentCipherPosn = startCipherPosn; currentCipherPosn < tip.Length * 2 + startCipherPosn; currentCipherPosn += 2)
			{
				//read cipher pair
				//Correct for grid index values
				if (cipherText.Length > currentCipherPosn + 1)
				{
				// A 10-wide grid uses digits 0-9 as indices directly; 8- and 9-wide grids use
				// 1-based digits, so "11" maps to cell (0,0).
				if (gridWidth == 10)
				{
					x = int.Parse(cipherText.Substring(currentCipherPosn, 1));
					y = int.Parse(cipherText.Substring(currentCipherPosn + 1, 1));
				}
				else
				{
					x = int.Parse(cipherText.Substring(currentCipherPosn, 1)) - 1;
					y = int.Parse(cipherText.Substring(currentCipherPosn + 1, 1)) - 1;
				}
				
                // An empty cell takes the tip letter; a filled cell must already hold the same
                // letter, or the same pair would stand for two plaintext letters.
                if (keywordGrid.GetValue(x, y) == "-")
                {
                    keywordGrid.SetValue(tip.Substring(clearTipPosn, 1), x, y);
                }
                else if ((string) keywordGrid.GetValue(x, y) != tip.Substring(clearTipPosn, 1))
                {
                    returnValue = false;
                    //exit loop if letter invalid
                    break; 
                }
				
                // Each pair is stored with a trailing space, so the search is run on "ab " chunks;
                // a match means the pair occurs earlier within this tip span.
                if (cipherWord.ToString().Contains(cipherText.Substring(currentCipherPosn, 2)))
                {
                    repeatPairFound = true;
                }
				
                cipherWord.Append(cipherText.Substring(currentCipherPosn, 2));
                cipherWord.Append(" ");
				}
				clearTipPosn++;
			}
			
			//if only want cipher words with repeated pairs then see if we found one
			if (lastUsedShowRepeatedPairs == true && !repeatPairFound)
			{
				returnValue = false;
			}
			return returnValue;
		}

		private void  setLastUsedTip(string  tip)
		{
			lastUsedTip = tip;
		}
		
		private void  setLastUsedTipLocation(int  tipLocation)
		{
			lastUsedTipLocation = tipLocation;
		}
		
		private void  setLastUsedListCount(int  listCount)
		{
			lastUsedListCount = listCount;
		}
		
		private void  setLastUsedShowRepeatedPairs(bool  showRepeatedPairs)
		{
			lastUsedShowRepeatedPairs = showRepeatedPairs;
		}

		private void  readKeywords()
		{
			
			
			int  maxWords;
			
			//Initialise variables
			maxWords = Module1.countDictionaryWords(gridWidth, gridWidth, true, true);
			maxKeywords = Array.CreateInstance(typeof(int), gridWidth);
			keyedAlphabets = Array.CreateInstance(typeof(string), gridWidth, maxWords);
			
			//Puts all words into array keyedAlphabets
			getSearchWords();
		}
		
		private void  readCipherPairs(string  originalCipher)
		{
			
			int  i;
			int  row;
			int  col;
			
			//Init arrays
			cipherPairs = Array.CreateInstance(typeof(int), 2, cipherLength / 2);
			gridFrequency = Array.CreateInstance(typeof(int), gridWidth, 2);
			
			//Initialise grid frequency table
			for (i = 0; i < gridWidth; i++)
			{
				// Column 0 holds the row number and column 1 holds the count of cipher pairs using
				// that row.
				gridFrequency.SetValue(i, i, 0);
			}
			
			//Read cipher pairs into array
			//gridFrequency is an array of grid rows
			for (i = 0; i < cipherLength; i += 2)
			{
                // Digits are read here as 1-based and converted to row/col, but the stored pairs
                // add 1 back. decrypt then removes the offset again for grids narrower than 10.
                row = int.Parse(originalCipher.Substring(i, 1)) - 1;
                col = int.Parse(originalCipher.Substring(i + 1, 1)) - 1;
				cipherPairs.SetValue(row + 1, 0, i / 2);
				cipherPairs.SetValue(col + 1, 1, i / 2);
				// With a 10-wide grid, digit 0 gives row -1, so the index is shifted by one to
				// stay in range.
				if (gridWidth == 10)
				{
                    //Increment grid frequency count
                    gridFrequency.SetValue((int)gridFrequency.GetValue(row + 1, 1) + 1, row + 1, 1);
                    
				}
				else
				{
					//Increment grid frequency count
                    gridFrequency.SetValue((int)gridFrequency.GetValue(row, 1) + 1, row, 1);
				}
			}

		}
        
		private bool  initialiseKeywordGrid(int  tipLocation)
		{
			
			//Creates initial empty grid, then
			//calls function to insert tip and find possible keys
			int  row;
			int  col;
			
			keywordGrid = Array.CreateInstance(typeof(string), gridWidth, gridWidth);
			
			for (row = 0; row < gridWidth; row++)
			{
				for (col = 0; col < gridWidth; col++)
				{
					keywordGrid.SetValue("-", row, col);
				}
			}
			
			//If negative then no checking required
			
			//Check for false tip placement
			if (tipLocation > - 1 && ! isTipLocationValid(tipLocation))
			{
                MessageBox.Show("Tip placement invalid.", "Grandpre Solver",MessageBoxButtons.OK, MessageBoxIcon.Warning);   
				return false;
			}
			return true;
		}

		private void  getSearchWords()
		{
			
			//Retrieve words that match the pattern for row or column
			
			FileStream  srcFile;
			bool  usePatternFile;
			string  fileName;
			int  fileType;
			int  col;
			int  rowIndex;
			int  maxWords;
			int  entryNum;
			int  lineNum;
			Regex  regEx;
			System.Text.StringBuilder searchWord = new System.Text.StringBuilder();
			string [] dictArrayNP= null;
			string [] fileArray = null;
			string  word = "";
			string  notFoundWords = "";
			bool  noPattFound = false;
			string  dictionaryPath;
			string  language;
			string inputWord;
			
				usePatternFile = false;
				
				rowIndex = 0;
				while (rowIndex < gridWidth)
				{
					
					maxWords = 0;
					
					searchWord.Length = 0;
					if (0 < gridWidth)
					{
						for (col = 0; col < gridWidth; col++)
						{
							// Each grid row becomes a pattern such as "-A--E---", where '-' is an
							// unknown letter.
							searchWord.Append(keywordGrid.GetValue(rowIndex, col));
						}
					}
					
					//Create search pattern
					regEx = new Regex(getSearchExpression(searchWord.ToString()), RegexOptions.Compiled | RegexOptions.IgnoreCase);
					
					dictionaryPath = Options.getDefaultDictionaryPath();
					language = Module1.getKeywordLanguage();
					
					//First phase: get words matching required search
					//If none found in this phase then everything is tested
					for (fileType = 0; fileType < 2; fileType++)
					{
						// usePatternFile starts false and flips after each file, so the first pass
						// reads NonPat then Patt. The flag is not reset per row, so the file order
						// alternates from row to row.
						if (usePatternFile)
						{
							fileName = dictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(gridWidth) + ".txt";
						}
						else
						{
							fileName = dictionaryPath + "\\" + language + "\\NonPat" + Convert.ToString(gridWidth) + ".txt";
						}
						
						if (File.Exists(fileName))
						{
							
							//Open directory for file
							using (srcFile = File.OpenRead(fileName))
							{
								fileArray = File.ReadAllLines(fileName);
								//Get words matching search word
								for (lineNum = fileArray.GetLowerBound(0); lineNum <= fileArray.GetUpperBound(0); lineNum++)
								{
									if (regEx.Match(fileArray[lineNum]).Success)
									{
										word = fileArray[lineNum];
										word = Module1.foldAccents(word);
										keyedAlphabets.SetValue(word, rowIndex, maxWords);
										maxWords++;
									}
									//allow other applications to continue to run after every 500 words
									if (lineNum - (lineNum / 500 * 500) == 0)
									{
										Application.DoEvents();
									}
								}
							}
						}
						
						usePatternFile = (! usePatternFile);
					}
					
					//If no matching words found then test all words
					
					if (maxWords == 0)
					{
						
						for (fileType = 0; fileType < 2; fileType++)
						{
							
							
							if (fileType == 0)
							{
								fileName = dictionaryPath + "\\" + language + "\\Patt" + Convert.ToString(gridWidth) + ".txt";
							}
							else
							{
								fileName = dictionaryPath + "\\" + language + "\\NonPat" + Convert.ToString(gridWidth) + ".txt";
							}
							
							if (File.Exists(fileName))
							{
								using (srcFile = File.OpenRead(fileName))
								{
									//Read in whole file
									dictArrayNP = File.ReadAllLines(fileName, Encoding.Default);
									entryNum = dictArrayNP.GetLowerBound(0);
									while (entryNum <= dictArrayNP.GetUpperBound(0))
									{
										inputWord = dictArrayNP[entryNum];
										inputWord = Module1.foldAccents(inputWord);
										keyedAlphabets.SetValue(inputWord, rowIndex, maxWords);
										maxWords++;
										
										//allow other applications to continue to run after every 500 words
										if (entryNum - (entryNum / 500 * 500) == 0)
										{
											Application.DoEvents();
										}
										entryNum++;
									}
								}
							}
						}
						
						noPattFound = true;
						
						
						//Record search pattern for message
						notFoundWords = notFoundWords + searchWord + " ";
					}
					
					//Write index of maximum number of keyword to list
					maxKeywords.SetValue(maxWords, rowIndex);
					
					rowIndex++;
				}
				
				
				if (noPattFound == true)
				{
					char [] charsToTrim= new char[0];
                    MessageBox.Show("Keyword matching '" + (notFoundWords.TrimEnd(charsToTrim) + ("' not found in dictionary for given tip.\nAll dictionary words will be tested.")) , "Grandpre Solver",MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
		}
		
		private void  fillKeywordGrid(Array  userKeywords)
		{
			
			//This function fills the keyword grid with the specified
			//keyword array.
			//It also makes each keyword the only keyword of its row, for findKeywords
			
			int  i;
			int  j;
			
			keywordGrid = Array.CreateInstance(typeof(string), gridWidth, gridWidth);
			
			keyedAlphabets = Array.CreateInstance(typeof(string), gridWidth, 1);
			
			maxKeywords = Array.CreateInstance(typeof(int), gridWidth);
			
			//Fill grid
			for (i = 0; i < gridWidth; i++)
			{
				
				for (j = 0; j < gridWidth; j++)
				{
					// solveGrandpre takes only keywords exactly gridWidth long, one for each grid row
					if (userKeywords.GetValue(i).ToString().Length == gridWidth)
					{
						keywordGrid.SetValue(userKeywords.GetValue(i).ToString().Substring(j, 1), i, j);
					}
				}
				//Move words into keyed alphabets
				keyedAlphabets.SetValue(userKeywords.GetValue(i).ToString(), i, 0);
				maxKeywords.SetValue(1, i);
			}
		}

        private string  decrypt(Array  keywordTable)
		{
			
			//Takes a list of cipher pairs, and keywords
			//and generates a decrypted plain text word
			
			int  cipherPos;
			int  col;
			int  row;
			System.Text.StringBuilder clearWord = new System.Text.StringBuilder();
			
			//Get letter from each cipher pair
			for (cipherPos = 0; cipherPos < cipherPairs.GetLength(1); cipherPos++)
			{
				if (gridWidth == 10)
				{
                    row = (int)cipherPairs.GetValue(0, cipherPos);
                    col = (int)cipherPairs.GetValue(1, cipherPos);
				}
				else
				{
                    // Pairs are stored 1-based, so the offset is removed except for 10-wide grids,
                    // whose stored values are already shifted by one.
                    row = (int)cipherPairs.GetValue(0, cipherPos) - 1;
                    col = (int)cipherPairs.GetValue(1, cipherPos) - 1;
				}
				string rowKeyword = (string) keywordTable.GetValue(row);
				// Each row alphabet must be at least gridWidth letters long, or Substring throws
				// for high column numbers.
				clearWord.Append(rowKeyword.Substring(col, 1));
			}
			
			return clearWord.ToString().ToLower();
		}

		private void  findKeywords()
		{
			
			//Annealing over the row keywords with several copies of the search, each at its own
			//temperature: in each copy a row takes another of its keywords, either one that differs from
			//its keyword in one letter of the plaintext or any other, and the change is kept if the
			//plaintext scores better, or, the less often the worse it scores and the cooler the copy is,
			//if it scores worse. Now and then neighbouring copies swap their keywords, so that what the
			//hot copies find reaches the cool ones. Each processor runs such a search of its own from its
			//own start (see searchRows), first with the hub row's most common keywords (see below). The best
			//plaintext of all and its row keywords are published.
			
			int  i;
			int  j;
			int  row;
			string  word;
			string [] bestKeywords = new string[gridWidth];
			Random  random = new Random();
			System.Collections.Generic.List<int> rows = new System.Collections.Generic.List<int>();
			
			//The row and column of each cipher pair, and the pairs of each row
			int  length = cipherPairs.GetLength(1);
			int [] pairRow = new int[length];
			int [] pairCol = new int[length];
			bool [,] used = new bool[gridWidth, gridWidth];
			System.Collections.Generic.List<int> [] rowPairs = new System.Collections.Generic.List<int>[gridWidth];
			for (row = 0; row < gridWidth; row++)
			{
				rowPairs[row] = new System.Collections.Generic.List<int>();
			}
			for (i = 0; i < length; i++)
			{
				pairRow[i] = (int) cipherPairs.GetValue(0, i) - (gridWidth == 10 ? 0 : 1);
				pairCol[i] = (int) cipherPairs.GetValue(1, i) - (gridWidth == 10 ? 0 : 1);
				used[pairRow[i], pairCol[i]] = true;
				rowPairs[pairRow[i]].Add(i);
			}
			//Keywords that agree in all the columns the cipher uses give the same plaintext, so
			//each row keeps one of them
			string [][] candidates = new string[gridWidth][];
			for (row = 0; row < gridWidth; row++)
			{
				System.Collections.Generic.List<string> words = new System.Collections.Generic.List<string>();
				System.Collections.Generic.HashSet<string> seen = new System.Collections.Generic.HashSet<string>();
				for (j = 0; j < (int) maxKeywords.GetValue(row); j++)
				{
					word = (string) keyedAlphabets.GetValue(row, j);
					if (seen.Add(usedLetters(word, row, used, -1)))
					{
						words.Add(word);
					}
				}
				candidates[row] = words.ToArray();
				bestKeywords[row] = candidates[row][0];
				//Only rows with a choice of keywords are searched
				if (candidates[row].Length > 1)
				{
					rows.Add(row);
				}
			}
			//The columns that the cipher uses in each row, and the keywords of a row that agree in all of
			//them but one, by the letters of the others (see usedLetters)
			System.Collections.Generic.List<int> [] usedColumns = new System.Collections.Generic.List<int>[gridWidth];
			System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> [] alike = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>[gridWidth];
			foreach (int r in rows)
			{
				usedColumns[r] = new System.Collections.Generic.List<int>();
				alike[r] = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>();
				for (i = 0; i < gridWidth; i++)
				{
					if (used[r, i])
					{
						usedColumns[r].Add(i);
						for (j = 0; j < candidates[r].Length; j++)
						{
							string  key = usedLetters(candidates[r][j], r, used, i);
							if (! alike[r].ContainsKey(key))
							{
								alike[r][key] = new System.Collections.Generic.List<int>();
							}
							alike[r][key].Add(j);
						}
					}
				}
			}
			Module1.setProgressMaximum(100);
			
			//Load word list for scoring
			Module1.loadWordTrie(Module1.getPlaintextLanguage());
			loadWordScores(Module1.getPlaintextLanguage());
			
			//The row that holds the most letters of the cipher (the hub) is searched first with each of its ten
			//most common keywords in turn, by the list of common words that scores the plaintext (see
			//searchRows): keywords are mostly common words, and once the hub's keyword is right the search
			//finds the others
			int  hub = rows.Count > 0 ? rows[0] : -1;
			foreach (int r in rows)
			{
				if (rowPairs[r].Count > rowPairs[hub].Count)
				{
					hub = r;
				}
			}
			System.Collections.Generic.List<int> hubOrder = new System.Collections.Generic.List<int>();
			//A hub alone has nothing to search around it
			if (rows.Count > 1)
			{
				//The score of each of the hub's keywords is the best of the keywords alike in all its columns
				int [] common = new int[candidates[hub].Length];
				System.Collections.Generic.Dictionary<string, int> place = new System.Collections.Generic.Dictionary<string, int>();
				for (j = 0; j < candidates[hub].Length; j++)
				{
					common[j] = int.MinValue;
					place[usedLetters(candidates[hub][j], hub, used, -1)] = j;
					hubOrder.Add(j);
				}
				for (j = 0; j < (int) maxKeywords.GetValue(hub); j++)
				{
					word = (string) keyedAlphabets.GetValue(hub, j);
					int  node = wordId(word.ToLower());
					i = place[usedLetters(word, hub, used, -1)];
					common[i] = Math.Max(common[i], node >= 0 ? wordScores[node] : unlistedScore);
				}
				hubOrder.Sort((first, second) => common[first] != common[second] ? common[second].CompareTo(common[first]) : first.CompareTo(second));
				if (hubOrder.Count > 10)
				{
					hubOrder.RemoveRange(10, hubOrder.Count - 10);
				}
			}
			
			//Each processor but this one searches in a thread of its own
			searchBestScore = int.MinValue;
			searchBestKeywords = bestKeywords;
			System.Collections.Generic.List<System.Threading.Thread> others = new System.Collections.Generic.List<System.Threading.Thread>();
			for (i = 1; i < Environment.ProcessorCount; i++)
			{
				Random  otherRandom = new Random(random.Next());
				others.Add(new System.Threading.Thread(() => searchRows(candidates, rows, hub, hubOrder, alike, usedColumns, used, pairRow, pairCol, rowPairs, otherRandom, false)));
				others[others.Count - 1].Start();
			}
			searchRows(candidates, rows, hub, hubOrder, alike, usedColumns, used, pairRow, pairCol, rowPairs, random, true);
			foreach (System.Threading.Thread other in others)
			{
				other.Join();
			}
			
			string  bestPlain = decrypt(searchBestKeywords);
			if (! lowerCase)
			{
				bestPlain = bestPlain.ToUpper();
			}
			Module1.publishSolution(bestPlain, string.Join(" ", searchBestKeywords));
		}

		//The best score of the searches of findKeywords and its row keywords, and whether they changed since
		//the status text last showed them
		private int  searchBestScore;
		private string []  searchBestKeywords;
		private bool  searchNewBest;

		//One search of findKeywords over the rows that have a choice of keywords (rows), each row's
		//candidates, and its keywords alike in all the columns the cipher uses but one (alike, usedColumns,
		//used); pairRow, pairCol and rowPairs place the cipher pairs. For a thirtieth of the sweeps each, the
		//hub row takes each keyword of hubOrder in turn and the other rows are searched from a new start;
		//then all the rows are searched from a new start. The search that shows its progress (shows) lets
		//other applications run now and then.
		private void  searchRows(string [][] candidates, System.Collections.Generic.List<int> rows, int  hub, System.Collections.Generic.List<int> hubOrder, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> [] alike, System.Collections.Generic.List<int> [] usedColumns, bool [,] used, int [] pairRow, int [] pairCol, System.Collections.Generic.List<int> [] rowPairs, Random  random, bool  shows)
		{
			const int  copies = 16;
			//The rows of a 10x10 square have more keywords to choose from, and take longer to search
			int  sweeps = gridWidth == 10 ? 6000000 : 3000000;
			int  length = pairRow.Length;
			int  i;
			int  row;
			int  copy;
			int  sweep;
			int  choice;
			int  oldChoice;
			int  newScore;
			int  bestScore;
			//The best score and last word of each beginning of the plaintext, for segmentScore
			int [] segmentScores = new int[length + 1];
			int [] lastWords = new int[length + 1];
			//Each copy's temperature, from 3 points to 40, its keywords by their place among the row's
			//candidates, its plaintext and its score
			double [] temperatures = new double[copies];
			int [][] choices = new int[copies][];
			int [] scores = new int[copies];
			int  epochSweeps = sweeps / 30;
			System.Collections.Generic.List<int> moving = null;
			unsafe
			{
				sbyte* plainTexts = (sbyte*) Module1.allocateMemory((uint)((length + 1) * copies));
				sbyte* [] plainText = new sbyte*[copies];
				bestScore = int.MinValue;
				for (copy = 0; copy < copies; copy++)
				{
					temperatures[copy] = 3.0 * Math.Pow(40.0 / 3.0, (double) copy / (copies - 1));
					choices[copy] = new int[gridWidth];
					plainText[copy] = plainTexts + copy * (length + 1);
				}
				for (sweep = 0; sweep < sweeps && rows.Count > 0 && Module1.isSolverRunning(); sweep++)
				{
					//A new start for each of the hub's keywords, and for the search of all the rows after them
					if (sweep % epochSweeps == 0 && sweep <= epochSweeps * hubOrder.Count)
					{
						int  clamped = sweep < epochSweeps * hubOrder.Count ? hubOrder[sweep / epochSweeps] : -1;
						moving = new System.Collections.Generic.List<int>(rows);
						if (clamped >= 0)
						{
							moving.Remove(hub);
						}
						for (copy = 0; copy < copies; copy++)
						{
							foreach (int r in rows)
							{
								choices[copy][r] = r == hub && clamped >= 0 ? clamped : random.Next(candidates[r].Length);
							}
							for (i = 0; i < length; i++)
							{
								plainText[copy][i] = (sbyte) (candidates[pairRow[i]][choices[copy][pairRow[i]]][pairCol[i]] | 32);
							}
							plainText[copy][length] = 0;
							scores[copy] = segmentScore(plainText[copy], length, segmentScores, lastWords);
						}
					}
					for (copy = 0; copy < copies; copy++)
					{
						row = moving[random.Next(moving.Count)];
						oldChoice = choices[copy][row];
						choice = random.Next(candidates[row].Length);
						if (random.Next(2) == 0)
						{
							System.Collections.Generic.List<int> near = alike[row][usedLetters(candidates[row][oldChoice], row, used, usedColumns[row][random.Next(usedColumns[row].Count)])];
							if (near.Count > 1)
							{
								do
								{
									choice = near[random.Next(near.Count)];
								}
								while (choice == oldChoice);
							}
						}
						choices[copy][row] = choice;
						foreach (int pair in rowPairs[row])
						{
							plainText[copy][pair] = (sbyte) (candidates[row][choice][pairCol[pair]] | 32);
						}
						newScore = segmentScore(plainText[copy], length, segmentScores, lastWords);
						if (newScore >= scores[copy] || random.NextDouble() < Math.Exp((newScore - scores[copy]) / temperatures[copy]))
						{
							scores[copy] = newScore;
							if (newScore > bestScore)
							{
								bestScore = newScore;
								lock (this)
								{
									if (newScore > searchBestScore)
									{
										searchBestScore = newScore;
										searchBestKeywords = new string[gridWidth];
										for (i = 0; i < gridWidth; i++)
										{
											searchBestKeywords[i] = candidates[i][choices[copy][i]];
										}
										searchNewBest = true;
									}
								}
							}
						}
						else
						{
							choices[copy][row] = oldChoice;
							foreach (int pair in rowPairs[row])
							{
								plainText[copy][pair] = (sbyte) (candidates[row][oldChoice][pairCol[pair]] | 32);
							}
						}
					}
					//Neighbouring copies swap, the more often the better the hotter one scores
					if (sweep % 100 == 0)
					{
						for (copy = 0; copy + 1 < copies; copy++)
						{
							double  gain = (scores[copy + 1] - scores[copy]) * (1 / temperatures[copy] - 1 / temperatures[copy + 1]);
							if (gain >= 0 || random.NextDouble() < Math.Exp(gain))
							{
								int [] swapChoices = choices[copy];
								choices[copy] = choices[copy + 1];
								choices[copy + 1] = swapChoices;
								sbyte* swapPlain = plainText[copy];
								plainText[copy] = plainText[copy + 1];
								plainText[copy + 1] = swapPlain;
								int  swapScore = scores[copy];
								scores[copy] = scores[copy + 1];
								scores[copy + 1] = swapScore;
							}
						}
					}
					//allow other applications to continue to run after every 1000 sweeps
					if (shows && sweep % 1000 == 0)
					{
						lock (this)
						{
							if (searchNewBest)
							{
								Module1.setStatusText("Score " + Convert.ToString(searchBestScore) + ": " + string.Join(" ", searchBestKeywords));
								searchNewBest = false;
							}
						}
						Module1.setProgressValue(sweep / (sweeps / 100));
						Application.DoEvents();
					}
				}
				Module1.freeMemory(plainTexts);
			}
		}

		//The letters of a row keyword in the columns that the cipher uses, '-' in the others and '?' in
		//the column blank
		private string  usedLetters(string  word, int  row, bool [,] used, int  blank)
		{
			System.Text.StringBuilder letters = new System.Text.StringBuilder();
			for (int i = 0; i < gridWidth; i++)
			{
				letters.Append(i == blank ? '?' : used[row, i] ? word[i] : '-');
			}
			return letters.ToString();
		}

		//A word's score is ten times the natural logarithm of its probability, which Zipf's law puts at
		//0.1 / its place in the language's list of common words, most common first; a dictionary word
		//that is not on the list counts as the unlistedRank-th, and a letter in no word takes off missScore.
		//After another word, a word's probability is how often the pair stands in the language's word
		//pairs per use of the first word, or, for a pair not found there, backOff times its own.
		private const int  unlistedRank = 30000;
		private const int  missScore = 60;
		private static readonly int  unlistedScore = rankScore(unlistedRank);
		private static readonly int  backOffScore = (int) Math.Round(10 * Math.Log(0.4));
		//The score of each word end in the word list for scoring (Globals.Trie), by node
		private int [] wordScores;
		//The score of each two-letter word, which the word list for scoring leaves out; 0 if none
		private int [,] twoLetterScores;
		//The word pairs, a hash table of both words' ids (see wordId) and the pair's score
		private long [] pairKeys;
		private int [] pairScores;

		private static int  rankScore(int  rank)
		{
			return (int) Math.Round(10 * Math.Log(0.1 / rank));
		}

		//A word's id: its node in the word list for scoring, or past the nodes for a two-letter word;
		//-1 if it is no word there
		private int  wordId(string  word)
		{
			int [,] trie = Globals.Trie;
			int  node;
			if (! Regex.IsMatch(word, "^[a-z][a-z]+$"))
			{
				return -1;
			}
			if (word.Length == 2)
			{
				return twoLetterScores[word[0] - 'a', word[1] - 'a'] != 0 ? trie.GetLength(0) + (word[0] - 'a') * 26 + word[1] - 'a' : -1;
			}
			node = word[0] - 'a';
			for (int i = 1; i < word.Length && node != Module1.trieNoChild; i++)
			{
				node = trie[node, word[i] - 'a'];
			}
			return node != Module1.trieNoChild && trie[node, Module1.trieWordEnd] == 1 ? node : -1;
		}

		//The key of a pair of word ids in the hash table of word pairs; never 0, which marks an empty place
		private static long  pairKey(int  first, int  second)
		{
			return ((long) (first + 1) << 32) | (uint) second;
		}

		//The place of a pair of word ids in the hash table of word pairs: the pair's own place, or the
		//empty place where it would go
		private int  pairPlace(int  first, int  second)
		{
			long  key = pairKey(first, second);
			int  place = (int) ((ulong) (key * -7046029254386353131L) >> 40) & (pairKeys.Length - 1);
			while (pairKeys[place] != 0 && pairKeys[place] != key)
			{
				place = (place + 1) & (pairKeys.Length - 1);
			}
			return place;
		}

		//Reads the two-letter words of the language's dictionary, the language's list of common words,
		//Language\<language>\WordFrequency.txt, one word a line, most common first, and its word pairs,
		//Language\<language>\WordPairs.txt, a line "first second pairCount firstWordCount"
		private void  loadWordScores(string  language)
		{
			int [,] trie = Globals.Trie;
			int  rank = 0;
			int  node;
			int  i;
			wordScores = new int[trie.GetLength(0)];
			for (i = 0; i < wordScores.Length; i++)
			{
				wordScores[i] = unlistedScore;
			}
			twoLetterScores = new int[26, 26];
			pairKeys = new long[1];
			foreach (string fileName in new string[] {"\\NonPat2.txt", "\\Patt2.txt"})
			{
				string path = Options.getDefaultDictionaryPath() + "\\" + language + fileName;
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						string twoLetters = line.Trim().ToLower();
						if (twoLetters.Length == 2 && (uint) (twoLetters[0] - 'a') < 26u && (uint) (twoLetters[1] - 'a') < 26u)
						{
							twoLetterScores[twoLetters[0] - 'a', twoLetters[1] - 'a'] = unlistedScore;
						}
					}
				}
			}
			string frequencyFile = Options.getDefaultLanguagePath() + "\\" + language + "\\WordFrequency.txt";
			if (File.Exists(frequencyFile))
			{
				foreach (string line in File.ReadAllLines(frequencyFile))
				{
					string listed = line.Trim().ToLower();
					rank++;
					node = wordId(listed);
					if (node < 0)
					{
						continue;
					}
					if (listed.Length == 2)
					{
						if (twoLetterScores[listed[0] - 'a', listed[1] - 'a'] == unlistedScore)
						{
							twoLetterScores[listed[0] - 'a', listed[1] - 'a'] = rankScore(rank);
						}
					}
					else if (wordScores[node] == unlistedScore)
					{
						wordScores[node] = rankScore(rank);
					}
				}
			}
			string pairFile = Options.getDefaultLanguagePath() + "\\" + language + "\\WordPairs.txt";
			if (File.Exists(pairFile))
			{
				string [] lines = File.ReadAllLines(pairFile);
				i = 1;
				while (i < lines.Length * 2)
				{
					i *= 2;
				}
				pairKeys = new long[i];
				pairScores = new int[i];
				foreach (string line in lines)
				{
					string [] pair = line.Split(' ');
					int  first = pair.Length == 4 ? wordId(pair[0]) : -1;
					int  second = first < 0 ? -1 : wordId(pair[1]);
					if (second >= 0)
					{
						int  place = pairPlace(first, second);
						pairKeys[place] = pairKey(first, second);
						pairScores[place] = (int) Math.Round(10 * Math.Log(double.Parse(pair[2]) / double.Parse(pair[3])));
					}
				}
			}
		}

		//The score of a word, by its id and its own score, after the word whose id is previous (-1 for none)
		private int  followScore(int  previous, int  word, int  score)
		{
			if (previous < 0)
			{
				return score;
			}
			int  place = pairPlace(previous, word);
			return pairKeys[place] != 0 ? pairScores[place] : score + backOffScore;
		}

		//Scores a plaintext by the best way to split it into dictionary words, each scoring by how common
		//it is after the word before it (see rankScore), a letter in no word taking off missScore. Words of
		//three letters or more are read from the word list for scoring, two-letter words from
		//twoLetterScores. best holds the best score of each beginning of the plaintext and last the id of its
		//last word (see wordId), length + 1 entries each; each beginning keeps only its best split.
		private unsafe int  segmentScore(sbyte* plain, int  length, int [] best, int [] last)
		{
			int [,] trie = Globals.Trie;
			int  width = Module1.trieWordEnd + 1;
			int  twoLetterIds = trie.GetLength(0);
			int  i;
			int  j;
			int  node;
			int  wordScore;
			for (i = 1; i <= length; i++)
			{
				best[i] = int.MinValue;
			}
			last[0] = -1;
			fixed (int* nodes = &trie[0, 0])
			{
				for (i = 0; i < length; i++)
				{
					if (best[i] - missScore > best[i + 1])
					{
						best[i + 1] = best[i] - missScore;
						last[i + 1] = -1;
					}
					wordScore = i + 1 < length ? twoLetterScores[plain[i] - 97, plain[i + 1] - 97] : 0;
					if (wordScore != 0)
					{
						node = twoLetterIds + (plain[i] - 97) * 26 + plain[i + 1] - 97;
						wordScore = best[i] + followScore(last[i], node, wordScore);
						if (wordScore > best[i + 2])
						{
							best[i + 2] = wordScore;
							last[i + 2] = node;
						}
					}
					node = plain[i] - 97;
					for (j = i + 1; j < length; j++)
					{
						node = nodes[node * width + plain[j] - 97];
						if (node == Module1.trieNoChild)
						{
							break;
						}
						if (j - i >= 2 && nodes[node * width + Module1.trieWordEnd] == 1)
						{
							wordScore = best[i] + followScore(last[i], node, wordScores[node]);
							if (wordScore > best[j + 1])
							{
								best[j + 1] = wordScore;
								last[j + 1] = node;
							}
						}
					}
				}
			}
			return best[length];
		}

        private string  getSearchExpression(string  searchText)
		{
			
			//Sure word begins at start of line and last letter at the end!
			string  modText;
			string  expression;
			
			// Anchoring makes the pattern match whole dictionary lines only, so a word must be
			// exactly gridWidth letters.
			modText = "^" + searchText + "$";
			
			//Unknown letters match any letter
			expression = modText.Replace("-", "[A-Z]");
			
			return expression;
            }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtTip = new System.Windows.Forms.TextBox();
            this.lblTip = new System.Windows.Forms.Label();
            this.lblLangInfo = new System.Windows.Forms.Label();
            this.btnTipLocation = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.chkShowRepeatedPairs = new System.Windows.Forms.CheckBox();
            this.lblTipLocation = new System.Windows.Forms.Label();
            this.cmbGrandpreTipLocation = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtCipherLocation = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // lblTip
            //
            this.lblTip.AutoSize = true;
            this.lblTip.Location = new System.Drawing.Point(5, 27);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(22, 13);
            this.lblTip.Text = "Tip";
            //
            // txtTip
            //
            this.txtTip.Location = new System.Drawing.Point(33, 24);
            this.txtTip.Name = "txtTip";
            this.txtTip.Size = new System.Drawing.Size(232, 20);
            this.txtTip.TabIndex = 1;
            //
            // chkShowRepeatedPairs
            //
            this.chkShowRepeatedPairs.AutoSize = true;
            this.chkShowRepeatedPairs.BackColor = System.Drawing.SystemColors.Control;
            this.chkShowRepeatedPairs.Checked = false;
            this.chkShowRepeatedPairs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowRepeatedPairs.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkShowRepeatedPairs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkShowRepeatedPairs.Location = new System.Drawing.Point(15, 60);
            this.chkShowRepeatedPairs.Name = "chkShowRepeatedPairs";
            this.chkShowRepeatedPairs.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkShowRepeatedPairs.Size = new System.Drawing.Size(129, 17);
            this.chkShowRepeatedPairs.TabIndex = 2;
            this.chkShowRepeatedPairs.Text = "Only show locations containing repeated pairs";
            this.chkShowRepeatedPairs.UseVisualStyleBackColor = true;
            //
            // btnTipLocation
            //
            this.btnTipLocation.Location = new System.Drawing.Point(91, 96);
            this.btnTipLocation.Name = "btnTipLocation";
            this.btnTipLocation.Size = new System.Drawing.Size(80, 30);
            this.btnTipLocation.TabIndex = 3;
            this.btnTipLocation.Text = "Locate tip";
            this.btnTipLocation.UseVisualStyleBackColor = true;
            this.btnTipLocation.Click += new System.EventHandler(this.btnTipLocation_Click);
            //
            // lblTipLocation
            //
            this.lblTipLocation.AutoSize = true;
            this.lblTipLocation.Location = new System.Drawing.Point(53, 148);
            this.lblTipLocation.Name = "lblTipLocation";
            this.lblTipLocation.Size = new System.Drawing.Size(62, 13);
            this.lblTipLocation.Text = "Tip location";
            //
            // cmbGrandpreTipLocation
            //
            this.cmbGrandpreTipLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGrandpreTipLocation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmbGrandpreTipLocation.FormattingEnabled = true;
            this.cmbGrandpreTipLocation.Location = new System.Drawing.Point(122, 145);
            this.cmbGrandpreTipLocation.Name = "cmbGrandpreTipLocation";
            this.cmbGrandpreTipLocation.Size = new System.Drawing.Size(73, 21);
            this.cmbGrandpreTipLocation.TabIndex = 4;
            this.cmbGrandpreTipLocation.SelectedIndexChanged += new System.EventHandler(this.cmbGrandpreTipLocation_SelectedIndexChanged);
            //
            // txtCipherLocation
            //
            this.txtCipherLocation.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.txtCipherLocation.Location = new System.Drawing.Point(12, 177);
            this.txtCipherLocation.Multiline = true;
            this.txtCipherLocation.Name = "txtCipherLocation";
            this.txtCipherLocation.ReadOnly = true;
            this.txtCipherLocation.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtCipherLocation.Size = new System.Drawing.Size(252, 56);
            this.txtCipherLocation.WordWrap = false;
            this.txtCipherLocation.TabStop = false;
            //
            // lblLangInfo
            //
            this.lblLangInfo.AutoSize = true;
            this.lblLangInfo.Location = new System.Drawing.Point(10, 270);
            this.lblLangInfo.Name = "lblLangInfo";
            this.lblLangInfo.Size = new System.Drawing.Size(232, 200);
            this.lblLangInfo.Text = "It is recommended to use the 'EnglishSml' language file.";
            this.lblLangInfo.Visible = false;
            //
            // cmdOK
            //
            this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
            this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Enabled = false;
            this.cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdOK.Location = new System.Drawing.Point(36, 295);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdOK.Size = new System.Drawing.Size(80, 30);
            this.cmdOK.TabIndex = 10;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            //
            // cmdCancel
            //
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(164, 295);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancel.Size = new System.Drawing.Size(80, 30);
            this.cmdCancel.TabIndex = 11;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.cmbGrandpreTipLocation);
            this.groupBox1.Controls.Add(this.lblTipLocation);
            this.groupBox1.Controls.Add(this.btnTipLocation);
            this.groupBox1.Controls.Add(this.lblTip);
            this.groupBox1.Controls.Add(this.txtTip);
            this.groupBox1.Controls.Add(this.txtCipherLocation);
            this.groupBox1.Controls.Add(this.chkShowRepeatedPairs);
            this.groupBox1.Location = new System.Drawing.Point(5, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(276, 243);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "Tip details";
            //
            // Grandpre
            //
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(284, 340);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblLangInfo);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Name = "Grandpre";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Grandpre Tip Locator";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            //Remember settings for next time
            setLastUsedTip(txtTip.Text);
            // This stores the index in the list, not the 1-based cipher position shown to the
            // user.
            setLastUsedTipLocation(cmbGrandpreTipLocation.SelectedIndex);
            setLastUsedListCount(cmbGrandpreTipLocation.Items.Count);
            setLastUsedShowRepeatedPairs(chkShowRepeatedPairs.Checked);
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnTipLocation_Click(object sender, EventArgs e)
        {
            if (txtTip.Text.Length == 0)
            {
                MessageBox.Show("No tip entered.\nPlease enter a tip and try again.\n", "Grandpre Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                cmbGrandpreTipLocation.Items.Clear();
                // Every search starts afresh: the first location found is picked, and none found
                // leaves nothing that OK could store
                isFirstAccess = findTipLocations(true);
                if (isFirstAccess)
                {
                    cmdOK.Enabled = false;
                    MessageBox.Show("Valid tip location not found.", "Grandpre Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void cmbGrandpreTipLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Show cipher pairs at the selected location with the tip letters beneath
            System.Text.StringBuilder locationText = new System.Text.StringBuilder();
            string space = " ";
            int tipLocation = Convert.ToInt32(cmbGrandpreTipLocation.SelectedItem);
            int cipherPosn;
            int tipPosn;

            // tipLocation is 1-based, so the loop starts at tipLocation-1 and shows one pair per
            // tip letter.
            for (cipherPosn = tipLocation - 1; cipherPosn < tipText.Length * 2 + tipLocation - 1; cipherPosn += 2)
            {
                locationText.Append(cipherText.Substring(cipherPosn, 2));
                locationText.Append(space);
            }
            locationText.Append("\r\n");

            // An even 1-based location is an odd 0-based offset, so the letter row is shifted by
            // the extra characters to keep tip letters under their pairs.
            if (tipLocation % 2 == 0)
            {
                locationText.Append(space);
                locationText.Append(tipText.ToLower().Substring(0, 1));
                locationText.Append(space);
            }

            for (tipPosn = 0; tipPosn < tipText.Length; tipPosn++)
            {
                // Each letter is followed by two spaces to match the three-character "nn " width
                // of each pair above it.
                locationText.Append(tipText.ToLower().Substring(tipPosn, 1));
                locationText.Append(space);
                locationText.Append(space);
            }

            txtCipherLocation.Text = locationText.ToString();
            // OK is enabled only after a location is picked, so the stored location index refers
            // to a real list entry.
            cmdOK.Enabled = true;
        }
	}
}
