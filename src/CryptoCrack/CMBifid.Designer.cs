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
            bool isTableCreated = true;

            # region Split the user keywords

            string[] splitIt;
            if (userKeyword.Length == 0)
            {
                splitIt = new string[2];
                splitIt[0] = "";
                splitIt[1] = "";
            }
            else
            {
                userKeyword = userKeyword.ToUpper();
                // A run of delimiters, as the comma and space of "left key, right key", splits once
                splitIt = System.Text.RegularExpressions.Regex.Split(userKeyword, @"[ ,:\-/\\]+");

                // Exit function if more than two keywords has been entered.
                if (splitIt.GetUpperBound(0) > 1)
                {
                    MessageBox.Show("A maximum of two keywords must be entered;\nleft key, right key",
                        "CM Bifid Solver", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Exit function if missing required comma to indicate first user keyword only.
                if (splitIt.GetUpperBound(0) < 1)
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
            sbyte* originalCipherPtr, originalCipherPtrWorking, tempPtr;
            IntPtr tempIntPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(originalCipher);
            originalCipherPtr = (sbyte*)tempIntPtr.ToPointer();
            originalCipherPtrWorking = originalCipherPtr;
            if (*originalCipherPtr != '\0')
            {
                do
                {
                    originalCipherPtrWorking += 1;
                } while (*originalCipherPtrWorking != 0);
            }
            cipherLength = (int)(originalCipherPtrWorking - originalCipherPtr);

            // Allocate memory for the plain text to be used.
            cipherPtr = originalCipherPtr;
            tempPtr = (sbyte*)(Module1.allocateMemory((uint)(cipherLength + 1)));

            Module1.beginSolve();

            // Set up the plain text properly
            plainPtr = tempPtr;

            // Setup the keyed alphabets.
            createKeyedAlphabets(splitIt);

            // Initialise globals for use in performing CMBifid.
            bestKeyLeft = "";
            bestKeyRight = "";

            if (splitIt[0].Length > 0 && splitIt[1].Length > 0)
            {
                setLastUsedShowTable(false);
                createKeyedAlphabets(splitIt);
                possibleLeftKeyCount = searchDictionary(possibleKeysLeft, splitIt[0], 0);
                possibleRightKeyCount = searchDictionary(possibleKeysRight, splitIt[1], 1);
            }
            else if (isTipLocationValid(tipLocation))
            {
                if (Module1.isSolverRunning())
                {
                    Module1.setStatusText("Searching for cipher text keys");
                    possibleLeftKeyCount = searchDictionary(possibleKeysLeft, splitIt[0], 0);
                }

                if (Module1.isSolverRunning())
                {
                    Module1.setStatusText("Searching for plain text keys");
                    possibleRightKeyCount = searchDictionary(possibleKeysRight, splitIt[1], 1);
                }
            }

            if (Module1.isSolverRunning())
            {
                Module1.setStatusText("Searching for best matches");
                testPossibleKeywords(possibleLeftKeyCount, possibleRightKeyCount, splitIt[1]);
            }

            Module1.endSolve();

            // Clean up any used memory.
            System.IntPtr tempIntPtr2 = new System.IntPtr(originalCipherPtr);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(tempIntPtr2);
            Module1.freeMemory(tempPtr);
            #endregion

            #region Show CM Bifid Table

            if (getLastUsedShowTable() == isTableCreated)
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
            bool showTable = true;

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

            if (getLastUsedShowTable() == showTable)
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
            int ctrPtr;
            int colCount, preCount;
            string colTemp, rowTemp, rowColText;
            colTemp = ""; rowTemp = "";

            searchRowText = "";
            searchColText = "";

            colCount = 0;
            do
            {
                if (sameRowColumns.GetValue(0, colCount).ToString().Length > 0
                    || sameRowColumns.GetValue(1, colCount).ToString().Length > 0)
                {
                    colCount += 1;
                }
            } while ((sameRowColumns.GetValue(0, colCount).ToString().Length > 0 || 
                sameRowColumns.GetValue(1, colCount).ToString().Length > 0)
                    && colCount < sameRowColumns.GetUpperBound(1));

            preCount = 0;
            if (preCount < colCount)
            {
                do
                {
                    rowTemp = "";
                    colTemp = "";
                    rowColText = sameRowColumns.GetValue(side, preCount).ToString();
                    ctrPtr = 0;
                    if (ctrPtr < rowColText.Length)
                    {
                        do
                        {
                            if (char.IsUpper(rowColText, ctrPtr))
                            {
                                rowTemp = rowTemp + rowColText.Substring(ctrPtr, 1);
                            }
                            else
                            {
                                colTemp = colTemp + rowColText.Substring(ctrPtr, 1);
                            }
                            ctrPtr += 1;
                        } while (ctrPtr < rowColText.Length);
                    }

                    if (rowTemp.Length > 1)
                    {
                        searchRowText = searchRowText + " " + rowTemp;
                    }
                    if (colTemp.Length > 1)
                    {
                        searchColText = searchColText + " " + colTemp;
                    }
                    preCount = preCount + 1;
                } while (preCount < colCount);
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
            int altCount, keyCount, dictIndex;
            int goodKeyCounter = 0;
            int preCount = 0;
            int buildAlphaIndex, caseInt;
            string keyAls1, buildAlphas, defaultAlpha, alphaTemp;
            string tempMissing, tempPaired;
            int buildSquareRow;
            Encoding fileReadEncoding = System.Text.Encoding.Default;
            bool buildAlphaTest = false;
            string testUserKeyword;
            string keyAl1Temp;
            string[] patternDictionary;
            int buildKeyIndex;
            int buildKeyWordMax;
            int buildKeyWordMin;
            bool isPatternLoaded = false;

            defaultAlpha = "ABCDEFGHIKLMNOPQRSTUVWXYZ";

            #endregion

            #region Setup buildKeyWord length

            // Minimise number of dictionary files opened by 
            // setting keyword min and max length possible.
            buildKeyWordMin = Options.getDefaultMinDictKeyLen(); 
            buildKeyWordMax = Options.getDefaultMaxDictKeyLen(); 

            // Generate the required length based on basis cipher square size.
            buildKeyIndex = Module1.countDictionaryWords(buildKeyWordMin, buildKeyWordMax, true, true);

            #endregion

            #region Setup tempLength

            altCount = 0;
            keyCount = 0;
            if (0 <= userKeywords.GetUpperBound(0))
            {
                do
                {
                    if (userKeywords.GetValue(keyCount).ToString().Length > 0)
                    {
                        altCount += 1;
                    }
                    keyCount = keyCount + 1;
                } while (keyCount <= userKeywords.GetUpperBound(0));
            }

            if (altCount == 2)
            {
                // No dictionary keywords
                keyedAlphabets = Array.CreateInstance(typeof(System.String), 2, 2);
            }
            else
            { 
                // Create dictionary base keyword, combinations of square alphabet and dictionary words
                keyedAlphabets = Array.CreateInstance(typeof(System.String), 2, altCount + buildKeyIndex);
            }

            #endregion

            tempMissing = Options.getDefaultMissingGridLetter();
            tempPaired = Options.getDefaultPairedGridLetter();
            buildSquareRow = 5;

            #region Main

            keyCount = 0;
            while (keyCount <= userKeywords.GetUpperBound(0))
            {
                testKeyword = userKeywords.GetValue(keyCount).ToString();
                //Check for base keywords
                if (testKeyword.Length > 0)
                {
                    int tempPtr = Module1.getRouteCount();
                    Module1.setRouteCount(48);
                    Array gridAddition = Array.CreateInstance(typeof(System.Int32), 48, 25);
                    Module1.getRoutes(buildSquareRow * buildSquareRow);
                    altCount = defaultAlpha.Length;
                    testKeyword = Module1.foldAccents(testKeyword);

                    if (testKeyword.Contains(tempMissing))
                        testKeyword = testKeyword.Replace(tempMissing, tempPaired);

                    keyAl1Temp = getKeyedAlphabet(testKeyword, defaultAlpha);
                    keyedAlphabets.SetValue(testKeyword, 0, goodKeyCounter);
                    keyedAlphabets.SetValue(keyAl1Temp, 1, goodKeyCounter);
                    goodKeyCounter = goodKeyCounter + 1;
                    Module1.setRouteCount(tempPtr);
                }
                else
                {
                    if (!buildAlphaTest)
                    { 
                        // Generate dictionary based words
                        Module1.setProgressMaximum(buildKeyIndex);
                        caseInt = Module1.getRouteCount();
                        Array gridMod = Array.CreateInstance(typeof(System.Int32), caseInt, 25);
                        Module1.getRoutes(buildSquareRow * buildSquareRow);
                        buildAlphas = Options.getDefaultDictionaryPath();
                        alphaTemp = Module1.getKeywordLanguage();
                        altCount = defaultAlpha.Length;
                        caseInt = buildKeyWordMin;
                        while (caseInt <= buildKeyWordMax)
                        {
                            buildAlphaIndex = 0;

                            while (buildAlphaIndex < 2)
                            {
                                if (isPatternLoaded)
                                {
                                    testUserKeyword = buildAlphas + "\\" + alphaTemp + "\\Patt" +
                                        Convert.ToString(caseInt) + ".txt";
                                }
                                else
                                {
                                    testUserKeyword = buildAlphas + "\\" + alphaTemp + "\\NonPat" +
                                        Convert.ToString(caseInt) + ".txt";
                                }

                                Module1.setStatusText(testUserKeyword);

                                if (File.Exists(testUserKeyword))
                                {
                                    using (FileStream dictFile = File.OpenRead(testUserKeyword))
                                    {
                                        patternDictionary = File.ReadAllLines(testUserKeyword, fileReadEncoding);

                                        dictIndex = patternDictionary.GetLowerBound(0);
                                        while (dictIndex <= patternDictionary.GetUpperBound(0))
                                        {
                                            testKeyword = patternDictionary[dictIndex];
                                            testKeyword = Module1.foldAccents(testKeyword);
                                            if (testKeyword.Contains(tempMissing))
                                                testKeyword = testKeyword.Replace(tempMissing, tempPaired);

                                            keyAls1 = getKeyedAlphabet(testKeyword, defaultAlpha);

                                            keyedAlphabets.SetValue(testKeyword, 0, goodKeyCounter);
                                            keyedAlphabets.SetValue(keyAls1, 1, goodKeyCounter);
                                            goodKeyCounter++;

                                            preCount++;
                                            if ((preCount - ((preCount / 800) * 800)) == 0)
                                            {
                                                Module1.setProgressValue(preCount);
                                                System.Windows.Forms.Application.DoEvents();
                                            }

                                            dictIndex += 1;
                                        }
                                    }
                                }
                                isPatternLoaded = !isPatternLoaded;
                                
                                buildAlphaIndex += 1;
                            }

                            caseInt += 1;
                        }
                    }

                    buildAlphaTest = true;
                }
                keyCount += 1;
            }

            Module1.setStatusText("");

            Module1.setProgressValue(preCount);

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
            int slashLoc, bottomLoc, ctrPtr;

            ctrPtr = 0;
            if (0 < cipherLength)
            {
                do
                {
                    if (topRowIndicator.Substring(ctrPtr, 1) == "r")
                    {
                        slashLoc = cipherSqr.IndexOf(cipherTopRow.Substring(ctrPtr, 1)) / gridSizeRow;
                    }
                    else
                    {
                        int temp;
                        Math.DivRem(cipherSqr.IndexOf(cipherTopRow.Substring(ctrPtr, 1)), gridSizeRow, out temp);
                        slashLoc = temp;
                    }

                    if (bottomRowIndicator.Substring(ctrPtr, 1) == "r")
                    {
                        bottomLoc = cipherSqr.IndexOf(cipherBottomRow.Substring(ctrPtr, 1)) / gridSizeRow;
                    }
                    else
                    {
                        Math.DivRem(cipherSqr.IndexOf(cipherBottomRow.Substring(ctrPtr, 1)), gridSizeRow, out bottomLoc);                         
                    }

                    *((sbyte*)plainPtr + ctrPtr) = (sbyte)(plainSqr[(slashLoc * gridSizeRow) + bottomLoc] + 32);
                    ctrPtr = ctrPtr + 1;
                } while (ctrPtr < cipherLength);
            }

            *((sbyte*)plainPtr + ctrPtr) = (sbyte)0;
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
            int fpGap, columnGap, maxLenPossKeys, maxWordLen;
            string patCountStr, leftCountStr, rightCountStr;
            int elementCount;
            uint mostLettersOne;
            uint sndPatternTrend;
            int ctrPtrStr, ctrIndex;

            Form2 CMBifidTip = new Form2();                // For the CM Bifid display form
            Size resize = new Size();

            // Resize the CM Bifid display form
            resize.Width = 400; resize.Height = 600;
            CMBifidTip.Size = resize;

            // Send to display
            CMBifidTip.Text = "CM Bifid Table and Possible Keys";                // Window title
            CMBifidTip.StartPosition = FormStartPosition.Manual;        // Set display location 
            CMBifidTip.Left = parentLeft + 30;
            CMBifidTip.Top = parentTop + 30;
           
            CMBifidTip.Form2TextBox.Visible = true; //Load the text box

            #region Find how far to go to get number of matched pairs

            // find how many pairs are used
            ctrIndex = 0;
            columnGap = 8;
            if (sameRowColumns.GetValue(0, 0).ToString().Length > 0)
            {
                do
                {
                    if (sameRowColumns.GetValue(1, ctrIndex).ToString().Length == 0)
                        break;
                    ctrIndex = ctrIndex + 1;
                    if (sameRowColumns.GetValue(0, ctrIndex).ToString().Length == 0)
                        break;
                } while (sameRowColumns.GetValue(1, ctrIndex).ToString().Length > 0 && ctrIndex < sameRowColumns.GetUpperBound(1));
            }

            // maximum length of string in column (8 is minimum)
            ctrPtrStr = 0;
            if (0 < ctrIndex)
            {
                do
                {
                    if (sameRowColumns.GetValue(0, ctrPtrStr).ToString().Length > columnGap)
                        columnGap = sameRowColumns.GetValue(0, ctrPtrStr).ToString().Length;
                    ctrPtrStr = ctrPtrStr + 1;
                } while (ctrPtrStr < ctrIndex);
            }
            #endregion

            #region Create the table 

            tableBuilder = new StringBuilder();
 
            tableBuilder = tableBuilder.AppendLine("Table from tip");
            tableBuilder = tableBuilder.AppendLine("Uppercase: common rows, Lowercase: common columns");
            tableBuilder = tableBuilder.AppendLine("CipherSq | PlainSq");
            tableBuilder = tableBuilder.Append('-', (columnGap + 10));
            tableBuilder = tableBuilder.AppendLine();

            tableCountA = 0;
            if (0 < ctrIndex)
            {
                do
                {
                    fpGap = sameRowColumns.GetValue(0, tableCountA).ToString().Length;
                    tableBuilder = tableBuilder.Append(' ', columnGap - fpGap);
                    tableBuilder = tableBuilder.Append(sameRowColumns.GetValue(0, tableCountA).ToString());
                    tableBuilder = tableBuilder.Append(' ');
                    tableBuilder = tableBuilder.Append("|");
                    tableBuilder = tableBuilder.Append(' ');
                    tableBuilder = tableBuilder.AppendLine(sameRowColumns.GetValue(1, tableCountA).ToString());
                    tableCountA = tableCountA + 1;
                } while (tableCountA < ctrIndex);
            }
            tableBuilder = tableBuilder.AppendLine();
            #endregion

            #region Create the best keyword table

            // Show table from best pair only if found
            patCountStr = ". ";
            if (bestKeyRight.Length > 0 && bestKeyLeft.Length > 0)
            {
                tableBuilder = tableBuilder.AppendLine("Table from best match");

                tableCountA = 0;
                do
                {
                    tableCountB = tableCountA;

                    mostLettersOne = 5; // Cipher square
                    do
                    {
                        if (bestKeyLeft.Substring(tableCountB, 1) != null)
                        {
                            tableBuilder = tableBuilder.Append(bestKeyLeft.Substring(tableCountB, 1)); tableBuilder = tableBuilder.Append(' ');
                        }
                        else
                        {
                            tableBuilder = tableBuilder.Append(patCountStr);
                        }
                        tableCountB = tableCountB + 1;
                        mostLettersOne--;
                    } while (mostLettersOne > 0);

                    tableBuilder = tableBuilder.Append("|"); tableBuilder = tableBuilder.Append(' ');
                    
                    tableCountB = tableCountA;
                    sndPatternTrend = 5;
                    do
                    {
                        if (bestKeyRight.Substring(tableCountB, 1) != null)
                        {
                            tableBuilder = tableBuilder.Append(bestKeyRight.Substring(tableCountB, 1)); tableBuilder = tableBuilder.Append(' ');
                        }
                        else
                        {
                            tableBuilder = tableBuilder.Append(patCountStr);
                        }
                        tableCountB += 1;
                        sndPatternTrend--;
                    } while (sndPatternTrend > 0);

                    tableBuilder = tableBuilder.AppendLine();
                    tableCountA = tableCountB;
                } while(tableCountB < 25);

                tableBuilder = tableBuilder.AppendLine();

            }
            #endregion

            #region Create possible keywords lists

            // Set up the headings
            leftCountStr = "Cipher keywords"; rightCountStr = "Plain keywords";

            // Find out how many total keys
            prepLoop = getNumberOfKeys(possibleKeysLeft); tableCountB = getNumberOfKeys(possibleKeysRight);

            // store the output sizes
            maxLenPossKeys = leftCountStr.Length + 3;
            if (prepLoop >= 0)
                if ((possibleKeysLeft.GetValue(0, prepLoop).ToString().Length + 3) > maxLenPossKeys)
                    maxLenPossKeys = possibleKeysLeft.GetValue(0, prepLoop).ToString().Length + 3;

            maxWordLen = rightCountStr.Length + 3;
            if (tableCountB >= 0)
                if ((possibleKeysRight.GetValue(0, tableCountB).ToString().Length + 3) > maxWordLen)
                    maxWordLen = possibleKeysRight.GetValue(0, tableCountB).ToString().Length + 3;
            
            // Sent headings to the output
            tableBuilder = tableBuilder.Append(leftCountStr); tableBuilder = tableBuilder.Append(' ', maxLenPossKeys - leftCountStr.Length); 
            tableBuilder = tableBuilder.Append(rightCountStr); tableBuilder = tableBuilder.AppendLine();
            tableBuilder = tableBuilder.AppendLine();

            // Begin the loop
            elementCount = 0;
            while (elementCount <= prepLoop || elementCount <= tableCountB)
            {
                if (elementCount <= prepLoop)
                {
                    tableBuilder = tableBuilder.Append(possibleKeysLeft.GetValue(0, elementCount).ToString());
                    tableBuilder = tableBuilder.Append(' ', maxLenPossKeys - possibleKeysLeft.GetValue(0, elementCount).ToString().Length);
                }
                else
                {
                    tableBuilder = tableBuilder.Append(' ', maxLenPossKeys);
                }
                if (elementCount <= tableCountB)
                {
                    tableBuilder = tableBuilder.Append(possibleKeysRight.GetValue(0, elementCount).ToString());
                    tableBuilder = tableBuilder.Append(' ', (maxWordLen - possibleKeysRight.GetValue(0, elementCount).ToString().Length));
                }
                tableBuilder = tableBuilder.AppendLine();

                tableCountA = 0;
                do
                {
                    if (elementCount <= prepLoop)
                    {
                        tableBuilder = tableBuilder.Append(possibleKeysLeft.GetValue(1, elementCount).ToString().Substring(tableCountA, 5));
                        tableBuilder = tableBuilder.Append(' ', (maxLenPossKeys - 5));
                    }
                    else
                    {
                        tableBuilder = tableBuilder.Append(' ', maxLenPossKeys);
                    }
                    if (elementCount <= tableCountB)
                    {
                        tableBuilder = tableBuilder.Append(possibleKeysRight.GetValue(1, elementCount).ToString().Substring(tableCountA, 5));
                        tableBuilder = tableBuilder.Append(' ', (maxWordLen - 5));
                    }
                    tableBuilder = tableBuilder.AppendLine();
                    tableCountA = tableCountA + 5;

                } while (tableCountA < 25);
                tableBuilder = tableBuilder.AppendLine();
                elementCount = elementCount + 1;
            }
            #endregion
            
            tableBuilder.ToString();

            #region Display the table

            CMBifidTip.Form2TextBox.Text = tableBuilder.ToString();
            CMBifidTip.Show();
            CMBifidTip.Form2TextBox.DeselectAll();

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
            int cipherCount, moduloCount;
            uint tempPtr;
            int countFive = 0;
            int cipherLoopLength;
            ushort asciiChar, asciiChart, asciiCharm, asciiCharn, asciiCharp;
            cipherCount = 0;
            cipherTopRow = "";
            cipherBottomRow = "";

            if (0 < cipherLength / period)
            {
                moduloCount = period / 2;
                do
                {
                    if (0 < moduloCount)
                    {
                        tempPtr = (uint)moduloCount; 
                        do
                        {
                            cipherTopRow = cipherTopRow + cipherText[cipherCount];
                            asciiChar = cipherText[cipherCount];
                            cipherCount = cipherCount + 1;
                            cipherTopRow = cipherTopRow + (char)asciiChar;
                            tempPtr--;
                        } while (tempPtr > 0);
                    }
                    if (periodIsOdd)
                    {
                        cipherTopRow = cipherTopRow + cipherText[cipherCount];
                        asciiChart = cipherText[cipherCount];
                        cipherCount = cipherCount + 1;
                        cipherBottomRow = cipherBottomRow + (char)asciiChart;      // Make it bottom for odd sized arrays
                    }
                    if (0 < moduloCount)
                    {
                        tempPtr = (uint)moduloCount;
                        do
                        {
                            cipherBottomRow = cipherBottomRow + cipherText[cipherCount];
                            asciiCharm = cipherText[cipherCount];
                            cipherCount = cipherCount + 1;
                            cipherBottomRow = cipherBottomRow + (char)asciiCharm;
                            tempPtr--;
                        } while (tempPtr > 0);
                    }
                    countFive = countFive + 1;
                } while (countFive < cipherLength / period);
            }

            cipherLoopLength = cipherLength % period;

            moduloCount = cipherLoopLength / 2;
            if (0 < moduloCount)
            {
                tempPtr = (uint)moduloCount;
                do
                {
                    cipherTopRow = cipherTopRow + cipherText[cipherCount];
                    asciiCharn = cipherText[cipherCount];
                    cipherCount = cipherCount + 1;
                    cipherTopRow = cipherTopRow + (char)asciiCharn;
                    tempPtr--;
                } while (tempPtr > 0);
            }
            if (cipherLoopLength % 2 == 1)
            {
                cipherTopRow = cipherTopRow + cipherText[cipherCount];
                asciiCharp = cipherText[cipherCount];
                cipherCount = cipherCount + 1;
                cipherBottomRow = cipherBottomRow + (char)asciiCharp;
            }
            if (0 < moduloCount)
            {
                tempPtr = (uint)moduloCount;
                do
                {
                    cipherBottomRow = cipherBottomRow + cipherText[cipherCount];
                    asciiChar = cipherText[cipherCount];
                    cipherCount = cipherCount + 1;
                    cipherBottomRow = cipherBottomRow + (char)asciiChar;
                    tempPtr--;
                } while (tempPtr > 0);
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
            int index1, index2;
            
            topRowIndicator = "";
            bottomRowIndicator = "";
            int moduloCount = cipherLength / period;
            int cipherLoopLength = cipherLength % period;   // Get cipher length remainder if any

            if (0 < moduloCount)
            {
                index1 = moduloCount;
                do
                {
                    topRowIndicator = topRowIndicator + sourceCoords.Substring(0, period);
                    index1 -= 1;
                } while (index1 > 0);
            }
            topRowIndicator = topRowIndicator + sourceCoords.Substring(0, cipherLoopLength);

            if (periodIsOdd)       //If the period is odd the bottom row starts one place on
            {
                if (0 < moduloCount)
                {
                    index2 = moduloCount;
                    do
                    {
                        bottomRowIndicator = bottomRowIndicator + sourceCoords.Substring(1, period);
                        index2 -= 1;
                    } while (index2 > 0);
                }
                if (cipherLoopLength % 2 == 1)
                {
                    bottomRowIndicator = bottomRowIndicator + sourceCoords.Substring(1, cipherLoopLength);
                }
                else
                {
                    bottomRowIndicator = bottomRowIndicator + sourceCoords.Substring(0, cipherLoopLength);
                }
            }
            else
            {
                bottomRowIndicator = topRowIndicator.Substring(0, cipherLength - cipherLoopLength) + sourceCoords.Substring(cipherLoopLength % 2, cipherLoopLength);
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
            int counter;
            int counter2;
            bool sameColFound;
            bool sameRowFound = false;

            counter2 = 0;
            
            while ((sameRowColumns.GetValue(0, counter2).ToString().Length > 0 || 
                sameRowColumns.GetValue(1, counter2).ToString().Length > 0) && 
                counter2 < sameRowColumns.GetUpperBound(1))
            {
                if (sameRowFound)
                    break;

                if ((sameRowColumns.GetValue(0, counter2)).ToString().Contains(cipherTopLetter) || 
                    sameRowColumns.GetValue(1, counter2).ToString().Contains(plainGroup))
                {
                    if (sameRowColumns.GetValue(0, counter2).ToString().Contains(cipherTopLetter) && 
                        !sameRowColumns.GetValue(1, counter2).ToString().Contains(plainGroup))
                    {
                        sameRowColumns.SetValue(plainGroup + sameRowColumns.GetValue(1, counter2).ToString(), 1, counter2);
                    }

                    if (!sameRowColumns.GetValue(0, counter2).ToString().Contains(cipherTopLetter) && 
                        sameRowColumns.GetValue(1, counter2).ToString().Contains(plainGroup))
                    {
                        sameRowColumns.SetValue
                            (sameRowColumns.GetValue(0, counter2).ToString() + cipherTopLetter, 0, counter2);
                    }

                    sameRowFound = true;
                }

                counter2 = counter2 + 1;
            }

            if (!sameRowFound && counter2 < sameRowColumns.GetUpperBound(1))
            {
                sameRowColumns.SetValue(sameRowColumns.GetValue(0, counter2).ToString() + cipherTopLetter, 0, counter2);
                sameRowColumns.SetValue(sameRowColumns.GetValue(1, counter2).ToString() + plainGroup, 1, counter2);
            }

            counter = 0;
            sameColFound = false;

            while ((sameRowColumns.GetValue(0, counter).ToString().Length > 0 || 
                sameRowColumns.GetValue(1, counter).ToString().Length > 0) && 
                counter < sameRowColumns.GetUpperBound(1))
            {
                if (sameColFound)
                    break;

                if (sameRowColumns.GetValue(0, counter).ToString().Contains(cipherBottomLetter) || 
                    sameRowColumns.GetValue(1, counter).ToString().Contains(plainGroup.ToLower()))
                {
                    if (sameRowColumns.GetValue(0, counter).ToString().Contains(cipherBottomLetter) && 
                        !sameRowColumns.GetValue(1, counter).ToString().Contains(plainGroup.ToLower()))
                    {
                        sameRowColumns.SetValue
                            (sameRowColumns.GetValue(1, counter).ToString() + plainGroup.ToLower(), 1, counter);
                    }

                    if (!sameRowColumns.GetValue(0, counter).ToString().Contains(cipherBottomLetter) && 
                        sameRowColumns.GetValue(1, counter).ToString().Contains(plainGroup.ToLower()))
                    {
                        sameRowColumns.SetValue(
                            sameRowColumns.GetValue(0, counter).ToString() + cipherBottomLetter, 0, counter);
                    }

                    sameColFound = true;
                }

                counter = counter + 1;
            }

            if (!sameColFound && counter < sameRowColumns.GetUpperBound(1))
            {
                sameRowColumns.SetValue(sameRowColumns.GetValue(0, counter).ToString() + cipherBottomLetter, 0, counter);
                sameRowColumns.SetValue(
                    sameRowColumns.GetValue(1, counter).ToString() + plainGroup.ToLower(), 1, counter);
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
            int lettersInSameRow, lettersInSameCol;
            int lettersCounter;

            lettersInSameRow = 0;

            while ((sameRowColumns.GetValue(0, lettersInSameRow).ToString().Length > 0 || 
                sameRowColumns.GetValue(1, lettersInSameRow).ToString().Length > 0) && 
                lettersInSameRow < sameRowColumns.GetUpperBound(1))
            {
                lettersInSameRow = lettersInSameRow + 1;
            }
            lettersCounter = 0;

            do
            {
                lettersInSameCol = lettersInSameRow - 1;
                if (lettersInSameCol >= 0)
                {
                    do
                    {
                        var tempLetter = sameRowColumns.GetValue(lettersCounter, lettersInSameCol).ToString();
                        if (tempLetter.Length > 0)
                        {
                            for (var tempCounter = lettersInSameCol - 1; tempCounter >= 0; tempCounter--)
                            {
                                var insertLetter = tempLetter;
                                if (sameRowColumns.GetValue(lettersCounter, tempCounter).ToString().Length > 0)
                                {
                                    int letterCounter;
                                    bool hasSameLetter = false;
                                    for (letterCounter = 0; letterCounter < insertLetter.Length; letterCounter++)
                                    {
                                        if (sameRowColumns.GetValue(lettersCounter, tempCounter).ToString().Contains(insertLetter.Substring(letterCounter, 1)))
                                        {
                                            hasSameLetter = true;
                                            break;
                                        }
                                    }

                                    if (hasSameLetter)
                                    {
                                        combineRows(lettersInSameCol, tempCounter, lettersInSameRow);
                                        lettersInSameRow = lettersInSameRow - 1;
                                        tempCounter = 0;     // Ends the loop as the count decreases by one
                                    }
                                }
                            }
                        }
                        lettersInSameCol = lettersInSameCol - 1;
                    } while (lettersInSameCol >= 0);
                }
                lettersCounter = lettersCounter + 1;
            } while (lettersCounter < 2);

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
            int lettersCounter, lettersCounter2;
            
            lettersCounter = 0;

            do
            {
                int i;
                string copyString = sameRowColumns.GetValue(lettersCounter, source).ToString();
                for (i = 0; i < copyString.Length; i++)
                {
                    if (!sameRowColumns.GetValue(lettersCounter, target).ToString().Contains(copyString.Substring(i, 1)))
                    {
                        sameRowColumns.SetValue(
                            sameRowColumns.GetValue(lettersCounter, target).ToString() + copyString[i],
                            lettersCounter, target);
                    }
                }
                sameRowColumns.SetValue("", lettersCounter, source);
                lettersCounter = lettersCounter + 1;
            } while (lettersCounter < 2);

            // Shift the columns
            lettersCounter2 = source;
            if (source < maxRow)
            {
                do
                {
                    int lettersCounter3 = lettersCounter2 + 1;
                    sameRowColumns.SetValue(sameRowColumns.GetValue(0, lettersCounter3).ToString(), 0, lettersCounter2);
                    sameRowColumns.SetValue(sameRowColumns.GetValue(1, lettersCounter3).ToString(), 1, lettersCounter2);
                    lettersCounter2 = lettersCounter3;
                } while (lettersCounter2 < maxRow);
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
            int possibleKeyCount, keyWordLength, alphaCounter;
            string alphabet, keyWord2;
            int altCount;
            string backupkeyWord;
            Array buildAlpha;
             
            int keyWordMax, idxTemp, gridSize;
            int availableKeyedAlphabets;
            int preCount = 0;
            Encoding fileReadEncoding = System.Text.Encoding.Default;

                possibleKeyCount = 0;
                alphaCounter = 0; 

                #region Set up dictionary length to work with

            // Minimise number of dictionary files opened by 
            // setting keyword min and max length possible.
            keyWordLength = Options.getDefaultMinDictKeyLen(); 
            keyWordMax = Options.getDefaultMaxDictKeyLen(); 

            // Generate the required length based on basis cipher square size.
            Module1.setProgressMaximum(Module1.countDictionaryWords(keyWordLength, keyWordMax, true, true));
            availableKeyedAlphabets = Module1.getRouteCount();

                #endregion

                #region Allocate gridAddition according to Keyword condition

                // Allocate memory based upon whether base keyword was given.
                if (givenKeyword.Length > 0)
                {
                    gridSize = 48;
                    Module1.setRouteCount(48);
                }
                else
                {
                    gridSize = Module1.getRouteCount();
                }
                Array gridAddition = Array.CreateInstance(typeof(System.Int32), gridSize, 25);
                altCount = square.GetUpperBound(1) + 1;
                Array.Clear(square, 0, (square.GetUpperBound(0) + 1) * altCount);

                #endregion

                buildAlpha = Module1.getRoutes(5 * 5);

                //Get dictionary path in the path
                buildKeyWord = Options.getDefaultDictionaryPath(); //Use buildKeyWord temporarily
                alphabet = Module1.getKeywordLanguage();

                string CPTemp;
               
                if (side == 0)
                    CPTemp = "Cipher";
                else
                    CPTemp = "Plain";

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
                        Module1.setStatusText("Possible " + CPTemp + " keyword: " + givenKeyword);
                    }

                    // Perform transpositions to give all rotations of digrams.
                    buildKeyWord=keyWord2;
                    idxTemp = 1; 
                    if (1 < gridSize)
                    {
                        do
                        {
                            keyWord2 = "";
                            alphaCounter = 0;
                            do
                            {
                                keyWord2 = keyWord2 + buildKeyWord.Substring((int)buildAlpha.GetValue(idxTemp, alphaCounter),1);
                                alphaCounter = alphaCounter + 1;
                            } while (alphaCounter < (5 * 5));
                            if ((possibleKeyCount < square.GetUpperBound(1)))
                            {
                                square.SetValue(givenKeyword, 0, possibleKeyCount);
                                square.SetValue(keyWord2, 1, possibleKeyCount);
                                possibleKeyCount++;
                               Module1.setStatusText("Possible keyword: " + givenKeyword);
                            }
                            idxTemp++;
                        } while (idxTemp < gridSize);
                    }

                    Module1.setRouteCount(availableKeyedAlphabets);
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
                                    Module1.setStatusText("Possible " + CPTemp + " keyword: " + 
                                    keyedAlphabets.GetValue(0, i).ToString());
                                }
                            }
                            //Perform transpositions to give rotations of digrams.
                            keyWord2 = backupkeyWord;
                            idxTemp = 1;
                            if (1 < gridSize)
                            {
                                do
                                {
                                    backupkeyWord = "";
                                    alphaCounter = 0;
                                    do
                                    {
                                        backupkeyWord += keyWord2.Substring((int)buildAlpha.GetValue(idxTemp, alphaCounter), 1);
                                        alphaCounter++;
                                    } while (alphaCounter < ((5 * 5)));
                                    if (testKeyedAlphabet(backupkeyWord, 5, side))
                                    {
                                        if (possibleKeyCount < square.GetUpperBound(1))
                                        {
                                            square.SetValue(keyedAlphabets.GetValue(0, i), 0, possibleKeyCount);
                                            square.SetValue(backupkeyWord, 1, possibleKeyCount);
                                            possibleKeyCount = possibleKeyCount + 1;
                                            Module1.setStatusText("Possible " + CPTemp + " keyword: " + keyedAlphabets.GetValue(0, i).ToString());
                                        }
                                    }
                                    idxTemp = idxTemp + 1;
                                } while (idxTemp < gridSize);
                            }

                            // Update the progress count.
                            preCount = preCount + 1;
                            if ((preCount - ((preCount / 100) * 100)) == 0)
                            {
                                Module1.setProgressValue(preCount);
                                System.Windows.Forms.Application.DoEvents(); //Code to display increments of preCount.
                            }
                        }
                    }
                }

            Module1.setStatusText("");

            // Update the progress count.
            Module1.setProgressValue(preCount);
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
            int counter;
            bool match;
            bool letterFound;

            letterFound = true;
            // Test all rows to see if rows in gridSizeRow is maintained.
            counter = 0;
            if (0 < sameRowColumns.GetUpperBound(1))
            {
                do
                {
                    if (sameRowColumns.GetValue(side, counter).ToString().Length > 1)
                    {
                        lettersInSameRow = sameRowColumns.GetValue(side, counter).ToString();
                        int resultLetter, tempLetter;
                        if (char.IsUpper(lettersInSameRow, 0))
                        {
                            resultLetter = keyedAlphabet.IndexOf(lettersInSameRow.Substring(0, 1)) / gridSizeRow;
                        }
                        else
                        {
                            Math.DivRem(keyedAlphabet.IndexOf(lettersInSameRow.Substring(0, 1).ToUpper()), gridSizeRow, out resultLetter);
                        }
                        tempLetter = 1;
                        if (1 < lettersInSameRow.Length)
                        {
                            do
                            {
                                if (char.IsUpper(lettersInSameRow, tempLetter))
                                {
                                    match = keyedAlphabet.IndexOf(lettersInSameRow.Substring(tempLetter, 1)) / gridSizeRow == resultLetter;
                                }
                                else
                                {
                                    int remainder;
                                    Math.DivRem(keyedAlphabet.IndexOf(lettersInSameRow.Substring(tempLetter, 1).ToUpper()), gridSizeRow, out remainder);
                                    match = remainder == resultLetter;
                                }
                                if (!match)
                                {
                                    letterFound = false;
                                    break;
                                }
                                tempLetter = tempLetter + 1;
                            } while (tempLetter < lettersInSameRow.Length);
                        }
                    }
                    counter = counter + 1;
                    if (counter >= sameRowColumns.GetUpperBound(1))
                        break;
                } while (letterFound == true);
            }

            return letterFound;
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
            int startCipherPosn, locationCounter, offsetLength;
            string missingLetter, pairedLetter, asciiTip;

            tipText = "";
            missingLetter = Options.getDefaultMissingGridLetter();
            pairedLetter = Options.getDefaultPairedGridLetter();
            asciiTip = txtTip.Text.ToUpper().Replace(missingLetter, pairedLetter);
            locationCounter = 0;
            if (0 < asciiTip.Length)
            {
                do
                {
                    if (asciiTip[locationCounter] >= 65 && asciiTip[locationCounter] <= 90)
                        tipText = tipText + asciiTip[locationCounter];
                    locationCounter = locationCounter + 1;
                }
                while ((locationCounter < asciiTip.Length));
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
            bool isMatchSame = true;
            int tipCounter, defaultCounter;
            string tempTip;

            // Set up the temporary tip
            tempTip = (String.Copy(tipText));
            initialiseCMBifidGrids();
            // make compare squares for tip and cipher text
            tipCounter = startCipherPosn; 
            defaultCounter = 0;
            if (startCipherPosn < tipText.Length + startCipherPosn)
            {
                do
                {
                    plainGroup = tempTip.Substring(defaultCounter, 1);

                    if ((string)topRowIndicator.Substring(tipCounter, 1) == "r")
                    {
                        cipherTopLetter = cipherTopRow.Substring(tipCounter, 1);
                    }
                    else
                    {
                        cipherTopLetter = cipherTopRow.Substring(tipCounter, 1).ToLower();
                    }

                    if ((string)bottomRowIndicator.Substring(tipCounter, 1) == "r")
                    {
                        cipherBottomLetter = cipherBottomRow.Substring(tipCounter, 1);
                    }
                    else
                    {
                        cipherBottomLetter = cipherBottomRow.Substring(tipCounter, 1).ToLower();
                    }

                    // Check to see if the letter needs to be added to the table
                    addLettersToTable();

                    tipCounter = tipCounter + 1;
                    defaultCounter = defaultCounter + 1;
                } while (tipCounter < tipText.Length + startCipherPosn);
            }

            // Check table by compressing it
            compressTable();
            
           // Check it for possible letter set up
            if (!isTablePossible())
                isMatchSame = false;

            return isMatchSame;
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
            string tempTip;
            int colTwo;
            int indexLetter;
            int aboveLetter;
            int letterCount, counter;
            bool tableIsPossible;
            tableIsPossible = true;

            counter = 0;
            letterCount = 0;
            while ((sameRowColumns.GetValue(0, counter).ToString().Length > 0 || sameRowColumns.GetValue(1, counter).ToString().Length > 0) && counter < sameRowColumns.GetUpperBound(1))
            {
                counter = counter + 1;
            }

            for (indexLetter = 0; indexLetter < 2 && tableIsPossible; indexLetter++)
            {
                for (aboveLetter = counter - 1; aboveLetter >= 0; aboveLetter--)
                {
                    tempTip = sameRowColumns.GetValue(indexLetter, aboveLetter).ToString();

                    // too many letters in a row
                    if (tempTip.Length > (5 * 2))
                    {
                        tableIsPossible = false;
                        break;
                    }

                    // count the uppercase (row) letters
                    if (tempTip.Length > 5)
                    {
                        letterCount = 0;
                        colTwo = 0;
                        do
                        {
                            if (Char.IsUpper(tempTip, colTwo))
                                letterCount = letterCount + 1;
                            colTwo = colTwo + 1;
                        } while (colTwo < tempTip.Length);
                    }

                    // check the rows and columns
                    if (letterCount > 5 || (tempTip.Length - letterCount > 5))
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
            string translation;
            int counter;
            string temp;

            temp = keyword.Substring(0, 1);
            translation = temp;
            alphabet = alphabet.Replace(temp, ""); //Remove given keyword
            counter = 1;
            if (1 < keyword.Length)
            {
                do
                {
                    temp = keyword.Substring(counter, 1);
                    if (translation.Contains(temp) == false)  //If pattern not there add
                    {
                        translation = translation + temp;
                        alphabet = alphabet.Replace(temp, ""); //Remove given keyword                      
                    }
                    counter = counter + 1;
                }while (counter < keyword.Length);
            }
            return translation + alphabet;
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
            int plainCounter, cipherCounter, openBase, moduloCount, dimensions, ctrOne; 
            int tipStartLocation, baseOffset, cipherBase;
            string stringSpaces = " ";

            cipherBank = new StringBuilder();                // For output

            // Check the CM Bifid period and set up the cipher and tip display
            if (cmbCMBifidPeriod.Text != "")
            {
                tipStartLocation = Convert.ToInt32(cmbCMBifidTipLocation.SelectedItem) - 1;
                dimensions = Convert.ToInt32(cmbCMBifidPeriod.Text);

                // Set a flag for a cipher end split
                bool graterThan = false;

                // If the tip falls in the cipher set up, split the cipher
                cipherBase = (tipStartLocation / dimensions) * dimensions;
                baseOffset = ((tipText.Length + tipStartLocation) / dimensions) * dimensions;

                if (((tipText.Length + tipStartLocation) % dimensions) != 0)
                    baseOffset = dimensions + baseOffset;
                if (baseOffset >= (cipherLength))
                {
                    baseOffset = cipherLength - dimensions;
                    graterThan = true;
                }
                    
                // Send to display from 1st split to tip
                moduloCount = cipherBase;
                if (cipherBase < baseOffset)
                {
                    do
                    {
                        cipherBank = cipherBank.Append(cipherText.Substring(moduloCount, dimensions));
                        cipherBank = cipherBank.Append(stringSpaces);
                        moduloCount = dimensions + moduloCount;
                    } while (moduloCount < baseOffset);
                }

                // Finish of any partial split at end
                if (graterThan)
                {
                    cipherBank = cipherBank.Append(cipherText.Substring(moduloCount, (cipherLength - moduloCount)));
                }
                cipherBank = cipherBank.AppendLine();

                // Start tip display
                cipherCounter = 0;
                ctrOne = tipStartLocation % dimensions;
                if (ctrOne != 0)
                {
                    cipherBank = cipherBank.Append(Convert.ToChar(stringSpaces), ctrOne);
                    plainCounter = Math.Min(dimensions - ctrOne, tipText.Length);
                    cipherBank = cipherBank.Append(tipText.ToLower().Substring(0, plainCounter));
                    cipherBank = cipherBank.Append(stringSpaces);
                    cipherCounter = plainCounter;
                }
                openBase = cipherCounter;
                if (cipherCounter < ((tipText.Length - cipherCounter) / dimensions) * dimensions)
                {
                    do
                    {
                        cipherBank = cipherBank.Append(tipText.ToLower().Substring(openBase, dimensions));
                        cipherBank = cipherBank.Append(stringSpaces);
                        openBase = dimensions + openBase;
                    } while (openBase < (((tipText.Length - cipherCounter) / dimensions) * dimensions));
                }
                if (openBase < tipText.Length)
                {
                    cipherBank = cipherBank.Append(tipText.ToLower().Substring(openBase));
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
