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
            string[] array;
            if (userKeyword.Length == 0)
            {
                array = new string[]
                {
                    "",
                    ""
                };
            }
            else
            {
                userKeyword = userKeyword.ToUpper();
                // a run of separators, as in "LEFT, RIGHT", parts the keywords once
                array = Regex.Split(userKeyword, @"[ ,:\-/\\]+");
                if (array.GetUpperBound(0) > 1)
                {
                    MessageBox.Show("A maximum of two keywords must be entered;\nleft key, right key", "Two Square Solver", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (array.GetUpperBound(0) < 1)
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
            IntPtr intPtr = Marshal.StringToHGlobalAnsi(originalCipher);
            unsafe
            {
                sbyte* ptr = (sbyte*)intPtr.ToPointer();
                sbyte* ptr2 = ptr;
                if (*ptr != 0)
                {
                    do ptr2++;
                    while (*ptr2 != 0);
                }
                int num = (int)(ptr2 - ptr);
                this.cipherLength = num;
                this.cipherPtr = ptr;
                sbyte* ptr3 = (sbyte*)Module1.allocateMemory((uint)(num + 1));
                Module1.beginSolve();
                this.plainPtr = ptr3;
                this.lowerCase = Options.getDefaultLowerCasePlaintext();
                if (Module1.isDictionarySearch())
                {
                    this.createKeyedAlphabets(array);
                }
                this.initialisePossibleKeys();
                TwoSquare.bestKeyLeft = "";
                TwoSquare.bestKeyRight = "";
                int num2 = 0;
                int num3 = 0;
                string searchRowText = null;
                string searchColText = null;
                if (array[0].Length > 0 && array[1].Length > 0)
                {
                    Array.Clear(TwoSquare.alignedText, 0, TwoSquare.alignedText.GetUpperBound(1) + 1);
                    this.nextRow = 0;
                    this.setLastUsedShowTable(false);
                    num2 = this.searchDictionary(TwoSquare.possibleKeysLeft, array[0], "left");
                    num3 = this.searchDictionary(TwoSquare.possibleKeysRight, array[1], "right");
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
                        num2 = this.searchDictionary(TwoSquare.possibleKeysLeft, array[0], "left");
                    }
                    if (Module1.isSolverRunning())
                    {
                        this.getLettersInSameRowCol(TwoSquare.rightSqr, ref searchRowText, ref searchColText, this.nextRow, this.nextRightColumn);
                        Module1.setStatusText("Searching for right keys");
                        this.getPossibleKeywords(searchRowText, searchColText);
                        num3 = this.searchDictionary(TwoSquare.possibleKeysRight, array[1], "right");
                    }
                }
                if (Module1.isSolverRunning())
                {
                    Module1.setStatusText("Searching for best matches");
                    this.getKeyLettersInSameRow(num2, num3);
                    this.testPossibleKeywords(num2, num3, array[1]);
                }
                if (Module1.isDictionarySearch() && TwoSquare.getLastUsedShowTable())
                {
                    this.showTable(parentLeft, parentTop, tipLocation);
                }
                Module1.endSolve();
                IntPtr ptr4 = new IntPtr((void*)ptr);
                Marshal.FreeHGlobal(ptr4);
                Module1.freeMemory((void*)ptr3);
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
            string text = this.txtTip.Text.ToUpper();
            this.gridSize = TwoSquare.getLastUsedGridWidth();
            int num = 0;

            int startCipherPosn;
            int num3;
            if (0 < text.Length)
            {
                do
                {
                    if (this.gridSize == 5)
                    {
                        string defaultMissingGridLetter = Options.getDefaultMissingGridLetter();
                        string defaultPairedGridLetter = Options.getDefaultPairedGridLetter();
                        text = text.Replace(defaultMissingGridLetter, defaultPairedGridLetter);
                        if (text[num] >= 'A' && text[num] <= 'Z')
                        {
                            TwoSquare.tipText = TwoSquare.tipText + text[num];
                        }
                    }
                    else if ((text[num] >= 'A' && text[num] <= 'Z') || (text[num] >= '0' && text[num] <= '9'))
                    {
                        TwoSquare.tipText = TwoSquare.tipText + text[num];
                    }
                    num++;
                }
                while (num < text.Length);
            }
            int num2 = 1 - TwoSquare.tipText.Length;
            if (0 < TwoSquare.cipherText.Length + num2)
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
                    num3 = 1 - TwoSquare.tipText.Length;
                }
                while (startCipherPosn - 1 < TwoSquare.cipherText.Length + num3);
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
            int num = startCipherPosn / 2 * 2;
            string text = string.Copy(TwoSquare.tipText);
            if (startCipherPosn % 2 != 0)
            {
                text = " " + text;
            }
            if (text.Length % 2 != 0)
            {
                text += " ";
            }
            this.initialiseTwoSquareGrids();
            int num2 = num;
            int num3 = 0;
            if (num < text.Length + num)
            {
                int num4 = num + 2;
                do
                {
                    if (TwoSquare.cipherText.Length >= num4 + num3)
                    {
                        TwoSquare.plainGroup = string.Copy(text.Substring(num3, 2));
                        TwoSquare.cipherGroup = string.Copy(TwoSquare.cipherText.Substring(num2, 2));
                        if (!this.addGroupToTable())
                        {
                            return false;
                        }
                    }
                    num2 += 2;
                    num3 += 2;
                }
                while (num2 < text.Length + num);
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
            int psnLeftPlain = this.psnLeftPlain;
            if (psnLeftPlain < 0 && this.psnLeftCipher < 0 && this.psnRightPlain < 0 && this.psnRightCipher < 0)
            {
                this.insertNewLetters();
                return;
            }
            if (psnLeftPlain >= 0)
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
                int num = TwoSquare.squareGridSize * row + col;
                if (square.GetValue(num) != null)
                {
                    TwoSquare.isSucceeded = false;
                    return;
                }
                square.SetValue(letter, num);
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
            bool isSucceeded = true;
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
            if (TwoSquare.isSucceeded == isSucceeded)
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
            int num;
            int oldColumn;
            if (column1 > column2)
            {
                num = column1;
                oldColumn = column2;
            }
            else
            {
                num = column2;
                oldColumn = column1;
            }
            this.moveColumnLetters(square, num, oldColumn);
            int num2 = this.nextLeftColumn - 1;
            this.nextLeftColumn = num2;
            if (num2 != num)
            {
                this.moveColumnLetters(square, num2, num);
            }
        }

        private void moveColumnsRightSqr(Array square, int column1, int column2)
        {
            int num;
            int oldColumn;
            if (column1 > column2)
            {
                num = column1;
                oldColumn = column2;
            }
            else
            {
                num = column2;
                oldColumn = column1;
            }
            this.moveColumnLetters(square, num, oldColumn);
            int num2 = this.nextRightColumn - 1;
            this.nextRightColumn = num2;
            if (num2 != num)
            {
                this.moveColumnLetters(square, num2, num);
            }
        }

        private void moveColumnLetters(Array square, int oldColumn, int newColumn)
        {
            int num = oldColumn;
            if (num < TwoSquare.squareGridSize * TwoSquare.squareGridSize + oldColumn)
            {
                do
                {
                    if (square.GetValue(num) != null)
                    {
                        this.moveLetter(square, num, oldColumn - newColumn);
                    }
                    num += TwoSquare.squareGridSize;
                }
                while (num < TwoSquare.squareGridSize * TwoSquare.squareGridSize + oldColumn);
            }
        }

        private void moveLetter(Array square, int posn, int shift)
        {
            int num = posn - shift;
            if (square.GetValue(num) != null && string.Compare(Convert.ToString(square.GetValue(num)), Convert.ToString(square.GetValue(posn))) != 0)
            {
                TwoSquare.isSucceeded = false;
                return;
            }
            square.SetValue(square.GetValue(posn), num);
            square.SetValue(null, posn);
        }

        private void moveRows(int row1, int row2)
        {
            int oldRow;
            int num;
            if (row1 > row2)
            {
                oldRow = row1;
                num = row2;
            }
            else
            {
                oldRow = row2;
                num = row1;
            }
            this.moveRowUp(TwoSquare.leftSqr, oldRow, num);
            this.moveRowUp(TwoSquare.rightSqr, oldRow, num);
            int num2 = this.nextRow - 1;
            this.nextRow = num2;
            if (num2 > oldRow)
            {
                this.moveRowUp(TwoSquare.leftSqr, num2, oldRow);
                this.moveRowUp(TwoSquare.rightSqr, this.nextRow, oldRow);
            }
        }

        private void moveRowUp(Array square, int oldRow, int newRow)
        {
            int num = TwoSquare.squareGridSize * oldRow;
            if (num < TwoSquare.squareGridSize + TwoSquare.squareGridSize * oldRow)
            {
                do
                {
                    if (square.GetValue(num) != null)
                    {
                        this.moveLetter(square, num, TwoSquare.squareGridSize * (oldRow - newRow));
                    }
                    num++;
                }
                while (num < TwoSquare.squareGridSize + TwoSquare.squareGridSize * oldRow);
            }
        }

        private void getLettersInSameRowCol(Array square, ref string searchRowText, ref string searchColText, int maxRow, int maxColumn)
        {
            searchRowText = "";
            searchColText = "";
            int num = 0;
            int num2;
            if (0 < maxRow)
            {
                do
                {
                    string text = "";
                    num2 = TwoSquare.squareGridSize * num;
                    if (num2 < TwoSquare.squareGridSize * num + maxColumn)
                    {
                        do
                        {
                            if (square.GetValue(num2) != null)
                            {
                                text += square.GetValue(num2);
                            }
                            num2++;
                        }
                        while (num2 < TwoSquare.squareGridSize * num + maxColumn);
                    }
                    if (text.Length > 1)
                    {
                        searchRowText = searchRowText + " " + text;
                    }
                    num++;
                }
                while (num < maxRow);
            }
            searchRowText = searchRowText.Trim();
            int num3 = 0;
            if (0 < maxColumn)
            {
                string text;
                do
                {
                    text = "";
                    int num4 = num3;
                    if (num3 < TwoSquare.squareGridSize * maxRow + num3)
                    {
                        do
                        {
                            if (square.GetValue(num4) != null)
                            {
                                text += square.GetValue(num4);
                            }
                            num4 += TwoSquare.squareGridSize;
                        }
                        while (num4 < TwoSquare.squareGridSize * maxRow + num3);
                    }
                    if (text.Length > 1)
                    {
                        searchColText = searchColText + " " + text;
                    }
                    num3++;
                }
                while (num3 < maxColumn);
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
                int num = 0;
                if (enumerator.MoveNext())
                {
                    do
                    {
                        string text = (string)enumerator.Current;
                        if (!text.Trim().Equals(""))
                        {
                            TwoSquare.alignedText.SetValue(text, 0, num);
                            num++;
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
                int num2 = 0;
                if (enumerator.MoveNext())
                {
                    do
                    {
                        string text = (string)enumerator.Current;
                        if (!text.Trim().Equals(""))
                        {
                            TwoSquare.alignedText.SetValue(text, 1, num2);
                            num2++;
                        }
                    }
                    while (enumerator.MoveNext());
                }
            }
        }

        private void getKeyLettersInSameRow(int numberOfLeftKeys, int numberOfTopKeys)
        {
            Array.Clear(TwoSquare.sameRow, 0, TwoSquare.sameRow.GetUpperBound(0) + 1);
            int num = 0;
            if (0 < this.nextRow)
            {
                do
                {
                    string text = "";
                    int num2 = 0;
                    if (0 < this.nextLeftColumn)
                    {
                        do
                        {
                            if (TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * num + num2) != null)
                            {
                                text += TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * num + num2);
                            }
                            num2++;
                        }
                        while (num2 < this.nextLeftColumn);
                    }
                    TwoSquare.sameRow.SetValue(text, 0, num);
                    string text2 = "";
                    int num3 = 0;
                    if (0 < this.nextRightColumn)
                    {
                        do
                        {
                            if (TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * num + num3) != null)
                            {
                                text2 += TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * num + num3);
                            }
                            num3++;
                        }
                        while (num3 < this.nextRightColumn);
                    }
                    TwoSquare.sameRow.SetValue(text2, 1, num);
                    num++;
                }
                while (num < this.nextRow);
            }
        }

        private void createKeyedAlphabets(Array userKeywords)
        {
            Encoding encoding = Encoding.Default;
            int minDictKeyLen = Options.getDefaultMinDictKeyLen();
            int maxDictKeyLen = Options.getDefaultMaxDictKeyLen();
            int numberOfKeywords = Module1.countDictionaryWords(minDictKeyLen, maxDictKeyLen, true, true);
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            int num5 = 0;
            bool isPatternFile = false;
            bool additionalDictionaryKeywordsGenerated = false;
            if (0 <= userKeywords.GetUpperBound(0))
            {
                do
                {
                    if (userKeywords.GetValue(num2).ToString().Length > 0)
                    {
                        num++;
                    }
                    num2++;
                }
                while (num2 <= userKeywords.GetUpperBound(0));
            }
            if (num == 2)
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
                    num + numberOfKeywords
                });
            }
            for (int num4 = 0; num4 <= userKeywords.GetUpperBound(0); num4++)
            {
                string text = userKeywords.GetValue(num4).ToString();
                if (text.Length > 0)
                {
                    Module1.getRoutes(this.gridSize * this.gridSize);
                    text = Module1.foldAccents(text);
                    string text2;
                    if (this.gridSize == 5)
                    {
                        text = text.Replace(TwoSquare.missingLetter, Options.getDefaultPairedGridLetter());
                        text2 = this.getKeyedAlphabet(text, TwoSquare.alphabet);
                    }
                    else
                    {
                        text2 = this.getKeyedAlphabet6(text, TwoSquare.alphabet);
                    }
                    TwoSquare.keyedAlphabets.SetValue(text, 0, num3);
                    TwoSquare.keyedAlphabets.SetValue(text2, 1, num3);
                    num3++;
                }
                else
                {
                    if (!additionalDictionaryKeywordsGenerated)
                    {
                        Module1.setProgressMaximum(numberOfKeywords);
                        int num10 = this.gridSize;
                        Module1.getRoutes(num10 * num10);
                        string text3 = Options.getDefaultDictionaryPath();
                        string text4 = Module1.getKeywordLanguage();
                        for (int num12 = minDictKeyLen; num12 <= maxDictKeyLen; num12++)
                        {
                            for (int num13 = 0; num13 < 2; num13++)
                            {
                                string text5;
                                if (isPatternFile)
                                {
                                    text5 = string.Concat(new string[]
                                    {
                                        text3,
                                        "\\",
                                        text4,
                                        "\\Patt",
                                        Convert.ToString(num12),
                                        ".txt"
                                    });
                                }
                                else
                                {
                                    text5 = string.Concat(new string[]
                                    {
                                        text3,
                                        "\\",
                                        text4,
                                        "\\NonPat",
                                        Convert.ToString(num12),
                                        ".txt"
                                    });
                                }
                                Module1.setStatusText(text5);
                                if (File.Exists(text5))
                                {
                                    FileStream fileStream = File.OpenRead(text5);
                                    try
                                    {
                                        string[] array4 = File.ReadAllLines(text5, encoding);
                                        for (int i = array4.GetLowerBound(0); i <= array4.GetUpperBound(0); i++)
                                        {
                                            text = array4[i];
                                            text = Module1.foldAccents(text);
                                            string text6;
                                            if (this.gridSize == 5)
                                            {
                                                text = text.Replace(TwoSquare.missingLetter, Options.getDefaultPairedGridLetter());
                                                text6 = this.getKeyedAlphabet(text, TwoSquare.alphabet);
                                            }
                                            else
                                            {
                                                text6 = this.getKeyedAlphabet6(text, TwoSquare.alphabet);
                                            }
                                            TwoSquare.keyedAlphabets.SetValue(text, 0, num3);
                                            TwoSquare.keyedAlphabets.SetValue(text6, 1, num3);
                                            num3++;
                                            num5++;
                                            if (num5 - num5 / 800 * 800 == 0)
                                            {
                                                Module1.setProgressValue(num5);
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
            Module1.setProgressValue(num5);
            Application.DoEvents();
        }

        private unsafe void decrypt(sbyte* topRightKey, sbyte* bottomLeftKey)
        {
            int num = 0;
            int num2 = 0;
            if (0 < this.cipherLength)
            {
                do
                {
                    sbyte b = this.cipherPtr[num];
                    int num3 = (int)(Module1.strchr(bottomLeftKey, b) - bottomLeftKey);
                    sbyte b2 = this.cipherPtr[num + 1];
                    int num4 = (int)(Module1.strchr(topRightKey, b2) - topRightKey);
                    int gridSize = this.gridSize;
                    int num5 = num3 / gridSize;
                    int num6 = num4 / gridSize;
                    if (num5 == num6)
                    {
                        this.plainPtr[num2] = this.cipherPtr[num + 1];
                        num2++;
                        this.plainPtr[num2] = this.cipherPtr[num];
                        num2++;
                    }
                    else
                    {
                        this.plainPtr[num2] = topRightKey[gridSize * num5 + num4 % gridSize];
                        num2++;
                        gridSize = this.gridSize;
                        this.plainPtr[num2] = bottomLeftKey[gridSize * num6 + num3 % gridSize];
                        num2++;
                    }
                    num += 2;
                }
                while (num < this.cipherLength);
            }
            this.plainPtr[num2] = 0;
            sbyte* ptr = this.plainPtr;
            sbyte* ptr2 = ptr;
            if (*ptr != 0)
            {
                do ptr2++;
                while (*ptr2 != 0);
            }
            int num7 = (int)(ptr2 - ptr);
            Module1._strlwr_s(this.plainPtr, (uint)(num7 + 1));
        }

        private unsafe void decrypt(string leftSqr, string rightSqr)
        {
            int num = 0;
            int num2 = 0;
            if (0 < this.cipherLength)
            {
                do
                {
                    char c = (char)this.cipherPtr[num];
                    int num4 = rightSqr.IndexOf(c.ToString());
                    char c2 = (char)this.cipherPtr[num + 1];
                    int num7 = leftSqr.IndexOf(c2.ToString());
                    int num8 = this.gridSize;
                    int num9 = num4 / num8;
                    int num10 = num7 / num8;
                    if (num9 == num10)
                    {
                        this.plainPtr[num2] = this.cipherPtr[num + 1];
                        num2++;
                        this.plainPtr[num2] = this.cipherPtr[num];
                        num2++;
                    }
                    else
                    {
                        this.plainPtr[num2] = (sbyte)Convert.ToChar(leftSqr.Substring(num7 % num8 + num8 * num9, 1));
                        num2++;
                        num8 = this.gridSize;
                        this.plainPtr[num2] = (sbyte)Convert.ToChar(rightSqr.Substring(num4 % num8 + num8 * num10, 1));
                        num2++;
                    }
                    num += 2;
                }
                while (num < this.cipherLength);
            }
            this.plainPtr[num2] = 0;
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
            int num = Math.Max(this.nextLeftColumn, this.gridSize);
            int num2 = Math.Max(this.nextRow, this.gridSize);
            int num3 = Math.Max(this.nextRightColumn, this.gridSize);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder = stringBuilder.AppendLine("Table from tip");
            int num4 = 0;
            if (0 < num2)
            {
                int num5 = num - 1;
                do
                {
                    int num7 = num5;
                    if (num7 >= 0)
                    {
                        do
                        {
                            if (TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * num4 + num7) != null)
                            {
                                stringBuilder = stringBuilder.Append(TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * num4 + num7));
                                stringBuilder = stringBuilder.Append(' ');
                            }
                            else
                            {
                                stringBuilder = stringBuilder.Append(". ");
                            }
                            num7--;
                        }
                        while (num7 >= 0);
                    }
                    stringBuilder = stringBuilder.Append("|");
                    stringBuilder = stringBuilder.Append(' ');
                    int num6 = 0;
                    if (0 < num3)
                    {
                        do
                        {
                            if (TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * num4 + num6) != null)
                            {
                                stringBuilder = stringBuilder.Append(TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * num4 + num6));
                                stringBuilder = stringBuilder.Append(' ');
                            }
                            else
                            {
                                stringBuilder = stringBuilder.Append(". ");
                            }
                            num6++;
                        }
                        while (num6 < num3);
                    }
                    stringBuilder = stringBuilder.AppendLine();
                    num4++;
                }
                while (num4 < num2);
            }
            stringBuilder = stringBuilder.AppendLine();
            int numberOfKeys = this.getNumberOfKeys(TwoSquare.possibleKeysLeft);
            int numberOfKeys2 = this.getNumberOfKeys(TwoSquare.possibleKeysRight);
            if (TwoSquare.bestKeyRight.Length > 0 && TwoSquare.bestKeyLeft.Length > 0)
            {
                stringBuilder = stringBuilder.AppendLine("Table from best match");
                num4 = 0;
                if (0 < this.gridSize)
                {
                    do
                    {
                        int num8 = 0;
                        if (0 < this.gridSize)
                        {
                            do
                            {
                                if (TwoSquare.bestKeyLeft.Substring(this.gridSize * num4 + num8, 1) != null)
                                {
                                    stringBuilder = stringBuilder.Append(TwoSquare.bestKeyLeft.Substring(this.gridSize * num4 + num8, 1));
                                    stringBuilder = stringBuilder.Append(' ');
                                }
                                else
                                {
                                    stringBuilder = stringBuilder.Append(". ");
                                }
                                num8++;
                            }
                            while (num8 < this.gridSize);
                        }
                        stringBuilder = stringBuilder.Append("|");
                        stringBuilder = stringBuilder.Append(' ');
                        int num9 = 0;
                        if (0 < this.gridSize)
                        {
                            do
                            {
                                if (TwoSquare.bestKeyRight.Substring(this.gridSize * num4 + num9, 1) != null)
                                {
                                    stringBuilder = stringBuilder.Append(TwoSquare.bestKeyRight.Substring(this.gridSize * num4 + num9, 1));
                                    stringBuilder = stringBuilder.Append(' ');
                                }
                                else
                                {
                                    stringBuilder = stringBuilder.Append(". ");
                                }
                                num9++;
                            }
                            while (num9 < this.gridSize);
                        }
                        stringBuilder = stringBuilder.AppendLine();
                        num4++;
                    }
                    while (num4 < this.gridSize);
                }
                stringBuilder = stringBuilder.AppendLine();
            }
            else if (numberOfKeys == 0 || numberOfKeys2 == 0)
            {
                stringBuilder = stringBuilder.AppendLine(this.fillPartialGrid(tipLocation));
            }
            string text = "Left keywords";
            string text2 = "Right keywords";
            int num10 = text.Length + 3;
            for (int k = 0; k <= numberOfKeys; k++)
            {
                num10 = Math.Max(num10, TwoSquare.possibleKeysLeft.GetValue(0, k).ToString().Length + 3);
            }
            int num11 = text2.Length + 3;
            for (int k = 0; k <= numberOfKeys2; k++)
            {
                num11 = Math.Max(num11, TwoSquare.possibleKeysRight.GetValue(0, k).ToString().Length + 3);
            }
            stringBuilder = stringBuilder.Append(text);
            stringBuilder = stringBuilder.Append(' ', num10 - text.Length);
            stringBuilder = stringBuilder.Append(text2);
            stringBuilder = stringBuilder.AppendLine();
            stringBuilder = stringBuilder.AppendLine();
            int num12 = 0;
            while (num12 <= numberOfKeys || num12 <= numberOfKeys2)
            {
                if (num12 <= numberOfKeys)
                {
                    stringBuilder = stringBuilder.Append(TwoSquare.possibleKeysLeft.GetValue(0, num12).ToString());
                    stringBuilder = stringBuilder.Append(' ', num10 - TwoSquare.possibleKeysLeft.GetValue(0, num12).ToString().Length);
                }
                else
                {
                    stringBuilder = stringBuilder.Append(' ', num10);
                }
                if (num12 <= numberOfKeys2)
                {
                    stringBuilder = stringBuilder.Append(TwoSquare.possibleKeysRight.GetValue(0, num12).ToString());
                    stringBuilder = stringBuilder.Append(' ', num11 - TwoSquare.possibleKeysRight.GetValue(0, num12).ToString().Length);
                }
                stringBuilder = stringBuilder.AppendLine();
                num4 = 0;
                if (0 < this.gridSize * this.gridSize)
                {
                    do
                    {
                        if (num12 <= numberOfKeys)
                        {
                            stringBuilder = stringBuilder.Append(TwoSquare.possibleKeysLeft.GetValue(1, num12).ToString().Substring(num4, this.gridSize));
                            stringBuilder = stringBuilder.Append(' ', num10 - this.gridSize);
                        }
                        else
                        {
                            stringBuilder = stringBuilder.Append(' ', num10);
                        }
                        if (num12 <= numberOfKeys2)
                        {
                            stringBuilder = stringBuilder.Append(TwoSquare.possibleKeysRight.GetValue(1, num12).ToString().Substring(num4, this.gridSize));
                            stringBuilder = stringBuilder.Append(' ', num11 - this.gridSize);
                        }
                        stringBuilder = stringBuilder.AppendLine();
                        num4 += this.gridSize;
                    }
                    while (num4 < this.gridSize * this.gridSize);
                }
                stringBuilder = stringBuilder.AppendLine();
                num12++;
            }
            string text3 = stringBuilder.ToString();
            form.Form2TextBox.Text = text3;
            form.Show();
            form.Form2TextBox.DeselectAll();
        }

        private int searchDictionary(Array square, string givenKeyword, string squareName)
        {
            int num = 0;
            int num2 = 0;
            int minDictKeyLen = Options.getDefaultMinDictKeyLen();
            int maxDictKeyLen = Options.getDefaultMaxDictKeyLen();
            Module1.setProgressMaximum(Module1.countDictionaryWords(minDictKeyLen, maxDictKeyLen, true, true));
            int patternCount = Module1.getRouteCount();
            int num3;
            if (givenKeyword.Length > 0)
            {
                num3 = 48;
                Module1.setRouteCount(48);
            }
            else
            {
                num3 = Module1.getRouteCount();
            }
            int upperBound = square.GetUpperBound(1) + 1;
            Array.Clear(square, 0, (square.GetUpperBound(0) + 1) * upperBound);
            int num5 = this.gridSize;
            Array array2 = Module1.getRoutes(num5 * num5);
            if (givenKeyword.Length > 0)
            {
                string text;
                if (this.gridSize == 5)
                {
                    givenKeyword = givenKeyword.Replace(TwoSquare.missingLetter, Options.getDefaultPairedGridLetter());
                    text = this.getKeyedAlphabet(givenKeyword, TwoSquare.alphabet);
                }
                else
                {
                    text = this.getKeyedAlphabet6(givenKeyword, TwoSquare.alphabet);
                }
                if (0 < square.GetUpperBound(1))
                {
                    square.SetValue(givenKeyword, 0, 0);
                    square.SetValue(text, 1, 0);
                    num = 1;
                    Module1.setStatusText("Possible " + squareName + " keyword: " + givenKeyword);
                }
                string text2 = text;
                int num6 = 1;
                if (1 < num3)
                {
                    do
                    {
                        text = "";
                        int num7 = 0;
                        if (0 < this.gridSize * this.gridSize)
                        {
                            do
                            {
                                text += text2.Substring((int)array2.GetValue(num6, num7), 1);
                                num7++;
                            }
                            while (num7 < this.gridSize * this.gridSize);
                        }
                        if (num < square.GetUpperBound(1))
                        {
                            square.SetValue(givenKeyword, 0, num);
                            square.SetValue(text, 1, num);
                            num++;
                            Module1.setStatusText("Possible keyword: " + givenKeyword);
                        }
                        num6++;
                    }
                    while (num6 < num3);
                }
                Module1.setRouteCount(patternCount);
            }
            else
            {
                int num8 = 0;
                if (0 <= TwoSquare.keyedAlphabets.GetUpperBound(1))
                {
                    do
                    {
                        if (Module1.isSolverRunning())
                        {
                            string text = TwoSquare.keyedAlphabets.GetValue(1, num8).ToString();
                            if (this.testKeyedAlphabet(text) && num < square.GetUpperBound(1))
                            {
                                square.SetValue(TwoSquare.keyedAlphabets.GetValue(0, num8), 0, num);
                                square.SetValue(text, 1, num);
                                num++;
                                Module1.setStatusText("Possible " + squareName + " keyword: " + TwoSquare.keyedAlphabets.GetValue(0, num8).ToString());
                            }
                            string text2 = text;
                            int num9 = 1;
                            if (1 < num3)
                            {
                                do
                                {
                                    text = "";
                                    int num10 = 0;
                                    if (0 < this.gridSize * this.gridSize)
                                    {
                                        do
                                        {
                                            text += text2.Substring((int)array2.GetValue(num9, num10), 1);
                                            num10++;
                                        }
                                        while (num10 < this.gridSize * this.gridSize);
                                    }
                                    if (this.testKeyedAlphabet(text) && num < square.GetUpperBound(1))
                                    {
                                        square.SetValue(TwoSquare.keyedAlphabets.GetValue(0, num8), 0, num);
                                        square.SetValue(text, 1, num);
                                        num++;
                                        Module1.setStatusText("Possible " + squareName + " keyword: " + TwoSquare.keyedAlphabets.GetValue(0, num8).ToString());
                                    }
                                    num9++;
                                }
                                while (num9 < num3);
                            }
                            num2++;
                            if (num2 - num2 / 100 * 100 == 0)
                            {
                                Module1.setProgressValue(num2);
                                Application.DoEvents();
                            }
                        }
                        num8++;
                    }
                    while (num8 <= TwoSquare.keyedAlphabets.GetUpperBound(1));
                }
            }
            Module1.setStatusText("");
            Module1.setProgressValue(num2);
            Application.DoEvents();
            return num;
        }

        private int getNumberOfKeys(Array square)
        {
            int num = 0;
            if (square.GetValue(0, 0) != null)
            {
                while (num < square.GetUpperBound(1))
                {
                    num++;
                    if (square.GetValue(0, num) == null)
                    {
                        break;
                    }
                }
            }
            return num - 1;
        }

        private string getKeyedAlphabet(string keyword, string alphabet)
        {
            string firstLetter = keyword.Substring(0, 1);
            string text = firstLetter;
            alphabet = alphabet.Replace(firstLetter, "");
            int num = 1;
            int length = keyword.Length;
            if (num < length)
            {
                do
                {
                    string nextLetter = keyword.Substring(num, 1);
                    if (!text.Contains(nextLetter))
                    {
                        text += nextLetter;
                        alphabet = alphabet.Replace(nextLetter, "");
                    }
                    num++;
                }
                while (num < length);
            }
            return text + alphabet;
        }

        private string getKeyedAlphabet6(string keyword, string alphabet)
        {
            string text = "";
            int num = 0;
            int length = keyword.Length;
            if (num < length)
            {
                do
                {
                    string text2 = keyword.Substring(num, 1);
                    if (!text.Contains(text2))
                    {
                        text += text2;
                        if (Convert.ToChar(text2) <= 'I')
                        {
                            char c = (char)(Convert.ToChar(text2) - 16);
                            text += Convert.ToString(c);
                            alphabet = alphabet.Replace(Convert.ToString(c), "");
                            alphabet = alphabet.Replace(Convert.ToString(Convert.ToChar(text2) - 16), "");
                        }
                        else if (text2 == "J")
                        {
                            text += "0";
                            alphabet = alphabet.Replace("0", "");
                        }
                        alphabet = alphabet.Replace(text2, "");
                    }
                    num++;
                }
                while (num < length);
            }
            return text + alphabet;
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
            int num = tipLocation / 2 * 2;
            string text = string.Copy(TwoSquare.tipText);
            if (tipLocation % 2 != 0)
            {
                text = " " + text;
            }
            if (text.Length % 2 != 0)
            {
                text += " ";
            }
            int num2 = num;
            int num3 = 0;
            if (num < text.Length + num)
            {
                do
                {
                    TwoSquare.plainGroup = string.Copy(text.Substring(num3, 2));
                    TwoSquare.cipherGroup = string.Copy(TwoSquare.cipherText.Substring(num2, 2));
                    if (!this.addGroupToTable())
                    {
                        return result;
                    }
                    num2 += 2;
                    num3 += 2;
                }
                while (num2 < text.Length + num);
            }
            int leftColumns = Math.Max(this.nextLeftColumn, this.gridSize);
            int rows = Math.Max(this.nextRow, this.gridSize);
            int rightColumns = Math.Max(this.nextRightColumn, this.gridSize);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder = stringBuilder.AppendLine("Table from best match");
            stringBuilder = stringBuilder.AppendLine();
            int num4 = 0;
            if (0 < rows)
            {
                do
                {
                    int num5 = 0;
                    if (0 < leftColumns)
                    {
                        do
                        {
                            if (TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * num4 + num5) != null)
                            {
                                stringBuilder = stringBuilder.Append(TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * num4 + num5));
                                stringBuilder = stringBuilder.Append(' ');
                            }
                            else
                            {
                                stringBuilder = stringBuilder.Append(". ");
                            }
                            num5++;
                        }
                        while (num5 < leftColumns);
                    }
                    stringBuilder = stringBuilder.Append("|");
                    stringBuilder = stringBuilder.Append(' ');
                    int num6 = 0;
                    if (0 < rightColumns)
                    {
                        do
                        {
                            if (TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * num4 + num6) != null)
                            {
                                stringBuilder = stringBuilder.Append(TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * num4 + num6));
                                stringBuilder = stringBuilder.Append(' ');
                            }
                            else
                            {
                                stringBuilder = stringBuilder.Append(". ");
                            }
                            num6++;
                        }
                        while (num6 < rightColumns);
                    }
                    stringBuilder = stringBuilder.AppendLine();
                    num4++;
                }
                while (num4 < rows);
            }
            stringBuilder = stringBuilder.AppendLine();
            result = stringBuilder.ToString();
            return result;
        }

        private bool testKeyedAlphabet(string keyedAlphabet)
        {
            bool result = true;
            int num = 0;
            if (0 < TwoSquare.alignedText.GetUpperBound(1))
            {
                do
                {
                    if (TwoSquare.alignedText.GetValue(0, num) != null)
                    {
                        string text = (string)TwoSquare.alignedText.GetValue(0, num);
                        if (text.Length > 1)
                        {
                            int num2 = keyedAlphabet.IndexOf(text.Substring(0, 1)) / this.gridSize;
                            int num3 = 1;
                            if (1 < text.Length)
                            {
                                do
                                {
                                    if (keyedAlphabet.IndexOf(text.Substring(num3, 1)) / this.gridSize != num2)
                                    {
                                        result = false;
                                        break;
                                    }
                                    num3++;
                                }
                                while (num3 < text.Length);
                            }
                        }
                    }
                    if (!result)
                    {
                        break;
                    }
                    num++;
                }
                while (num < TwoSquare.alignedText.GetUpperBound(1) + 1);
                if (!result)
                {
                    return result;
                }
            }
            num = 0;
            if (0 < TwoSquare.alignedText.GetUpperBound(1))
            {
                do
                {
                    if (TwoSquare.alignedText.GetValue(1, num) != null)
                    {
                        string text2 = (string)TwoSquare.alignedText.GetValue(1, num);
                        if (text2.Length > 1)
                        {
                            int num4 = keyedAlphabet.IndexOf(text2.Substring(0, 1)) % this.gridSize;
                            int num5 = 1;
                            if (1 < text2.Length)
                            {
                                do
                                {
                                    if (keyedAlphabet.IndexOf(text2.Substring(num5, 1)) % this.gridSize != num4)
                                    {
                                        result = false;
                                        break;
                                    }
                                    num5++;
                                }
                                while (num5 < text2.Length);
                            }
                        }
                    }
                    if (!result)
                    {
                        break;
                    }
                    num++;
                }
                while (num < TwoSquare.alignedText.GetUpperBound(1) + 1);
            }
            return result;
        }

        private bool isTableValid()
        {
            bool result = true;
            int num = 0;
            if (0 < this.nextLeftColumn)
            {
                int num2;
                do
                {
                    num2 = 0;
                    int num3 = 0;
                    if (0 < this.nextRow)
                    {
                        do
                        {
                            if (TwoSquare.leftSqr.GetValue(TwoSquare.squareGridSize * num3 + num) != null)
                            {
                                num2++;
                            }
                            num3++;
                        }
                        while (num3 < this.nextRow);
                    }
                    if (num2 > this.gridSize)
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
                int num4;
                do
                {
                    num4 = 0;
                    int num5 = 0;
                    if (0 < this.nextRightColumn)
                    {
                        do
                        {
                            if (TwoSquare.rightSqr.GetValue(TwoSquare.squareGridSize * num + num5) != null)
                            {
                                num4++;
                            }
                            num5++;
                        }
                        while (num5 < this.nextRightColumn);
                    }
                    if (num4 > this.gridSize)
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
            int num = 0;
            if (0 < this.nextRow)
            {
                do
                {
                    if (TwoSquare.sameRow.GetValue(0, num).ToString().Length > 0 && TwoSquare.sameRow.GetValue(1, num).ToString().Length != 0)
                    {
                        string text = TwoSquare.sameRow.GetValue(0, num).ToString().Substring(0, 1);
                        string s = TwoSquare.sameRow.GetValue(1, num).ToString().Substring(0, 1);
                        int num2 = TwoSquare.possibleKeysLeft.GetValue(1, leftKeyedAlphabet).ToString().IndexOf(text) / this.gridSize;
                        int num3 = TwoSquare.possibleKeysRight.GetValue(1, rightKeyedAlphabet).ToString().IndexOf(s) / this.gridSize;
                        if (num2 != num3)
                        {
                            result = false;
                            break;
                        }
                    }
                    num++;
                }
                while (num < this.nextRow);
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
            Module1.freeMemory((void*)squarePtr);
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
            string value = " ";
            int num = Convert.ToInt32(this.cmbTwoSquareTipLocation.SelectedItem);
            int num2 = num % 2;
            int num3 = (num2 != 0) ? 0 : 1;
            int num4 = num - num3 - 1;
            if (num4 < TwoSquare.tipText.Length + (num - 1))
            {
                do
                {
                    stringBuilder = stringBuilder.Append(TwoSquare.cipherText.Substring(num4, 2));
                    stringBuilder = stringBuilder.Append(value);
                    num4 += 2;
                }
                while (num4 < TwoSquare.tipText.Length + (num - 1));
            }
            stringBuilder = stringBuilder.Append("\r\n");
            if (num2 == 0)
            {
                stringBuilder = stringBuilder.Append(value);
                stringBuilder = stringBuilder.Append(TwoSquare.tipText.ToLower().Substring(0, 1));
                stringBuilder = stringBuilder.Append(value);
            }
            int num5 = num3;
            if (num3 < TwoSquare.tipText.Length - 1)
            {
                do
                {
                    stringBuilder = stringBuilder.Append(TwoSquare.tipText.ToLower().Substring(num5, 2));
                    stringBuilder = stringBuilder.Append(value);
                    num5 += 2;
                }
                while (num5 < TwoSquare.tipText.Length - 1);
            }
            if (num5 < TwoSquare.tipText.Length)
            {
                stringBuilder = stringBuilder.Append(TwoSquare.tipText.ToLower().Substring(num5, 1));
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
