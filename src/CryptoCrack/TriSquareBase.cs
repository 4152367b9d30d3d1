/*
 * Solves the tri-square cipher, where each plaintext pair becomes a three-letter group read from a
 * left, a base and a top 5 x 5 square, and provides the dialog that places a tip of expected
 * plaintext. The dialog lists the cipher positions where the tip fits without contradiction and
 * keeps the tip, location and show-table choice in static fields that outlive the form.
 * solveTriSquare replays the tip into shared working grids and turns letters forced into one row
 * or column into filters on keyed alphabets. It then links base letters to left and top letters,
 * tries the surviving key combinations and publishes the best-scoring decryption.
 */
#region universal import header

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
#endregion

namespace CryptoCrack
{
  public partial class TriSquare : Form
  {
    public TextBox txtTip;
    Label lblTip;
    Button btnTipLocation;
    public Button cmdCancel;
    public Button cmdOK;
    Label lblTipLocation;
    GroupBox groupBox1;
    TextBox txtCipherLocation;
    public CheckBox chkShowTable;
    public ComboBox cmbTriSquareTipLocation;

    /// <summary>
    /// Each square is assembled in a 32 x 32 working grid stored row by row, so cell (row, column)
    /// is index 32 * row + column. The spare room lets tip letters be placed relative to one
    /// another before their true 5 x 5 positions are known.
    /// </summary>
    private static int squareGridSize = 32;
    /// <summary>
    /// Starts at -1; cmdOK_Click stores the combo box's selected index here, not the location
    /// number shown in it.
    /// </summary>
    private static int lastUsedTipLocation = -1;
    private static string lastUsedTip = "";
    /// <summary>
    /// Number of tip locations listed when the dialog was last confirmed; initialiseSetup zeroes it
    /// when the list rebuilt for a new cipher has a different length.
    /// </summary>
    private static int lastUsedListCount;
    private static bool lastUsedShowTable;
    private static string[] setupValues = new string[50];
    /// <summary>
    /// Left working grid of 32 * 32 = 1024 cells, where null marks an empty cell; the base and top
    /// grids below have the same layout. initialiseTriSquareGrids empties all three before a tip is
    /// replayed.
    /// </summary>
    private static string[] leftSqr = new string[1024];
    private static string[] baseSqr = new string[1024];
    private static string[] topSqr = new string[1024];
    /// <summary>
    /// Letter groups that must share a line in a keyed square: row 0 holds groups found in one grid
    /// row, row 1 groups found in one grid column, up to 10 of each. getPossibleKeywords fills it
    /// and testKeyedAlphabet reads it.
    /// </summary>
    private static System.Array alignedText = System.Array.CreateInstance(typeof(string), 2, 10);
    /// <summary>
    /// Candidate keys for one square: row 0 holds the keyword, row 1 its 25-letter keyed alphabet
    /// in the same column. searchDictionary stores at most GetUpperBound(1) candidates, which is 99
    /// for the left and top tables and 299 for the base table, so the last column stays null.
    /// </summary>
    private static System.Array possibleKeysLeft = System.Array.CreateInstance(typeof(string), 2, 100);
    private static System.Array possibleKeysTop = System.Array.CreateInstance(typeof(string), 2, 100);
    private static System.Array possibleKeysBase = System.Array.CreateInstance(typeof(string), 2, 300);
    /// <summary>
    /// Triples of left letter, base letter and top letter built by findBaseKeys, where the base
    /// letter shares a grid row with the left letter and a grid column with the top letter.
    /// </summary>
    private static string[] linkedLetters = new string[30];
    /// <summary>
    /// Static copy of the cipher taken by initialiseSetup and read by the tip placement and
    /// location display.
    /// </summary>
    private static string cipherText;
    /// <summary>
    /// Unmanaged cipher and plaintext buffers used by decrypt; solveTriSquare sets them and frees
    /// the memory before it returns, so they are valid only while it runs.
    /// </summary>
    private unsafe sbyte* cipherPtr;
    private unsafe sbyte* plainPtr;
    /// <summary>
    /// The cleaned tip, uppercase A to Z only, built by findTipLocations and reused by
    /// isTipLocationValid, fillPartialGrid and the location display.
    /// </summary>
    private static string tipText;
    private int cipherLength;
    /// <summary>
    /// Flat grid indexes of the current group's letters, or -1 when a letter has no place yet: the
    /// left plain and cipher letters, the base cipher letter, and the top plain and cipher letters.
    /// </summary>
    private int psnLeftPlain;
    private int psnLeftCipher;
    private int psnBaseCipher;
    private int psnTopPlain;
    private int psnTopCipher;
    /// <summary>
    /// Next unused row and column of the left and top working grids. Left rows are also base rows
    /// and top columns are also base columns, so nextLeftRow and nextTopColumn bound the base grid
    /// too. The insert methods advance these counters and the move methods reduce them when two
    /// rows or columns merge.
    /// </summary>
    private int nextLeftRow;
    private int nextLeftColumn;
    private int nextTopRow;
    private int nextTopColumn;
    /// <summary>
    /// Row and column of each placed letter, from its flat index by / 32 and % 32, or -1 when the
    /// letter is absent; index 70 gives row 2, column 6.
    /// </summary>
    private int leftRowPlain;
    private int leftColumnPlain;
    private int leftRowCipher;
    private int leftColumnCipher;
    private int baseRow;
    private int baseColumn;
    private int topRowPlain;
    private int topColumnPlain;
    private int topRowCipher;
    private int topColumnCipher;
    private static string leftPlain;
    private static string leftCipher;
    private static string baseCipher;
    private static string topPlain;
    private static string topCipher;
    /// <summary>
    /// The current cipher trigram and its two plaintext letters, where a space marks a plaintext
    /// slot outside the tip.
    /// </summary>
    private static string cipherGroup;
    private static string plainGroup;
    /// <summary>
    /// Keyed alphabets of the best-scoring combination; solveTriSquare clears them first, and
    /// showTable prints the best-match squares only when all three are non-empty.
    /// </summary>
    private static string bestKeyLeft;
    private static string bestKeyTop;
    private static string bestKeyBase;
    /// <summary>
    /// Cleared by any insert or move that meets a conflict; addGroupToTable sets it true before
    /// each group and returns it afterwards.
    /// </summary>
    private static bool isSucceeded;
    private bool lowerCase;
    private bool isFirstAccess;
    /// <summary>
    /// Candidate keys from the user and the dictionary, row 0 the word and row 1 its keyed
    /// alphabet, built by createKeyedAlphabets and scanned by searchDictionary.
    /// </summary>
    private static System.Array keyedAlphabets;

    private Container components;

