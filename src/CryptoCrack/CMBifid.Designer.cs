using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;

namespace CryptoCrack
{
    public partial class CMBifid : System.Windows.Forms.Form
    {
        public TextBox txtTip;
        private Label lblTip;
        private Button btnTipLocation;
        public Button cmdCancel;
        public Button cmdOK;
        private Label lblTipLocation;
        private GroupBox groupBox1;
        private Label lblPeriod;
        private TextBox txtCipherLocation;
        public CheckBox chkShowTable;
        public ComboBox cmbCMBifidPeriod;
        public ComboBox cmbCMBifidTipLocation;

        private System.ComponentModel.Container components = null;
        
        #region CMBifid()

        /*
        * *************************************************************************
        * 
        *		CMBifid:
        *
        *		This is the default constructor to initialise the 
        *		contained GUI elements.
        *
        * *************************************************************************
        */

        public CMBifid()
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

        #endregion

        #region Dispose

        /*
        * *************************************************************************
        * 
        *		Dispose:
        *
        *		This code is used to clean any resources being used.
        *
        * *************************************************************************
        */
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected unsafe override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        #endregion

        #region solveCMBifid

        /*
       * *************************************************************************
       * 
       *		solveCMBifid:
       *
       *		This code is used to solve a CM Bifid cipher using the given
       *      period, tip location and optional left and right keywords.
       *
       * *************************************************************************
       */

