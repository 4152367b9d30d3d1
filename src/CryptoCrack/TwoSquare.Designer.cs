using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CryptoCrack
{
    public partial class TwoSquare : Form
    {
        public TwoSquare()
        {
            this.InitializeComponent();
        }

        private void disposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        public void solveTwoSquare(string originalCipher, int gridWidth, int tipLocation, string userKeyword, int parentLeft, int parentTop)
        {
            if (originalCipher.Length % 2 != 0)
            {
                MessageBox.Show("Cipher length must be multiple of two.\nLength is " + originalCipher.Length.ToString() + " characters.", "Two Square Solver", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string[] keywords;
            if (userKeyword.Length == 0)
            {
                keywords = new string[]
                {
                    "",
                    ""
                };
            }
            else
            {
                userKeyword = userKeyword.ToUpper();
                // a run of separators, as in "LEFT, RIGHT", parts the keywords once
                keywords = Regex.Split(userKeyword, @"[ ,:\-/\\]+");
                if (keywords.GetUpperBound(0) > 1)
                {
                    MessageBox.Show("A maximum of two keywords must be entered;\nleft key, right key", "Two Square Solver", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (keywords.GetUpperBound(0) < 1)
                {
                    MessageBox.Show("Two keywords must be entered; left key, right key\nor use ',' for unknown key", "Two Square Solver", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                TwoSquare.missingLetter = Options.getDefaultMissingGridLetter();
                TwoSquare.alphabet = Module1.getGridAlphabet(gridWidth, TwoSquare.missingLetter);
            }
            this.gridSize = gridWidth;
            string defaultMissingGridLetter = Options.getDefaultMissingGridLetter();
            if (this.gridSize == 5 && originalCipher.Contains(defaultMissingGridLetter))
            {
                MessageBox.Show("Cipher contains invalid character '" + defaultMissingGridLetter + "'", "Two Square Solver", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            IntPtr cipherMemory = Marshal.StringToHGlobalAnsi(originalCipher);
            unsafe
            {
                sbyte* cipherStart = (sbyte*)cipherMemory.ToPointer();
                sbyte* cipherEnd = cipherStart;
                if (*cipherStart != 0)
                {
                    do cipherEnd++;
                    while (*cipherEnd != 0);
                }
                int length = (int)(cipherEnd - cipherStart);
                this.cipherLength = length;
                this.cipherPtr = cipherStart;
                sbyte* plainBuffer = (sbyte*)Module1.allocateMemory((uint)(length + 1));
                Module1.beginSolve();
                this.plainPtr = plainBuffer;
                this.lowerCase = Options.getDefaultLowerCasePlaintext();
                if (Module1.isDictionarySearch())
                {
                    this.createKeyedAlphabets(keywords);
                }
                this.initialisePossibleKeys();
                TwoSquare.bestKeyLeft = "";
                TwoSquare.bestKeyRight = "";
                int leftKeyCount = 0;
                int rightKeyCount = 0;
                string searchRowText = null;
                string searchColText = null;
                if (keywords[0].Length > 0 && keywords[1].Length > 0)
                {
                    Array.Clear(TwoSquare.alignedText, 0, TwoSquare.alignedText.GetUpperBound(1) + 1);
                    this.nextRow = 0;
                    this.setLastUsedShowTable(false);
                    leftKeyCount = this.searchDictionary(TwoSquare.possibleKeysLeft, keywords[0], "left");
                    rightKeyCount = this.searchDictionary(TwoSquare.possibleKeysRight, keywords[1], "right");
                }
                else if (!Module1.isDictionarySearch())
                {
                    this.bruteforce();
                }
                else if (this.isTipLocationValid(tipLocation))
                {
                    if (Module1.isSolverRunning())
                    {
                        Module1.setStatusText("Searching for left keys");
                        this.getLettersInSameRowCol(TwoSquare.leftSqr, ref searchRowText, ref searchColText, this.nextRow, this.nextLeftColumn);
                        this.getPossibleKeywords(searchRowText, searchColText);
                        leftKeyCount = this.searchDictionary(TwoSquare.possibleKeysLeft, keywords[0], "left");
                    }
                    if (Module1.isSolverRunning())
                    {
                        this.getLettersInSameRowCol(TwoSquare.rightSqr, ref searchRowText, ref searchColText, this.nextRow, this.nextRightColumn);
                        Module1.setStatusText("Searching for right keys");
                        this.getPossibleKeywords(searchRowText, searchColText);
                        rightKeyCount = this.searchDictionary(TwoSquare.possibleKeysRight, keywords[1], "right");
                    }
                }
                if (Module1.isSolverRunning())
                {
                    Module1.setStatusText("Searching for best matches");
                    this.getKeyLettersInSameRow(leftKeyCount, rightKeyCount);
                    this.testPossibleKeywords(leftKeyCount, rightKeyCount, keywords[1]);
                }
                if (Module1.isDictionarySearch() && TwoSquare.getLastUsedShowTable())
                {
                    this.showTable(parentLeft, parentTop, tipLocation);
                }
                Module1.endSolve();
                Marshal.FreeHGlobal(new IntPtr((void*)cipherStart));
                Module1.freeMemory(plainBuffer);
            }
        }

        public void initialiseSetup(string cipher, int gridWidth)
        {
            TwoSquare.cipherText = string.Copy(cipher);
            this.isFirstAccess = true;
            this.gridSize = gridWidth;
            this.setLastUsedGridWidth(gridWidth);
            if (TwoSquare.lastUsedTip.Length > 0)
            {
                this.txtTip.Text = TwoSquare.lastUsedTip;
                this.cmbTwoSquareTipLocation.Items.Clear();
                this.findTipLocations(this.isFirstAccess);
                this.isFirstAccess = false;
                if (this.cmbTwoSquareTipLocation.Items.Count != TwoSquare.lastUsedListCount)
                {
                    TwoSquare.lastUsedListCount = 0;
                }
            }
            if (TwoSquare.getLastUsedShowTable())
            {
                this.chkShowTable.Checked = true;
                return;
            }
            this.chkShowTable.Checked = false;
        }

        public static string getLastUsedTip()
        {
            return TwoSquare.lastUsedTip;
        }

        public static int getLastUsedListCount()
        {
            return TwoSquare.lastUsedListCount;
        }

        public static int getLastUsedTipLocation()
        {
            return TwoSquare.lastUsedTipLocation;
        }

        public static bool getLastUsedShowTable()
        {
            return TwoSquare.lastUsedShowTable;
        }

        public static int getLastUsedGridWidth()
        {
            return TwoSquare.lastUsedGridWidth;
        }

        private bool findTipLocations(bool isFirstAccess)
        {
            TwoSquare.tipText = "";
            string tip = this.txtTip.Text.ToUpper();
            this.gridSize = TwoSquare.getLastUsedGridWidth();
            int i = 0;

            int startCipherPosn;
            if (0 < tip.Length)
            {
                do
                {
                    if (this.gridSize == 5)
                    {
                        string defaultMissingGridLetter = Options.getDefaultMissingGridLetter();
                        string defaultPairedGridLetter = Options.getDefaultPairedGridLetter();
                        tip = tip.Replace(defaultMissingGridLetter, defaultPairedGridLetter);
                        if (tip[i] >= 'A' && tip[i] <= 'Z')
                        {
                            TwoSquare.tipText = TwoSquare.tipText + tip[i];
                        }
                    }
                    else if ((tip[i] >= 'A' && tip[i] <= 'Z') || (tip[i] >= '0' && tip[i] <= '9'))
                    {
                        TwoSquare.tipText = TwoSquare.tipText + tip[i];
                    }
                    i++;
                }
                while (i < tip.Length);
            }
            if (0 < TwoSquare.cipherText.Length + (1 - TwoSquare.tipText.Length))
            {
                startCipherPosn = 1;
                do
                {
                    if (this.isTipLocationValid(startCipherPosn - 1) && this.isTableValid())
                    {
                        this.cmbTwoSquareTipLocation.Items.Add(Convert.ToString(startCipherPosn));
                        if (isFirstAccess)
                        {
                            this.cmbTwoSquareTipLocation.Text = Convert.ToString(startCipherPosn);
                            isFirstAccess = false;
                        }
                    }
                    if (startCipherPosn - 1 < TwoSquare.cipherText.Length - TwoSquare.tipText.Length && this.isTipLocationValid(startCipherPosn) && this.isTableValid())
                    {
                        this.cmbTwoSquareTipLocation.Items.Add(Convert.ToString(startCipherPosn + 1));
                        if (isFirstAccess)
                        {
                            this.cmbTwoSquareTipLocation.Text = Convert.ToString(startCipherPosn + 1);
                            isFirstAccess = false;
                        }
                    }
                    startCipherPosn += 2;
                }
                while (startCipherPosn - 1 < TwoSquare.cipherText.Length + (1 - TwoSquare.tipText.Length));
            }
            return isFirstAccess;
        }

        private bool isTipLocationValid(int startCipherPosn)
        {
            this.nextRow = 0;
            this.nextLeftColumn = 0;
            this.nextRightColumn = 0;
            this.leftPlainRow = 0;
            this.leftPlainColumn = 0;
            this.rightPlainRow = 0;
            this.rightPlainColumn = 0;
            if (this.gridSize == 5)
            {
                TwoSquare.alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                TwoSquare.missingLetter = Options.getDefaultMissingGridLetter();
                TwoSquare.alphabet = TwoSquare.alphabet.Replace(TwoSquare.missingLetter, "");
            }
            else
            {
                TwoSquare.alphabet = "A1B2C3D4E5F6G7H8I9J0KLMNOPQRSTUVWXYZ";
            }
            int groupStart = startCipherPosn / 2 * 2;
            string tip = string.Copy(TwoSquare.tipText);
            if (startCipherPosn % 2 != 0)
            {
                tip = " " + tip;
            }
            if (tip.Length % 2 != 0)
            {
                tip += " ";
            }
            this.initialiseTwoSquareGrids();
            int cipherPosn = groupStart;
            int tipPosn = 0;
            if (groupStart < tip.Length + groupStart)
            {
                int firstGroupEnd = groupStart + 2;
                do
                {
                    if (TwoSquare.cipherText.Length >= firstGroupEnd + tipPosn)
                    {
                        TwoSquare.plainGroup = string.Copy(tip.Substring(tipPosn, 2));
                        TwoSquare.cipherGroup = string.Copy(TwoSquare.cipherText.Substring(cipherPosn, 2));
                        if (!this.addGroupToTable())
                        {
                            return false;
                        }
                    }
                    cipherPosn += 2;
                    tipPosn += 2;
                }
                while (cipherPosn < tip.Length + groupStart);
            }
            return true;
        }

        private bool addGroupToTable()
        {
            TwoSquare.isSucceeded = true;
            if (TwoSquare.plainGroup.Substring(0, 1) != " " && TwoSquare.plainGroup.Substring(1, 1) != " ")
            {
                if (TwoSquare.plainGroup.Substring(0, 1) == TwoSquare.cipherGroup.Substring(1, 1) && TwoSquare.plainGroup.Substring(1, 1) != TwoSquare.cipherGroup.Substring(0, 1))
                {
                    return false;
                }
                if (TwoSquare.plainGroup.Substring(1, 1) == TwoSquare.cipherGroup.Substring(0, 1) && TwoSquare.plainGroup.Substring(0, 1) != TwoSquare.cipherGroup.Substring(1, 1))
                {
                    return false;
                }
            }
            if (TwoSquare.plainGroup.Substring(0, 1) == " " && TwoSquare.plainGroup.Substring(1, 1) == TwoSquare.cipherGroup.Substring(0, 1))
            {
                TwoSquare.plainGroup = TwoSquare.cipherGroup.Substring(1, 1) + TwoSquare.plainGroup.TrimStart(new char[]
                {
                    ' '
                });
            }
            if (TwoSquare.plainGroup.Substring(1, 1) == " " && TwoSquare.plainGroup.Substring(0, 1) == TwoSquare.cipherGroup.Substring(1, 1))
            {
                TwoSquare.plainGroup = TwoSquare.plainGroup.TrimEnd(new char[]
                {
                    ' '
                }) + TwoSquare.cipherGroup.Substring(0, 1);
            }
            this.psnLeftCipher = Array.IndexOf<string>(TwoSquare.rightSqr, TwoSquare.cipherGroup.Substring(0, 1));
            this.psnRightCipher = Array.IndexOf<string>(TwoSquare.leftSqr, TwoSquare.cipherGroup.Substring(1, 1));
            if (TwoSquare.plainGroup[0] != ' ' && TwoSquare.plainGroup[1] != ' ')
            {
                this.psnLeftPlain = Array.IndexOf<string>(TwoSquare.leftSqr, TwoSquare.plainGroup.Substring(0, 1));
                this.psnRightPlain = Array.IndexOf<string>(TwoSquare.rightSqr, TwoSquare.plainGroup.Substring(1, 1));
                this.insertLettersIntoBothSquares();
            }
            else
            {
                if (TwoSquare.plainGroup[0] != ' ')
                {
                    this.psnLeftPlain = Array.IndexOf<string>(TwoSquare.leftSqr, TwoSquare.plainGroup.Substring(0, 1));
                    this.insertLettersIntoLeftSquare();
                }
                if (TwoSquare.plainGroup[1] != ' ')
                {
                    this.psnRightPlain = Array.IndexOf<string>(TwoSquare.rightSqr, TwoSquare.plainGroup.Substring(1, 1));
                    this.insertLettersIntoRightSquare();
                }
            }
            return TwoSquare.isSucceeded;
        }

        private void initialiseTwoSquareGrids()
        {
            Array.Clear(TwoSquare.leftSqr, 0, TwoSquare.leftSqr.GetUpperBound(0) + 1);
            Array.Clear(TwoSquare.rightSqr, 0, TwoSquare.rightSqr.GetUpperBound(0) + 1);
        }

        private void initialisePossibleKeys()
        {
            int upperBound = TwoSquare.possibleKeysLeft.GetUpperBound(1) + 1;
            Array.Clear(TwoSquare.possibleKeysLeft, 0, (TwoSquare.possibleKeysLeft.GetUpperBound(0) + 1) * upperBound);
            Array.Clear(TwoSquare.possibleKeysRight, 0, (TwoSquare.possibleKeysRight.GetUpperBound(0) + 1) * upperBound);
        }

        private void setLastUsedTip(string tip)
        {
            TwoSquare.lastUsedTip = tip;
        }

        private void setLastUsedTipLocation(int tipLocation)
        {
            TwoSquare.lastUsedTipLocation = tipLocation;
        }

        private void setLastUsedListCount(int listCount)
        {
            TwoSquare.lastUsedListCount = listCount;
        }

        private void setLastUsedShowTable(bool showTable)
        {
            TwoSquare.lastUsedShowTable = showTable;
        }

        private void setLastUsedGridWidth(int gridWidth)
        {
            TwoSquare.lastUsedGridWidth = gridWidth;
        }

        private void insertLettersIntoBothSquares()
        {
            if (this.psnLeftPlain < 0 && this.psnLeftCipher < 0 && this.psnRightPlain < 0 && this.psnRightCipher < 0)
            {
                this.insertNewLetters();
                return;
            }
            if (this.psnLeftPlain >= 0)
            {
                this.leftPlainRow = this.psnLeftPlain / TwoSquare.squareGridSize;
                this.leftPlainColumn = this.psnLeftPlain % TwoSquare.squareGridSize;
            }
            else
            {
                this.leftPlainRow = -1;
                this.leftPlainColumn = -1;
            }
            if (this.psnLeftCipher >= 0)
            {
                this.leftCipherRow = this.psnLeftCipher / TwoSquare.squareGridSize;
                this.leftCipherColumn = this.psnLeftCipher % TwoSquare.squareGridSize;
            }
            else
            {
                this.leftCipherRow = -1;
                this.leftCipherColumn = -1;
            }
            if (this.psnRightPlain >= 0)
            {
                this.rightPlainRow = this.psnRightPlain / TwoSquare.squareGridSize;
                this.rightPlainColumn = this.psnRightPlain % TwoSquare.squareGridSize;
            }
            else
            {
                this.rightPlainRow = -1;
                this.rightPlainColumn = -1;
            }
            if (this.psnRightCipher >= 0)
            {
                this.rightCipherRow = this.psnRightCipher / TwoSquare.squareGridSize;
                this.rightCipherColumn = this.psnRightCipher % TwoSquare.squareGridSize;
            }
            else
            {
                this.rightCipherRow = -1;
                this.rightCipherColumn = -1;
            }
            this.insertNewLeftAndRightLetters();
        }

        private void insertLettersIntoLeftSquare()
        {
            if (TwoSquare.plainGroup[1] == ' ')
            {
                this.rightPlainRow = 0;
            }
            if (this.psnLeftPlain >= 0)
            {
                this.leftPlainRow = this.psnLeftPlain / TwoSquare.squareGridSize;
                this.leftPlainColumn = this.psnLeftPlain % TwoSquare.squareGridSize;
            }
            else
            {
                this.leftPlainRow = -1;
                this.leftPlainColumn = -1;
            }
            if (this.psnLeftCipher >= 0)
            {
                this.leftCipherRow = this.psnLeftCipher / TwoSquare.squareGridSize;
                this.leftCipherColumn = this.psnLeftCipher % TwoSquare.squareGridSize;
            }
            else
            {
                this.leftCipherRow = -1;
                this.leftCipherColumn = -1;
            }
            if (this.psnRightCipher >= 0)
            {
                this.rightCipherRow = this.psnRightCipher / TwoSquare.squareGridSize;
                this.rightCipherColumn = this.psnRightCipher % TwoSquare.squareGridSize;
            }
            else
            {
                this.rightCipherRow = -1;
                this.rightCipherColumn = -1;
            }
            this.insertLeftLetters();
        }

        private void insertLettersIntoRightSquare()
        {
            if (TwoSquare.plainGroup[0] == ' ')
            {
                this.leftPlainRow = 0;
            }
            if (this.psnRightPlain >= 0)
            {
                this.rightPlainRow = this.psnRightPlain / TwoSquare.squareGridSize;
                this.rightPlainColumn = this.psnRightPlain % TwoSquare.squareGridSize;
            }
            else
            {
                this.rightPlainRow = -1;
                this.rightPlainColumn = -1;
            }
            if (this.psnLeftCipher >= 0)
            {
                this.leftCipherRow = this.psnLeftCipher / TwoSquare.squareGridSize;
                this.leftCipherColumn = this.psnLeftCipher % TwoSquare.squareGridSize;
            }
            else
            {
                this.leftCipherRow = -1;
                this.leftCipherColumn = -1;
            }
            if (this.psnRightCipher >= 0)
            {
                this.rightCipherRow = this.psnRightCipher / TwoSquare.squareGridSize;
                this.rightCipherColumn = this.psnRightCipher % TwoSquare.squareGridSize;
            }
            else
            {
                this.rightCipherRow = -1;
                this.rightCipherColumn = -1;
            }
            this.insertRightLetters();
        }

        private void insertLeftLetters()
        {
            if (this.psnLeftPlain == -1)
            {
                if (this.psnLeftCipher == -1)
                {
                    if (this.psnRightCipher == -1)
                    {
                        this.insertLetterIntoSquare(TwoSquare.leftSqr, this.nextRow, this.nextLeftColumn, TwoSquare.plainGroup.Substring(0, 1), 1, 1, 0);
                    }
                    else
                    {
                        this.insertLetterIntoSquare(TwoSquare.leftSqr, this.nextRow, this.rightCipherColumn, TwoSquare.plainGroup.Substring(0, 1), 1, 0, 0);
                    }
                }
                else if (this.psnRightCipher == -1)
                {
                    this.insertLetterIntoSquare(TwoSquare.leftSqr, this.leftCipherRow, this.nextLeftColumn, TwoSquare.plainGroup.Substring(0, 1), 0, 1, 0);
                }
                else
                {
                    this.insertLetterIntoSquare(TwoSquare.leftSqr, this.leftCipherRow, this.rightCipherColumn, TwoSquare.plainGroup.Substring(0, 1), 0, 0, 0);
                }
                this.psnLeftPlain = Array.IndexOf<string>(TwoSquare.leftSqr, TwoSquare.plainGroup.Substring(0, 1));
                this.leftPlainRow = this.psnLeftPlain / TwoSquare.squareGridSize;
                this.leftPlainColumn = this.psnLeftPlain % TwoSquare.squareGridSize;
            }
            if (this.psnLeftCipher == -1)
            {
                this.insertLetterIntoSquare(TwoSquare.rightSqr, this.leftPlainRow, this.nextRightColumn, TwoSquare.cipherGroup.Substring(0, 1), 0, 1, 0);
                this.psnLeftCipher = Array.IndexOf<string>(TwoSquare.rightSqr, TwoSquare.cipherGroup.Substring(0, 1));
                this.leftCipherRow = this.psnLeftCipher / TwoSquare.squareGridSize;
                this.leftCipherColumn = this.psnLeftCipher % TwoSquare.squareGridSize;
            }
            if (TwoSquare.isSucceeded)
            {
                if (this.psnRightCipher == -1)
                {
                    this.insertLetterIntoSquare(TwoSquare.leftSqr, this.nextRow, this.leftPlainColumn, TwoSquare.cipherGroup.Substring(1, 1), 0, 0, 0);
                    this.psnRightCipher = Array.IndexOf<string>(TwoSquare.leftSqr, TwoSquare.cipherGroup.Substring(1, 1));
                    this.rightCipherRow = this.psnRightCipher / TwoSquare.squareGridSize;
                    this.rightCipherColumn = this.psnRightCipher % TwoSquare.squareGridSize;
                }
                if (TwoSquare.isSucceeded)
                {
                    if (this.leftPlainRow != this.leftCipherRow)
                    {
                        this.moveRows(this.leftPlainRow, this.leftCipherRow);
                    }
                    if (this.leftPlainColumn != this.rightCipherColumn)
                    {
                        this.moveColumnsLeftSqr(TwoSquare.leftSqr, this.leftPlainColumn, this.rightCipherColumn);
                    }
                }
            }
        }

        private void insertRightLetters()
        {
            if (this.psnRightPlain == -1)
            {
                if (this.psnLeftCipher == -1)
                {
                    if (this.psnRightCipher == -1)
                    {
                        this.insertLetterIntoSquare(TwoSquare.rightSqr, this.nextRow, this.nextRightColumn, TwoSquare.plainGroup.Substring(1, 1), 1, 0, 1);
                    }
                    else
                    {
                        this.insertLetterIntoSquare(TwoSquare.rightSqr, this.rightCipherRow, this.nextRightColumn, TwoSquare.plainGroup.Substring(1, 1), 0, 0, 1);
                    }
                }
                else if (this.psnRightCipher == -1)
                {
                    this.insertLetterIntoSquare(TwoSquare.rightSqr, this.leftCipherRow, this.nextRightColumn, TwoSquare.plainGroup.Substring(1, 1), 0, 0, 1);
                }
                else
                {
                    this.insertLetterIntoSquare(TwoSquare.rightSqr, this.leftCipherRow, this.rightCipherColumn, TwoSquare.plainGroup.Substring(1, 1), 0, 0, 0);
                }
                this.psnRightPlain = Array.IndexOf<string>(TwoSquare.rightSqr, TwoSquare.plainGroup.Substring(1, 1));
                this.rightPlainRow = this.psnRightPlain / TwoSquare.squareGridSize;
                this.rightPlainColumn = this.psnRightPlain % TwoSquare.squareGridSize;
                if (this.psnLeftCipher == -1)
                {
                    this.insertLetterIntoSquare(TwoSquare.rightSqr, this.nextRow, this.rightPlainColumn, TwoSquare.cipherGroup.Substring(0, 1), 1, 0, 0);
                    this.psnLeftCipher = Array.IndexOf<string>(TwoSquare.rightSqr, TwoSquare.cipherGroup.Substring(0, 1));
                    this.leftCipherRow = this.psnLeftCipher / TwoSquare.squareGridSize;
                    this.leftCipherColumn = this.psnLeftCipher % TwoSquare.squareGridSize;
                }
                if (TwoSquare.isSucceeded)
                {
                    if (this.psnRightCipher == -1)
                    {
                        this.insertLetterIntoSquare(TwoSquare.leftSqr, this.rightPlainRow, this.leftPlainColumn, TwoSquare.cipherGroup.Substring(1, 1), 0, 1, 0);
                        this.psnRightCipher = Array.IndexOf<string>(TwoSquare.leftSqr, TwoSquare.cipherGroup.Substring(1, 1));
                        this.rightCipherRow = this.psnRightCipher / TwoSquare.squareGridSize;
                        this.rightCipherColumn = this.psnRightCipher % TwoSquare.squareGridSize;
                    }
                    if (TwoSquare.isSucceeded)
                    {
                        if (this.rightPlainRow != this.rightCipherRow)
                        {
                            this.moveRows(this.rightPlainRow, this.rightCipherRow);
                        }
                        if (this.rightPlainColumn != this.leftCipherColumn)
                        {
                            this.moveColumnsRightSqr(TwoSquare.rightSqr, this.rightPlainColumn, this.leftCipherColumn);
                        }
                    }
                }
            }
        }

        private void insertNewLetters()
        {
            this.insertLetterIntoSquare(TwoSquare.leftSqr, this.nextRow, this.nextLeftColumn, TwoSquare.plainGroup.Substring(0, 1), 0, 0, 0);
            this.insertLetterIntoSquare(TwoSquare.rightSqr, this.nextRow, this.nextRightColumn, TwoSquare.cipherGroup.Substring(0, 1), 1, 0, 0);
            if (TwoSquare.plainGroup.Substring(0, 1) != TwoSquare.cipherGroup.Substring(1, 1))
            {
                this.insertLetterIntoSquare(TwoSquare.leftSqr, this.nextRow, this.nextLeftColumn, TwoSquare.cipherGroup.Substring(1, 1), 0, 1, 0);
                this.insertLetterIntoSquare(TwoSquare.rightSqr, this.nextRow, this.nextRightColumn, TwoSquare.plainGroup.Substring(1, 1), 1, 0, 1);
                return;
            }
            this.nextLeftColumn++;
            this.nextRightColumn++;
        }

        private void insertLetterIntoSquare(Array square, int row, int col, string letter, int rowInc, int leftSqrColInc, int rightSqrColInc)
        {
            if (row <= TwoSquare.squareGridSize && col <= TwoSquare.squareGridSize)
            {
                int posn = TwoSquare.squareGridSize * row + col;
                if (square.GetValue(posn) != null)
                {
                    TwoSquare.isSucceeded = false;
                    return;
                }
                square.SetValue(letter, posn);
                this.nextRow += rowInc;
                this.nextLeftColumn += leftSqrColInc;
                this.nextRightColumn += rightSqrColInc;
                return;
            }
            else
            {
                TwoSquare.isSucceeded = false;
            }
        }

        private void insertNewLeftAndRightLetters()
        {
            if (this.psnLeftPlain == -1)
            {
                if (this.psnLeftCipher == -1)
                {
                    if (this.psnRightCipher == -1)
                    {
                        this.insertLetterIntoSquare(TwoSquare.leftSqr, this.nextRow, this.nextLeftColumn, TwoSquare.plainGroup.Substring(0, 1), 1, 1, 0);
                    }
                    else
                    {
                        this.insertLetterIntoSquare(TwoSquare.leftSqr, this.nextRow, this.rightCipherColumn, TwoSquare.plainGroup.Substring(0, 1), 1, 0, 0);
                    }
                }
                else if (this.psnRightCipher == -1)
                {
                    this.insertLetterIntoSquare(TwoSquare.leftSqr, this.leftCipherRow, this.nextLeftColumn, TwoSquare.plainGroup.Substring(0, 1), 0, 1, 0);
                }
                else
                {
                    this.insertLetterIntoSquare(TwoSquare.leftSqr, this.leftCipherRow, this.rightCipherColumn, TwoSquare.plainGroup.Substring(0, 1), 0, 0, 0);
                }
                this.psnLeftPlain = Array.IndexOf<string>(TwoSquare.leftSqr, TwoSquare.plainGroup.Substring(0, 1));
                this.leftPlainRow = this.psnLeftPlain / TwoSquare.squareGridSize;
                this.leftPlainColumn = this.psnLeftPlain % TwoSquare.squareGridSize;
            }
            if (this.psnRightPlain == -1)
            {
                if (this.psnLeftCipher == -1)
                {
                    if (this.psnRightCipher == -1)
                    {
                        this.insertLetterIntoSquare(TwoSquare.rightSqr, this.nextRow, this.nextRightColumn, TwoSquare.plainGroup.Substring(1, 1), 1, 0, 1);
                    }
                    else
                    {
                        this.insertLetterIntoSquare(TwoSquare.rightSqr, this.rightCipherRow, this.nextRightColumn, TwoSquare.plainGroup.Substring(1, 1), 0, 0, 1);
                    }
                }
                else if (this.psnRightCipher == -1)
                {
                    this.insertLetterIntoSquare(TwoSquare.rightSqr, this.nextRow, this.leftCipherColumn, TwoSquare.plainGroup.Substring(1, 1), 1, 0, 0);
                }
                else
                {
                    this.insertLetterIntoSquare(TwoSquare.rightSqr, this.rightCipherRow, this.leftCipherColumn, TwoSquare.plainGroup.Substring(1, 1), 0, 0, 0);
                }
                this.psnRightPlain = Array.IndexOf<string>(TwoSquare.rightSqr, TwoSquare.plainGroup.Substring(1, 1));
                this.rightPlainRow = this.psnRightPlain / TwoSquare.squareGridSize;
                this.rightPlainColumn = this.psnRightPlain % TwoSquare.squareGridSize;
            }
            if (TwoSquare.plainGroup.Substring(0, 1) == TwoSquare.cipherGroup.Substring(1, 1))
            {
                this.psnLeftCipher = Array.IndexOf<string>(TwoSquare.rightSqr, TwoSquare.cipherGroup.Substring(0, 1));
                this.leftCipherRow = this.psnLeftCipher / TwoSquare.squareGridSize;
                this.leftCipherColumn = this.psnLeftCipher % TwoSquare.squareGridSize;
                this.psnRightCipher = Array.IndexOf<string>(TwoSquare.leftSqr, TwoSquare.cipherGroup.Substring(1, 1));
                this.rightCipherRow = this.psnRightCipher / TwoSquare.squareGridSize;
                this.rightCipherColumn = this.psnRightCipher % TwoSquare.squareGridSize;
            }
            else
            {
                if (this.psnLeftCipher == -1)
                {
                    this.insertLetterIntoSquare(TwoSquare.rightSqr, this.leftPlainRow, this.rightPlainColumn, TwoSquare.cipherGroup.Substring(0, 1), 0, 0, 0);
                    this.psnLeftCipher = Array.IndexOf<string>(TwoSquare.rightSqr, TwoSquare.cipherGroup.Substring(0, 1));
                    this.leftCipherRow = this.psnLeftCipher / TwoSquare.squareGridSize;
                    this.leftCipherColumn = this.psnLeftCipher % TwoSquare.squareGridSize;
                }
                if (!TwoSquare.isSucceeded)
                {
                    return;
                }
                if (this.psnRightCipher == -1)
                {
                    this.insertLetterIntoSquare(TwoSquare.leftSqr, this.rightPlainRow, this.leftPlainColumn, TwoSquare.cipherGroup.Substring(1, 1), 0, 0, 0);
                    this.psnRightCipher = Array.IndexOf<string>(TwoSquare.leftSqr, TwoSquare.cipherGroup.Substring(1, 1));
                    this.rightCipherRow = this.psnRightCipher / TwoSquare.squareGridSize;
                    this.rightCipherColumn = this.psnRightCipher % TwoSquare.squareGridSize;
                }
            }
            if (TwoSquare.isSucceeded)
            {
                if (this.leftPlainRow != this.leftCipherRow)
                {
                    this.moveRows(this.leftPlainRow, this.leftCipherRow);
                }
                if (this.rightPlainRow != this.rightCipherRow && this.rightCipherRow != this.leftPlainRow && this.rightPlainRow != this.leftCipherRow)
                {
                    this.moveRows(this.rightPlainRow, this.rightCipherRow);
                }
                if (this.leftPlainColumn != this.rightCipherColumn)
                {
                    this.moveColumnsLeftSqr(TwoSquare.leftSqr, this.leftPlainColumn, this.rightCipherColumn);
                }
                if (this.rightPlainColumn != this.leftCipherColumn)
                {
                    this.moveColumnsRightSqr(TwoSquare.rightSqr, this.rightPlainColumn, this.leftCipherColumn);
                }
            }
        }

        private void moveColumnsLeftSqr(Array square, int column1, int column2)
        {
            int higherColumn;
            int lowerColumn;
            if (column1 > column2)
            {
                higherColumn = column1;
                lowerColumn = column2;
            }
            else
            {
                higherColumn = column2;
                lowerColumn = column1;
            }
            this.moveColumnLetters(square, higherColumn, lowerColumn);
            int lastColumn = this.nextLeftColumn - 1;
            this.nextLeftColumn = lastColumn;
            if (lastColumn != higherColumn)
            {
                this.moveColumnLetters(square, lastColumn, higherColumn);
            }
        }

        private void moveColumnsRightSqr(Array square, int column1, int column2)
        {
            int higherColumn;
            int lowerColumn;
            if (column1 > column2)
            {
                higherColumn = column1;
                lowerColumn = column2;
            }
            else
            {
                higherColumn = column2;
                lowerColumn = column1;
            }
            this.moveColumnLetters(square, higherColumn, lowerColumn);
            int lastColumn = this.nextRightColumn - 1;
            this.nextRightColumn = lastColumn;
            if (lastColumn != higherColumn)
            {
                this.moveColumnLetters(square, lastColumn, higherColumn);
            }
        }

        private void moveColumnLetters(Array square, int oldColumn, int newColumn)
        {
            int posn = oldColumn;
            if (posn < TwoSquare.squareGridSize * TwoSquare.squareGridSize + oldColumn)
            {
                do
                {
                    if (square.GetValue(posn) != null)
                    {
                        this.moveLetter(square, posn, oldColumn - newColumn);
                    }
                    posn += TwoSquare.squareGridSize;
                }
                while (posn < TwoSquare.squareGridSize * TwoSquare.squareGridSize + oldColumn);
            }
        }

        private void moveLetter(Array square, int posn, int shift)
        {
            int newPosn = posn - shift;
            if (square.GetValue(newPosn) != null && string.Compare(Convert.ToString(square.GetValue(newPosn)), Convert.ToString(square.GetValue(posn))) != 0)
            {
                TwoSquare.isSucceeded = false;
                return;
            }
            square.SetValue(square.GetValue(posn), newPosn);
            square.SetValue(null, posn);
        }

        private void moveRows(int row1, int row2)
        {
            int oldRow;
            int newRow;
            if (row1 > row2)
            {
                oldRow = row1;
                newRow = row2;
            }
            else
            {
                oldRow = row2;
                newRow = row1;
            }
            this.moveRowUp(TwoSquare.leftSqr, oldRow, newRow);
            this.moveRowUp(TwoSquare.rightSqr, oldRow, newRow);
            int lastRow = this.nextRow - 1;
            this.nextRow = lastRow;
            if (lastRow > oldRow)
            {
                this.moveRowUp(TwoSquare.leftSqr, lastRow, oldRow);
                this.moveRowUp(TwoSquare.rightSqr, this.nextRow, oldRow);
            }
        }

        private void moveRowUp(Array square, int oldRow, int newRow)
        {
            int posn = TwoSquare.squareGridSize * oldRow;
            if (posn < TwoSquare.squareGridSize + TwoSquare.squareGridSize * oldRow)
            {
                do
                {
                    if (square.GetValue(posn) != null)
                    {
                        this.moveLetter(square, posn, TwoSquare.squareGridSize * (oldRow - newRow));
                    }
                    posn++;
                }
                while (posn < TwoSquare.squareGridSize + TwoSquare.squareGridSize * oldRow);
            }
        }

        private void getLettersInSameRowCol(Array square, ref string searchRowText, ref string searchColText, int maxRow, int maxColumn)
        {
            searchRowText = "";
            searchColText = "";
            int rowIndex = 0;
            int posnInRow;
            if (0 < maxRow)
            {
                do
                {
                    string rowText = "";
                    posnInRow = TwoSquare.squareGridSize * rowIndex;
                    if (posnInRow < TwoSquare.squareGridSize * rowIndex + maxColumn)
                    {
                        do
                        {
                            if (square.GetValue(posnInRow) != null)
                            {
                                rowText += square.GetValue(posnInRow);
                            }
                            posnInRow++;
                        }
                        while (posnInRow < TwoSquare.squareGridSize * rowIndex + maxColumn);
                    }
                    if (rowText.Length > 1)
                    {
                        searchRowText = searchRowText + " " + rowText;
                    }
                    rowIndex++;
                }
                while (rowIndex < maxRow);
            }
            searchRowText = searchRowText.Trim();
            int column = 0;
            if (0 < maxColumn)
            {
                string columnText;
                do
                {
                    columnText = "";
                    int posnInColumn = column;
                    if (column < TwoSquare.squareGridSize * maxRow + column)
                    {
                        do
                        {
                            if (square.GetValue(posnInColumn) != null)
                            {
                                columnText += square.GetValue(posnInColumn);
                            }
                            posnInColumn += TwoSquare.squareGridSize;
                        }
                        while (posnInColumn < TwoSquare.squareGridSize * maxRow + column);
                    }
                    if (columnText.Length > 1)
                    {
                        searchColText = searchColText + " " + columnText;
                    }
                    column++;
                }
                while (column < maxColumn);
            }
            searchColText = searchColText.Trim();
        }

        private void getPossibleKeywords(string searchRowText, string searchColText)
        {
            int i = 0;
            if (0 < TwoSquare.alignedText.GetUpperBound(1) + 1)
            {
                do
                {
                    TwoSquare.alignedText.SetValue("", 0, i);
                    TwoSquare.alignedText.SetValue("", 1, i);
                    i++;
                }
                while (i < TwoSquare.alignedText.GetUpperBound(1) + 1);
            }
            if (searchRowText.Length > 0)
            {
                IEnumerator enumerator = searchRowText.Split(new char[]
                {
                    ' ',
                    ','
                }).GetEnumerator();
                int rowWordCount = 0;
                if (enumerator.MoveNext())
                {
                    do
                    {
                        string word = (string)enumerator.Current;
                        if (!word.Trim().Equals(""))
                        {
                            TwoSquare.alignedText.SetValue(word, 0, rowWordCount);
                            rowWordCount++;
                        }
                    }
                    while (enumerator.MoveNext());
                }
            }
            if (searchColText.Length > 0)
            {
                IEnumerator enumerator = searchColText.Split(new char[]
                {
                    ' ',
                    ','
                }).GetEnumerator();
                int colWordCount = 0;
                if (enumerator.MoveNext())
                {
                    do
                    {
                        string word = (string)enumerator.Current;
                        if (!word.Trim().Equals(""))
                        {
                            TwoSquare.alignedText.SetValue(word, 1, colWordCount);
                            colWordCount++;
                        }
                    }
                    while (enumerator.MoveNext());
                }
            }
        }

        private void getKeyLettersInSameRow(int numberOfLeftKeys, int numberOfRightKeys)
        {
            Array.Clear(TwoSquare.sameRow, 0, TwoSquare.sameRow.GetUpperBound(0) + 1);
            int rowIndex = 0;
            if (0 < this.nextRow)
            {
                do
                {
                    string leftLetters = "";
                    int leftColumn = 0;
                    if (0 < this.nextLeftColumn)
                    {
                        do
                        {
                            if (TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * rowIndex + leftColumn) != null)
                            {
                                leftLetters += TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * rowIndex + leftColumn);
                            }
                            leftColumn++;
                        }
                        while (leftColumn < this.nextLeftColumn);
                    }
                    TwoSquare.sameRow.SetValue(leftLetters, 0, rowIndex);
                    string rightLetters = "";
                    int rightColumn = 0;
                    if (0 < this.nextRightColumn)
                    {
                        do
                        {
                            if (TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * rowIndex + rightColumn) != null)
                            {
                                rightLetters += TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * rowIndex + rightColumn);
                            }
                            rightColumn++;
                        }
                        while (rightColumn < this.nextRightColumn);
                    }
                    TwoSquare.sameRow.SetValue(rightLetters, 1, rowIndex);
                    rowIndex++;
                }
                while (rowIndex < this.nextRow);
            }
        }

        private void createKeyedAlphabets(Array userKeywords)
        {
            Encoding encoding = Encoding.Default;
            int minDictKeyLen = Options.getDefaultMinDictKeyLen();
            int maxDictKeyLen = Options.getDefaultMaxDictKeyLen();
            int numberOfKeywords = Module1.countDictionaryWords(minDictKeyLen, maxDictKeyLen, true, true);
            int userKeywordCount = 0;
            int userKeywordIndex = 0;
            int alphabetCount = 0;
            int dictionaryKeywordCount = 0;
            bool isPatternFile = false;
            bool additionalDictionaryKeywordsGenerated = false;
            if (0 <= userKeywords.GetUpperBound(0))
            {
                do
                {
                    if (userKeywords.GetValue(userKeywordIndex).ToString().Length > 0)
                    {
                        userKeywordCount++;
                    }
                    userKeywordIndex++;
                }
                while (userKeywordIndex <= userKeywords.GetUpperBound(0));
            }
            if (userKeywordCount == 2)
            {
                TwoSquare.keyedAlphabets = Array.CreateInstance(typeof(string), new int[]
                {
                    2,
                    2
                });
            }
            else
            {
                TwoSquare.keyedAlphabets = Array.CreateInstance(typeof(string), new int[]
                {
                    2,
                    userKeywordCount + numberOfKeywords
                });
            }
            for (int keywordIndex = 0; keywordIndex <= userKeywords.GetUpperBound(0); keywordIndex++)
            {
                string keyword = userKeywords.GetValue(keywordIndex).ToString();
                if (keyword.Length > 0)
                {
                    Module1.getRoutes(this.gridSize * this.gridSize);
                    keyword = Module1.foldAccents(keyword);
                    string keyedAlphabet;
                    if (this.gridSize == 5)
                    {
                        keyword = keyword.Replace(TwoSquare.missingLetter, Options.getDefaultPairedGridLetter());
                        keyedAlphabet = this.getKeyedAlphabet(keyword, TwoSquare.alphabet);
                    }
                    else
                    {
                        keyedAlphabet = this.getKeyedAlphabet6(keyword, TwoSquare.alphabet);
                    }
                    TwoSquare.keyedAlphabets.SetValue(keyword, 0, alphabetCount);
                    TwoSquare.keyedAlphabets.SetValue(keyedAlphabet, 1, alphabetCount);
                    alphabetCount++;
                }
                else
                {
                    if (!additionalDictionaryKeywordsGenerated)
                    {
                        Module1.setProgressMaximum(numberOfKeywords);
                        Module1.getRoutes(this.gridSize * this.gridSize);
                        string dictionaryPath = Options.getDefaultDictionaryPath();
                        string language = Module1.getKeywordLanguage();
                        for (int keyLength = minDictKeyLen; keyLength <= maxDictKeyLen; keyLength++)
                        {
                            for (int pass = 0; pass < 2; pass++)
                            {
                                string fileName;
                                if (isPatternFile)
                                {
                                    fileName = string.Concat(new string[]
                                    {
                                        dictionaryPath,
                                        "\\",
                                        language,
                                        "\\Patt",
                                        Convert.ToString(keyLength),
                                        ".txt"
                                    });
                                }
                                else
                                {
                                    fileName = string.Concat(new string[]
                                    {
                                        dictionaryPath,
                                        "\\",
                                        language,
                                        "\\NonPat",
                                        Convert.ToString(keyLength),
                                        ".txt"
                                    });
                                }
                                Module1.setStatusText(fileName);
                                if (File.Exists(fileName))
                                {
                                    FileStream fileStream = File.OpenRead(fileName);
                                    try
                                    {
                                        string[] lines = File.ReadAllLines(fileName, encoding);
                                        for (int i = lines.GetLowerBound(0); i <= lines.GetUpperBound(0); i++)
                                        {
                                            keyword = lines[i];
                                            keyword = Module1.foldAccents(keyword);
                                            string keyedAlphabet;
                                            if (this.gridSize == 5)
                                            {
                                                keyword = keyword.Replace(TwoSquare.missingLetter, Options.getDefaultPairedGridLetter());
                                                keyedAlphabet = this.getKeyedAlphabet(keyword, TwoSquare.alphabet);
                                            }
                                            else
                                            {
                                                keyedAlphabet = this.getKeyedAlphabet6(keyword, TwoSquare.alphabet);
                                            }
                                            TwoSquare.keyedAlphabets.SetValue(keyword, 0, alphabetCount);
                                            TwoSquare.keyedAlphabets.SetValue(keyedAlphabet, 1, alphabetCount);
                                            alphabetCount++;
                                            dictionaryKeywordCount++;
                                            if (dictionaryKeywordCount - dictionaryKeywordCount / 800 * 800 == 0)
                                            {
                                                Module1.setProgressValue(dictionaryKeywordCount);
                                                Application.DoEvents();
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (fileStream != null)
                                        {
                                            fileStream.Dispose();
                                        }
                                    }
                                }
                                isPatternFile = !isPatternFile;
                            }
                        }
                    }
                    additionalDictionaryKeywordsGenerated = true;
                }
            }
            Module1.setStatusText("");
            Module1.setProgressValue(dictionaryKeywordCount);
            Application.DoEvents();
        }

        private unsafe void decrypt(sbyte* topRightKey, sbyte* bottomLeftKey)
        {
            int cipherPosn = 0;
            int plainPosn = 0;
            if (0 < this.cipherLength)
            {
                do
                {
                    sbyte b = this.cipherPtr[cipherPosn];
                    int firstPosn = (int)(Module1.strchr(bottomLeftKey, b) - bottomLeftKey);
                    sbyte b2 = this.cipherPtr[cipherPosn + 1];
                    int secondPosn = (int)(Module1.strchr(topRightKey, b2) - topRightKey);
                    int gridSize = this.gridSize;
                    int firstRow = firstPosn / gridSize;
                    int secondRow = secondPosn / gridSize;
                    if (firstRow == secondRow)
                    {
                        this.plainPtr[plainPosn] = this.cipherPtr[cipherPosn + 1];
                        plainPosn++;
                        this.plainPtr[plainPosn] = this.cipherPtr[cipherPosn];
                        plainPosn++;
                    }
                    else
                    {
                        this.plainPtr[plainPosn] = topRightKey[gridSize * firstRow + secondPosn % gridSize];
                        plainPosn++;
                        gridSize = this.gridSize;
                        this.plainPtr[plainPosn] = bottomLeftKey[gridSize * secondRow + firstPosn % gridSize];
                        plainPosn++;
                    }
                    cipherPosn += 2;
                }
                while (cipherPosn < this.cipherLength);
            }
            this.plainPtr[plainPosn] = 0;
            sbyte* plainStart = this.plainPtr;
            sbyte* plainEnd = plainStart;
            if (*plainStart != 0)
            {
                do plainEnd++;
                while (*plainEnd != 0);
            }
            int plainLength = (int)(plainEnd - plainStart);
            Module1._strlwr_s(this.plainPtr, (uint)(plainLength + 1));
        }

        private unsafe void decrypt(string leftSqr, string rightSqr)
        {
            int cipherPosn = 0;
            int plainPosn = 0;
            if (0 < this.cipherLength)
            {
                do
                {
                    char c = (char)this.cipherPtr[cipherPosn];
                    int firstPosn = rightSqr.IndexOf(c.ToString());
                    char c2 = (char)this.cipherPtr[cipherPosn + 1];
                    int secondPosn = leftSqr.IndexOf(c2.ToString());
                    int width = this.gridSize;
                    int firstRow = firstPosn / width;
                    int secondRow = secondPosn / width;
                    if (firstRow == secondRow)
                    {
                        this.plainPtr[plainPosn] = this.cipherPtr[cipherPosn + 1];
                        plainPosn++;
                        this.plainPtr[plainPosn] = this.cipherPtr[cipherPosn];
                        plainPosn++;
                    }
                    else
                    {
                        this.plainPtr[plainPosn] = (sbyte)Convert.ToChar(leftSqr.Substring(secondPosn % width + width * firstRow, 1));
                        plainPosn++;
                        width = this.gridSize;
                        this.plainPtr[plainPosn] = (sbyte)Convert.ToChar(rightSqr.Substring(firstPosn % width + width * secondRow, 1));
                        plainPosn++;
                    }
                    cipherPosn += 2;
                }
                while (cipherPosn < this.cipherLength);
            }
            this.plainPtr[plainPosn] = 0;
        }

        private void showTable(int parentLeft, int parentTop, int tipLocation)
        {
            Form2 form = new Form2
            {
                Size = new Size(400, 600),
                Text = "Two Square Table and Possible Keys",
                StartPosition = FormStartPosition.Manual,
                Left = parentLeft + 30,
                Top = parentTop + 30,
                Form2TextBox = 
                {
                    Visible = true
                }
            };
            int leftColumnCount = Math.Max(this.nextLeftColumn, this.gridSize);
            int rowCount = Math.Max(this.nextRow, this.gridSize);
            int rightColumnCount = Math.Max(this.nextRightColumn, this.gridSize);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder = stringBuilder.AppendLine("Table from tip");
            int num4 = 0;
            if (0 < rowCount)
            {
                int lastLeftColumn = leftColumnCount - 1;
                do
                {
                    int leftColumn = lastLeftColumn;
                    if (leftColumn >= 0)
                    {
                        do
                        {
                            if (TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * num4 + leftColumn) != null)
                            {
                                stringBuilder = stringBuilder.Append(TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * num4 + leftColumn));
                                stringBuilder = stringBuilder.Append(' ');
                            }
                            else
                            {
                                stringBuilder = stringBuilder.Append(". ");
                            }
                            leftColumn--;
                        }
                        while (leftColumn >= 0);
                    }
                    stringBuilder = stringBuilder.Append("|");
                    stringBuilder = stringBuilder.Append(' ');
                    int rightColumn = 0;
                    if (0 < rightColumnCount)
                    {
                        do
                        {
                            if (TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * num4 + rightColumn) != null)
                            {
                                stringBuilder = stringBuilder.Append(TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * num4 + rightColumn));
                                stringBuilder = stringBuilder.Append(' ');
                            }
                            else
                            {
                                stringBuilder = stringBuilder.Append(". ");
                            }
                            rightColumn++;
                        }
                        while (rightColumn < rightColumnCount);
                    }
                    stringBuilder = stringBuilder.AppendLine();
                    num4++;
                }
                while (num4 < rowCount);
            }
            stringBuilder = stringBuilder.AppendLine();
            int numberOfLeftKeys = this.getNumberOfKeys(TwoSquare.possibleKeysLeft);
            int numberOfRightKeys = this.getNumberOfKeys(TwoSquare.possibleKeysRight);
            if (TwoSquare.bestKeyRight.Length > 0 && TwoSquare.bestKeyLeft.Length > 0)
            {
                stringBuilder = stringBuilder.AppendLine("Table from best match");
                num4 = 0;
                if (0 < this.gridSize)
                {
                    do
                    {
                        int leftColumn = 0;
                        if (0 < this.gridSize)
                        {
                            do
                            {
                                if (TwoSquare.bestKeyLeft.Substring(this.gridSize * num4 + leftColumn, 1) != null)
                                {
                                    stringBuilder = stringBuilder.Append(TwoSquare.bestKeyLeft.Substring(this.gridSize * num4 + leftColumn, 1));
                                    stringBuilder = stringBuilder.Append(' ');
                                }
                                else
                                {
                                    stringBuilder = stringBuilder.Append(". ");
                                }
                                leftColumn++;
                            }
                            while (leftColumn < this.gridSize);
                        }
                        stringBuilder = stringBuilder.Append("|");
                        stringBuilder = stringBuilder.Append(' ');
                        int rightColumn = 0;
                        if (0 < this.gridSize)
                        {
                            do
                            {
                                if (TwoSquare.bestKeyRight.Substring(this.gridSize * num4 + rightColumn, 1) != null)
                                {
                                    stringBuilder = stringBuilder.Append(TwoSquare.bestKeyRight.Substring(this.gridSize * num4 + rightColumn, 1));
                                    stringBuilder = stringBuilder.Append(' ');
                                }
                                else
                                {
                                    stringBuilder = stringBuilder.Append(". ");
                                }
                                rightColumn++;
                            }
                            while (rightColumn < this.gridSize);
                        }
                        stringBuilder = stringBuilder.AppendLine();
                        num4++;
                    }
                    while (num4 < this.gridSize);
                }
                stringBuilder = stringBuilder.AppendLine();
            }
            else if (numberOfLeftKeys == 0 || numberOfRightKeys == 0)
            {
                stringBuilder = stringBuilder.AppendLine(this.fillPartialGrid(tipLocation));
            }
            string leftHeading = "Left keywords";
            string rightHeading = "Right keywords";
            int leftFieldWidth = leftHeading.Length + 3;
            for (int k = 0; k <= numberOfLeftKeys; k++)
            {
                leftFieldWidth = Math.Max(leftFieldWidth, TwoSquare.possibleKeysLeft.GetValue(0, k).ToString().Length + 3);
            }
            int rightFieldWidth = rightHeading.Length + 3;
            for (int k = 0; k <= numberOfRightKeys; k++)
            {
                rightFieldWidth = Math.Max(rightFieldWidth, TwoSquare.possibleKeysRight.GetValue(0, k).ToString().Length + 3);
            }
            stringBuilder = stringBuilder.Append(leftHeading);
            stringBuilder = stringBuilder.Append(' ', leftFieldWidth - leftHeading.Length);
            stringBuilder = stringBuilder.Append(rightHeading);
            stringBuilder = stringBuilder.AppendLine();
            stringBuilder = stringBuilder.AppendLine();
            int keyIndex = 0;
            while (keyIndex <= numberOfLeftKeys || keyIndex <= numberOfRightKeys)
            {
                if (keyIndex <= numberOfLeftKeys)
                {
                    stringBuilder = stringBuilder.Append(TwoSquare.possibleKeysLeft.GetValue(0, keyIndex).ToString());
                    stringBuilder = stringBuilder.Append(' ', leftFieldWidth - TwoSquare.possibleKeysLeft.GetValue(0, keyIndex).ToString().Length);
                }
                else
                {
                    stringBuilder = stringBuilder.Append(' ', leftFieldWidth);
                }
                if (keyIndex <= numberOfRightKeys)
                {
                    stringBuilder = stringBuilder.Append(TwoSquare.possibleKeysRight.GetValue(0, keyIndex).ToString());
                    stringBuilder = stringBuilder.Append(' ', rightFieldWidth - TwoSquare.possibleKeysRight.GetValue(0, keyIndex).ToString().Length);
                }
                stringBuilder = stringBuilder.AppendLine();
                num4 = 0;
                if (0 < this.gridSize * this.gridSize)
                {
                    do
                    {
                        if (keyIndex <= numberOfLeftKeys)
                        {
                            stringBuilder = stringBuilder.Append(TwoSquare.possibleKeysLeft.GetValue(1, keyIndex).ToString().Substring(num4, this.gridSize));
                            stringBuilder = stringBuilder.Append(' ', leftFieldWidth - this.gridSize);
                        }
                        else
                        {
                            stringBuilder = stringBuilder.Append(' ', leftFieldWidth);
                        }
                        if (keyIndex <= numberOfRightKeys)
                        {
                            stringBuilder = stringBuilder.Append(TwoSquare.possibleKeysRight.GetValue(1, keyIndex).ToString().Substring(num4, this.gridSize));
                            stringBuilder = stringBuilder.Append(' ', rightFieldWidth - this.gridSize);
                        }
                        stringBuilder = stringBuilder.AppendLine();
                        num4 += this.gridSize;
                    }
                    while (num4 < this.gridSize * this.gridSize);
                }
                stringBuilder = stringBuilder.AppendLine();
                keyIndex++;
            }
            form.Form2TextBox.Text = stringBuilder.ToString();
            form.Show();
            form.Form2TextBox.DeselectAll();
        }

        private int searchDictionary(Array square, string givenKeyword, string squareName)
        {
            int keyCount = 0;
            int testedCount = 0;
            int minDictKeyLen = Options.getDefaultMinDictKeyLen();
            int maxDictKeyLen = Options.getDefaultMaxDictKeyLen();
            Module1.setProgressMaximum(Module1.countDictionaryWords(minDictKeyLen, maxDictKeyLen, true, true));
            int patternCount = Module1.getRouteCount();
            int routeCount;
            if (givenKeyword.Length > 0)
            {
                routeCount = 48;
                Module1.setRouteCount(48);
            }
            else
            {
                routeCount = Module1.getRouteCount();
            }
            int upperBound = square.GetUpperBound(1) + 1;
            Array.Clear(square, 0, (square.GetUpperBound(0) + 1) * upperBound);
            Array routes = Module1.getRoutes(this.gridSize * this.gridSize);
            if (givenKeyword.Length > 0)
            {
                string keyedAlphabet;
                if (this.gridSize == 5)
                {
                    givenKeyword = givenKeyword.Replace(TwoSquare.missingLetter, Options.getDefaultPairedGridLetter());
                    keyedAlphabet = this.getKeyedAlphabet(givenKeyword, TwoSquare.alphabet);
                }
                else
                {
                    keyedAlphabet = this.getKeyedAlphabet6(givenKeyword, TwoSquare.alphabet);
                }
                if (0 < square.GetUpperBound(1))
                {
                    square.SetValue(givenKeyword, 0, 0);
                    square.SetValue(keyedAlphabet, 1, 0);
                    keyCount = 1;
                    Module1.setStatusText("Possible " + squareName + " keyword: " + givenKeyword);
                }
                string originalAlphabet = keyedAlphabet;
                int route = 1;
                if (1 < routeCount)
                {
                    do
                    {
                        keyedAlphabet = "";
                        int posn = 0;
                        if (0 < this.gridSize * this.gridSize)
                        {
                            do
                            {
                                keyedAlphabet += originalAlphabet.Substring((int)routes.GetValue(route, posn), 1);
                                posn++;
                            }
                            while (posn < this.gridSize * this.gridSize);
                        }
                        if (keyCount < square.GetUpperBound(1))
                        {
                            square.SetValue(givenKeyword, 0, keyCount);
                            square.SetValue(keyedAlphabet, 1, keyCount);
                            keyCount++;
                            Module1.setStatusText("Possible keyword: " + givenKeyword);
                        }
                        route++;
                    }
                    while (route < routeCount);
                }
                Module1.setRouteCount(patternCount);
            }
            else
            {
                int alphabetIndex = 0;
                if (0 <= TwoSquare.keyedAlphabets.GetUpperBound(1))
                {
                    do
                    {
                        if (Module1.isSolverRunning())
                        {
                            string keyedAlphabet = TwoSquare.keyedAlphabets.GetValue(1, alphabetIndex).ToString();
                            if (this.testKeyedAlphabet(keyedAlphabet) && keyCount < square.GetUpperBound(1))
                            {
                                square.SetValue(TwoSquare.keyedAlphabets.GetValue(0, alphabetIndex), 0, keyCount);
                                square.SetValue(keyedAlphabet, 1, keyCount);
                                keyCount++;
                                Module1.setStatusText("Possible " + squareName + " keyword: " + TwoSquare.keyedAlphabets.GetValue(0, alphabetIndex).ToString());
                            }
                            string originalAlphabet = keyedAlphabet;
                            int route = 1;
                            if (1 < routeCount)
                            {
                                do
                                {
                                    keyedAlphabet = "";
                                    int posn = 0;
                                    if (0 < this.gridSize * this.gridSize)
                                    {
                                        do
                                        {
                                            keyedAlphabet += originalAlphabet.Substring((int)routes.GetValue(route, posn), 1);
                                            posn++;
                                        }
                                        while (posn < this.gridSize * this.gridSize);
                                    }
                                    if (this.testKeyedAlphabet(keyedAlphabet) && keyCount < square.GetUpperBound(1))
                                    {
                                        square.SetValue(TwoSquare.keyedAlphabets.GetValue(0, alphabetIndex), 0, keyCount);
                                        square.SetValue(keyedAlphabet, 1, keyCount);
                                        keyCount++;
                                        Module1.setStatusText("Possible " + squareName + " keyword: " + TwoSquare.keyedAlphabets.GetValue(0, alphabetIndex).ToString());
                                    }
                                    route++;
                                }
                                while (route < routeCount);
                            }
                            testedCount++;
                            if (testedCount - testedCount / 100 * 100 == 0)
                            {
                                Module1.setProgressValue(testedCount);
                                Application.DoEvents();
                            }
                        }
                        alphabetIndex++;
                    }
                    while (alphabetIndex <= TwoSquare.keyedAlphabets.GetUpperBound(1));
                }
            }
            Module1.setStatusText("");
            Module1.setProgressValue(testedCount);
            Application.DoEvents();
            return keyCount;
        }

        private int getNumberOfKeys(Array square)
        {
            int keyCount = 0;
            if (square.GetValue(0, 0) != null)
            {
                while (keyCount < square.GetUpperBound(1))
                {
                    keyCount++;
                    if (square.GetValue(0, keyCount) == null)
                    {
                        break;
                    }
                }
            }
            return keyCount - 1;
        }

        private string getKeyedAlphabet(string keyword, string alphabet)
        {
            string firstLetter = keyword.Substring(0, 1);
            string keyLetters = firstLetter;
            alphabet = alphabet.Replace(firstLetter, "");
            int posn = 1;
            int length = keyword.Length;
            if (posn < length)
            {
                do
                {
                    string nextLetter = keyword.Substring(posn, 1);
                    if (!keyLetters.Contains(nextLetter))
                    {
                        keyLetters += nextLetter;
                        alphabet = alphabet.Replace(nextLetter, "");
                    }
                    posn++;
                }
                while (posn < length);
            }
            return keyLetters + alphabet;
        }

        private string getKeyedAlphabet6(string keyword, string alphabet)
        {
            string keyLetters = "";
            int posn = 0;
            int length = keyword.Length;
            if (posn < length)
            {
                do
                {
                    string nextLetter = keyword.Substring(posn, 1);
                    if (!keyLetters.Contains(nextLetter))
                    {
                        keyLetters += nextLetter;
                        if (Convert.ToChar(nextLetter) <= 'I')
                        {
                            char c = (char)(Convert.ToChar(nextLetter) - 16);
                            keyLetters += Convert.ToString(c);
                            alphabet = alphabet.Replace(Convert.ToString(c), "");
                            alphabet = alphabet.Replace(Convert.ToString(Convert.ToChar(nextLetter) - 16), "");
                        }
                        else if (nextLetter == "J")
                        {
                            keyLetters += "0";
                            alphabet = alphabet.Replace("0", "");
                        }
                        alphabet = alphabet.Replace(nextLetter, "");
                    }
                    posn++;
                }
                while (posn < length);
            }
            return keyLetters + alphabet;
        }

        private string fillPartialGrid(int tipLocation)
        {
            string result = "";
            this.initialiseTwoSquareGrids();
            int numberOfLeftKeys = this.getNumberOfKeys(TwoSquare.possibleKeysLeft);
            int numberOfRightKeys = this.getNumberOfKeys(TwoSquare.possibleKeysRight);
            if (numberOfLeftKeys == 0)
            {
                int row = 0;
                if (0 < this.gridSize)
                {
                    do
                    {
                        int col = 0;
                        if (0 < this.gridSize)
                        {
                            do
                            {
                                TwoSquare.leftSqr.SetValue(TwoSquare.possibleKeysLeft.GetValue(1, 0).ToString().Substring(this.gridSize * row + col, 1), TwoSquare.squareGridSize * row + col);
                                col++;
                            }
                            while (col < this.gridSize);
                        }
                        row++;
                    }
                    while (row < this.gridSize);
                }
                this.nextRow = this.gridSize;
                this.nextLeftColumn = this.gridSize;
            }
            else
            {
                this.nextRow = 0;
                this.nextLeftColumn = 0;
            }
            if (numberOfRightKeys == 0)
            {
                int row = 0;
                if (0 < this.gridSize)
                {
                    do
                    {
                        int col = 0;
                        if (0 < this.gridSize)
                        {
                            do
                            {
                                TwoSquare.rightSqr.SetValue(TwoSquare.possibleKeysRight.GetValue(1, 0).ToString().Substring(this.gridSize * row + col, 1), TwoSquare.squareGridSize * row + col);
                                col++;
                            }
                            while (col < this.gridSize);
                        }
                        row++;
                    }
                    while (row < this.gridSize);
                }
                this.nextRow = this.gridSize;
                this.nextRightColumn = this.gridSize;
            }
            else
            {
                this.nextRightColumn = 0;
            }
            int groupStart = tipLocation / 2 * 2;
            string tip = string.Copy(TwoSquare.tipText);
            if (tipLocation % 2 != 0)
            {
                tip = " " + tip;
            }
            if (tip.Length % 2 != 0)
            {
                tip += " ";
            }
            int cipherPosn = groupStart;
            int tipPosn = 0;
            if (groupStart < tip.Length + groupStart)
            {
                do
                {
                    TwoSquare.plainGroup = string.Copy(tip.Substring(tipPosn, 2));
                    TwoSquare.cipherGroup = string.Copy(TwoSquare.cipherText.Substring(cipherPosn, 2));
                    if (!this.addGroupToTable())
                    {
                        return result;
                    }
                    cipherPosn += 2;
                    tipPosn += 2;
                }
                while (cipherPosn < tip.Length + groupStart);
            }
            int leftColumns = Math.Max(this.nextLeftColumn, this.gridSize);
            int rows = Math.Max(this.nextRow, this.gridSize);
            int rightColumns = Math.Max(this.nextRightColumn, this.gridSize);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder = stringBuilder.AppendLine("Table from best match");
            stringBuilder = stringBuilder.AppendLine();
            int rowIndex = 0;
            if (0 < rows)
            {
                do
                {
                    int leftColumn = 0;
                    if (0 < leftColumns)
                    {
                        do
                        {
                            if (TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * rowIndex + leftColumn) != null)
                            {
                                stringBuilder = stringBuilder.Append(TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * rowIndex + leftColumn));
                                stringBuilder = stringBuilder.Append(' ');
                            }
                            else
                            {
                                stringBuilder = stringBuilder.Append(". ");
                            }
                            leftColumn++;
                        }
                        while (leftColumn < leftColumns);
                    }
                    stringBuilder = stringBuilder.Append("|");
                    stringBuilder = stringBuilder.Append(' ');
                    int rightColumn = 0;
                    if (0 < rightColumns)
                    {
                        do
                        {
                            if (TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * rowIndex + rightColumn) != null)
                            {
                                stringBuilder = stringBuilder.Append(TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * rowIndex + rightColumn));
                                stringBuilder = stringBuilder.Append(' ');
                            }
                            else
                            {
                                stringBuilder = stringBuilder.Append(". ");
                            }
                            rightColumn++;
                        }
                        while (rightColumn < rightColumns);
                    }
                    stringBuilder = stringBuilder.AppendLine();
                    rowIndex++;
                }
                while (rowIndex < rows);
            }
            stringBuilder = stringBuilder.AppendLine();
            result = stringBuilder.ToString();
            return result;
        }

        private bool testKeyedAlphabet(string keyedAlphabet)
        {
            bool result = true;
            int wordIndex = 0;
            if (0 < TwoSquare.alignedText.GetUpperBound(1))
            {
                do
                {
                    if (TwoSquare.alignedText.GetValue(0, wordIndex) != null)
                    {
                        string rowWord = (string)TwoSquare.alignedText.GetValue(0, wordIndex);
                        if (rowWord.Length > 1)
                        {
                            int firstRow = keyedAlphabet.IndexOf(rowWord.Substring(0, 1)) / this.gridSize;
                            int posn = 1;
                            if (1 < rowWord.Length)
                            {
                                do
                                {
                                    if (keyedAlphabet.IndexOf(rowWord.Substring(posn, 1)) / this.gridSize != firstRow)
                                    {
                                        result = false;
                                        break;
                                    }
                                    posn++;
                                }
                                while (posn < rowWord.Length);
                            }
                        }
                    }
                    if (!result)
                    {
                        break;
                    }
                    wordIndex++;
                }
                while (wordIndex < TwoSquare.alignedText.GetUpperBound(1) + 1);
                if (!result)
                {
                    return result;
                }
            }
            wordIndex = 0;
            if (0 < TwoSquare.alignedText.GetUpperBound(1))
            {
                do
                {
                    if (TwoSquare.alignedText.GetValue(1, wordIndex) != null)
                    {
                        string columnWord = (string)TwoSquare.alignedText.GetValue(1, wordIndex);
                        if (columnWord.Length > 1)
                        {
                            int firstColumn = keyedAlphabet.IndexOf(columnWord.Substring(0, 1)) % this.gridSize;
                            int posn = 1;
                            if (1 < columnWord.Length)
                            {
                                do
                                {
                                    if (keyedAlphabet.IndexOf(columnWord.Substring(posn, 1)) % this.gridSize != firstColumn)
                                    {
                                        result = false;
                                        break;
                                    }
                                    posn++;
                                }
                                while (posn < columnWord.Length);
                            }
                        }
                    }
                    if (!result)
                    {
                        break;
                    }
                    wordIndex++;
                }
                while (wordIndex < TwoSquare.alignedText.GetUpperBound(1) + 1);
            }
            return result;
        }

        private bool isTableValid()
        {
            bool result = true;
            int num = 0;
            if (0 < this.nextLeftColumn)
            {
                int columnLetterCount;
                do
                {
                    columnLetterCount = 0;
                    int rowIndex = 0;
                    if (0 < this.nextRow)
                    {
                        do
                        {
                            if (TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * rowIndex + num) != null)
                            {
                                columnLetterCount++;
                            }
                            rowIndex++;
                        }
                        while (rowIndex < this.nextRow);
                    }
                    if (columnLetterCount > this.gridSize)
                    {
                        result = false;
                        break;
                    }
                    num++;
                }
                while (num < this.nextLeftColumn);
                if (!result)
                {
                    return result;
                }
            }
            num = 0;
            if (0 < this.nextRow)
            {
                int rowLetterCount;
                do
                {
                    rowLetterCount = 0;
                    int columnIndex = 0;
                    if (0 < this.nextRightColumn)
                    {
                        do
                        {
                            if (TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * num + columnIndex) != null)
                            {
                                rowLetterCount++;
                            }
                            columnIndex++;
                        }
                        while (columnIndex < this.nextRightColumn);
                    }
                    if (rowLetterCount > this.gridSize)
                    {
                        result = false;
                        break;
                    }
                    num++;
                }
                while (num < this.nextRow);
            }
            return result;
        }

        private bool doRowsAlign(int leftKeyedAlphabet, int rightKeyedAlphabet)
        {
            bool result = true;
            int rowIndex = 0;
            if (0 < this.nextRow)
            {
                do
                {
                    if (TwoSquare.sameRow.GetValue(0, rowIndex).ToString().Length > 0 && TwoSquare.sameRow.GetValue(1, rowIndex).ToString().Length != 0)
                    {
                        string leftLetter = TwoSquare.sameRow.GetValue(0, rowIndex).ToString().Substring(0, 1);
                        string rightLetter = TwoSquare.sameRow.GetValue(1, rowIndex).ToString().Substring(0, 1);
                        int leftRow = TwoSquare.possibleKeysLeft.GetValue(1, leftKeyedAlphabet).ToString().IndexOf(leftLetter) / this.gridSize;
                        int rightRow = TwoSquare.possibleKeysRight.GetValue(1, rightKeyedAlphabet).ToString().IndexOf(rightLetter) / this.gridSize;
                        if (leftRow != rightRow)
                        {
                            result = false;
                            break;
                        }
                    }
                    rowIndex++;
                }
                while (rowIndex < this.nextRow);
            }
            return result;
        }

        private unsafe void testPossibleKeywords(int leftCount, int rightCount, string rightKey)
        {
            if (leftCount == 0 || rightCount == 0)
            {
                return;
            }
            Module1.loadWordTrie(Module1.getPlaintextLanguage());
            Module1.setProgressMaximum(leftCount);
            int bestScore = int.MinValue;
            int bestLeft = 0;
            int bestRight = 0;
            for (int i = 0; i < leftCount && Module1.isSolverRunning(); i++)
            {
                for (int j = 0; j < rightCount; j++)
                {
                    if (this.doRowsAlign(i, j))
                    {
                        this.decrypt(TwoSquare.possibleKeysLeft.GetValue(1, i).ToString(), TwoSquare.possibleKeysRight.GetValue(1, j).ToString());
                        Module1._strlwr_s(this.plainPtr, (uint)(this.cipherLength + 1));
                        int score = Module1.scorePlaintext(this.plainPtr);
                        if (score > bestScore)
                        {
                            bestScore = score;
                            bestLeft = i;
                            bestRight = j;
                        }
                    }
                }
                Module1.setProgressValue(i + 1);
                Application.DoEvents();
            }
            if (bestScore == int.MinValue)
            {
                return;
            }
            TwoSquare.bestKeyLeft = TwoSquare.possibleKeysLeft.GetValue(1, bestLeft).ToString();
            TwoSquare.bestKeyRight = TwoSquare.possibleKeysRight.GetValue(1, bestRight).ToString();
            this.decrypt(TwoSquare.bestKeyLeft, TwoSquare.bestKeyRight);
            string plaintext = new string(this.plainPtr);
            Module1.publishSolution(this.lowerCase ? plaintext.ToLower() : plaintext, "Left key: " + TwoSquare.possibleKeysLeft.GetValue(0, bestLeft) + " " + TwoSquare.bestKeyLeft + "\r\nRight key: " + TwoSquare.possibleKeysRight.GetValue(0, bestRight) + " " + TwoSquare.bestKeyRight);
        }

        // Searches both keywords without the dictionary by simulated annealing: the keywords change a letter at a
        // time, each turned into its keyed square; a step that scores better (Module1.bruteForceScore: words, led
        // by digraphs while there are few) is kept, a worse one now and then, less often as each round cools. A
        // round starts from random keywords until the best plaintext found scores a point a letter in words; then
        // every other round carries on from the best keywords found. Once the best reads as English (about 4 points
        // a letter; 3 will do) the search ends when four rounds in a row find nothing better. Rounds are fewer for
        // longer ciphers, whose steps take longer; each new best is published with its keywords and squares, and
        // last the best keywords are polished (Module1.polishKeywords).
        private unsafe void bruteforce()
        {
            const int steps = 150000;
            int maxRounds = 25000 / this.cipherLength + 1;
            string missingLetter = Options.getDefaultMissingGridLetter();
            string alphabet = Module1.getGridAlphabet(this.gridSize, missingLetter);
            // keywords are words: their common letters are tried more often
            string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZEEEAARRIIOOTTNNSSLLC";
            if (this.gridSize == 5)
            {
                letters = letters.Replace(missingLetter, "");
            }
            int cells = alphabet.Length;
            int maxKeyLength = Options.getDefaultMaxBruteForceKeyLen();
            Func<string, string> keyedSquare = keyword => this.gridSize == 5 ? this.getKeyedAlphabet(keyword, alphabet) : this.getKeyedAlphabet6(keyword, alphabet);
            // the left square, a NUL, the right square, a NUL
            sbyte* squarePtr = (sbyte*)Module1.allocateMemory((uint)(2 * (cells + 1)));
            // a step that loses d points is kept with the chance exp(-d / temperature); scores grow with the length
            // of the text, and each round cools to a fiftieth of its first temperature
            double firstTemperature = this.cipherLength / 10.0;
            Random random = new Random();
            int bestScore = int.MinValue;
            int bestWords = int.MinValue;
            string[] bestKeywords = null;
            int lastBetterRound = 0;
            Module1.setStatusText("Brute force search");
            Module1.loadWordTrie(Module1.getPlaintextLanguage());
            Module1.loadBruteForceDigraphs();
            Module1.setProgressMaximum(maxRounds * steps);
            for (int round = 0; round < maxRounds && Module1.isSolverRunning(); round++)
            {
                bool readable = bestWords >= 3 * this.cipherLength;
                if (readable && round - lastBetterRound > 4)
                {
                    break;
                }
                bool fromBest = bestWords >= this.cipherLength && round % 2 == 0;
                // the keywords and keyed squares of the left [0] and right [1] square
                string[] keywords = new string[] { "", "" };
                string[] squares = new string[2];
                for (int side = 0; side <= 1; side++)
                {
                    if (fromBest)
                    {
                        keywords[side] = bestKeywords[side];
                    }
                    while (!fromBest && keywords[side].Length < 6)
                    {
                        string letter = letters.Substring(random.Next(letters.Length), 1);
                        if (!keywords[side].Contains(letter))
                        {
                            keywords[side] += letter;
                        }
                    }
                    squares[side] = keyedSquare(keywords[side]);
                    TwoSquare.putSquare(squarePtr, side, squares[side]);
                }
                this.decrypt(squarePtr, squarePtr + cells + 1);
                int score = Module1.bruteForceScore(this.plainPtr);
                // a round from the best keywords starts cooler, so that it stays near them
                double temperature = fromBest ? firstTemperature / 4 : firstTemperature;
                double cooling = Math.Pow(0.02, 1.0 / steps);
                for (int step = 0; step < steps && Module1.isSolverRunning(); step++)
                {
                    temperature *= cooling;
                    // a keyword letter added, removed or replaced (a letter already in the keyword changes places with it)
                    int side = random.Next(2);
                    string keyword = keywords[side];
                    int change = random.Next(10);
                    int posn = random.Next(keyword.Length);
                    string letter = letters.Substring(random.Next(letters.Length), 1);
                    if (change <= 2)
                    {
                        if (keyword.Length < maxKeyLength && !keyword.Contains(letter))
                        {
                            keyword = keyword.Insert(random.Next(keyword.Length + 1), letter);
                        }
                    }
                    else if (change <= 4)
                    {
                        if (keyword.Length > 1)
                        {
                            keyword = keyword.Remove(posn, 1);
                        }
                    }
                    else
                    {
                        keyword = keyword.Replace(letter, keyword.Substring(posn, 1)).Remove(posn, 1).Insert(posn, letter);
                    }
                    if (keyword == keywords[side])
                    {
                        continue;
                    }
                    string square = keyedSquare(keyword);
                    TwoSquare.putSquare(squarePtr, side, square);
                    this.decrypt(squarePtr, squarePtr + cells + 1);
                    int newScore = Module1.bruteForceScore(this.plainPtr);
                    if (newScore >= score || random.NextDouble() < Math.Exp((newScore - score) / temperature))
                    {
                        score = newScore;
                        keywords[side] = keyword;
                        squares[side] = square;
                        if (score > bestScore)
                        {
                            bestScore = score;
                            bestWords = Module1.scorePlaintext(this.plainPtr);
                            bestKeywords = (string[])keywords.Clone();
                            lastBetterRound = round;
                            TwoSquare.bestKeyLeft = squares[0];
                            TwoSquare.bestKeyRight = squares[1];
                            string plaintext = new string(this.plainPtr);
                            Module1.publishSolution(this.lowerCase ? plaintext : plaintext.ToUpper(), "Left key: " + keywords[0] + " " + squares[0] + "\r\nRight key: " + keywords[1] + " " + squares[1]);
                        }
                    }
                    else
                    {
                        TwoSquare.putSquare(squarePtr, side, squares[side]);
                    }
                    if ((step + 1) % 800 == 0)
                    {
                        Module1.setProgressValue(round * steps + step + 1);
                        Application.DoEvents();
                    }
                }
            }
            // the best keywords are polished
            if (bestKeywords != null && Module1.isSolverRunning())
            {
                Func<string[], int> scoreKeys = keys =>
                {
                    for (int side = 0; side <= 1; side++)
                    {
                        TwoSquare.putSquare(squarePtr, side, keyedSquare(keys[side]));
                    }
                    this.decrypt(squarePtr, squarePtr + cells + 1);
                    return Module1.scorePlaintext(this.plainPtr);
                };
                bestKeywords = Module1.polishKeywords(bestKeywords, alphabet, maxKeyLength, false, scoreKeys);
                scoreKeys(bestKeywords);
                TwoSquare.bestKeyLeft = new string(squarePtr);
                TwoSquare.bestKeyRight = new string(squarePtr + cells + 1);
                string plaintext = new string(this.plainPtr);
                Module1.setProgressValue(maxRounds * steps);
                Module1.publishSolution(this.lowerCase ? plaintext : plaintext.ToUpper(), "Left key: " + bestKeywords[0] + " " + TwoSquare.bestKeyLeft + "\r\nRight key: " + bestKeywords[1] + " " + TwoSquare.bestKeyRight);
            }
            Module1.freeMemory(squarePtr);
        }

        // Writes one side's keyed square into the buffer that bruteforce decrypts with: the left square, a NUL,
        // the right square, a NUL.
        private static unsafe void putSquare(sbyte* squarePtr, int side, string square)
        {
            for (int i = 0; i < square.Length; i++)
            {
                squarePtr[side * (square.Length + 1) + i] = (sbyte)square[i];
            }
        }

        private void InitializeComponent()
        {
            this.txtTip = new TextBox();
            this.lblTip = new Label();
            this.btnTipLocation = new Button();
            this.cmdCancel = new Button();
            this.cmdOK = new Button();
            this.chkShowTable = new CheckBox();
            this.lblTipLocation = new Label();
            this.cmbTwoSquareTipLocation = new ComboBox();
            this.groupBox1 = new GroupBox();
            this.txtCipherLocation = new TextBox();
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
            this.cmdCancel.Location = new Point(164, 275);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = RightToLeft.No;
            this.cmdCancel.Size = new Size(80, 30);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            this.cmdOK.BackColor = SystemColors.Control;
            this.cmdOK.Cursor = Cursors.Default;
            this.cmdOK.DialogResult = DialogResult.OK;
            this.cmdOK.Enabled = false;
            this.cmdOK.ForeColor = SystemColors.ControlText;
            this.cmdOK.Location = new Point(36, 275);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = RightToLeft.No;
            this.cmdOK.Size = new Size(80, 30);
            this.cmdOK.TabIndex = 5;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.chkShowTable.AutoSize = true;
            this.chkShowTable.BackColor = SystemColors.Control;
            this.chkShowTable.Checked = false;
            this.chkShowTable.CheckState = CheckState.Checked;
            this.chkShowTable.Cursor = Cursors.Default;
            this.chkShowTable.ForeColor = SystemColors.ControlText;
            this.chkShowTable.Location = new Point(20, 240);
            this.chkShowTable.Name = "chkShowTable";
            this.chkShowTable.RightToLeft = RightToLeft.No;
            this.chkShowTable.Size = new Size(129, 17);
            this.chkShowTable.TabIndex = 4;
            this.chkShowTable.Text = "Show table and possible keys";
            this.chkShowTable.UseVisualStyleBackColor = true;
            this.lblTipLocation.AutoSize = true;
            this.lblTipLocation.Location = new Point(53, 113);
            this.lblTipLocation.Name = "lblTipLocation";
            this.lblTipLocation.Size = new Size(62, 13);
            this.lblTipLocation.TabIndex = 8;
            this.lblTipLocation.Text = "Tip location";
            this.cmbTwoSquareTipLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTwoSquareTipLocation.FlatStyle = FlatStyle.Popup;
            this.cmbTwoSquareTipLocation.FormattingEnabled = true;
            this.cmbTwoSquareTipLocation.Location = new Point(122, 110);
            this.cmbTwoSquareTipLocation.Name = "cmbTwoSquareTipLocation";
            this.cmbTwoSquareTipLocation.Size = new Size(73, 21);
            this.cmbTwoSquareTipLocation.TabIndex = 3;
            this.cmbTwoSquareTipLocation.SelectedIndexChanged += new EventHandler(this.cmbTwoSquareTipLocation_SelectedIndexChanged);
            this.txtCipherLocation.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtCipherLocation.Location = new Point(12, 142);
            this.txtCipherLocation.Multiline = true;
            this.txtCipherLocation.Name = "txtCipherLocation";
            this.txtCipherLocation.ReadOnly = true;
            this.txtCipherLocation.ScrollBars = ScrollBars.Horizontal;
            this.txtCipherLocation.Size = new Size(252, 56);
            this.txtCipherLocation.WordWrap = false;
            this.txtCipherLocation.TabIndex = 9;
            this.txtCipherLocation.TabStop = false;
            this.groupBox1.Controls.Add(this.cmbTwoSquareTipLocation);
            this.groupBox1.Controls.Add(this.lblTipLocation);
            this.groupBox1.Controls.Add(this.btnTipLocation);
            this.groupBox1.Controls.Add(this.lblTip);
            this.groupBox1.Controls.Add(this.txtTip);
            this.groupBox1.Controls.Add(this.txtCipherLocation);
            this.groupBox1.Location = new Point(5, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(276, 208);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tip details";
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(284, 320);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.chkShowTable);
            this.Name = "TwoSquare";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Two Square Tip Locator";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.setLastUsedTip(this.txtTip.Text);
            this.setLastUsedTipLocation(this.cmbTwoSquareTipLocation.SelectedIndex);
            this.setLastUsedListCount(this.cmbTwoSquareTipLocation.Items.Count);
            this.setLastUsedShowTable(this.chkShowTable.Checked);
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnTipLocation_Click(object sender, EventArgs e)
        {
            if (this.txtTip.Text.Length == 0)
            {
                MessageBox.Show("No tip entered.\nPlease enter a tip and try again.\n", "Two Square Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.cmbTwoSquareTipLocation.Items.Clear();
            this.isFirstAccess = this.findTipLocations(true);
            if (this.isFirstAccess)
            {
                this.cmdOK.Enabled = false;
                MessageBox.Show("Valid tip location not found.", "Two Square Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void cmbTwoSquareTipLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string separator = " ";
            int tipLocation = Convert.ToInt32(this.cmbTwoSquareTipLocation.SelectedItem);
            int parity = tipLocation % 2;
            int firstPairPosn = (parity != 0) ? 0 : 1;
            int cipherPosn = tipLocation - firstPairPosn - 1;
            if (cipherPosn < TwoSquare.tipText.Length + (tipLocation - 1))
            {
                do
                {
                    stringBuilder = stringBuilder.Append(TwoSquare.cipherText.Substring(cipherPosn, 2));
                    stringBuilder = stringBuilder.Append(separator);
                    cipherPosn += 2;
                }
                while (cipherPosn < TwoSquare.tipText.Length + (tipLocation - 1));
            }
            stringBuilder = stringBuilder.Append("\r\n");
            if (parity == 0)
            {
                stringBuilder = stringBuilder.Append(separator);
                stringBuilder = stringBuilder.Append(TwoSquare.tipText.ToLower().Substring(0, 1));
                stringBuilder = stringBuilder.Append(separator);
            }
            int tipPosn = firstPairPosn;
            if (firstPairPosn < TwoSquare.tipText.Length - 1)
            {
                do
                {
                    stringBuilder = stringBuilder.Append(TwoSquare.tipText.ToLower().Substring(tipPosn, 2));
                    stringBuilder = stringBuilder.Append(separator);
                    tipPosn += 2;
                }
                while (tipPosn < TwoSquare.tipText.Length - 1);
            }
            if (tipPosn < TwoSquare.tipText.Length)
            {
                stringBuilder = stringBuilder.Append(TwoSquare.tipText.ToLower().Substring(tipPosn, 1));
            }
            this.txtCipherLocation.Text = stringBuilder.ToString();
            this.cmdOK.Enabled = true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    this.disposeComponents();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        public TextBox txtTip;

        private Label lblTip;

        private Button btnTipLocation;

        public Button cmdCancel;

        public Button cmdOK;

        private Label lblTipLocation;

        private GroupBox groupBox1;

        private TextBox txtCipherLocation;

        public CheckBox chkShowTable;

        public ComboBox cmbTwoSquareTipLocation;

        private int cipherLength;

        private int gridSize;

        private bool lowerCase;

        private bool isFirstAccess;

        private unsafe sbyte* cipherPtr;

        private unsafe sbyte* plainPtr;

        private static int lastUsedListCount;

        private static int lastUsedGridWidth;

        private static bool lastUsedShowTable;

        private static string cipherText;

        private static string tipText;

        private static string alphabet;

        private int psnLeftPlain;

        private int psnLeftCipher;

        private int psnRightPlain;

        private int psnRightCipher;

        private int nextRow;

        private int nextLeftColumn;

        private int nextRightColumn;

        private int leftPlainRow;

        private int leftPlainColumn;

        private int leftCipherRow;

        private int leftCipherColumn;

        private int row;

        private int rightPlainRow;

        private int rightPlainColumn;

        private int rightCipherRow;

        private int rightCipherColumn;

        private static string leftPlain;

        private static string leftCipher;

        private static string rightPlain;

        private static string rightCipher;

        private static string cipherGroup;

        private static string plainGroup;

        private static string bestKeyLeft;

        private static string bestKeyRight;

        private static string missingLetter;

        private static bool isSucceeded;

        private static Array keyedAlphabets;

        private System.ComponentModel.Container components;

        private static int squareGridSize = 32;

        private static int lastUsedTipLocation = -1;

        private static string lastUsedTip = "";

        private static string[] setupValues = new string[50];

        private static string[] leftSqr = new string[1024];

        private static string[] rightSqr = new string[1024];

        private static Array alignedText = Array.CreateInstance(typeof(string), 2, 10);

        private static Array sameRow = Array.CreateInstance(typeof(string), 2, 30);

        private static Array possibleKeysLeft = Array.CreateInstance(typeof(string), 2, 5000);

        private static Array possibleKeysRight = Array.CreateInstance(typeof(string), 2, 5000);

        private static string[] linkedLetters = new string[30];
    }
}