    public TriSquare()
    {
      //This call is required by the Windows Form Designer.
      InitializeComponent();
    }

    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Managed components are released only when called through Dispose(); the finally block
      // still reaches the base class if that release throws.
      if (disposing)
      {
        try
        {
          disposeComponents();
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

    private void disposeComponents()
    {
      // The component container may be null, so it is disposed only when present.
      var container = components;
      if (container != null)
      {
        container.Dispose();
      }
    }

    //-----------------------------------------------------------------------
    public unsafe void solveTriSquare(string originalCipher, int tipLocation, string userKeyword, int parentLeft, int parentTop)
    {
      // Key counts stay 0 unless a search runs. With no valid tip and not all three keywords
      // given, the combination loop in getPossibleBaseKeywords therefore runs zero times and
      // nothing is published.
      int numberOfLeftKeys = 0;
      string rowText;
      string columnText;
      sbyte* plainTextPtr;
      sbyte* cipherTextPtr;
      sbyte* cipherEndPtr;
      int charCount;
      int numberOfTopKeys = 0;
      string[] userKeywords;
      rowText = null;
      columnText = null;
      IntPtr cipherHandle;
      // Every cipher trigram encodes one plaintext pair, so a length such as 10 is refused before
      // any memory is taken.
      if ((originalCipher.Length % 3) != 0)
      {
        MessageBox.Show("Cipher length must be multiple of three.\nLength is " + originalCipher.Length.ToString() + " characters.", "Tri-Square Solver", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }
      else
      {
        // No keyword text at all leaves three empty entries, so every square is searched in the
        // dictionary.
        if (userKeyword.Length == 0)
        {
          userKeywords = new string[] { "", "", "" };
        }
        else
        {
          userKeyword = userKeyword.ToUpper();
          // Three keywords are expected in the order left, top, base. Empty entries, such as from
          // ",,", stand for unknown keys. A comma followed by a space is one separator.
          userKeywords = userKeyword.Split(new string[] { ", ", " ", ",", ":", "-", "/", "\\" }, StringSplitOptions.None);
          // GetUpperBound(0) is the entry count minus one, so exactly three entries give 2;
          // 'A,B,C,D' gives 3 and 'A,B' gives 1. 'KEY,,WORD' splits into 'KEY', '' and 'WORD',
          // leaving the top key unknown.
          if (userKeywords.GetUpperBound(0) > 2)
          {
            MessageBox.Show("A maximum of three keywords must be entered;\nleft key, top key, base key", "Tri-Square Solver", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
          }
          if (userKeywords.GetUpperBound(0) < 2)
          {
            MessageBox.Show("Three keywords must be entered; left key, top key, base key\nor use ',' for unknown key", "Tri-Square Solver", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
          }
          // A keyword keeps only its letters A to Z, as the tip does; one left empty is unknown.
          for (int keyNum = 0; keyNum < userKeywords.Length; keyNum++)
          {
            // A keyword made only of non-letters, such as '123', becomes empty here and is then
            // treated as unknown.
            userKeywords[keyNum] = new string(Module1.foldAccents(userKeywords[keyNum]).Where(c => c >= 'A' && c <= 'Z').ToArray());
          }
        }
        // The cipher is copied to an ANSI block so decrypt can read it byte by byte through a
        // pointer. Its length is counted up to the terminating zero, so cipherLength is the byte
        // count of that copy.
        cipherHandle = Marshal.StringToHGlobalAnsi(originalCipher);
        cipherTextPtr = (sbyte*)cipherHandle.ToPointer();
        cipherEndPtr = cipherTextPtr;
        while (*cipherEndPtr != 0)
        {
          cipherEndPtr++;
        }
        charCount = (int)(cipherEndPtr - cipherTextPtr);
        cipherLength = charCount;
        cipherPtr = cipherTextPtr;
        // One byte more than the cipher length is enough, because decrypt writes two plaintext
        // bytes per three cipher bytes plus a terminating zero; 9 cipher bytes use 7 of the 10
        // allocated.
        plainTextPtr = (sbyte*)Module1.allocateMemory((uint)(charCount + 1));
        Module1.beginSolve();
        plainPtr = plainTextPtr;
        // Keyed alphabets are built before any search, because searchDictionary scans
        // keyedAlphabets for every square whose keyword is empty.
        createKeyedAlphabets(userKeywords);
        bestKeyLeft = "";
        bestKeyTop = "";
        bestKeyBase = "";
        // With all three keywords known the tip is not replayed and the table is forced off. The
        // left and top lists then hold only the given keywords and their route variants.
        if ((userKeywords[0].Length > 0 && userKeywords[1].Length > 0) && userKeywords[2].Length > 0)
        {
          setLastUsedShowTable(false);
          // Links from an earlier run are cleared; findBaseKeys rebuilds them from the grids
          // before they are used.
          Array.Clear(linkedLetters, 0, linkedLetters.GetUpperBound(0) + 1);
          numberOfLeftKeys = searchDictionary(possibleKeysLeft, userKeywords[0], "left");
          numberOfTopKeys = searchDictionary(possibleKeysTop, userKeywords[1], "top");
        }
        else if (isTipLocationValid(tipLocation))
        {
          // isTipLocationValid in the condition above rebuilt the working grids and the next-row
          // and next-column counters from the tip at this location, and the row and column groups
          // read here depend on that state. If it failed, both key counts stay 0.
          if (Module1.isSolverRunning())
          {
            Module1.setStatusText("Searching for left keys");
            // Groups of left-grid letters that share a row or a column become the filter that
            // testKeyedAlphabet applies inside searchDictionary.
            getLettersInSameRowCol(leftSqr, ref rowText, ref columnText, nextLeftRow, nextLeftColumn);
            getPossibleKeywords(rowText, columnText);
            numberOfLeftKeys = searchDictionary(possibleKeysLeft, userKeywords[0], "left");
          }
          if (Module1.isSolverRunning())
          {
            Module1.setStatusText("Searching for top keys");
            getLettersInSameRowCol(topSqr, ref rowText, ref columnText, nextTopRow, nextTopColumn);
            getPossibleKeywords(rowText, columnText);
            numberOfTopKeys = searchDictionary(possibleKeysTop, userKeywords[1], "top");
          }
        }
        if (Module1.isSolverRunning())
        {
          Module1.setStatusText("Searching for base keys");
          // linkedLetters must be built from the grids before getPossibleBaseKeywords checks each
          // combination against it.
          findBaseKeys(numberOfLeftKeys, numberOfTopKeys);
          getPossibleBaseKeywords(numberOfLeftKeys, numberOfTopKeys, userKeywords[2]);
        }
        // The buffers are released only after the combination loop, since decrypt reads cipherPtr
        // and writes plainPtr during it.
        Module1.endSolve();
        Marshal.FreeHGlobal(new IntPtr((void*)cipherTextPtr));
        Module1.freeMemory((void*)plainTextPtr);
        // The dialog's show-table flag is read here, after it was cleared when all three keywords
        // were given.
        if (getLastUsedShowTable() == true)
        {
          showTable(parentLeft, parentTop, tipLocation);
        }
      }
    }

    //-----------------------------------------------------------------------
    public void initialiseSetup(string cipher)
    {
      // The static copy is what findTipLocations, isTipLocationValid and the location display
      // read.
      cipherText = String.Copy(cipher);
      isFirstAccess = true;
      // A tip kept from an earlier confirmation is restored and its locations are rebuilt for this
      // cipher. Passing isFirstAccess as true makes the first valid location the displayed one.
      if (lastUsedTip.Length > 0)
      {
        txtTip.Text = lastUsedTip;
        cmbTriSquareTipLocation.Items.Clear();
        findTipLocations(isFirstAccess);
        isFirstAccess = false;
        // A list of a different length means the stored count no longer describes this list, so it
        // is zeroed.
        if (cmbTriSquareTipLocation.Items.Count != lastUsedListCount)
        {
          lastUsedListCount = 0;
        }
      }
      if (getLastUsedShowTable() == true)
      {
        chkShowTable.Checked = true;
      }
      else
      {
        chkShowTable.Checked = false;
      }
    }

    //-----------------------------------------------------------------------
    public static string getLastUsedTip()
    {
      return lastUsedTip;
    }

    //-----------------------------------------------------------------------
    public static int getLastUsedListCount()
    {
      return lastUsedListCount;
    }

    //-----------------------------------------------------------------------
    public static int getLastUsedTipLocation()
    {
      return lastUsedTipLocation;
    }

    //-----------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool getLastUsedShowTable()
    {
      return lastUsedShowTable;
    }

    //-----------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    private bool findTipLocations([MarshalAs(UnmanagedType.U1)] bool isFirstAccess)
    {
      // Fills the location list with valid 1-based starts and returns the flag still true when
      // nothing was added, because only the first addition clears it.
      int cipherPosn;
      int tipPosn;
      int tipLength;
      string sourceTipText;
      string unusedGridChar;
      string pairedGridChar;
      tipText = "";
      unusedGridChar = Options.getDefaultMissingGridLetter();
      pairedGridChar = Options.getDefaultPairedGridLetter();
      // The letter returned by getDefaultMissingGridLetter is replaced by the paired one, because
      // a 5 x 5 square holds only 25 letters. Every character outside A to Z is then dropped, so
      // 'the end' becomes 'THEEND'.
      sourceTipText = txtTip.Text.ToUpper().Replace(unusedGridChar, pairedGridChar);
      for (tipPosn = 0; tipPosn < sourceTipText.Length; tipPosn++)
      {
        if ((sourceTipText[tipPosn] >= 65) && (sourceTipText[tipPosn] <= 90))
        {
          tipText += sourceTipText[tipPosn];
        }
      }
      if (tipText.Contains(unusedGridChar))
      {
        tipText = tipText.Replace(unusedGridChar, pairedGridChar);
      }
      tipLength = (tipText.Length / 2) * 3;
      // cipherPosn is 1-based and steps one trigram at a time. Each trigram is tried with the tip
      // starting at its first character (0-based cipherPosn - 1) and at its third (0-based
      // cipherPosn + 1, listed as cipherPosn + 2). For a two-letter tip in a six-letter cipher,
      // starts 1, 3, 4 and 6 are tried.
      for (cipherPosn = 1; cipherPosn - 1 <= cipherText.Length - (tipText.Length / 2) * 3; cipherPosn += 3)
      {
        // isTableValid inspects the grids that isTipLocationValid has just built, so the two calls
        // must stay in this order; && skips the table check when placement already failed.
        if (isTipLocationValid(cipherPosn - 1) && isTableValid())
        {
          cmbTriSquareTipLocation.Items.Add(Convert.ToString(cipherPosn));
          if (isFirstAccess == true)
          {
            cmbTriSquareTipLocation.Text = Convert.ToString(cipherPosn);
            isFirstAccess = false;
          }
        }
        // Starting at a trigram's third character, the first tip letter becomes the trigram's
        // second plaintext letter, the slot tied to its top cipher letter, and the first plaintext
        // slot is left blank.
        if (isTipLocationValid(cipherPosn + 1) && isTableValid())
        {
          cmbTriSquareTipLocation.Items.Add(Convert.ToString(cipherPosn + 2));
          if (isFirstAccess == true)
          {
            cmbTriSquareTipLocation.Text = Convert.ToString(cipherPosn + 2);
            isFirstAccess = false;
          }
        }
      }
      return isFirstAccess;
    }

    //-----------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    private bool isTipLocationValid(int startCipherPosn)
    {
      string paddedTipText;
      int cipherPosn;
      int plainPosn;
      int trigramStart;
      bool isLocationValid;
      // Resets the counters and the grids on every call, so afterwards the grids hold only the tip
      // at this location, or the partial state where placement stopped.
      nextLeftRow = 0;
      nextLeftColumn = 0;
      nextTopRow = 0;
      nextTopColumn = 0;
      isLocationValid = true;
      // Rounds the start down to its trigram, so 8 gives 6. Tip 'ABC' from 6 is padded to 'ABC ',
      // giving pairs 'AB' and 'C '. From 8 it becomes ' ABC ', giving ' A' and 'BC', and the
      // halving in the loop bound drops the lone last space.
      trigramStart = (startCipherPosn / 3) * 3;
      cipherPosn = trigramStart;
      paddedTipText = String.Copy(tipText);
      paddedTipText += " ";
      if ((startCipherPosn - trigramStart) != 0)
      {
        paddedTipText = " " + paddedTipText;
      }
      initialiseTriSquareGrids();
      plainPosn = 0;
      // The loop covers paddedTipText.Length / 2 trigrams, one per plaintext pair.
      for (cipherPosn = trigramStart; cipherPosn < (paddedTipText.Length / 2) * 3 + trigramStart; cipherPosn += 3)
      {
        // Every group holds a tip letter, so a group that would run past the end of the
        // ciphertext means the tip does not fit at this location.
        if (cipherPosn + 3 <= cipherText.Length)
        {
          plainGroup = String.Copy(paddedTipText.Substring(plainPosn, 2));
          cipherGroup = String.Copy(cipherText.Substring(cipherPosn, 3));
          if (addGroupToTable() == false)
          {
            isLocationValid = false;
            break;
          }
        }
        else
        {
          isLocationValid = false;
          break;
        }
        plainPosn += 2;
      }
      return isLocationValid;
    }

    //-----------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    private bool addGroupToTable()
    {
      // Cipher letters are looked up in every square first so the insert helpers know which
      // letters already have a place. A plaintext slot holding a space is skipped, so only the
      // square of a tip letter changes.
      isSucceeded = true;
      psnLeftCipher = System.Array.IndexOf(leftSqr, cipherGroup.Substring(0, 1));
      psnBaseCipher = System.Array.IndexOf(baseSqr, cipherGroup.Substring(1, 1));
      psnTopCipher = System.Array.IndexOf(topSqr, cipherGroup.Substring(2, 1));
      if (plainGroup[0] != ' ')
      {
        psnLeftPlain = System.Array.IndexOf(leftSqr, plainGroup.Substring(0, 1));

        insertLettersIntoLeftSquare();
      }
      if (plainGroup[1] != ' ')
      {
        psnTopPlain = System.Array.IndexOf(topSqr, plainGroup.Substring(1, 1));

        insertLettersIntoTopSquare();
      }
      return isSucceeded;
    }

    //-----------------------------------------------------------------------
    private void initialiseTriSquareGrids()
    {
      // Clearing sets every cell to null, the value the inserts treat as empty. The next-row and
      // next-column counters are not touched here; isTipLocationValid and fillPartialGrid set
      // them.
      Array.Clear(leftSqr, 0, leftSqr.GetUpperBound(0) + 1);
      Array.Clear(baseSqr, 0, baseSqr.GetUpperBound(0) + 1);
      Array.Clear(topSqr, 0, topSqr.GetUpperBound(0) + 1);
    }

    //-----------------------------------------------------------------------
    private void setLastUsedTip(string tip)
    {
      lastUsedTip = tip;
    }

    //-----------------------------------------------------------------------
    private void setLastUsedTipLocation(int tipLocation)
    {
      lastUsedTipLocation = tipLocation;
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Store the number of tip locations in the list.</summary>
    /// <param name="listCount">
    ///   The list count.</param>
    private void setLastUsedListCount(int listCount)
    {
      lastUsedListCount = listCount;
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Store whether the table is to be shown.</summary>
    /// <param name="showTable">
    ///   Show table flag</param>
    private void setLastUsedShowTable([MarshalAs(UnmanagedType.U1)] bool showTable)
    {
      lastUsedShowTable = showTable;
    }

    //-----------------------------------------------------------------------
    private void insertLettersIntoLeftSquare()
    {
      // In the left square the plaintext letter sits in the same column as the cipher's left
      // letter and in the same row as the base letter, as decrypt reads it. When none of the three
      // has a place yet, they start a fresh row and column.
      if (psnLeftPlain < 0 && psnLeftCipher < 0 && psnBaseCipher < 0)
      {
        insertNewLeftLetter();
        return;
      }
      // Row and column come from the flat index, so 35 is row 1, column 3.
      if (psnBaseCipher >= 0)
      {
        baseRow = psnBaseCipher / squareGridSize;
        baseColumn = psnBaseCipher % squareGridSize;
      }
      else
      {
        baseRow = -1;
        baseColumn = -1;
      }
      if (psnLeftPlain >= 0)
      {
        leftRowPlain = psnLeftPlain / squareGridSize;
        leftColumnPlain = psnLeftPlain % squareGridSize;
      }
      else
      {
        leftRowPlain = -1;
        leftColumnPlain = -1;
      }
      if (psnLeftCipher >= 0)
      {
        leftRowCipher = psnLeftCipher / squareGridSize;
        leftColumnCipher = psnLeftCipher % squareGridSize;
      }
      else
      {
        leftRowCipher = -1;
        leftColumnCipher = -1;
      }
      // A placed plaintext letter fixes where the other two must go or which lines must merge.
      // Otherwise the plaintext letter is placed from whichever of the other two is known.
      if (psnLeftPlain >= 0)
      {
        insertNewLeftAndBaseLetter();
      }
      else
      {
        addNewLeftLetter();
      }
    }

    //-----------------------------------------------------------------------
    private void insertLettersIntoTopSquare()
    {
      // The base letter is looked up again because the left-square step for this same group may
      // just have placed it.
      psnBaseCipher = System.Array.IndexOf(baseSqr, cipherGroup.Substring(1, 1));
      // In the top square the plaintext letter shares a row with the cipher's top letter and a
      // column with the base letter.
      if (psnTopPlain < 0 && psnTopCipher < 0)
      {
        if (psnBaseCipher < 0)
        {
          insertNewTopLetter();
          return;
        }
      }
      if (psnBaseCipher >= 0)
      {
        baseRow = psnBaseCipher / squareGridSize;
        baseColumn = psnBaseCipher % squareGridSize;
      }
      else
      {
        baseRow = -1;
        baseColumn = -1;
      }
      if (psnTopPlain >= 0)
      {
        topRowPlain = psnTopPlain / squareGridSize;
        topColumnPlain = psnTopPlain % squareGridSize;
      }
      else
      {
        topRowPlain = -1;
        topColumnPlain = -1;
      }
      if (psnTopCipher >= 0)
      {
        topRowCipher = psnTopCipher / squareGridSize;
        topColumnCipher = psnTopCipher % squareGridSize;
      }
      else
      {
        topRowCipher = -1;
        topColumnCipher = -1;
      }
      if (psnTopPlain >= 0)
      {
        insertNewTopAndBaseLetter();
      }
      else
      {
        addNewTopLetter();
      }
    }

    //-----------------------------------------------------------------------
    private void insertNewLeftLetter()
    {
      // With nextLeftRow r and nextLeftColumn c, the plain letter goes to (r, c) and the base
      // letter to base row r at nextTopColumn, which moves nextLeftRow to r + 1. The cipher letter
      // then lands at (r + 1, c) in the same column and advances the row and column. A plain
      // letter equal to its cipher letter only uses column c. The base insert must come first for
      // the cipher letter to get the new row.
      insertLetterIntoSquare(leftSqr, nextLeftRow, nextLeftColumn, plainGroup.Substring(0, 1), 0, 0, 0, 0);
      insertLetterIntoBaseSquare(nextLeftRow, nextTopColumn, cipherGroup.Substring(1, 1), 1, 1);
      if (plainGroup.Substring(0, 1) != cipherGroup.Substring(0, 1))
      {
        insertLetterIntoSquare(leftSqr, nextLeftRow, nextLeftColumn, cipherGroup.Substring(0, 1), 1, 1, 0, 0);
      }
      if (plainGroup.Substring(0, 1) == cipherGroup.Substring(0, 1))
      {
        nextLeftColumn = nextLeftColumn + 1;
      }
    }

    //-----------------------------------------------------------------------
    private void insertNewTopLetter()
    {
      // The plain letter takes (nextTopRow, nextTopColumn) and opens a new top row. The base
      // letter then fills that column at nextLeftRow, opening a new left row and top column. The
      // cipher's top letter joins the plain letter's row (nextTopRow - 1) in the newly opened
      // column. Matching plain and cipher letters share one cell.
      insertLetterIntoSquare(topSqr, nextTopRow, nextTopColumn, plainGroup.Substring(1, 1), 0, 0, 1, 0);
      insertLetterIntoBaseSquare(nextLeftRow, nextTopColumn, cipherGroup.Substring(1, 1), 1, 1);
      if (plainGroup[1] != cipherGroup[2])
      {
        insertLetterIntoSquare(topSqr, nextTopRow - 1, nextTopColumn, cipherGroup.Substring(2, 1), 0, 0, 0, 1);
      }
    }

    //-----------------------------------------------------------------------
    private void addNewLeftLetter()
    {
      // Plain letter unplaced, base and left cipher both placed: it goes where the base row meets
      // the cipher letter's column.
      if (psnBaseCipher > -1 && psnLeftCipher > -1)
      {
        insertLetterIntoSquare(leftSqr, baseRow, leftColumnCipher, plainGroup.Substring(0, 1), 0, 0, 0, 0);
      }
      // Only the base is placed: the plain letter opens a new column in the base row. A different
      // cipher letter then goes below it on a new row, since nextLeftColumn - 1 is the column just
      // opened.
      if (psnBaseCipher > -1 && psnLeftCipher == -1)
      {
        insertLetterIntoSquare(leftSqr, baseRow, nextLeftColumn, plainGroup.Substring(0, 1), 0, 1, 0, 0);
      }
      if (psnBaseCipher > -1 && psnLeftCipher == -1 && plainGroup.Substring(0, 1) != cipherGroup.Substring(0, 1))
      {
        insertLetterIntoSquare(leftSqr, nextLeftRow, nextLeftColumn - 1, cipherGroup.Substring(0, 1), 1, 0, 0, 0);
      }
      // Only the left cipher letter is placed: the plain letter goes in its column on a new row,
      // and the base letter joins that row, which also opens a new top column.
      if (psnBaseCipher == -1 && psnLeftCipher != -1)
      {
        insertLetterIntoSquare(leftSqr, nextLeftRow, leftColumnCipher, plainGroup.Substring(0, 1), 0, 0, 0, 0);
        insertLetterIntoBaseSquare(nextLeftRow, nextTopColumn, cipherGroup.Substring(1, 1), 1, 1);
      }
    }

    //-----------------------------------------------------------------------
    private void addNewTopLetter()
    {
      // Both base and top cipher placed: the plain letter goes where the cipher letter's row meets
      // the base column.
      if (psnBaseCipher > -1 && psnTopCipher > -1)
      {
        insertLetterIntoSquare(topSqr, topRowCipher, baseColumn, plainGroup.Substring(1, 1), 0, 0, 0, 0);
      }
      // Only the base is placed: the plain letter opens a new top row in the base column, and a
      // different cipher top letter joins that row in a newly opened column.
      if (psnBaseCipher > -1 && psnTopCipher == -1)
      {
        insertLetterIntoSquare(topSqr, nextTopRow, baseColumn, plainGroup.Substring(1, 1), 0, 0, 1, 0);
      }
      if (psnBaseCipher > -1 && psnTopCipher == -1 && plainGroup.Substring(1, 1) != cipherGroup.Substring(2, 1))
      {
        insertLetterIntoSquare(topSqr, nextTopRow - 1, nextTopColumn, cipherGroup.Substring(2, 1), 0, 0, 0, 1);
      }
      // Only the top cipher letter is placed: the plain letter goes in its row on a new column,
      // and the base letter fills that column on a new left row.
      if (psnBaseCipher == -1 && psnTopCipher != -1)
      {
        insertLetterIntoSquare(topSqr, topRowCipher, nextTopColumn, plainGroup.Substring(1, 1), 0, 0, 0, 0);
        insertLetterIntoBaseSquare(nextLeftRow, nextTopColumn, cipherGroup.Substring(1, 1), 1, 1);
      }
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Insert a letter into a square.</summary>
    /// <param name="square">
    ///   The square to insert into.</param>
    /// <param name="row">
    ///   The row.</param>
    /// <param name="col">
    ///   The column.</param>
    /// <param name="letter">
    ///   The letter (as a string).</param>
    /// <param name="leftSqrRow">
    ///   Increment for the next left square row.</param>
    /// <param name="leftSqrCol">
    ///   Increment for the next left square column.</param>
    /// <param name="topSqrRow">
    ///   Increment for the next top square row.</param>
    /// <param name="topSqrCol">
    ///   Increment for the next top square column.</param>
    private void insertLetterIntoSquare(System.Array square, int row, int col, string letter, int leftSqrRow, int leftSqrCol, int topSqrRow, int topSqrCol)
    {
      int position;
      // A row or column must lie inside the 32 x 32 grid. Any insert that is rejected clears
      // isSucceeded.
      if (row < squareGridSize && col < squareGridSize)
      {
        position = squareGridSize * row + col;
        // A filled cell is never overwritten, even by the same letter. The clash only clears
        // isSucceeded, and the counters stay put, so a rejected insert never claims a new line.
        if (square.GetValue(position) != null)
        {
          isSucceeded = false;
        }
        else
        {
          square.SetValue(letter, position);
          nextLeftRow = nextLeftRow + leftSqrRow;
          nextLeftColumn = nextLeftColumn + leftSqrCol;
          nextTopRow = nextTopRow + topSqrRow;
          nextTopColumn = nextTopColumn + topSqrCol;
        }
      }
      else
      {
        isSucceeded = false;
      }
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Insert a cipher character to the base grid.</summary>
    /// <param name="row">
    ///   The row.</param>
    /// <param name="col">
    ///   The column.</param>
    /// <param name="letter">
    ///   The letter (as a string).</param>
    /// <param name="leftSqrRow">
    ///   Increment for the next left square row.</param>
    /// <param name="topSqrCol">
    ///   Increment for the next top square column.</param>
    private void insertLetterIntoBaseSquare(int row, int col, string letter, int leftSqrRow, int topSqrCol)
    {
      // Only nextLeftRow and nextTopColumn can advance here, because base rows follow the left
      // grid and base columns follow the top grid.
      int position;
      if (row < squareGridSize && col < squareGridSize)
      {
        position = squareGridSize * row + col;
        if (baseSqr.GetValue(position) != null)
        {
          isSucceeded = false;
        }
        else
        {
          baseSqr.SetValue(letter, position);
          nextLeftRow = nextLeftRow + leftSqrRow;
          nextTopColumn = nextTopColumn + topSqrCol;
        }
      }
      else
      {
        isSucceeded = false;
      }
    }

    //-----------------------------------------------------------------------
    private void insertNewLeftAndBaseLetter()
    {
      // The plain left letter is placed. An unplaced cipher letter goes on a new row in the plain
      // letter's column. A placed one in another column means both columns are one true column, so
      // they merge. leftCipherBase and leftPlainBase just hold the two columns, and later the two
      // rows, being compared.
      int leftCipherBase;
      int leftPlainBase;
      if (psnLeftCipher == -1)
      {
        insertLetterIntoSquare(leftSqr, nextLeftRow, leftColumnPlain, cipherGroup.Substring(0, 1), 1, 0, 0, 0);
      }
      if (psnLeftCipher >= 0)
      {
        leftCipherBase = leftColumnPlain;
        leftPlainBase = leftColumnCipher;
        if (leftCipherBase != leftPlainBase)
        {
          moveColumns(leftCipherBase, leftPlainBase);
        }
      }
      // An unplaced base letter joins the plain letter's row in a new column. A placed one in
      // another row merges the two rows in both the left and base grids.
      if (psnBaseCipher == -1)
      {
        insertLetterIntoBaseSquare(leftRowPlain, nextTopColumn, cipherGroup.Substring(1, 1), 0, 1);
      }
      if (psnBaseCipher >= 0)
      {
        leftCipherBase = leftRowPlain;
        leftPlainBase = baseRow;
        if (leftCipherBase != leftPlainBase)
        {
          moveRows(leftCipherBase, leftPlainBase);
        }
      }
    }

    //-----------------------------------------------------------------------
    private void insertNewTopAndBaseLetter()
    {
      // Mirror of the left case: the cipher top letter must share the plain letter's row and the
      // base letter its column. An unplaced letter opens a new column or row there, and a mismatch
      // merges top rows, or top and base columns together.
      int topCipherBase;
      int topPlainBase;
      if (psnTopCipher == -1)
      {
        insertLetterIntoSquare(topSqr, topRowPlain, nextTopColumn, cipherGroup.Substring(2, 1), 0, 0, 0, 1);
      }
      if (psnTopCipher >= 0)
      {
        topCipherBase = topRowPlain;
        topPlainBase = topRowCipher;
        if (topCipherBase != topPlainBase)
        {
          moveTopRows(topCipherBase, topPlainBase);
        }
      }
      if (psnBaseCipher == -1)
      {
        insertLetterIntoBaseSquare(nextLeftRow, topColumnPlain, cipherGroup.Substring(1, 1), 1, 0);
      }
      if (psnBaseCipher >= 0)
      {
        topCipherBase = topColumnPlain;
        topPlainBase = baseColumn;
        if (topCipherBase != topPlainBase)
        {
          moveTopColumns(topCipherBase, topPlainBase);
        }
      }
    }

    //-----------------------------------------------------------------------
    private void moveColumns(int column1, int column2)
    {
      // Merges two left columns: the higher-numbered one moves onto the lower, the column count
      // drops by one, and the last used column fills the gap so columns stay packed. With
      // nextLeftColumn 5, merging 3 and 1 moves column 3 to 1, the count becomes 4, and column 4
      // moves to 3.
      int lowerColumn;
      int upperColumn;
      if (column1 > column2)
      {
        upperColumn = column1;
        lowerColumn = column2;
      }
      else
      {
        upperColumn = column2;
        lowerColumn = column1;
      }
      // Only the left grid moves, since base columns follow the top grid's columns, not the left
      // grid's.
      moveColumnLeft(leftSqr, upperColumn, lowerColumn);
      nextLeftColumn = nextLeftColumn - 1;
      if (nextLeftColumn != upperColumn)
      {
        moveColumnLeft(leftSqr, nextLeftColumn, upperColumn);
      }
    }

    //-----------------------------------------------------------------------
    private void moveColumnLeft(System.Array square, int oldColumn, int newColumn)
    {
      // Walks one column through all 32 rows (index column, column + 32, ...) and moves each
      // filled cell left by oldColumn - newColumn. Every caller passes the higher column as
      // oldColumn, so the shift is positive.
      int position;
      for (position = oldColumn; position < squareGridSize * squareGridSize + oldColumn; position += squareGridSize)
      {
        if (square.GetValue(position) != null)
        {
          moveLetter(square, position, oldColumn - newColumn, 1);
        }
      }
    }

    //-----------------------------------------------------------------------
    private void moveTopRows(int row1, int row2)
    {
      // Same packing as moveColumns for the top grid's rows: the higher row moves onto the lower
      // one and the last used row fills the gap. Top rows are not shared, so only topSqr moves.
      int lowerRow;
      int upperRow;
      if (row2 > row1)
      {
        upperRow = row2;
        lowerRow = row1;
      }
      else
      {
        upperRow = row1;
        lowerRow = row2;
      }
      moveRowUp(topSqr, upperRow, lowerRow);
      nextTopRow = nextTopRow - 1;
      if (nextTopRow != upperRow)
      {
        moveRowUp(topSqr, nextTopRow, upperRow);
      }
    }

    //-----------------------------------------------------------------------
    private void moveTopColumns(int col1, int col2)
    {
      // Top columns are also base columns, so each move is made in both grids to keep every base
      // letter under its top letters.
      int lowerCol;
      int upperCol;
      if (col2 > col1)
      {
        upperCol = col2;
        lowerCol = col1;
      }
      else
      {
        upperCol = col1;
        lowerCol = col2;
      }
      moveColumnLeft(topSqr, upperCol, lowerCol);
      moveColumnLeft(baseSqr, upperCol, lowerCol);
      nextTopColumn = nextTopColumn - 1;
      if (nextTopColumn != upperCol)
      {
        moveColumnLeft(topSqr, nextTopColumn, upperCol);
        moveColumnLeft(baseSqr, nextTopColumn, upperCol);
      }
    }

    //-----------------------------------------------------------------------
    private void moveLetter(System.Array square, int posn, int shift, int coord)
    {
      // Moves one cell to posn - shift and empties the source. A target already filled with a
      // different entry clears isSucceeded and leaves both cells unchanged, while the caller's
      // loop goes on moving the remaining cells.
      int newPosn;
      newPosn = posn - shift;
      if (square.GetValue(newPosn) != null && square.GetValue(newPosn) != square.GetValue(posn))
      {
        isSucceeded = false;
      }
      else
      {
        square.SetValue(square.GetValue(posn), newPosn);
        square.SetValue(null, posn);
      }
    }

    //-----------------------------------------------------------------------
    private void moveRows(int row1, int row2)
    {
      // Left rows are also base rows, so both grids move together. Otherwise this works as
      // moveColumns does, with nextLeftRow dropping by one and the last row filling the gap.
      int lowerRow;
      int upperRow;
      if (row1 > row2)
      {
        upperRow = row1;
        lowerRow = row2;
      }
      else
      {
        upperRow = row2;
        lowerRow = row1;
      }
      moveRowUp(leftSqr, upperRow, lowerRow);
      moveRowUp(baseSqr, upperRow, lowerRow);
      nextLeftRow = nextLeftRow - 1;
      if (nextLeftRow != upperRow)
      {
        moveRowUp(leftSqr, nextLeftRow, upperRow);
        moveRowUp(baseSqr, nextLeftRow, upperRow);
      }
    }

    //-----------------------------------------------------------------------
    private void moveRowUp(System.Array square, int oldRow, int newRow)
    {
      // Covers the 32 cells of the old row and shifts each filled one by 32 * (oldRow - newRow);
      // moving row 4 to row 1 shifts by 96.
      int position;
      for (position = squareGridSize * oldRow; position < squareGridSize + squareGridSize * oldRow; position++)
      {
        if (square.GetValue(position) != null)
        {
          moveLetter(square, position, squareGridSize * (oldRow - newRow), 0);
        }
      }
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Collect the groups of letters that share a row or a column in the square.</summary>
    /// <param name="square">
    ///   The square.</param>
    /// <param name="searchRowText">
    ///   SearchRow Text</param>
    /// <param name="searchColText">
    ///   SearchCol Text</param>
    /// <param name="maxRow">
    ///   Max Row</param>
    /// <param name="maxColumn">
    ///   Max Column</param>
    private void getLettersInSameRowCol(System.Array square, ref string searchRowText, ref string searchColText, int maxRow, int maxColumn)
    {
      int row;
      int column;
      int rowPosn;
      int colPosn;
      string accumulatedRowText;
      string accumulatedColText;
      // Only the used area, rows below maxRow and columns below maxColumn, is scanned. Gaps are
      // skipped, so a line's letters join in order, and a line with a single letter is dropped as
      // no constraint. A grid with A and B in row 0 and D below A gives row text 'AB' and column
      // text 'AD'.
      searchRowText = "";
      searchColText = "";
      for (row = 0; row < maxRow; row++)
      {
        accumulatedRowText = "";
        for (rowPosn = squareGridSize * row; rowPosn < squareGridSize * row + maxColumn; rowPosn++)
        {
          if (square.GetValue(rowPosn) != null)
          {
            accumulatedRowText += square.GetValue(rowPosn);
          }
        }
        if (accumulatedRowText.Length > 1)
          searchRowText += " " + accumulatedRowText;
      }
      searchRowText = searchRowText.Trim();
      for (column = 0; column < maxColumn; column++)
      {
        accumulatedColText = "";
        for (colPosn = column; colPosn < squareGridSize * maxRow + column; colPosn += squareGridSize)
        {
          if (square.GetValue(colPosn) != null)
          {
            accumulatedColText += square.GetValue(colPosn);
          }
        }
        if (accumulatedColText.Length > 1)
          searchColText += " " + accumulatedColText;
      }
      searchColText = searchColText.Trim();
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Store the row and column letter groups used to test the keywords.</summary>
    /// <param name="searchRowText">
    ///   The searchRow text.</param>
    /// <param name="searchColText">
    ///   The searchColText.</param>
    private void getPossibleKeywords(string searchRowText, string searchColText)
    {
      int i;
      int rowGroupNum = 0;
      int colGroupNum = 0;
      // Entries below the upper bound are reset to empty strings, so groups from the previously
      // read square are not applied again.
      for (i = 0; i < alignedText.GetUpperBound(1); i++)
      {
        alignedText.SetValue("", 0, i);
        alignedText.SetValue("", 1, i);
      }
      if (searchRowText.Length > 0)
      {
        // Each space- or comma-separated group fills the next slot of its row: row 0 for row
        // groups, row 1 for column groups.
        foreach (string s in searchRowText.Split(new char[] { ' ', ',' }))
        {
          if (!s.Trim().Equals(""))
          {
            alignedText.SetValue(s, 0, rowGroupNum);
            rowGroupNum++;
          }
        }

      }
      if (searchColText.Length > 0)
      {
        foreach (string s in searchColText.Split(new char[] { ' ', ',' }))
        {
          if (!s.Trim().Equals(""))
          {
            alignedText.SetValue(s, 1, colGroupNum);
            colGroupNum++;
          }
        }
      }
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Search the dictionary for keywords that satisfy the possibles.</summary>
    /// <returns>
    ///   The number of possible keywords.</returns>
    private int searchDictionary(System.Array square, string givenKeyword, string squareName)
    {
      // Returns how many candidates were stored, a count, unlike the last index that
      // getNumberOfKeys returns.
      int storedKeyCount = 0;
      int keywordPosn = 0;
      string keywordAlphabet;
      string altKeywordAlphabet;
      int totalWords = 0;
      int keyMinimum = Options.getDefaultMinDictKeyLen();
      int keyMaximum = Options.getDefaultMaxDictKeyLen();
      // The progress bar is sized from the dictionary count even when a keyword is given.
      int dictionaryWordCount = Module1.countDictionaryWords(keyMinimum, keyMaximum, true, true);
      Module1.setProgressMaximum(dictionaryWordCount);
      int patternCount = Module1.getRouteCount();
      int squareHeight = square.GetUpperBound(1) + 1;
      // Every cell of the 2 x N table is cleared before refilling, so getNumberOfKeys and
      // showTable see only this search.
      Array.Clear(square, 0, (square.GetUpperBound(0) + 1) * squareHeight);
      // Each route lists 25 source positions: a variant takes letter route[i] of the keyed
      // alphabet as its letter i. Route 0 is not applied; the loops below start at 1 after the
      // alphabet itself has been stored or tested.
      Array patternList = Module1.getRoutes(25);
      if (givenKeyword.Length > 0)
      {
        // A typed keyword is cleaned like the dictionary words, with the missing letter made the paired one.
        givenKeyword = Module1.foldAccents(givenKeyword).Replace(Options.getDefaultMissingGridLetter(), Options.getDefaultPairedGridLetter());
        keywordAlphabet = getKeyedAlphabet(givenKeyword, "ABCDEFGHIKLMNOPQRSTUVWXYZ");
        // A given keyword and all its route variants are stored without testKeyedAlphabet, so the
        // tip does not narrow them.
        if (square.GetUpperBound(1) > 0)
        {
          square.SetValue(givenKeyword, 0, 0);
          square.SetValue(keywordAlphabet, 1, 0);
          storedKeyCount = 1;
          Module1.setStatusText("Possible " + squareName + " keyword: " + givenKeyword);
        }
        altKeywordAlphabet = keywordAlphabet;
        for (int patternNum = 1; patternNum < patternCount; patternNum++)
        {
          keywordAlphabet = "";
          for (keywordPosn = 0; keywordPosn < 25; keywordPosn++)
          {
            keywordAlphabet += altKeywordAlphabet.Substring((int)patternList.GetValue(patternNum, keywordPosn), 1);
          }
          // Storage stops one short of GetUpperBound(1), which keeps the last column empty; later
          // variants are dropped.
          if (storedKeyCount < square.GetUpperBound(1))
          {
            square.SetValue(givenKeyword, 0, storedKeyCount);
            square.SetValue(keywordAlphabet, 1, storedKeyCount);
            storedKeyCount++;
            Module1.setStatusText("Possible keyword: " + givenKeyword);
          }
        }
      }

      else
      {
        // Each keyed alphabet in keyedAlphabets, including any given for another square, is tested
        // against the row and column groups, then each of its route variants. Survivors are stored
        // under the source word.
        for (int wordCount = 0; wordCount <= keyedAlphabets.GetUpperBound(1); wordCount++)
        {
          if (Module1.isSolverRunning())
          {
            keywordAlphabet = keyedAlphabets.GetValue(1, wordCount).ToString();
            if (testKeyedAlphabet(keywordAlphabet, 5))
            {
              if (storedKeyCount < square.GetUpperBound(1))
              {
                square.SetValue(keyedAlphabets.GetValue(0, wordCount), 0, storedKeyCount);
                square.SetValue(keywordAlphabet, 1, storedKeyCount);
                storedKeyCount++;
                Module1.setStatusText("Possible " + squareName + " keyword: " + keyedAlphabets.GetValue(0, wordCount));
              }
            }

            altKeywordAlphabet = keywordAlphabet;
            for (int patternNum = 1; patternNum < patternCount; patternNum++)
            {
              keywordAlphabet = "";
              for (keywordPosn = 0; keywordPosn < 25; keywordPosn++)
              {
                keywordAlphabet += altKeywordAlphabet.Substring((int)patternList.GetValue(patternNum, keywordPosn), 1);
              }
              if (testKeyedAlphabet(keywordAlphabet, 5))
              {
                if (storedKeyCount < square.GetUpperBound(1))
                {
                  square.SetValue(keyedAlphabets.GetValue(0, wordCount), 0, storedKeyCount);
                  square.SetValue(keywordAlphabet, 1, storedKeyCount);
                  storedKeyCount++;
                  Module1.setStatusText("Possible " + squareName + " keyword: " + keyedAlphabets.GetValue(0, wordCount));
                }
              }
            }
            totalWords++;
            // totalWords - totalWords / 200 * 200 is totalWords % 200, so progress is updated and
            // window messages handled every 200 words, while isSolverRunning is checked once per
            // word.
            if (totalWords - totalWords / 200 * 200 == 0)
            {
              Module1.setProgressValue(totalWords);
              Application.DoEvents();
            }
          }
        }
      }
      // The status is cleared and final progress shown even when the search ended early.
      Module1.setStatusText("");
      Module1.setProgressValue(totalWords);
      Application.DoEvents();
      return storedKeyCount;
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Build the keyed alphabet from a keyword.</summary>
    /// <param name="keyword">
    ///   The keyword.</param>
    /// <param name="alphabet">
    ///   The plain alphabet.</param>
    /// <returns>
    ///   The keyed alphabet.</returns>
    private string getKeyedAlphabet(string keyword, string alphabet)
    {
      string keywordChar;
      int keywordPosn;
      string keyedAlphabet;
      // Writes the keyword with repeated letters removed, then the unused alphabet letters in
      // order. 'BALLOON' gives 'BALON' followed by 'CDEFGHIKMPQRSTUVWXYZ', 25 letters in all.
      keywordChar = keyword.Substring(0, 1);
      keyedAlphabet = keywordChar;
      alphabet = alphabet.Replace(keywordChar, "");
      for (keywordPosn = 1; keywordPosn < keyword.Length; keywordPosn++)
      {
        keywordChar = keyword.Substring(keywordPosn, 1);
        if (keyedAlphabet.Contains(keywordChar) == false)
        {
          keyedAlphabet = keyedAlphabet + keywordChar;
          alphabet = alphabet.Replace(keywordChar, "");
        }
      }
      return keyedAlphabet + alphabet;
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Fill the squares that have a single possible keyword and build the table text.</summary>
    /// <param name="tipLocation">
    ///   Cipher block tipLocation</param>
    /// <returns>
    ///   The table text, or an empty string if the tip does not fit.</returns>
    private string fillPartialGrid(int tipLocation)
    {
      StringBuilder gridText;
      int cipherPosn;
      string paddedTipText;
      int tipPosn;
      int row;
      int column;
      int leftLoop;
      int topLoop;
      int baseLoop;
      int trigramStart;
      int gridRowSize;
      int gridColSize;
      int cipherIndex;
      int letterIndex;
      int rowRange;
      int leftColRange;
      int topLeftColRange;
      int topColRange;
      int topRowRange;
      int colRange;
      string emptyCell;
      emptyCell = "";
      // getNumberOfKeys returns the last index, so 0 means exactly one candidate. That square is
      // written as a full 5 x 5 block in its grid's top-left corner, and its counters start at 5
      // so tip letters go beyond it.
      initialiseTriSquareGrids();
      int numberOfLeftKeys = getNumberOfKeys(possibleKeysLeft);
      int numberOfTopKeys = getNumberOfKeys(possibleKeysTop);
      int numberOfBaseKeys = getNumberOfKeys(possibleKeysBase);
      if (numberOfLeftKeys == 0)
      {
        leftLoop = 0;
        rowRange = 0;
        do
        {
          for (colRange = 0; colRange < 5; colRange++)
          {
            // Row leftLoop of the block takes letters rowRange to rowRange + 4 of the keyed
            // alphabet; row 2 takes letters 10 to 14.
            leftSqr.SetValue(possibleKeysLeft.GetValue(1, 0).ToString().Substring(rowRange + colRange, 1), squareGridSize * leftLoop + colRange);
          }
          leftLoop = leftLoop + 1;
          rowRange = rowRange + 5;
        } while (rowRange < 25);
        nextLeftRow = 5;
        nextLeftColumn = 5;
      }
      else
      {
        nextLeftRow = 0;
        nextLeftColumn = 0;
      }
      if (numberOfTopKeys == 0)
      {
        topLoop = 0;
        topLeftColRange = 0;
        do
        {
          for (topRowRange = 0; topRowRange < 5; topRowRange++)
          {
            topSqr.SetValue(possibleKeysTop.GetValue(1, 0).ToString().Substring(topLeftColRange + topRowRange, 1), squareGridSize * topLoop + topRowRange);
          }
          topLoop = topLoop + 1;
          topLeftColRange = topLeftColRange + 5;
        } while (topLeftColRange < 25);
        nextTopRow = 5;
        nextTopColumn = 5;
      }
      else
      {
        nextTopRow = 0;
        nextTopColumn = 0;
      }
      // A single base candidate is laid out the same way, but no counter moves, because base rows
      // and columns follow nextLeftRow and nextTopColumn.
      if (numberOfBaseKeys == 0)
      {
        baseLoop = 0;
        cipherIndex = 0;
        do
        {
          for (cipherPosn = 0; cipherPosn < 5; cipherPosn++)
          {
            baseSqr.SetValue(possibleKeysBase.GetValue(1, 0).ToString().Substring(cipherIndex + cipherPosn, 1), squareGridSize * baseLoop + cipherPosn);
          }
          baseLoop = baseLoop + 1;
          cipherIndex = cipherIndex + 5;
        } while (cipherIndex < 25);
      }
      // Same padding and trigram walk as isTipLocationValid, replayed over whatever blocks were
      // loaded above; the first conflict returns an empty string.
      trigramStart = (tipLocation / 3) * 3;
      tipPosn = trigramStart;
      paddedTipText = String.Copy(tipText);
      paddedTipText = paddedTipText + " ";
      if ((tipLocation - trigramStart) != 0)
      {
        paddedTipText = " " + paddedTipText;
      }
      letterIndex = 0;
      for (cipherPosn = tipPosn; cipherPosn < (paddedTipText.Length / 2) * 3 + tipPosn; cipherPosn += 3)
      {
        plainGroup = String.Copy(paddedTipText.Substring(letterIndex, 2));
        cipherGroup = String.Copy(cipherText.Substring(cipherPosn, 3));
        if (addGroupToTable() == false)
        {
          return emptyCell;
        }
        letterIndex += 2;
      }
      // Display sizes are the used widths and heights, at least 5: the left width nextLeftColumn,
      // the top height nextTopRow, and the shared base height nextLeftRow and width nextTopColumn.
      gridRowSize = nextLeftColumn;
      if (gridRowSize < 5)
      {
        gridRowSize = 5;
      }
      gridColSize = nextTopRow;
      if (gridColSize < 5)
      {
        gridColSize = 5;
      }
      rowRange = nextLeftRow;
      if (rowRange < 5)
      {
        rowRange = 5;
      }
      colRange = nextTopColumn;
      if (colRange < 5)
      {
        colRange = 5;
      }
      gridText = new StringBuilder();
      emptyCell = ". ";
      gridText = gridText.AppendLine("Table from best match");
      gridText = gridText.AppendLine();
      row = 0;
      if (row < gridColSize)
      {
        // Each cell prints as two characters, so the top square is indented by twice the left
        // width plus 2 for the '| ' separator; a width of 5 gives 12 spaces.
        topRowRange = gridRowSize * 2 + 2;
        do
        {
          gridText = gridText.Append(' ', topRowRange);
          column = 0;
          if (column < colRange)
          {
            do
            {
              if (topSqr.GetValue(squareGridSize * row + column) != null)
              {
                gridText = gridText.Append(topSqr.GetValue(squareGridSize * row + column));
                gridText = gridText.Append(' ');
              }
              else
              {
                gridText = gridText.Append(emptyCell);
              }
              column = column + 1;
            } while (column < colRange);
          }
          gridText = gridText.AppendLine();
          row = row + 1;
        } while (row < gridColSize);
      }
      gridText = gridText.Append(' ', gridRowSize * 2 + 2);
      gridText = gridText.Append('-', colRange * 2);
      gridText = gridText.AppendLine();
      row = 0;
      if (row < rowRange)
      {
        do
        {
          for (leftLoop = 0; leftLoop < gridRowSize; leftLoop++)
          {
            if (leftSqr.GetValue(squareGridSize * row + leftLoop) != null)
            {
              gridText = gridText.Append(leftSqr.GetValue(squareGridSize * row + leftLoop));
              gridText = gridText.Append(' ');
            }
            else
            {
              gridText = gridText.Append(emptyCell);
            }
          }
          gridText = gridText.Append("|");
          gridText = gridText.Append(' ');
          for (baseLoop = 0; baseLoop < colRange; baseLoop++)
          {
            if (baseSqr.GetValue(squareGridSize * row + baseLoop) != null)
            {
              gridText = gridText.Append(baseSqr.GetValue(squareGridSize * row + baseLoop));
              gridText = gridText.Append(' ');
            }
            else
            {
              gridText = gridText.Append(emptyCell);
            }
          }
          gridText = gridText.AppendLine();
          row = row + 1;
        } while (row < rowRange);
      }
      gridText = gridText.AppendLine();
      
      return gridText.ToString();
    }

    //-----------------------------------------------------------------------
    private void findBaseKeys(int numberOfLeftKeys, int numberOfTopKeys)
    {
      int topColumn;
      int linkNum;
      int leftPosn;
      int letterCode;
      int cipherPosn;
      string leftLetter;
      int topPosn;
      int leftRow;
      // A previous call shrinks linkedLetters to its link count, so it is cleared and grown back
      // to 30 slots, room for one link per letter A to Z.
      Array.Clear(linkedLetters, 0, linkedLetters.GetUpperBound(0) + 1);
      Array.Resize(ref linkedLetters, 30);
      linkNum = 0;
      for (letterCode = 65; letterCode <= 90; letterCode++)
      {
        // For each letter on the base grid, the first filled left cell in its row and the first
        // filled top cell in its column become its link partners.
        cipherPosn = System.Array.IndexOf(baseSqr, Convert.ToString(Convert.ToChar(letterCode)));
        if (cipherPosn > -1)
        {
          leftRow = cipherPosn / squareGridSize;
          leftPosn = squareGridSize * leftRow;
          // The row scan stops at nextLeftColumn; ending there means the row has no left letter
          // and no link is made.
          if (leftSqr.GetValue(leftPosn) == null)
          {
            while (leftPosn < squareGridSize * leftRow + nextLeftColumn)
            {
              leftPosn++;
              if (leftSqr.GetValue(leftPosn) != null)
                break;
            }
          }
          if (leftPosn < squareGridSize * leftRow + nextLeftColumn)
          {
            leftLetter = Convert.ToString(leftSqr.GetValue(leftPosn));
            topColumn = cipherPosn % squareGridSize;
            topPosn = topColumn;
            // The column scan steps 32 cells at a time and stops at row nextTopRow, with the same
            // meaning when it runs out.
            if (topSqr.GetValue(topPosn) == null)
            {
              while (topPosn < nextTopRow * squareGridSize)
              {
                topPosn += squareGridSize;
                if (topSqr.GetValue(topPosn) != null)
                  break;
              }
            }
            if (topPosn < nextTopRow * squareGridSize)
            {
              string topLetter = Convert.ToString(topSqr.GetValue(topPosn));
              linkedLetters.SetValue(leftLetter + Convert.ToString(baseSqr.GetValue(cipherPosn)) + topLetter, linkNum);
              linkNum++;
            }
          }
        }
      }
      // Trims the array to the links found, so the foreach in getPossibleBaseKeywords meets no
      // empty slots.
      Array.Resize(ref linkedLetters, linkNum);
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Find the possible base keys, try each left, top and base key together and publish the
    ///   plaintext that scores best.</summary>
    /// <param name="leftCount">
    ///   The number of possible left keys.</param>
    /// <param name="topCount">
    ///   The number of possible top keys.</param>
    /// <param name="baseKeyword">
    ///   The base keyword given by the user, or an empty string.</param>
    private unsafe void getPossibleBaseKeywords(int leftCount, int topCount, string baseKeyword)
    {
      string rowText = null;
      string columnText = null;
      string leftKey;
      string topKey;
      string baseKey;
      int basePosn;
      int score;
      int bestScore = int.MinValue;
      string bestPlain = "";
      string bestKeywords = "";
      bool isLinkValid;
      // The base square shares its rows with the left square and its columns with the top square.
      getLettersInSameRowCol(baseSqr, ref rowText, ref columnText, nextLeftRow, nextTopColumn);
      getPossibleKeywords(rowText, columnText);
      // The base search reads alignedText, now holding the base grid's groups, so it must follow
      // getPossibleKeywords.
      int baseCount = searchDictionary(possibleKeysBase, baseKeyword, "base");
      Module1.loadWordTrie(Module1.getPlaintextLanguage());
      Module1.setProgressMaximum(leftCount);
      // Every left, top and base candidate is combined, at most leftCount * topCount * baseCount
      // decryptions; a stop request is noticed only between left keys.
      for (int leftKeyNum = 0; leftKeyNum < leftCount && Module1.isSolverRunning(); leftKeyNum++)
      {
        leftKey = possibleKeysLeft.GetValue(1, leftKeyNum).ToString();
        Module1.setStatusText("Testing left keyword: " + possibleKeysLeft.GetValue(0, leftKeyNum));
        for (int topKeyNum = 0; topKeyNum < topCount; topKeyNum++)
        {
          topKey = possibleKeysTop.GetValue(1, topKeyNum).ToString();
          for (int baseKeyNum = 0; baseKeyNum < baseCount; baseKeyNum++)
          {
            baseKey = possibleKeysBase.GetValue(1, baseKeyNum).ToString();
            // Each link "left + base + top" puts the base letter in the row of the left letter and
            // the column of the top letter. A base key given by the user is not tested.
            isLinkValid = true;
            // A link 'QMR' with M at index 7 of the base key (row 1, column 2) passes only if Q
            // has an index from 5 to 9 in the left key and R has index 2, 7, 12, 17 or 22 in the
            // top key.
            if (baseKeyword.Length == 0)
            {
              foreach (string link in linkedLetters)
              {
                basePosn = baseKey.IndexOf(link[1]);
                if (basePosn / 5 != leftKey.IndexOf(link[0]) / 5 || basePosn % 5 != topKey.IndexOf(link[2]) % 5)
                {
                  isLinkValid = false;
                  break;
                }
              }
            }
            if (isLinkValid)
            {
              decrypt(leftKey, topKey, baseKey, 5);
              score = Module1.scorePlaintext(plainPtr);
              // Only a strictly higher score replaces the best, so the first of several equal
              // scores is kept.
              if (score > bestScore)
              {
                bestScore = score;
                // new string(sbyte*) builds a string from the bytes up to the zero, so the buffer
                // can be reused by the next decrypt.
                bestPlain = new string(plainPtr);
                bestKeyLeft = leftKey;
                bestKeyTop = topKey;
                bestKeyBase = baseKey;
                bestKeywords = "Left key: " + possibleKeysLeft.GetValue(0, leftKeyNum) + "  Top key: " + possibleKeysTop.GetValue(0, topKeyNum) + "  Base key: " + possibleKeysBase.GetValue(0, baseKeyNum);
              }
            }
          }
        }
        Module1.setProgressValue(leftKeyNum + 1);
        Application.DoEvents();
      }
      // A bestScore still at int.MinValue means no combination raised it, and nothing is
      // published.
      if (bestScore > int.MinValue)
      {
        Module1.publishSolution(bestPlain, bestKeywords);
      }
    }

    //-----------------------------------------------------------------------
    private void createKeyedAlphabets(Array userKeywords)
    {
      string keyword;
      int wordCounter;
      int keyCounter = 0;
      string[] fileEntries;
      string filename;
      int wordTally = 0;
      bool usePatternFile = false;
      bool WordListFileLoaded = false;
      int lineNum;
      Encoding fileEncoding = Encoding.Default;
      string missingLetter;
      string pairedLetter;
      string keyedAlphabet;
      string alphabet = "ABCDEFGHIKLMNOPQRSTUVWXYZ";
      missingLetter = Options.getDefaultMissingGridLetter();
      pairedLetter = Options.getDefaultPairedGridLetter();
      int keyMinimum = Options.getDefaultMinDictKeyLen();
      int keyMaximum = Options.getDefaultMaxDictKeyLen();
      int dictionaryWordCount = Module1.countDictionaryWords(keyMinimum, keyMaximum, true, true);
      Module1.setProgressMaximum(dictionaryWordCount);
      int keyCount = 0;
      // Counts the non-empty user keywords. With all three given, a 2 x 3 table is enough;
      // otherwise there is room for those keywords plus every counted dictionary word.
      for (wordCounter = 0; wordCounter <= userKeywords.GetUpperBound(0); wordCounter++)
      {
        if (userKeywords.GetValue(wordCounter).ToString().Length > 0)
        {
          keyCount++;
        }
      }
      if (keyCount == 3)
      {
        keyedAlphabets = System.Array.CreateInstance(typeof(string), 2, 3);
      }
      else
      {
        keyedAlphabets = System.Array.CreateInstance(typeof(string), 2, keyCount + dictionaryWordCount);
      }
      // User keywords fill the first columns in order. The first empty keyword triggers the
      // dictionary load, and WordListFileLoaded stops later empty ones from loading it again into
      // a table sized for one copy.
      for (wordCounter = 0; wordCounter <= userKeywords.GetUpperBound(0); wordCounter++)
      {
        keyword = userKeywords.GetValue(wordCounter).ToString();
        if (keyword.Length > 0)
        {
          keyword = Module1.foldAccents(keyword);
          if (keyword.Contains(missingLetter))
          {
            keyword = keyword.Replace(missingLetter, pairedLetter);
          }
          keyedAlphabet = getKeyedAlphabet(keyword, alphabet);
          keyedAlphabets.SetValue(keyword, 0, keyCounter);
          keyedAlphabets.SetValue(keyedAlphabet, 1, keyCounter);
          keyCounter++;
        }
        else
        {
          if (!WordListFileLoaded)
          {
            string dictionaryPath = Options.getDefaultDictionaryPath();
            string language = Module1.getKeywordLanguage();
            for (int wordLength = keyMinimum; wordLength <= keyMaximum; wordLength++)
            {
              for (int sectionCounter = 0; sectionCounter < 2; sectionCounter++)
              {
                // The inner loop alternates between the "NonPat" and "Patt" files for each length,
                // starting with NonPat. usePatternFile carries over between lengths.
                if (usePatternFile)
                {
                  filename = dictionaryPath + "\\" + language + "\\" + "Patt" + Convert.ToString(wordLength) + ".txt";
                }
                else
                {
                  filename = dictionaryPath + "\\" + language + "\\" + "NonPat" + Convert.ToString(wordLength) + ".txt";
                }
                Module1.setStatusText(filename);
                // A missing file is skipped but still toggles the file kind, so the NonPat and
                // Patt alternation stays in step.
                if (File.Exists(filename))
                using (FileStream wordListFileStream = File.OpenRead(filename))
                {
                  fileEntries = File.ReadAllLines(filename, fileEncoding);
                  for (lineNum = fileEntries.GetLowerBound(0); lineNum <= fileEntries.GetUpperBound(0); lineNum++)
                  {
                    keyword = fileEntries[lineNum];
                    // Dictionary lines get the same folding and letter replacement as user
                    // keywords, so every keyed alphabet is built over the same 25-letter set.
                    keyword = Module1.foldAccents(keyword);
                    if (keyword.Contains(missingLetter))
                    {
                      keyword = keyword.Replace(missingLetter, pairedLetter);
                    }
                    keyedAlphabet = getKeyedAlphabet(keyword, alphabet);
                    keyedAlphabets.SetValue(keyword, 0, keyCounter);
                    keyedAlphabets.SetValue(keyedAlphabet, 1, keyCounter);
                    keyCounter++;
                    wordTally++;
                    // Written-out form of wordTally % 800; progress updates and window messages
                    // are handled every 800 words.
                    if (wordTally - wordTally / 800 * 800 == 0)
                    {
                      Module1.setProgressValue(wordTally);
                      Application.DoEvents();
                    }
                  }
                }
                usePatternFile = !usePatternFile;
              }
            }
          }
          // Set after the first empty keyword whether or not any file existed.
          WordListFileLoaded = true;
        }
      }
      Module1.setStatusText("");
      Module1.setProgressValue(wordTally);
      Application.DoEvents();
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Decrypt the cipher.</summary>
    /// <param name="leftKey">
    ///   Left square to use.</param>
    /// <param name="topKey">
    ///   Top square to use.</param>
    /// <param name="baseKey">
    ///   Base square to use</param>
    /// <param name="gridSizeRow">
    ///   The gridSizeRow.</param>
    private unsafe void decrypt(string leftKey, string topKey, string baseKey, int gridSizeRow)
    {
      int plainPosn;
      int cipherPosn;
      int leftIndex;
      int baseIndex;
      int topIndex;
      char topChr;
      char leftChr;
      char baseChr;
      // plainPosn advances two bytes per trigram, and the zero byte written after the loop ends
      // the text for scorePlaintext and new string(sbyte*).
      plainPosn = 0;
      // For a trigram L B T, the first plaintext letter lies in the left square at the row of B in
      // the base key and the column of L in the left key. The second lies in the top square at the
      // row of T and the column of B. L at left index 13 (column 3) and B at base index 7 (row 1,
      // column 2) give left index 1 * 5 + 3 = 8; T at top index 16 (row 3) gives top index 3 * 5 +
      // 2 = 17.
      for (cipherPosn = 0; cipherPosn < cipherLength; cipherPosn += 3)
      {
        leftChr = (char)(*(cipherPtr + cipherPosn));
        leftIndex = leftKey.IndexOf(leftChr.ToString());
        baseChr = (char)(*(cipherPtr + cipherPosn + 1));
        baseIndex = baseKey.IndexOf(baseChr.ToString());
        topChr = (char)(*(cipherPtr + cipherPosn + 2));
        topIndex = topKey.IndexOf(topChr.ToString());
        ((byte*)plainPtr)[plainPosn] = (byte)(Convert.ToChar(leftKey.Substring((baseIndex / gridSizeRow) * 5 + (leftIndex % gridSizeRow), 1)) + 32);
        // The byte just written is lowercase, since adding 32 maps 'A' (65) to 'a' (97).
        plainPosn++;
        ((byte*)plainPtr)[plainPosn] = (byte)(Convert.ToChar(topKey.Substring((topIndex / gridSizeRow) * 5 + (baseIndex % gridSizeRow), 1)) + 32);
        plainPosn++;
      }
      ((byte*)plainPtr)[plainPosn] = 0;
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Show the table.</summary>
    /// <param name="parentLeft">
    ///   The parent left position.</param>
    /// <param name="parentTop">
    ///   The parent top position.</param>
    /// <param name="tipLocation">
    ///   The tip tipLocation.</param>
    private void showTable(int parentLeft, int parentTop, int tipLocation)
    {
      int row;
      int column;
      int leftLoop;
      int topLoop;
      int baseLoop;
      int keyWidth;
      int numBaseKeys;
      int numLeftKeys;
      int numTopKeys;
      int startCipherPosn;
      int cipherPosn;
      int gridColSize;
      int gridRowSize;
      int rowRange;
      int colRange;
      string emptyCell;
      StringBuilder tableText;
      // Opens a separate Form2 window 30 pixels right of and below the given parent position.
      Form2 resultForm = new Form2();
      resultForm.Size = new Size(400, 600);
      resultForm.Text = "Tri-Square Table and Possible Keys";
      resultForm.StartPosition = FormStartPosition.Manual;
      resultForm.Left = parentLeft + 30;
      resultForm.Top = parentTop + 30;
      resultForm.Form2TextBox.Visible = true;
      // Same minimum-5 sizes as fillPartialGrid. numLeftKeys and numTopKeys hold the base height
      // and width here and are reused later for key indexes.
      gridRowSize = nextLeftColumn;
      if (gridRowSize < 5)
      {
        gridRowSize = 5;
      }
      gridColSize = nextTopRow;
      if (gridColSize < 5)
      {
        gridColSize = 5;
      }
      numLeftKeys = nextLeftRow;
      if (numLeftKeys < 5)
      {
        numLeftKeys = 5;
      }
      numTopKeys = nextTopColumn;
      if (numTopKeys < 5)
      {
        numTopKeys = 5;
      }
      tableText = new StringBuilder();
      emptyCell = ". ";
      tableText = tableText.AppendLine("Table from tip");

      // Top rows print from the highest down and left columns from right to left, so top row 0
      // sits just above the dashed line and left column 0 just before the '|', both next to the
      // base grid.
      for (row = gridColSize - 1; row >= 0; row--)
      {
        keyWidth = gridRowSize * 2 + 2;
        tableText = tableText.Append(' ', keyWidth);
        for (column = 0; column < numTopKeys; column++)
        {
          if (topSqr.GetValue(squareGridSize * row + column) != null)
          {
            tableText = tableText.Append(topSqr.GetValue(squareGridSize * row + column));
            tableText = tableText.Append(' ');
          }
          else
          {
            tableText = tableText.Append(emptyCell);
          }
        }
        tableText = tableText.AppendLine();
      }
      tableText = tableText.Append(' ', gridRowSize * 2 + 2);
      tableText = tableText.Append('-', numTopKeys * 2);
      tableText = tableText.AppendLine();
      for (row = 0; row < numLeftKeys; row++)
      {
        for (leftLoop = gridRowSize - 1; leftLoop >= 0; leftLoop--)
        {
          if (leftSqr.GetValue(squareGridSize * row + leftLoop) != null)
          {
            tableText = tableText.Append(leftSqr.GetValue(squareGridSize * row + leftLoop));
            tableText = tableText.Append(' ');
          }
          else
          {
            tableText = tableText.Append(emptyCell);
          }
        }
        tableText = tableText.Append("|");
        tableText = tableText.Append(' ');
        for (baseLoop = 0; baseLoop < numTopKeys; baseLoop++)
        {
          if (baseSqr.GetValue(squareGridSize * row + baseLoop) != null)
          {
            tableText = tableText.Append(baseSqr.GetValue(squareGridSize * row + baseLoop));
            tableText = tableText.Append(' ');
          }
          else
          {
            tableText = tableText.Append(emptyCell);
          }
        }
        tableText = tableText.AppendLine();
      }
      tableText = tableText.AppendLine();
      // From here numLeftKeys, numTopKeys and numBaseKeys are last indexes from getNumberOfKeys,
      // -1 when a list is empty.
      numLeftKeys = getNumberOfKeys(possibleKeysLeft);
      numTopKeys = getNumberOfKeys(possibleKeysTop);
      numBaseKeys = getNumberOfKeys(possibleKeysBase);
      // With a best combination, the three keyed alphabets print as 5 x 5 blocks, top above and
      // left beside base. Otherwise a square with exactly one candidate (last index 0) triggers
      // fillPartialGrid.
      if (bestKeyTop.Length > 0 && bestKeyLeft.Length > 0 && bestKeyBase.Length > 0)
      {
        tableText = tableText.AppendLine("Table from best match");
        for (startCipherPosn = 0; startCipherPosn < 25; startCipherPosn += 5)
        {
          tableText = tableText.Append(' ', 12);
          for (cipherPosn = startCipherPosn; cipherPosn < startCipherPosn + 5; cipherPosn++)
          {
            if (bestKeyTop.Substring(cipherPosn, 1) != null)
            {
              tableText = tableText.Append(bestKeyTop.Substring(cipherPosn, 1));
              tableText = tableText.Append(' ');
            }
            else
            {
              tableText = tableText.Append(emptyCell);
            }
          }
          tableText = tableText.AppendLine();
        }
        tableText = tableText.Append(' ', 12);
        tableText = tableText.Append('-', 10);
        tableText = tableText.AppendLine();
        for (startCipherPosn = 0; startCipherPosn < 25; startCipherPosn += 5)
        {
          for (cipherPosn = startCipherPosn; cipherPosn < startCipherPosn + 5; cipherPosn++)
          {
            if (bestKeyLeft.Substring(cipherPosn, 1) != null)
            {
              tableText = tableText.Append(bestKeyLeft.Substring(cipherPosn, 1));
              tableText = tableText.Append(' ');
            }
            else
            {
              tableText = tableText.Append(emptyCell);
            }
          }
          tableText = tableText.Append("|");
          tableText = tableText.Append(' ');
          for (baseLoop = startCipherPosn; baseLoop < startCipherPosn + 5; baseLoop++)
          {
            if (bestKeyBase.Substring(baseLoop, 1) != null)
            {
              tableText = tableText.Append(bestKeyBase.Substring(baseLoop, 1));
              tableText = tableText.Append(' ');
            }
            else
            {
              tableText = tableText.Append(emptyCell);
            }
          }
          tableText = tableText.AppendLine();
        }
        tableText = tableText.AppendLine();
      }
      else
      {
        if (numLeftKeys == 0 || numTopKeys == 0 || numBaseKeys == 0)
        {
          tableText = tableText.AppendLine(fillPartialGrid(tipLocation));
        }
      }
      string leftHeading = "Left keywords";
      string topHeading = "Top keywords";
      string baseHeading = "Base keywords";
      // keyWidth, colRange and rowRange are reused as the widths of the three key-list columns:
      // heading length plus 3, widened when the keyword at the last index is longer.
      keyWidth = leftHeading.Length + 3;
      if (numLeftKeys >= 0)
      {
        if (possibleKeysLeft.GetValue(0, numLeftKeys).ToString().Length + 3 > keyWidth)
        {
          keyWidth = possibleKeysLeft.GetValue(0, numLeftKeys).ToString().Length + 3;
        }
      }
      colRange = topHeading.Length + 3;
      if (numTopKeys >= 0)
      {
        if (possibleKeysTop.GetValue(0, numTopKeys).ToString().Length + 3 > colRange)
        {
          colRange = possibleKeysTop.GetValue(0, numTopKeys).ToString().Length + 3;
        }
      }
      rowRange = baseHeading.Length + 3;
      if (numBaseKeys >= 0)
      {
        if (possibleKeysBase.GetValue(0, numBaseKeys).ToString().Length + 3 > rowRange)
        {
          rowRange = possibleKeysBase.GetValue(0, numBaseKeys).ToString().Length + 3;
        }
      }
      tableText = tableText.Append(leftHeading);
      tableText = tableText.Append(' ', keyWidth - leftHeading.Length);
      tableText = tableText.Append(topHeading);
      tableText = tableText.Append(' ', colRange - topHeading.Length);
      tableText = tableText.Append(baseHeading);
      tableText = tableText.AppendLine();
      tableText = tableText.AppendLine();
      // Each index up to the largest of the three last indexes prints one keyword line, then its
      // alphabet in five lines of five letters; a shorter list leaves its column blank.
      for (cipherPosn = 0; cipherPosn <= numLeftKeys || cipherPosn <= numTopKeys || cipherPosn <= numBaseKeys; cipherPosn++)
      {
        {
          if (cipherPosn <= numLeftKeys)
          {
            tableText = tableText.Append(possibleKeysLeft.GetValue(0, cipherPosn).ToString());
            tableText = tableText.Append(' ', keyWidth - possibleKeysLeft.GetValue(0, cipherPosn).ToString().Length);
          }
          else
          {
            tableText = tableText.Append(' ', keyWidth);
          }
        }
        {
          if (cipherPosn <= numTopKeys)
          {
            tableText = tableText.Append(possibleKeysTop.GetValue(0, cipherPosn).ToString());
            tableText = tableText.Append(' ', colRange - possibleKeysTop.GetValue(0, cipherPosn).ToString().Length);
          }
          else
          {
            tableText = tableText.Append(' ', colRange);
          }
        }
        {
          if (cipherPosn <= numBaseKeys)
          {
            tableText = tableText.Append(possibleKeysBase.GetValue(0, cipherPosn).ToString());
            tableText = tableText.Append(' ', rowRange - possibleKeysBase.GetValue(0, cipherPosn).ToString().Length);
          }
        }
        tableText = tableText.AppendLine();
        for (startCipherPosn = 0; startCipherPosn < 25; startCipherPosn += 5)
        {
          {
            if (cipherPosn <= numLeftKeys)
            {
              tableText = tableText.Append(possibleKeysLeft.GetValue(1, cipherPosn).ToString().Substring(startCipherPosn, 5));
              tableText = tableText.Append(' ', keyWidth - 5);
            }
            else
            {
              tableText = tableText.Append(' ', keyWidth);
            }
          }
          {
            if (cipherPosn <= numTopKeys)
            {
              tableText = tableText.Append(possibleKeysTop.GetValue(1, cipherPosn).ToString().Substring(startCipherPosn, 5));
              tableText = tableText.Append(' ', colRange - 5);
            }
            else
            {
              tableText = tableText.Append(' ', colRange);
            }
          }
          {
            if (cipherPosn <= numBaseKeys)
            {
              tableText = tableText.Append(possibleKeysBase.GetValue(1, cipherPosn).ToString().Substring(startCipherPosn, 5));
              tableText = tableText.Append(' ', rowRange - 5);
            }
            else
            {
              tableText = tableText.Append(' ', rowRange);
            }
          }
          tableText = tableText.AppendLine();
        }
        tableText = tableText.AppendLine();
      }

      resultForm.Form2TextBox.Text = tableText.ToString();
      resultForm.Show();
      resultForm.Form2TextBox.DeselectAll();
    }

    //-----------------------------------------------------------------------
    /// <summary>
    ///   Find the index of the last possible key.</summary>
    /// <param name="square">
    ///   Array to check.</param>
    /// <returns>
    ///   The index of the last key, or -1 if there are none.</returns>
    private int getNumberOfKeys(System.Array square)
    {
      // Steps forward from column 0 until an empty keyword or the upper bound; keywords in columns
      // 0 to 3 give 3, one keyword gives 0 and none gives -1.
      int possibility = 0;
      if (square.GetValue(0, 0) != null)
      {
        while (possibility < square.GetUpperBound(1))
        {
          possibility = possibility + 1;
          if (square.GetValue(0, possibility) == null)
            break;
        }
      }
      return possibility - 1;
    }

    //-----------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    private bool testKeyedAlphabet(string keyedAlphabet, int gridSizeRow)
    {
      int row;
      string rowText;
      int rowGrid;
      int rowPosn;
      string colText;
      int colGrid;
      int colPosn;
      bool isKeywordSuitable;
      isKeywordSuitable = true;
      // A row group passes when every letter's index divided by 5 matches the first letter's, so
      // indexes 6, 8 and 9 all lie in row 1.
      for (row = 0; row < alignedText.GetUpperBound(1); row++)
      {
        if (alignedText.GetValue(0, row) != (object)"")
        {
          rowText = (string)alignedText.GetValue(0, row);
          if (rowText.Length > 1)
          {
            rowGrid = keyedAlphabet.IndexOf(rowText.Substring(0, 1)) / gridSizeRow;
            for (rowPosn = 1; rowPosn < rowText.Length; rowPosn++)
            {
              if ((keyedAlphabet.IndexOf(rowText.Substring(rowPosn, 1)) / gridSizeRow) != rowGrid)
              {
                isKeywordSuitable = false;
                break;
              }
            }
          }
        }
      }
      if (isKeywordSuitable)
      {
        // Column groups are tested only if every row group passed; DivRem's remainder is the
        // column, so indexes 2, 12 and 22 share column 2.
        for (row = 0; row < alignedText.GetUpperBound(1); row++)
        {
          if (alignedText.GetValue(1, row) != (object)"")
          {
            colText = (string)alignedText.GetValue(1, row);
            if (colText.Length > 1)
            {
              System.Math.DivRem(keyedAlphabet.IndexOf(colText.Substring(0, 1)), gridSizeRow, out colGrid);
              for (colPosn = 1; colPosn < colText.Length; colPosn++)
              {
                int letterColumn;
                System.Math.DivRem(keyedAlphabet.IndexOf(colText.Substring(colPosn, 1)), gridSizeRow, out letterColumn);
                if (letterColumn != colGrid)
                {
                  isKeywordSuitable = false;
                  break;
                }
              }
            }
          }
        }
      }
      return isKeywordSuitable;
    }

    //-----------------------------------------------------------------------
    [return: MarshalAs(UnmanagedType.U1)]
    private bool isTableValid()
    {
      int row;
      int rowPosn;
      int rowCount;
      int leftCount;
      int colPosn;
      bool isValid = true;
      // A 5 x 5 square holds at most five letters per line. The check fails when a left column,
      // counted over rows below nextLeftRow, or a top row, counted over columns below
      // nextTopColumn, holds more than five. The loop variable named row indexes left columns.
      for (row = 0; row < nextLeftColumn; row++)
      {
        rowCount = 0;
        for (rowPosn = 0; rowPosn < nextLeftRow; rowPosn++)
        {
          if (leftSqr.GetValue(squareGridSize * rowPosn + row) != null)
          {
            rowCount = rowCount + 1;
          }
        }
        if (rowCount > 5)
        {
          isValid = false;
          break;
        }
      }
      if (isValid == true)
      {
        for (row = 0; row < nextTopRow; row++)
        {
          leftCount = 0;
          for (colPosn = 0; colPosn < nextTopColumn; colPosn++)
          {
            if (topSqr.GetValue(squareGridSize * row + colPosn) != null)
            {
              leftCount = leftCount + 1;
            }
          }
          if (leftCount > 5)
          {
            isValid = false;
            break;
          }
        }
      }
      return isValid;
    }

    /// <summary>
    /// Builds the dialog's controls and wires the OK, Cancel, Locate tip and location-list
    /// handlers; OK starts disabled until a location is chosen.
    /// </summary>
    private void InitializeComponent()
    {
      this.txtTip = new System.Windows.Forms.TextBox();
      this.lblTip = new System.Windows.Forms.Label();
      this.btnTipLocation = new System.Windows.Forms.Button();
      this.cmdCancel = new System.Windows.Forms.Button();
      this.cmdOK = new System.Windows.Forms.Button();
      this.chkShowTable = new System.Windows.Forms.CheckBox();
      this.lblTipLocation = new System.Windows.Forms.Label();
      this.cmbTriSquareTipLocation = new System.Windows.Forms.ComboBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.txtCipherLocation = new System.Windows.Forms.TextBox();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      this.txtTip.Location = new System.Drawing.Point(33, 24);
      this.txtTip.Name = "txtTip";
      this.txtTip.Size = new System.Drawing.Size(232, 20);
      this.txtTip.TabIndex = 0;
      this.lblTip.AutoSize = true;
      this.lblTip.Location = new System.Drawing.Point(5, 27);
      this.lblTip.Name = "lblTip";
      this.lblTip.Size = new System.Drawing.Size(22, 13);
      this.lblTip.TabIndex = 1;
      this.lblTip.Text = "Tip";
      this.btnTipLocation.Location = new System.Drawing.Point(91, 61);
      this.btnTipLocation.Name = "btnTipLocation";
      this.btnTipLocation.Size = new System.Drawing.Size(80, 30);
      this.btnTipLocation.TabIndex = 2;
      this.btnTipLocation.Text = "Locate tip";
      this.btnTipLocation.UseVisualStyleBackColor = true;
      this.btnTipLocation.Click += new System.EventHandler(this.btnTipLocation_Click);
      this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
      this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
      this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.cmdCancel.Location = new System.Drawing.Point(164, 275);
      this.cmdCancel.Name = "cmdCancel";
      this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.cmdCancel.Size = new System.Drawing.Size(80, 30);
      this.cmdCancel.TabIndex = 6;
      this.cmdCancel.Text = "Cancel";
      this.cmdCancel.UseVisualStyleBackColor = true;
      this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
      this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
      this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
      this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.cmdOK.Enabled = false;
      this.cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
      this.cmdOK.Location = new System.Drawing.Point(36, 275);
      this.cmdOK.Name = "cmdOK";
      this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.cmdOK.Size = new System.Drawing.Size(80, 30);
      this.cmdOK.TabIndex = 5;
      this.cmdOK.Text = "OK";
      this.cmdOK.UseVisualStyleBackColor = true;
      this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
      this.chkShowTable.AutoSize = true;
      this.chkShowTable.BackColor = System.Drawing.SystemColors.Control;
      this.chkShowTable.Checked = false;
      this.chkShowTable.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkShowTable.Cursor = System.Windows.Forms.Cursors.Default;
      this.chkShowTable.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chkShowTable.Location = new System.Drawing.Point(20, 240);
      this.chkShowTable.Name = "chkShowTable";
      this.chkShowTable.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.chkShowTable.Size = new System.Drawing.Size(129, 17);
      this.chkShowTable.TabIndex = 4;
      this.chkShowTable.Text = "Show table and possible keys";
      this.chkShowTable.UseVisualStyleBackColor = true;
      this.lblTipLocation.AutoSize = true;
      this.lblTipLocation.Location = new System.Drawing.Point(53, 113);
      this.lblTipLocation.Name = "lblTipLocation";
      this.lblTipLocation.Size = new System.Drawing.Size(62, 13);
      this.lblTipLocation.TabIndex = 8;
      this.lblTipLocation.Text = "Tip location";
      this.cmbTriSquareTipLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbTriSquareTipLocation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.cmbTriSquareTipLocation.FormattingEnabled = true;
      this.cmbTriSquareTipLocation.Location = new System.Drawing.Point(122, 110);
      this.cmbTriSquareTipLocation.Name = "cmbTriSquareTipLocation";
      this.cmbTriSquareTipLocation.Size = new System.Drawing.Size(73, 21);
      this.cmbTriSquareTipLocation.TabIndex = 3;
      this.cmbTriSquareTipLocation.SelectedIndexChanged += new System.EventHandler(this.cmbTriSquareTipLocation_SelectedIndexChanged);
      this.txtCipherLocation.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtCipherLocation.Location = new System.Drawing.Point(12, 142);
      this.txtCipherLocation.Multiline = true;
      this.txtCipherLocation.Name = "txtCipherLocation";
      this.txtCipherLocation.ReadOnly = true;
      this.txtCipherLocation.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
      this.txtCipherLocation.Size = new System.Drawing.Size(252, 56);
      this.txtCipherLocation.TabIndex = 9;
      this.txtCipherLocation.TabStop = false;
      this.txtCipherLocation.WordWrap = false;
      this.groupBox1.Controls.Add(this.cmbTriSquareTipLocation);
      this.groupBox1.Controls.Add(this.lblTipLocation);
      this.groupBox1.Controls.Add(this.btnTipLocation);
      this.groupBox1.Controls.Add(this.lblTip);
      this.groupBox1.Controls.Add(this.txtTip);
      this.groupBox1.Controls.Add(this.txtCipherLocation);
      this.groupBox1.Location = new System.Drawing.Point(5, 18);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(276, 208);
      this.groupBox1.TabIndex = 10;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Tip details";
      this.AcceptButton = this.cmdOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cmdCancel;
      this.ClientSize = new System.Drawing.Size(284, 320);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.cmdCancel);
      this.Controls.Add(this.cmdOK);
      this.Controls.Add(this.chkShowTable);
      this.Name = "TriSquare";
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Tri-Square Tip Locator";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private void cmdOK_Click(System.Object sender, System.EventArgs e)
    {
      // The dialog's choices go into static fields that outlive this form; the button's
      // DialogResult is OK.
      setLastUsedTip(txtTip.Text);
      // The selected index is stored, not the location number shown.
      setLastUsedTipLocation(cmbTriSquareTipLocation.SelectedIndex);
      setLastUsedListCount(cmbTriSquareTipLocation.Items.Count);
      setLastUsedShowTable(chkShowTable.Checked);
      Close();
    }

    private void cmdCancel_Click(System.Object sender, EventArgs e)
    {
      Close();
    }

    void btnTipLocation_Click(Object sender, EventArgs e)
    {
      if (txtTip.Text.Length == 0)
      {
        MessageBox.Show("No tip entered.\nPlease enter a tip and try again.\n", "Tri-Square Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      else
      {
        cmbTriSquareTipLocation.Items.Clear();
        // findTipLocations returns true only when it added no location, so OK stays disabled and
        // the user is told.
        isFirstAccess = findTipLocations(true);
        {
          if (isFirstAccess == true)
          {
            cmdOK.Enabled = false;
            MessageBox.Show("Valid tip location not found.", "Tri-Square Cipher Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          }
        }
      }
    }

    void cmbTriSquareTipLocation_SelectedIndexChanged(Object sender, EventArgs e)
    {
      StringBuilder locationInfo;
      int cipherPosn;
      string separator;
      int plainPosn;
      locationInfo = new StringBuilder();
      separator = " ";
      // The item is a 1-based location from findTipLocations: either a trigram's first character
      // (1, 4, 7, ...) or its third (3, 6, 9, ...).
      int startPosn = Convert.ToInt32(cmbTriSquareTipLocation.SelectedItem);
      int pad;
      // startRemainder is the remainder of the 1-based start divided by 3. A remainder of 0 marks
      // a third-character start, where the first tip letter takes the second slot of its trigram.
      int startRemainder = startPosn - (startPosn / 3) * 3;
      pad = startRemainder == 0 ? 1 : 0;
      // Backs up to the trigram's first character as a 0-based index: start 4 gives 3, and start 6
      // gives 6 - 2 - 1 = 3.
      cipherPosn = startPosn - (pad << 1) - 1;
      // From a trigram's first letter an odd tip ends in one more trigram than half its length
      for (; cipherPosn < startPosn + ((tipText.Length + 1 - pad) / 2) * 3 - 1; cipherPosn += 3)
      {
        // A five-letter tip at start 4 shows trigrams from 0-based 3, 6 and 9, since the end is 4
        // + 9 - 1 = 12. At start 6 the end is 6 + 6 - 1 = 11, again three trigrams, because the
        // blank first slot takes the place of the odd letter.
        locationInfo = locationInfo.Append(cipherText.Substring(cipherPosn, 3));
        locationInfo = locationInfo.Append(separator);
      }
      locationInfo = locationInfo.Append("\r\n");
      // Each trigram takes four characters and each tip letter two, so a pair's first plaintext
      // letter sits under the left cipher letter and its second under the top cipher letter. A
      // third-character start indents by two spaces so the first tip letter sits under the top
      // letter.
      if (startRemainder == 0)
      {
        locationInfo = locationInfo.Append(separator);
        locationInfo = locationInfo.Append(separator);
        locationInfo = locationInfo.Append(tipText.ToLower().Substring(0, 1));
        locationInfo = locationInfo.Append(separator);
      }
      for (plainPosn = pad; plainPosn < tipText.Length; plainPosn++)
      {
        locationInfo = locationInfo.Append(tipText.ToLower().Substring(plainPosn, 1));
        locationInfo = locationInfo.Append(separator);
      }
      txtCipherLocation.Text = locationInfo.ToString();
      // Enabling OK only here means the dialog can be confirmed only after a location has been
      // selected.
      cmdOK.Enabled = true;
    }
  }
}// end of root namespace