        public unsafe void solveCMBifid
            (
            string      originalCipher, 
            int         period, 
            int         tipLocation, 
            string      userKeyword,
            int         parentLeft,
            int         parentTop
            )
        {
            int possibleRightKeyCount = 0, possibleLeftKeyCount = 0;

            # region Split the user keywords

            string[] userKeys;
            if (userKeyword.Length == 0)
            {
                userKeys = new string[2];
                userKeys[0] = "";
                userKeys[1] = "";
            }
            else
            {
                userKeyword = userKeyword.ToUpper();
                // A run of delimiters, as the comma and space of "left key, right key", splits once
                userKeys = System.Text.RegularExpressions.Regex.Split(userKeyword, @"[ ,:\-/\\]+");

                // Exit function if more than two keywords has been entered.
                if (userKeys.GetUpperBound(0) > 1)
                {
                    MessageBox.Show("A maximum of two keywords must be entered;\nleft key, right key",
                        "CM Bifid Solver", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Exit function if missing required comma to indicate first user keyword only.
                if (userKeys.GetUpperBound(0) < 1)
                {
                    MessageBox.Show("Two keywords must be entered; left key, right key" +
                        "\nor use ',' for unknown key",
                        "CM Bifid Solver", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            #endregion

            #region Begin CM Bifid Solver

            // Setup the original cipher.
            sbyte* originalCipherPtr, cipherEndPtr, plainBuffer;
            IntPtr cipherIntPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(originalCipher);
            originalCipherPtr = (sbyte*)cipherIntPtr.ToPointer();
            cipherEndPtr = originalCipherPtr;
            if (*originalCipherPtr != '\0')
            {
                do
                {
                    cipherEndPtr += 1;
                } while (*cipherEndPtr != 0);
            }
            cipherLength = (int)(cipherEndPtr - originalCipherPtr);

            // Allocate memory for the plain text to be used.
            cipherPtr = originalCipherPtr;
            plainBuffer = (sbyte*)(Module1.allocateMemory((uint)(cipherLength + 1)));

            Module1.beginSolve();

            // Set up the plain text properly
            plainPtr = plainBuffer;

            // Setup the keyed alphabets.
            createKeyedAlphabets(userKeys);

            // Initialise globals for use in performing CMBifid.
            bestKeyLeft = "";
            bestKeyRight = "";

            if (userKeys[0].Length > 0 && userKeys[1].Length > 0)
            {
                setLastUsedShowTable(false);
                createKeyedAlphabets(userKeys);
                possibleLeftKeyCount = searchDictionary(possibleKeysLeft, userKeys[0], 0);
                possibleRightKeyCount = searchDictionary(possibleKeysRight, userKeys[1], 1);
            }
            else if (isTipLocationValid(tipLocation))
            {
                if (Module1.isSolverRunning())
                {
                    Module1.setStatusText("Searching for cipher text keys");
                    possibleLeftKeyCount = searchDictionary(possibleKeysLeft, userKeys[0], 0);
                }

                if (Module1.isSolverRunning())
                {
                    Module1.setStatusText("Searching for plain text keys");
                    possibleRightKeyCount = searchDictionary(possibleKeysRight, userKeys[1], 1);
                }
            }

            if (Module1.isSolverRunning())
            {
                Module1.setStatusText("Searching for best matches");
                testPossibleKeywords(possibleLeftKeyCount, possibleRightKeyCount, userKeys[1]);
            }

            Module1.endSolve();

            // Clean up any used memory.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(originalCipherPtr));
            Module1.freeMemory(plainBuffer);
            #endregion

            #region Show CM Bifid Table

            if (getLastUsedShowTable())
            {
                showTable(parentLeft, parentTop, tipLocation);
            }

            #endregion
        }

        #endregion

        #region initialiseSetup

        /*
        * *************************************************************************
        * 
        *		initialiseSetup:
        *
        *		This code is used to initialise the CM Bifid GUI controls.
        *
        * *************************************************************************
        */

        public void initialiseSetup(string cipher)
        {
            cipherText = String.Copy(cipher);
            cipherLength = cipherText.Length;

            isFirstAccess = true;

            // Set up lastused values if any
            if (lastUsedTip.Length > 0)
            {
                this.txtTip.Text = lastUsedTip;    
                this.cmbCMBifidTipLocation.Items.Clear();     
                this.cmbCMBifidPeriod.Text = Convert.ToString(getLastUsedPeriod());

                findTipLocations(isFirstAccess, getLastUsedPeriod());
                isFirstAccess = false;

                if (this.cmbCMBifidTipLocation.Items.Count != lastUsedListCount)
                {
                    lastUsedListCount = 0;
                }
            }

            if (getLastUsedShowTable())
            {
                chkShowTable.Checked = true;
            }
            else
            {
                chkShowTable.Checked = false;
            }
        }

        #endregion

        #region getLastUsedTip

        /*
        * *************************************************************************
        * 
        *		getLastUsedTip:
        *
        *		This code gets the last used tip.
        *
        * *************************************************************************
        */

        public static string getLastUsedTip()
        {
            return lastUsedTip;
        }

        #endregion

        #region getLastUsedListCount

        /*
        * *************************************************************************
        * 
        *		getLastUsedListCount:
        *
        *		This code gets the number of tip locations last listed in cm Bifid.
        *
        * *************************************************************************
        */

        public static int getLastUsedListCount()
        {
            return lastUsedListCount;
        }

        #endregion

        #region getLastUsedTipLocation

        /*
        * *************************************************************************
        * 
        *		getLastUsedTipLocation:
        *
        *		This code is used to get the last used tip location.
        *
        * *************************************************************************
        */

        public static int getLastUsedTipLocation()
        {
            return lastUsedTipLocation;
        }

        #endregion

        #region getLastUsedShowTable

        /*
        * *************************************************************************
        * 
        *		getLastUsedShowTable:
        *
        *		This code gets the setting for showing the cm bifid table.
        *
        * *************************************************************************
        */

        public static bool getLastUsedShowTable()
        {
            return lastUsedShowTable;
        }

        #endregion

        #region getLastUsedPeriod

        /*
        * *************************************************************************
        * 
        *		getLastUsedPeriod:
        *
        *		This code gets the last used period.
        *
        * *************************************************************************
        */

        public static int getLastUsedPeriod()
        {
            return lastUsedPeriod;
        }

        #endregion

        #region initialiseCMBifidGrids
   
        /*
        * *************************************************************************
        * 
        *		initialiseCMBifidGrids:
        *
        *		This code resets the CM Bifid grids.
        *
        * *************************************************************************
        */

        private void initialiseCMBifidGrids()
        {
            int index, colCount;

            colCount = sameRowColumns.GetUpperBound(1) + 1;
            Array.Clear(sameRowColumns, 0, (sameRowColumns.GetUpperBound(0) + 1) * colCount); 

            index = 0;
            if (index <= sameRowColumns.GetUpperBound(1))
            {
                do
                {
                    sameRowColumns.SetValue("", 0, index);
                    sameRowColumns.SetValue("", 1, index);
                    index += 1;
                }  while (index <= sameRowColumns.GetUpperBound(1));
            }
        }

        #endregion

        #region setLastUsedTip

        /*
        * *************************************************************************
        * 
        *		setLastUsedTip:
        *
        *		This code is used to store the last used tip.
        *
        * *************************************************************************
        */

        void setLastUsedTip(string tip)
        {
            lastUsedTip = tip;
        }

        #endregion

        #region setLastUsedTipLocation

        /*
        * *************************************************************************
        * 
        *		setLastUsedTipLocation:
        *
        *		This code is used to set the last used tip location.
        *
        * *************************************************************************
        */

        void setLastUsedTipLocation(int tipLocation)
        {
            lastUsedTipLocation = tipLocation;
        }

        #endregion

        #region setLastUsedListCount

        /*
        * *************************************************************************
        * 
        *		setLastUsedListCount:
        *
        *		This code is used to store the last used list of tips.
        *
        * *************************************************************************
        */

        void setLastUsedListCount(int listCount)
        {
            lastUsedListCount = listCount;
        }

        #endregion

        #region Set Last Used Period

        /*
        * *************************************************************************
        * 
        *		setLastUsedPeriod:
        *
        *		This code is used to store the last used period setting.
        *
        * *************************************************************************
        */

        void setLastUsedPeriod(int period)
        {
            lastUsedPeriod = period;
        }

        #endregion

        #region setLastUsedShowTable

        /*
        * *************************************************************************
        * 
        *		setLastUsedShowTable:
        *
        *		This code is used to show CM Bifid table setting.
        *
        * *************************************************************************
        */

        void setLastUsedShowTable([MarshalAs(UnmanagedType.U1)] bool showTable)
        {
            lastUsedShowTable = showTable;
        }

        #endregion
       
        #region getLettersInSameRowCol

        /*
        * *************************************************************************
        * 
        *		getLettersInSameRowCol:
        *
        *		This code is used to return the letters that need to be in the
        *       same row / column for the specified side ('1' for right and '0' for left).
        *       (uppercase is row - lowercase is column). Returned parameter are
        *       'searchRowText' (rows) and 'searchColText' (columns).
        *
        * *************************************************************************
        */

        void getLettersInSameRowCol(int side, ref string searchRowText, ref string searchColText)
        {
            int letterIndex;
            int groupCount, groupIndex;
            string colLetters, rowLetters, groupText;
            colLetters = ""; rowLetters = "";

            searchRowText = "";
            searchColText = "";

            groupCount = 0;
            do
            {
                if (sameRowColumns.GetValue(0, groupCount).ToString().Length > 0
                    || sameRowColumns.GetValue(1, groupCount).ToString().Length > 0)
                {
                    groupCount += 1;
                }
            } while ((sameRowColumns.GetValue(0, groupCount).ToString().Length > 0 || 
                sameRowColumns.GetValue(1, groupCount).ToString().Length > 0)
                    && groupCount < sameRowColumns.GetUpperBound(1));

            groupIndex = 0;
            if (groupIndex < groupCount)
            {
                do
                {
                    rowLetters = "";
                    colLetters = "";
                    groupText = sameRowColumns.GetValue(side, groupIndex).ToString();
                    letterIndex = 0;
                    if (letterIndex < groupText.Length)
                    {
                        do
                        {
                            if (char.IsUpper(groupText, letterIndex))
                            {
                                rowLetters = rowLetters + groupText.Substring(letterIndex, 1);
                            }
                            else
                            {
                                colLetters = colLetters + groupText.Substring(letterIndex, 1);
                            }
                            letterIndex += 1;
                        } while (letterIndex < groupText.Length);
                    }

                    if (rowLetters.Length > 1)
                    {
                        searchRowText = searchRowText + " " + rowLetters;
                    }
                    if (colLetters.Length > 1)
                    {
                        searchColText = searchColText + " " + colLetters;
                    }
                    groupIndex = groupIndex + 1;
                } while (groupIndex < groupCount);
            }

            searchRowText = searchRowText.Trim();
            searchColText = searchColText.Trim();
        }

        #endregion

        #region createKeyedAlphabets

        /*
        * *************************************************************************
        * 
        *		createKeyedAlphabets:
        *
        *		This code is used to form either the left or right keyed
        *       alphabet for CMBifid testing. 
        *
        * *************************************************************************
        */

        void createKeyedAlphabets(Array userKeywords)
        {
            #region Setup variables

            string testKeyword;
            int altCount, keyIndex, dictIndex;
            int goodKeyCounter = 0;
            int wordCount = 0;
            int filePass, caseInt;
            string keyedAlphabet, dictionaryPath, defaultAlpha, language;
            string missingLetter, pairedLetter;
            int gridSizeRow;
            Encoding fileReadEncoding = System.Text.Encoding.Default;
            bool dictionaryLoaded = false;
            string filePath;
            string userKeyedAlphabet;
            string[] patternDictionary;
            int dictionarySize;
            int maxKeyLength;
            int minKeyLength;
            bool isPatternFile = false;

            defaultAlpha = "ABCDEFGHIKLMNOPQRSTUVWXYZ";

            #endregion

            #region Setup buildKeyWord length

            // Minimise number of dictionary files opened by 
            // setting keyword min and max length possible.
            minKeyLength = Options.getDefaultMinDictKeyLen(); 
            maxKeyLength = Options.getDefaultMaxDictKeyLen(); 

            // Generate the required length based on basis cipher square size.
            dictionarySize = Module1.countDictionaryWords(minKeyLength, maxKeyLength, true, true);

            #endregion

            #region Setup tempLength

            altCount = 0;
            keyIndex = 0;
            if (0 <= userKeywords.GetUpperBound(0))
            {
                do
                {
                    if (userKeywords.GetValue(keyIndex).ToString().Length > 0)
                    {
                        altCount += 1;
                    }
                    keyIndex = keyIndex + 1;
                } while (keyIndex <= userKeywords.GetUpperBound(0));
            }

            if (altCount == 2)
            {
                // No dictionary keywords
                keyedAlphabets = Array.CreateInstance(typeof(System.String), 2, 2);
            }
            else
            { 
                // Create dictionary base keyword, combinations of square alphabet and dictionary words
                keyedAlphabets = Array.CreateInstance(typeof(System.String), 2, altCount + dictionarySize);
            }

            #endregion

            missingLetter = Options.getDefaultMissingGridLetter();
            pairedLetter = Options.getDefaultPairedGridLetter();
            gridSizeRow = 5;

            #region Main

            keyIndex = 0;
            while (keyIndex <= userKeywords.GetUpperBound(0))
            {
                testKeyword = userKeywords.GetValue(keyIndex).ToString();
                //Check for base keywords
                if (testKeyword.Length > 0)
                {
                    int savedRouteCount = Module1.getRouteCount();
                    Module1.setRouteCount(48);
                    Array gridAddition = Array.CreateInstance(typeof(System.Int32), 48, 25);
                    Module1.getRoutes(gridSizeRow * gridSizeRow);
                    altCount = defaultAlpha.Length;
                    testKeyword = Module1.foldAccents(testKeyword);

                    if (testKeyword.Contains(missingLetter))
                        testKeyword = testKeyword.Replace(missingLetter, pairedLetter);

                    userKeyedAlphabet = getKeyedAlphabet(testKeyword, defaultAlpha);
                    keyedAlphabets.SetValue(testKeyword, 0, goodKeyCounter);
                    keyedAlphabets.SetValue(userKeyedAlphabet, 1, goodKeyCounter);
                    goodKeyCounter = goodKeyCounter + 1;
                    Module1.setRouteCount(savedRouteCount);
                }
                else
                {
                    if (!dictionaryLoaded)
                    { 
                        // Generate dictionary based words
                        Module1.setProgressMaximum(dictionarySize);
                        caseInt = Module1.getRouteCount();
                        Array gridMod = Array.CreateInstance(typeof(System.Int32), caseInt, 25);
                        Module1.getRoutes(gridSizeRow * gridSizeRow);
                        dictionaryPath = Options.getDefaultDictionaryPath();
                        language = Module1.getKeywordLanguage();
                        altCount = defaultAlpha.Length;
                        caseInt = minKeyLength;
                        while (caseInt <= maxKeyLength)
                        {
                            filePass = 0;

                            while (filePass < 2)
                            {
                                if (isPatternFile)
                                {
                                    filePath = dictionaryPath + "\\" + language + "\\Patt" +
                                        Convert.ToString(caseInt) + ".txt";
                                }
                                else
                                {
                                    filePath = dictionaryPath + "\\" + language + "\\NonPat" +
                                        Convert.ToString(caseInt) + ".txt";
                                }

                                Module1.setStatusText(filePath);

                                if (File.Exists(filePath))
                                {
                                    using (FileStream dictFile = File.OpenRead(filePath))
                                    {
                                        patternDictionary = File.ReadAllLines(filePath, fileReadEncoding);

                                        dictIndex = patternDictionary.GetLowerBound(0);
                                        while (dictIndex <= patternDictionary.GetUpperBound(0))
                                        {
                                            testKeyword = patternDictionary[dictIndex];
                                            testKeyword = Module1.foldAccents(testKeyword);
                                            if (testKeyword.Contains(missingLetter))
                                                testKeyword = testKeyword.Replace(missingLetter, pairedLetter);

                                            keyedAlphabet = getKeyedAlphabet(testKeyword, defaultAlpha);

                                            keyedAlphabets.SetValue(testKeyword, 0, goodKeyCounter);
                                            keyedAlphabets.SetValue(keyedAlphabet, 1, goodKeyCounter);
                                            goodKeyCounter++;

                                            wordCount++;
                                            if ((wordCount - ((wordCount / 800) * 800)) == 0)
                                            {
                                                Module1.setProgressValue(wordCount);
                                                System.Windows.Forms.Application.DoEvents();
                                            }

                                            dictIndex += 1;
                                        }
                                    }
                                }
                                isPatternFile = !isPatternFile;
                                
                                filePass += 1;
                            }

                            caseInt += 1;
                        }
                    }

                    dictionaryLoaded = true;
                }
                keyIndex += 1;
            }

            Module1.setStatusText("");

            Module1.setProgressValue(wordCount);

            System.Windows.Forms.Application.DoEvents();
            #endregion
        }

        #endregion

        #region decrypt

        /*
        * *************************************************************************
        * 
        *        decrypt:
        *
        *        This code is decrypting the cipher that was built when performing
        *        CM Bifid testing.                    
        *
        * *************************************************************************
        */

        unsafe void decrypt(string cipherSqr, string plainSqr, int gridSizeRow)
        {
            int plainRow, plainColumn, position;

            position = 0;
            if (0 < cipherLength)
            {
                do
                {
                    if (topRowIndicator.Substring(position, 1) == "r")
                    {
                        plainRow = cipherSqr.IndexOf(cipherTopRow.Substring(position, 1)) / gridSizeRow;
                    }
                    else
                    {
                        Math.DivRem(cipherSqr.IndexOf(cipherTopRow.Substring(position, 1)), gridSizeRow, out plainRow);
                    }

                    if (bottomRowIndicator.Substring(position, 1) == "r")
                    {
                        plainColumn = cipherSqr.IndexOf(cipherBottomRow.Substring(position, 1)) / gridSizeRow;
                    }
                    else
                    {
                        Math.DivRem(cipherSqr.IndexOf(cipherBottomRow.Substring(position, 1)), gridSizeRow, out plainColumn);                         
                    }

                    *(plainPtr + position) = (sbyte)(plainSqr[(plainRow * gridSizeRow) + plainColumn] + 32);
                    position = position + 1;
                } while (position < cipherLength);
            }

            *(plainPtr + position) = 0;
        }

        #endregion

        #region testPossibleKeywords

        /*
        * *************************************************************************
        * 
        *        testPossibleKeywords:
        *
        *        This code decrypts the cipher with every pair of possible cipher
        *        and plain squares, scores each plain text and keeps the best pair
        *        for the table and the main window.
        *
        * *************************************************************************
        */

        unsafe void testPossibleKeywords(int leftCount, int rightCount, string plainKey)
        {
            int leftIndex, rightIndex, score;
            int bestScore = int.MinValue;
            string bestPlain = "", bestKeywords = "";

            lowerCase = Options.getDefaultLowerCasePlaintext();
            isSucceeded = false;
            Module1.loadWordTrie(Module1.getPlaintextLanguage());
            Module1.setProgressMaximum(leftCount);

            leftIndex = 0;
            while (leftIndex < leftCount && Module1.isSolverRunning())
            {
                rightIndex = 0;
                while (rightIndex < rightCount)
                {
                    decrypt(possibleKeysLeft.GetValue(1, leftIndex).ToString(), possibleKeysRight.GetValue(1, rightIndex).ToString(), 5);
                    score = Module1.scorePlaintext(plainPtr);
                    if (score > bestScore)
                    {
                        bestScore = score;
                        bestPlain = new string(plainPtr);
                        bestKeyLeft = possibleKeysLeft.GetValue(1, leftIndex).ToString();
                        bestKeyRight = possibleKeysRight.GetValue(1, rightIndex).ToString();
                        bestKeywords = "Cipher keyword: " + possibleKeysLeft.GetValue(0, leftIndex).ToString() + " (" + bestKeyLeft + ")\r\n" +
                            "Plain keyword: " + possibleKeysRight.GetValue(0, rightIndex).ToString() + " (" + bestKeyRight + ")";
                        isSucceeded = true;
                    }
                    rightIndex += 1;
                }

                leftIndex += 1;
                Module1.setProgressValue(leftIndex);
                System.Windows.Forms.Application.DoEvents();
            }

            if (isSucceeded)
            {
                Module1.publishSolution(lowerCase ? bestPlain : bestPlain.ToUpper(), bestKeywords);
            }
        }

        #endregion

        #region showTable

        /*
        * *************************************************************************
        * 
        *        showTable:
        *
        *        This code is used to display the CM Bifid Table and possible keywords.
        *
        * *************************************************************************
        */

        void showTable(int parentLeft, int parentTop, int tipLocation)
        {
            StringBuilder tableBuilder;
            int tableCountA, tableCountB;                   // Both arrays
            int prepLoop;
            int groupLength, columnWidth, leftColumnWidth, rightColumnWidth;
            string blankCell, leftHeading, rightHeading;
            int keyIndex;
            uint leftCellsLeft;
            uint rightCellsLeft;
            int pairIndex, pairCount;

            Form2 tableForm = new Form2();                // For the CM Bifid display form
            Size formSize = new Size();

            // Resize the CM Bifid display form
            formSize.Width = 400; formSize.Height = 600;
            tableForm.Size = formSize;

            // Send to display
            tableForm.Text = "CM Bifid Table and Possible Keys";                // Window title
            tableForm.StartPosition = FormStartPosition.Manual;        // Set display location 
            tableForm.Left = parentLeft + 30;
            tableForm.Top = parentTop + 30;
           
            tableForm.Form2TextBox.Visible = true; //Load the text box

            #region Find how far to go to get number of matched pairs

            // find how many pairs are used
            pairCount = 0;
            columnWidth = 8;
            if (sameRowColumns.GetValue(0, 0).ToString().Length > 0)
            {
                do
                {
                    if (sameRowColumns.GetValue(1, pairCount).ToString().Length == 0)
                        break;
                    pairCount = pairCount + 1;
                    if (sameRowColumns.GetValue(0, pairCount).ToString().Length == 0)
                        break;
                } while (sameRowColumns.GetValue(1, pairCount).ToString().Length > 0 && pairCount < sameRowColumns.GetUpperBound(1));
            }

            // maximum length of string in column (8 is minimum)
            pairIndex = 0;
            if (0 < pairCount)
            {
                do
                {
                    if (sameRowColumns.GetValue(0, pairIndex).ToString().Length > columnWidth)
                        columnWidth = sameRowColumns.GetValue(0, pairIndex).ToString().Length;
                    pairIndex = pairIndex + 1;
                } while (pairIndex < pairCount);
            }
            #endregion

            #region Create the table 

            tableBuilder = new StringBuilder();
 
            tableBuilder = tableBuilder.AppendLine("Table from tip");
            tableBuilder = tableBuilder.AppendLine("Uppercase: common rows, Lowercase: common columns");
            tableBuilder = tableBuilder.AppendLine("CipherSq | PlainSq");
            tableBuilder = tableBuilder.Append('-', (columnWidth + 10));
            tableBuilder = tableBuilder.AppendLine();

            tableCountA = 0;
            if (0 < pairCount)
            {
                do
                {
                    groupLength = sameRowColumns.GetValue(0, tableCountA).ToString().Length;
                    tableBuilder = tableBuilder.Append(' ', columnWidth - groupLength);
                    tableBuilder = tableBuilder.Append(sameRowColumns.GetValue(0, tableCountA).ToString());
                    tableBuilder = tableBuilder.Append(' ');
                    tableBuilder = tableBuilder.Append("|");
                    tableBuilder = tableBuilder.Append(' ');
                    tableBuilder = tableBuilder.AppendLine(sameRowColumns.GetValue(1, tableCountA).ToString());
                    tableCountA = tableCountA + 1;
                } while (tableCountA < pairCount);
            }
            tableBuilder = tableBuilder.AppendLine();
            #endregion

            #region Create the best keyword table

            // Show table from best pair only if found
            blankCell = ". ";
            if (bestKeyRight.Length > 0 && bestKeyLeft.Length > 0)
            {
                tableBuilder = tableBuilder.AppendLine("Table from best match");

                tableCountA = 0;
                do
                {
                    tableCountB = tableCountA;

                    leftCellsLeft = 5; // Cipher square
                    do
                    {
                        if (bestKeyLeft.Substring(tableCountB, 1) != null)
                        {
                            tableBuilder = tableBuilder.Append(bestKeyLeft.Substring(tableCountB, 1)); tableBuilder = tableBuilder.Append(' ');
                        }
                        else
                        {
                            tableBuilder = tableBuilder.Append(blankCell);
                        }
                        tableCountB = tableCountB + 1;
                        leftCellsLeft--;
                    } while (leftCellsLeft > 0);

                    tableBuilder = tableBuilder.Append("|"); tableBuilder = tableBuilder.Append(' ');
                    
                    tableCountB = tableCountA;
                    rightCellsLeft = 5;
                    do
                    {
                        if (bestKeyRight.Substring(tableCountB, 1) != null)
                        {
                            tableBuilder = tableBuilder.Append(bestKeyRight.Substring(tableCountB, 1)); tableBuilder = tableBuilder.Append(' ');
                        }
                        else
                        {
                            tableBuilder = tableBuilder.Append(blankCell);
                        }
                        tableCountB += 1;
                        rightCellsLeft--;
                    } while (rightCellsLeft > 0);

                    tableBuilder = tableBuilder.AppendLine();
                    tableCountA = tableCountB;
                } while(tableCountB < 25);

                tableBuilder = tableBuilder.AppendLine();

            }
            #endregion

            #region Create possible keywords lists

            // Set up the headings
            leftHeading = "Cipher keywords"; rightHeading = "Plain keywords";

            // Find out how many total keys
            prepLoop = getNumberOfKeys(possibleKeysLeft); tableCountB = getNumberOfKeys(possibleKeysRight);

            // store the output sizes
            leftColumnWidth = leftHeading.Length + 3;
            if (prepLoop >= 0)
                if ((possibleKeysLeft.GetValue(0, prepLoop).ToString().Length + 3) > leftColumnWidth)
                    leftColumnWidth = possibleKeysLeft.GetValue(0, prepLoop).ToString().Length + 3;

            rightColumnWidth = rightHeading.Length + 3;
            if (tableCountB >= 0)
                if ((possibleKeysRight.GetValue(0, tableCountB).ToString().Length + 3) > rightColumnWidth)
                    rightColumnWidth = possibleKeysRight.GetValue(0, tableCountB).ToString().Length + 3;
            
            // Sent headings to the output
            tableBuilder = tableBuilder.Append(leftHeading); tableBuilder = tableBuilder.Append(' ', leftColumnWidth - leftHeading.Length); 
            tableBuilder = tableBuilder.Append(rightHeading); tableBuilder = tableBuilder.AppendLine();
            tableBuilder = tableBuilder.AppendLine();

            // Begin the loop
            keyIndex = 0;
            while (keyIndex <= prepLoop || keyIndex <= tableCountB)
            {
                if (keyIndex <= prepLoop)
                {
                    tableBuilder = tableBuilder.Append(possibleKeysLeft.GetValue(0, keyIndex).ToString());
                    tableBuilder = tableBuilder.Append(' ', leftColumnWidth - possibleKeysLeft.GetValue(0, keyIndex).ToString().Length);
                }
                else
                {
                    tableBuilder = tableBuilder.Append(' ', leftColumnWidth);
                }
                if (keyIndex <= tableCountB)
                {
                    tableBuilder = tableBuilder.Append(possibleKeysRight.GetValue(0, keyIndex).ToString());
                    tableBuilder = tableBuilder.Append(' ', (rightColumnWidth - possibleKeysRight.GetValue(0, keyIndex).ToString().Length));
                }
                tableBuilder = tableBuilder.AppendLine();

                tableCountA = 0;
                do
                {
                    if (keyIndex <= prepLoop)
                    {
                        tableBuilder = tableBuilder.Append(possibleKeysLeft.GetValue(1, keyIndex).ToString().Substring(tableCountA, 5));
                        tableBuilder = tableBuilder.Append(' ', (leftColumnWidth - 5));
                    }
                    else
                    {
                        tableBuilder = tableBuilder.Append(' ', leftColumnWidth);
                    }
                    if (keyIndex <= tableCountB)
                    {
                        tableBuilder = tableBuilder.Append(possibleKeysRight.GetValue(1, keyIndex).ToString().Substring(tableCountA, 5));
                        tableBuilder = tableBuilder.Append(' ', (rightColumnWidth - 5));
                    }
                    tableBuilder = tableBuilder.AppendLine();
                    tableCountA = tableCountA + 5;

                } while (tableCountA < 25);
                tableBuilder = tableBuilder.AppendLine();
                keyIndex = keyIndex + 1;
            }
            #endregion
            
            tableBuilder.ToString();

            #region Display the table

            tableForm.Form2TextBox.Text = tableBuilder.ToString();
            tableForm.Show();
            tableForm.Form2TextBox.DeselectAll();

            #endregion
        }

        #endregion

        #region rearrangeCipher
        
        /*
        * *************************************************************************
        * 
        *		rearrangeCipher:
        *
        *		This code is used to rearrange the cipher text into a top row
        *       and a bottom row for each period block. For odd periods, the
        *       middle letter of each block is added to both rows.
        *       
        * *************************************************************************
        */

        void rearrangeCipher(int period)
        {
            int cipherPosn, halfBlock;
            uint cellsLeft;
            int blockCount = 0;
            int partialLength;
            ushort asciiChar, asciiChart, asciiCharm, asciiCharn, asciiCharp;
            cipherPosn = 0;
            cipherTopRow = "";
            cipherBottomRow = "";

            if (0 < cipherLength / period)
            {
                halfBlock = period / 2;
                do
                {
                    if (0 < halfBlock)
                    {
                        cellsLeft = (uint)halfBlock; 
                        do
                        {
                            cipherTopRow = cipherTopRow + cipherText[cipherPosn];
                            asciiChar = cipherText[cipherPosn];
                            cipherPosn = cipherPosn + 1;
                            cipherTopRow = cipherTopRow + (char)asciiChar;
                            cellsLeft--;
                        } while (cellsLeft > 0);
                    }
                    if (periodIsOdd)
                    {
                        cipherTopRow = cipherTopRow + cipherText[cipherPosn];
                        asciiChart = cipherText[cipherPosn];
                        cipherPosn = cipherPosn + 1;
                        cipherBottomRow = cipherBottomRow + (char)asciiChart;      // Make it bottom for odd sized arrays
                    }
                    if (0 < halfBlock)
                    {
                        cellsLeft = (uint)halfBlock;
                        do
                        {
                            cipherBottomRow = cipherBottomRow + cipherText[cipherPosn];
                            asciiCharm = cipherText[cipherPosn];
                            cipherPosn = cipherPosn + 1;
                            cipherBottomRow = cipherBottomRow + (char)asciiCharm;
                            cellsLeft--;
                        } while (cellsLeft > 0);
                    }
                    blockCount = blockCount + 1;
                } while (blockCount < cipherLength / period);
            }

            partialLength = cipherLength % period;

            halfBlock = partialLength / 2;
            if (0 < halfBlock)
            {
                cellsLeft = (uint)halfBlock;
                do
                {
                    cipherTopRow = cipherTopRow + cipherText[cipherPosn];
                    asciiCharn = cipherText[cipherPosn];
                    cipherPosn = cipherPosn + 1;
                    cipherTopRow = cipherTopRow + (char)asciiCharn;
                    cellsLeft--;
                } while (cellsLeft > 0);
            }
            if (partialLength % 2 == 1)
            {
                cipherTopRow = cipherTopRow + cipherText[cipherPosn];
                asciiCharp = cipherText[cipherPosn];
                cipherPosn = cipherPosn + 1;
                cipherBottomRow = cipherBottomRow + (char)asciiCharp;
            }
            if (0 < halfBlock)
            {
                cellsLeft = (uint)halfBlock;
                do
                {
                    cipherBottomRow = cipherBottomRow + cipherText[cipherPosn];
                    asciiChar = cipherText[cipherPosn];
                    cipherPosn = cipherPosn + 1;
                    cipherBottomRow = cipherBottomRow + (char)asciiChar;
                    cellsLeft--;
                } while (cellsLeft > 0);
            }
            return;
        }

        #endregion

        #region createCoordinates

        /*
        * *************************************************************************
        * 
        *		createCoordinates:
        *
        *		This code is used to create the row ('r') and column ('c')
        *       indicators for the top and bottom cipher rows for CM Bifid testing.
        *       Since the bottomRowIndicator is as per odd or even period, this has to be calculated as well.
        *       
        * *************************************************************************
        */

        void createCoordinates(int period)
        {
            string sourceCoords = "rcrcrcrcrcrcrcrcrcrc";  // start with 'r'
            int topBlocksLeft, bottomBlocksLeft;
            
            topRowIndicator = "";
            bottomRowIndicator = "";
            int wholeBlocks = cipherLength / period;
            int partialLength = cipherLength % period;   // Get cipher length remainder if any

            if (0 < wholeBlocks)
            {
                topBlocksLeft = wholeBlocks;
                do
                {
                    topRowIndicator = topRowIndicator + sourceCoords.Substring(0, period);
                    topBlocksLeft -= 1;
                } while (topBlocksLeft > 0);
            }
            topRowIndicator = topRowIndicator + sourceCoords.Substring(0, partialLength);

            if (periodIsOdd)       //If the period is odd the bottom row starts one place on
            {
                if (0 < wholeBlocks)
                {
                    bottomBlocksLeft = wholeBlocks;
                    do
                    {
                        bottomRowIndicator = bottomRowIndicator + sourceCoords.Substring(1, period);
                        bottomBlocksLeft -= 1;
                    } while (bottomBlocksLeft > 0);
                }
                if (partialLength % 2 == 1)
                {
                    bottomRowIndicator = bottomRowIndicator + sourceCoords.Substring(1, partialLength);
                }
                else
                {
                    bottomRowIndicator = bottomRowIndicator + sourceCoords.Substring(0, partialLength);
                }
            }
            else
            {
                bottomRowIndicator = topRowIndicator.Substring(0, cipherLength - partialLength) + sourceCoords.Substring(partialLength % 2, partialLength);
            }
        }

        #endregion

        #region addLettersToTable

        /*
        * *************************************************************************
        * 
        *		addLettersToTable:
        *
        *		This code is used to update 'sameRowColumn' with any new letters.
        *
        * *************************************************************************
        */

         void addLettersToTable()
        {
            int colGroupIndex;
            int rowGroupIndex;
            bool sameColFound;
            bool sameRowFound = false;

            rowGroupIndex = 0;
            
            while ((sameRowColumns.GetValue(0, rowGroupIndex).ToString().Length > 0 || 
                sameRowColumns.GetValue(1, rowGroupIndex).ToString().Length > 0) && 
                rowGroupIndex < sameRowColumns.GetUpperBound(1))
            {
                if (sameRowFound)
                    break;

                if ((sameRowColumns.GetValue(0, rowGroupIndex)).ToString().Contains(cipherTopLetter) || 
                    sameRowColumns.GetValue(1, rowGroupIndex).ToString().Contains(plainGroup))
                {
                    if (sameRowColumns.GetValue(0, rowGroupIndex).ToString().Contains(cipherTopLetter) && 
                        !sameRowColumns.GetValue(1, rowGroupIndex).ToString().Contains(plainGroup))
                    {
                        sameRowColumns.SetValue(plainGroup + sameRowColumns.GetValue(1, rowGroupIndex).ToString(), 1, rowGroupIndex);
                    }

                    if (!sameRowColumns.GetValue(0, rowGroupIndex).ToString().Contains(cipherTopLetter) && 
                        sameRowColumns.GetValue(1, rowGroupIndex).ToString().Contains(plainGroup))
                    {
                        sameRowColumns.SetValue
                            (sameRowColumns.GetValue(0, rowGroupIndex).ToString() + cipherTopLetter, 0, rowGroupIndex);
                    }

                    sameRowFound = true;
                }

                rowGroupIndex = rowGroupIndex + 1;
            }

            if (!sameRowFound && rowGroupIndex < sameRowColumns.GetUpperBound(1))
            {
                sameRowColumns.SetValue(sameRowColumns.GetValue(0, rowGroupIndex).ToString() + cipherTopLetter, 0, rowGroupIndex);
                sameRowColumns.SetValue(sameRowColumns.GetValue(1, rowGroupIndex).ToString() + plainGroup, 1, rowGroupIndex);
            }

            colGroupIndex = 0;
            sameColFound = false;

            while ((sameRowColumns.GetValue(0, colGroupIndex).ToString().Length > 0 || 
                sameRowColumns.GetValue(1, colGroupIndex).ToString().Length > 0) && 
                colGroupIndex < sameRowColumns.GetUpperBound(1))
            {
                if (sameColFound)
                    break;

                if (sameRowColumns.GetValue(0, colGroupIndex).ToString().Contains(cipherBottomLetter) || 
                    sameRowColumns.GetValue(1, colGroupIndex).ToString().Contains(plainGroup.ToLower()))
                {
                    if (sameRowColumns.GetValue(0, colGroupIndex).ToString().Contains(cipherBottomLetter) && 
                        !sameRowColumns.GetValue(1, colGroupIndex).ToString().Contains(plainGroup.ToLower()))
                    {
                        sameRowColumns.SetValue
                            (sameRowColumns.GetValue(1, colGroupIndex).ToString() + plainGroup.ToLower(), 1, colGroupIndex);
                    }

                    if (!sameRowColumns.GetValue(0, colGroupIndex).ToString().Contains(cipherBottomLetter) && 
                        sameRowColumns.GetValue(1, colGroupIndex).ToString().Contains(plainGroup.ToLower()))
                    {
                        sameRowColumns.SetValue(
                            sameRowColumns.GetValue(0, colGroupIndex).ToString() + cipherBottomLetter, 0, colGroupIndex);
                    }

                    sameColFound = true;
                }

                colGroupIndex = colGroupIndex + 1;
            }

            if (!sameColFound && colGroupIndex < sameRowColumns.GetUpperBound(1))
            {
                sameRowColumns.SetValue(sameRowColumns.GetValue(0, colGroupIndex).ToString() + cipherBottomLetter, 0, colGroupIndex);
                sameRowColumns.SetValue(
                    sameRowColumns.GetValue(1, colGroupIndex).ToString() + plainGroup.ToLower(), 1, colGroupIndex);
            }
        }

        #endregion

        #region compressTable

        /*
        * *************************************************************************
        * 
        *		compressTable:
        *
        *		This code is used to compress 'sameRowColumn' any common letters together.
        *
        * *************************************************************************
        */
        
        void compressTable()
        {
            int groupCount, groupIndex;
            int side;

            groupCount = 0;

            while ((sameRowColumns.GetValue(0, groupCount).ToString().Length > 0 || 
                sameRowColumns.GetValue(1, groupCount).ToString().Length > 0) && 
                groupCount < sameRowColumns.GetUpperBound(1))
            {
                groupCount = groupCount + 1;
            }
            side = 0;

            do
            {
                groupIndex = groupCount - 1;
                if (groupIndex >= 0)
                {
                    do
                    {
                        var groupLetters = sameRowColumns.GetValue(side, groupIndex).ToString();
                        if (groupLetters.Length > 0)
                        {
                            for (var priorGroup = groupIndex - 1; priorGroup >= 0; priorGroup--)
                            {
                                if (sameRowColumns.GetValue(side, priorGroup).ToString().Length > 0)
                                {
                                    int letterIndex;
                                    bool hasSameLetter = false;
                                    for (letterIndex = 0; letterIndex < groupLetters.Length; letterIndex++)
                                    {
                                        if (sameRowColumns.GetValue(side, priorGroup).ToString().Contains(groupLetters.Substring(letterIndex, 1)))
                                        {
                                            hasSameLetter = true;
                                            break;
                                        }
                                    }

                                    if (hasSameLetter)
                                    {
                                        combineRows(groupIndex, priorGroup, groupCount);
                                        groupCount = groupCount - 1;
                                        priorGroup = 0;     // Ends the loop as the count decreases by one
                                    }
                                }
                            }
                        }
                        groupIndex = groupIndex - 1;
                    } while (groupIndex >= 0);
                }
                side = side + 1;
            } while (side < 2);

        }

        #endregion

        #region combineRows

        /*
        * *************************************************************************
        * 
        *		combineRows:
        *
        *		This code is used to combine two rows together, used in 'compressTable'.
        *
        * *************************************************************************
        */

        void combineRows(int source, int target, int maxRow)
        {
            int side, row;
            
            side = 0;

            do
            {
                int i;
                string copyString = sameRowColumns.GetValue(side, source).ToString();
                for (i = 0; i < copyString.Length; i++)
                {
                    if (!sameRowColumns.GetValue(side, target).ToString().Contains(copyString.Substring(i, 1)))
                    {
                        sameRowColumns.SetValue(
                            sameRowColumns.GetValue(side, target).ToString() + copyString[i],
                            side, target);
                    }
                }
                sameRowColumns.SetValue("", side, source);
                side = side + 1;
            } while (side < 2);

            // Shift the columns
            row = source;
            if (source < maxRow)
            {
                do
                {
                    int nextRow = row + 1;
                    sameRowColumns.SetValue(sameRowColumns.GetValue(0, nextRow).ToString(), 0, row);
                    sameRowColumns.SetValue(sameRowColumns.GetValue(1, nextRow).ToString(), 1, row);
                    row = nextRow;
                } while (row < maxRow);
            }
        }

        #endregion

        #region searchDictionary

        /*
        * *************************************************************************
        * 
        *		searchDictionary:
        *
        *		This code is used to perform a dictionary search based on the given
        *       cipher and plain key words.
        *
        * *************************************************************************
        */

        int searchDictionary(Array square, string givenKeyword, int side)
        {
            int i;
            string buildKeyWord;
            int possibleKeyCount, minKeyLength, cellPos;
            string language, keyWord2;
            int altCount;
            string backupkeyWord;
            Array routes;
             
            int maxKeyLength, route, routeCount;
            int savedRouteCount;
            int testedCount = 0;
            Encoding fileReadEncoding = System.Text.Encoding.Default;

                possibleKeyCount = 0;
                cellPos = 0; 

                #region Set up dictionary length to work with

            // Minimise number of dictionary files opened by 
            // setting keyword min and max length possible.
            minKeyLength = Options.getDefaultMinDictKeyLen(); 
            maxKeyLength = Options.getDefaultMaxDictKeyLen(); 

            // Generate the required length based on basis cipher square size.
            Module1.setProgressMaximum(Module1.countDictionaryWords(minKeyLength, maxKeyLength, true, true));
            savedRouteCount = Module1.getRouteCount();

                #endregion

                #region Allocate gridAddition according to Keyword condition

                // Allocate memory based upon whether base keyword was given.
                if (givenKeyword.Length > 0)
                {
                    routeCount = 48;
                    Module1.setRouteCount(48);
                }
                else
                {
                    routeCount = Module1.getRouteCount();
                }
                Array gridAddition = Array.CreateInstance(typeof(System.Int32), routeCount, 25);
                altCount = square.GetUpperBound(1) + 1;
                Array.Clear(square, 0, (square.GetUpperBound(0) + 1) * altCount);

                #endregion

                routes = Module1.getRoutes(5 * 5);

                //Get dictionary path in the path
                buildKeyWord = Options.getDefaultDictionaryPath(); //Use buildKeyWord temporarily
                language = Module1.getKeywordLanguage();

                string squareName;
               
                if (side == 0)
                    squareName = "Cipher";
                else
                    squareName = "Plain";

                // Process based upon whether base keyword was given.
                if (givenKeyword.Length > 0)
                {
                    givenKeyword = Module1.foldAccents(givenKeyword).Replace(Options.getDefaultMissingGridLetter(), Options.getDefaultPairedGridLetter());
                    keyWord2 = getKeyedAlphabet(givenKeyword, "ABCDEFGHIKLMNOPQRSTUVWXYZ");
                    if ((0 < square.GetUpperBound(1)))
                    {
                        square.SetValue(givenKeyword, 0, 0);
                        square.SetValue(keyWord2, 1, 0);
                        possibleKeyCount = 1;    //The first entry holds the keyed alphabet itself
                        Module1.setStatusText("Possible " + squareName + " keyword: " + givenKeyword);
                    }

                    // Perform transpositions to give all rotations of digrams.
                    buildKeyWord=keyWord2;
                    route = 1; 
                    if (1 < routeCount)
                    {
                        do
                        {
                            keyWord2 = "";
                            cellPos = 0;
                            do
                            {
                                keyWord2 = keyWord2 + buildKeyWord.Substring((int)routes.GetValue(route, cellPos),1);
                                cellPos = cellPos + 1;
                            } while (cellPos < (5 * 5));
                            if ((possibleKeyCount < square.GetUpperBound(1)))
                            {
                                square.SetValue(givenKeyword, 0, possibleKeyCount);
                                square.SetValue(keyWord2, 1, possibleKeyCount);
                                possibleKeyCount++;
                               Module1.setStatusText("Possible keyword: " + givenKeyword);
                            }
                            route++;
                        } while (route < routeCount);
                    }

                    Module1.setRouteCount(savedRouteCount);
                }
                else
                {
                    // test the keyed alphabets built from the dictionary words
                    for (i = 0; i <= keyedAlphabets.GetUpperBound(1); i++)
                    {
                        if (Module1.isSolverRunning())
                        {
                            backupkeyWord = keyedAlphabets.GetValue(1, i).ToString();
                            if (testKeyedAlphabet(backupkeyWord, 5, side))
                            {
                                if (possibleKeyCount < square.GetUpperBound(1))
                                {
                                    square.SetValue(keyedAlphabets.GetValue(0, i), 0, possibleKeyCount);
                                    square.SetValue(backupkeyWord, 1, possibleKeyCount);
                                    possibleKeyCount++;
                                    Module1.setStatusText("Possible " + squareName + " keyword: " + 
                                    keyedAlphabets.GetValue(0, i).ToString());
                                }
                            }
                            //Perform transpositions to give rotations of digrams.
                            keyWord2 = backupkeyWord;
                            route = 1;
                            if (1 < routeCount)
                            {
                                do
                                {
                                    backupkeyWord = "";
                                    cellPos = 0;
                                    do
                                    {
                                        backupkeyWord += keyWord2.Substring((int)routes.GetValue(route, cellPos), 1);
                                        cellPos++;
                                    } while (cellPos < ((5 * 5)));
                                    if (testKeyedAlphabet(backupkeyWord, 5, side))
                                    {
                                        if (possibleKeyCount < square.GetUpperBound(1))
                                        {
                                            square.SetValue(keyedAlphabets.GetValue(0, i), 0, possibleKeyCount);
                                            square.SetValue(backupkeyWord, 1, possibleKeyCount);
                                            possibleKeyCount = possibleKeyCount + 1;
                                            Module1.setStatusText("Possible " + squareName + " keyword: " + keyedAlphabets.GetValue(0, i).ToString());
                                        }
                                    }
                                    route = route + 1;
                                } while (route < routeCount);
                            }

                            // Update the progress count.
                            testedCount = testedCount + 1;
                            if ((testedCount - ((testedCount / 100) * 100)) == 0)
                            {
                                Module1.setProgressValue(testedCount);
                                System.Windows.Forms.Application.DoEvents(); //Code to display increments of testedCount.
                            }
                        }
                    }
                }

            Module1.setStatusText("");

            // Update the progress count.
            Module1.setProgressValue(testedCount);
            System.Windows.Forms.Application.DoEvents();

            return possibleKeyCount;
        }

        #endregion

        #region getNumberOfKeys
        /*
        * *************************************************************************
        * 
        *		getNumberOfKeys:
        *
        *		This code is used to get the index of the last possible keyword.
        *
        * *************************************************************************
        */

        int getNumberOfKeys(Array square)
        {
            int gridCounter = 0;
            if (square.GetValue(0, 0) != null)
            {
                while (gridCounter < square.GetUpperBound(1))
                {
                    gridCounter++;
                    if (square.GetValue(0, gridCounter) == null)
                        break;
                }
            }
            return gridCounter - 1;
        }

        #endregion

        #region testKeyedAlphabet

        /*
        * *************************************************************************
        * 
        *		testKeyedAlphabet:
        *
        *		This code is to test the main CM Bifid work for a dictionary word.
        *
        * *************************************************************************
        */

        bool testKeyedAlphabet(string keyedAlphabet, int gridSizeRow, int side)
        {
            string lettersInSameRow;
            int groupIndex;
            bool match;
            bool fits;

            fits = true;
            // Test all rows to see if rows in gridSizeRow is maintained.
            groupIndex = 0;
            if (0 < sameRowColumns.GetUpperBound(1))
            {
                do
                {
                    if (sameRowColumns.GetValue(side, groupIndex).ToString().Length > 1)
                    {
                        lettersInSameRow = sameRowColumns.GetValue(side, groupIndex).ToString();
                        int firstLine, letterIndex;
                        if (char.IsUpper(lettersInSameRow, 0))
                        {
                            firstLine = keyedAlphabet.IndexOf(lettersInSameRow.Substring(0, 1)) / gridSizeRow;
                        }
                        else
                        {
                            Math.DivRem(keyedAlphabet.IndexOf(lettersInSameRow.Substring(0, 1).ToUpper()), gridSizeRow, out firstLine);
                        }
                        letterIndex = 1;
                        if (1 < lettersInSameRow.Length)
                        {
                            do
                            {
                                if (char.IsUpper(lettersInSameRow, letterIndex))
                                {
                                    match = keyedAlphabet.IndexOf(lettersInSameRow.Substring(letterIndex, 1)) / gridSizeRow == firstLine;
                                }
                                else
                                {
                                    int remainder;
                                    Math.DivRem(keyedAlphabet.IndexOf(lettersInSameRow.Substring(letterIndex, 1).ToUpper()), gridSizeRow, out remainder);
                                    match = remainder == firstLine;
                                }
                                if (!match)
                                {
                                    fits = false;
                                    break;
                                }
                                letterIndex = letterIndex + 1;
                            } while (letterIndex < lettersInSameRow.Length);
                        }
                    }
                    groupIndex = groupIndex + 1;
                    if (groupIndex >= sameRowColumns.GetUpperBound(1))
                        break;
                } while (fits == true);
            }

            return fits;
        }
    #endregion

        #region findTipLocation
        /*
        * *************************************************************************
        * 
        *		findTipLocation:
        *
        *		This code is to determine the valid tip locations within the cipher.
        *
        * *************************************************************************
        */

        bool findTipLocations([MarshalAs(UnmanagedType.U1)] bool isFirstAccess, int period)
        {
            int startCipherPosn, letterIndex, offsetLength;
            string missingLetter, pairedLetter, upperTip;

            tipText = "";
            missingLetter = Options.getDefaultMissingGridLetter();
            pairedLetter = Options.getDefaultPairedGridLetter();
            upperTip = txtTip.Text.ToUpper().Replace(missingLetter, pairedLetter);
            letterIndex = 0;
            if (0 < upperTip.Length)
            {
                do
                {
                    if (upperTip[letterIndex] >= 65 && upperTip[letterIndex] <= 90)
                        tipText = tipText + upperTip[letterIndex];
                    letterIndex = letterIndex + 1;
                }
                while ((letterIndex < upperTip.Length));
            }

            periodIsOdd = (period % 2 == 1 ? true : false);

            rearrangeCipher(period);
            createCoordinates(period);

            startCipherPosn = 0;
            offsetLength = 1 - (tipText).Length;
            if (0 < cipherText.Length + offsetLength)
            {
                do
                {
                    if (isTipLocationValid(startCipherPosn))
                    {
                        cmbCMBifidTipLocation.Items.Add(Convert.ToString(startCipherPosn + 1));
                        if (isFirstAccess)
                        {
                            cmbCMBifidTipLocation.Text = Convert.ToString(startCipherPosn + 1);
                            isFirstAccess = false;
                        }
                    }
                    startCipherPosn = startCipherPosn + 1; 
                    offsetLength = 1 - (tipText).Length;

                } while (startCipherPosn < cipherText.Length + offsetLength);
            }

            return isFirstAccess;
        }

        #endregion

        #region isTipLocationValid
        /*
        * *************************************************************************
        * 
        *		isTipLocationValid:
        *
        *		This code is to test the main CM Bifid work of matching specific tip.
        *
        * *************************************************************************
        */
        bool isTipLocationValid(int startCipherPosn)
        {
            bool isValid = true;
            int cipherPosn, tipPosn;
            string tempTip;

            // Set up the temporary tip
            tempTip = (String.Copy(tipText));
            initialiseCMBifidGrids();
            // make compare squares for tip and cipher text
            cipherPosn = startCipherPosn; 
            tipPosn = 0;
            if (startCipherPosn < tipText.Length + startCipherPosn)
            {
                do
                {
                    plainGroup = tempTip.Substring(tipPosn, 1);

                    if (topRowIndicator.Substring(cipherPosn, 1) == "r")
                    {
                        cipherTopLetter = cipherTopRow.Substring(cipherPosn, 1);
                    }
                    else
                    {
                        cipherTopLetter = cipherTopRow.Substring(cipherPosn, 1).ToLower();
                    }

                    if (bottomRowIndicator.Substring(cipherPosn, 1) == "r")
                    {
                        cipherBottomLetter = cipherBottomRow.Substring(cipherPosn, 1);
                    }
                    else
                    {
                        cipherBottomLetter = cipherBottomRow.Substring(cipherPosn, 1).ToLower();
                    }

                    // Check to see if the letter needs to be added to the table
                    addLettersToTable();

                    cipherPosn = cipherPosn + 1;
                    tipPosn = tipPosn + 1;
                } while (cipherPosn < tipText.Length + startCipherPosn);
            }

            // Check table by compressing it
            compressTable();
            
           // Check it for possible letter set up
            if (!isTablePossible())
                isValid = false;

            return isValid;
        }
    #endregion
        #region isTablePossible
        /*
       * *************************************************************************
       * 
       *		isTablePossible:
       *
       *		This code is to test the main CM Bifid work of checking for impossible column
       *        and row states.  TRUE if all possible and FALSE if not.
       *
       * *************************************************************************
       */

        bool isTablePossible()
        {
            string group;
            int letterIndex;
            int side;
            int groupIndex;
            int upperCount, groupCount;
            bool tableIsPossible;
            tableIsPossible = true;

            groupCount = 0;
            upperCount = 0;
            while ((sameRowColumns.GetValue(0, groupCount).ToString().Length > 0 || sameRowColumns.GetValue(1, groupCount).ToString().Length > 0) && groupCount < sameRowColumns.GetUpperBound(1))
            {
                groupCount = groupCount + 1;
            }

            for (side = 0; side < 2 && tableIsPossible; side++)
            {
                for (groupIndex = groupCount - 1; groupIndex >= 0; groupIndex--)
                {
                    group = sameRowColumns.GetValue(side, groupIndex).ToString();

                    // too many letters in a row
                    if (group.Length > (5 * 2))
                    {
                        tableIsPossible = false;
                        break;
                    }

                    // count the uppercase (row) letters
                    if (group.Length > 5)
                    {
                        upperCount = 0;
                        letterIndex = 0;
                        do
                        {
                            if (Char.IsUpper(group, letterIndex))
                                upperCount = upperCount + 1;
                            letterIndex = letterIndex + 1;
                        } while (letterIndex < group.Length);
                    }

                    // check the rows and columns
                    if (upperCount > 5 || (group.Length - upperCount > 5))
                    {
                        tableIsPossible = false;
                        break;
                    }
                }
            }

            return tableIsPossible;
        }

        #endregion

        #region getKeyedAlphabet

        /*
        * *************************************************************************
        * 
        *		getKeyedAlphabet:
        *
        *		This code is to get keyed alphabet, merging the given keyword
        *       with the chosen alphabet.  In other words, creates a keyedalphabet.
        *
        * *************************************************************************
        */

        string getKeyedAlphabet(string keyword, string alphabet)
        {
            string mixedKeyword;
            int i;
            string nextChar;

            nextChar = keyword.Substring(0, 1);
            mixedKeyword = nextChar;
            alphabet = alphabet.Replace(nextChar, ""); //Remove given keyword
            i = 1;
            if (1 < keyword.Length)
            {
                do
                {
                    nextChar = keyword.Substring(i, 1);
                    if (mixedKeyword.Contains(nextChar) == false)  //If pattern not there add
                    {
                        mixedKeyword = mixedKeyword + nextChar;
                        alphabet = alphabet.Replace(nextChar, ""); //Remove given keyword                      
                    }
                    i = i + 1;
                }while (i < keyword.Length);
            }
            return mixedKeyword + alphabet;
        }

        #endregion

        #region InitializeComponent

        /*
        * *************************************************************************
        * 
        *		InitializeComponent:
        *
        *		This code is used to initialise the various objects used for 
        *       the CM Bifid Cipher setup window.
        *
        * *************************************************************************
        */

        void InitializeComponent()
        {
            this.txtTip = new System.Windows.Forms.TextBox();
            this.lblTip = new System.Windows.Forms.Label();
            this.btnTipLocation = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.chkShowTable = new System.Windows.Forms.CheckBox();
            this.lblTipLocation = new System.Windows.Forms.Label();
            this.cmbCMBifidTipLocation = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtCipherLocation = new System.Windows.Forms.TextBox();
            this.cmbCMBifidPeriod = new System.Windows.Forms.ComboBox();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPeriod
            // 
            this.lblPeriod.AutoSize = true;
            this.lblPeriod.Location = new System.Drawing.Point(58, 30);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(69, 13);
            this.lblPeriod.Text = "Cipher period";
            // 
            // cmbCMBifidPeriod
            // 
            this.cmbCMBifidPeriod.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCMBifidPeriod.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmbCMBifidPeriod.FormattingEnabled = true;
            this.cmbCMBifidPeriod.Location = new System.Drawing.Point(142, 27);
            this.cmbCMBifidPeriod.Name = "cmbCMBifidPeriod";
            this.cmbCMBifidPeriod.Size = new System.Drawing.Size(53, 21);
            this.cmbCMBifidPeriod.TabIndex = 0;
            // 
            // txtTip
            // 
            this.txtTip.Location = new System.Drawing.Point(33, 24);
            this.txtTip.Name = "txtTip";
            this.txtTip.Size = new System.Drawing.Size(232, 20);
            this.txtTip.TabIndex = 2;

            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.Location = new System.Drawing.Point(5, 27);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(22, 13);
            this.lblTip.Text = "Tip";
            // 
            // btnTipLocation
            // 
            this.btnTipLocation.Location = new System.Drawing.Point(91, 60);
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
            this.lblTipLocation.Location = new System.Drawing.Point(53, 113);
            this.lblTipLocation.Name = "lblTipLocation";
            this.lblTipLocation.Size = new System.Drawing.Size(62, 13);
            this.lblTipLocation.Text = "Tip location";
            // 
            // cmbCMBifidTipLocation
            // 
            this.cmbCMBifidTipLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCMBifidTipLocation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmbCMBifidTipLocation.FormattingEnabled = true;
            this.cmbCMBifidTipLocation.Location = new System.Drawing.Point(122, 110);
            this.cmbCMBifidTipLocation.Name = "cmbCMBifidTipLocation";
            this.cmbCMBifidTipLocation.Size = new System.Drawing.Size(73, 21);
            this.cmbCMBifidTipLocation.TabIndex = 4;
            this.cmbCMBifidTipLocation.SelectedIndexChanged += new System.EventHandler(this.cmbCMBifidTipLocation_SelectedIndexChanged);
            //
            // txtCipherLocation
            // 
            this.txtCipherLocation.Font = new System.Drawing.Font
                ("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.txtCipherLocation.Location = new System.Drawing.Point(12, 142);
            this.txtCipherLocation.Multiline = true;
            this.txtCipherLocation.Name = "txtCipherLocation";
            this.txtCipherLocation.ReadOnly = true;
            this.txtCipherLocation.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtCipherLocation.Size = new System.Drawing.Size(252, 56);
            this.txtCipherLocation.WordWrap = false;
            this.txtCipherLocation.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbCMBifidTipLocation);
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
            // 
            // chkShowTable
            // 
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
            // 
            // cmdOK
            // 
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
            // 
            // cmdCancel
            // 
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
            // 
            // CMBifid
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(284, 350);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.lblPeriod);
            this.Controls.Add(this.cmbCMBifidPeriod);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.chkShowTable);
            this.Name = "CMBifid";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CM Bifid Tip Locator";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region cmdOK_Click
        /*
        * *************************************************************************
        * 
        *		cmdOK_Click:
        *
        *		This code is the event handler for clicking the OK button.
        *
        * *************************************************************************
        */
        void cmdOK_Click(System.Object sender, System.EventArgs e)
        {
            setLastUsedTip(this.txtTip.Text);
            setLastUsedTipLocation(this.cmbCMBifidTipLocation.SelectedIndex);
            setLastUsedListCount(this.cmbCMBifidTipLocation.Items.Count);
            setLastUsedPeriod(Convert.ToInt32(this.cmbCMBifidPeriod.Text));
            setLastUsedShowTable(this.chkShowTable.Checked);
            this.Close();
        }
        #endregion

        #region cmdCancel_Click
        /*
        * *************************************************************************
        * 
        *		cmdCancel_Click:
        *
        *		This code is the event handler for clicking the Cancel button.
        *
        * *************************************************************************
        */
        void cmdCancel_Click(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region btnTipLocation_Click
        /*
        * *************************************************************************
        * 
        *		btnTipLocation_Click:
        *
        *		This code is the event handler for clicking the Tip Location button.
        *
        * *************************************************************************
        */
        void btnTipLocation_Click(System.Object sender, System.EventArgs e)
        {
            if (this.txtTip.Text.Length == 0)
            {
                MessageBox.Show("No tip entered." + "\n" + "Please enter a tip and try again.\n", "CM Bifid Cipher Setup", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            else
            {
                this.cmbCMBifidTipLocation.Items.Clear();

                isFirstAccess = findTipLocations(true, Convert.ToInt32(this.cmbCMBifidPeriod.Text));
                if (isFirstAccess)
                {
                    this.cmdOK.Enabled = false;
                    MessageBox.Show("Valid tip location not found.", "CM Bifid Cipher Setup", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
            }
        }
        #endregion

        #region cmbCMBifidTipLocation_SelectedIndexChanged
        /*
        * *************************************************************************
        * 
        *		cmbCMBifidTipLocation_SelectedIndexChanged:
        *
        *		This code is the event handler for clicking the tip location combo box.
        *
        * *************************************************************************
        */

        void cmbCMBifidTipLocation_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            StringBuilder cipherBank;                           // For output
            int firstChunkLength, tipBlockStart, tipIndex, cipherPosn, period, blockOffset; 
            int tipStartLocation, endCipherPosn, startCipherPosn;
            string space = " ";

            cipherBank = new StringBuilder();                // For output

            // Check the CM Bifid period and set up the cipher and tip display
            if (cmbCMBifidPeriod.Text != "")
            {
                tipStartLocation = Convert.ToInt32(cmbCMBifidTipLocation.SelectedItem) - 1;
                period = Convert.ToInt32(cmbCMBifidPeriod.Text);

                // Set a flag for a cipher end split
                bool partial = false;

                // If the tip falls in the cipher set up, split the cipher
                startCipherPosn = (tipStartLocation / period) * period;
                endCipherPosn = ((tipText.Length + tipStartLocation) / period) * period;

                if (((tipText.Length + tipStartLocation) % period) != 0)
                    endCipherPosn = period + endCipherPosn;
                if (endCipherPosn >= (cipherLength))
                {
                    endCipherPosn = cipherLength - period;
                    partial = true;
                }
                    
                // Send to display from 1st split to tip
                cipherPosn = startCipherPosn;
                if (startCipherPosn < endCipherPosn)
                {
                    do
                    {
                        cipherBank = cipherBank.Append(cipherText.Substring(cipherPosn, period));
                        cipherBank = cipherBank.Append(space);
                        cipherPosn = period + cipherPosn;
                    } while (cipherPosn < endCipherPosn);
                }

                // Finish of any partial split at end
                if (partial)
                {
                    cipherBank = cipherBank.Append(cipherText.Substring(cipherPosn, (cipherLength - cipherPosn)));
                }
                cipherBank = cipherBank.AppendLine();

                // Start tip display
                tipBlockStart = 0;
                blockOffset = tipStartLocation % period;
                if (blockOffset != 0)
                {
                    cipherBank = cipherBank.Append(Convert.ToChar(space), blockOffset);
                    firstChunkLength = Math.Min(period - blockOffset, tipText.Length);
                    cipherBank = cipherBank.Append(tipText.ToLower().Substring(0, firstChunkLength));
                    cipherBank = cipherBank.Append(space);
                    tipBlockStart = firstChunkLength;
                }
                tipIndex = tipBlockStart;
                if (tipBlockStart < ((tipText.Length - tipBlockStart) / period) * period)
                {
                    do
                    {
                        cipherBank = cipherBank.Append(tipText.ToLower().Substring(tipIndex, period));
                        cipherBank = cipherBank.Append(space);
                        tipIndex = period + tipIndex;
                    } while (tipIndex < (((tipText.Length - tipBlockStart) / period) * period));
                }
                if (tipIndex < tipText.Length)
                {
                    cipherBank = cipherBank.Append(tipText.ToLower().Substring(tipIndex));
                }

                // Send to output
                txtCipherLocation.Text = cipherBank.ToString();
                this.cmdOK.Enabled = true;
            }
            return;
        }
        #endregion
    }
}
