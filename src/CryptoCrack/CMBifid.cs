using System;

namespace CryptoCrack
{
    public partial class CMBifid
    {
        //Global variables
        static int cipherLength;                    // Cipher char count in cm modified bifid
        static int lastUsedListCount;
        /// <summary>
        /// Holds the combo box SelectedIndex saved on OK, so -1 means none chosen.
        /// </summary>
        static int lastUsedTipLocation = -1;        // Integer
        static int lastUsedPeriod;
        static bool lastUsedShowTable;
        bool lowerCase;                             // In use with the Tip Locator.
        bool isFirstAccess;                         // Tip locator first run.
        static string lastUsedTip = "";
        static string cipherText;                   // Cipher text storage
        static string tipText;
        static string cipherTopRow;                 // Cipher text top row
        static string cipherBottomRow;              // Cipher text bottom row
        static string cipherTopLetter;              // Used for searching storage
        static string cipherBottomLetter;
        unsafe sbyte* cipherPtr;                    // Cipher pointer storage in x86 strings
        static string plainGroup;                   // This is used as a group to search against
        bool periodIsOdd;                           // IF the period is odd some tweaking is required
        /// <summary>
        /// Row 0 holds cipher-square letter groups and row 1 plain-square groups; uppercase letters
        /// share a row, lowercase share a column. Column 49 is never filled, as all fill loops stop
        /// before the upper bound.
        /// </summary>
        static Array sameRowColumns = Array.CreateInstance(typeof(System.String), 2, 50);      // Store lists to check
        static string topRowIndicator;              // Create a string of 'r' = rows and 'c' = columns
        static string bottomRowIndicator;           // Same as above for bottom half
        unsafe sbyte* plainPtr;
        static bool isSucceeded;                    // A flag to let know when the rotation has succeeded
        static string[] setupValues = new string[10*5];
        /// <summary>
        /// Row 0 holds the keyword and row 1 its 25-letter keyed alphabet; searchDictionary stores
        /// at most 4999 entries per side.
        /// </summary>
        static Array possibleKeysLeft = Array.CreateInstance(typeof(System.String), 2, 5000);
        static Array possibleKeysRight = Array.CreateInstance(typeof(System.String), 2, 5000);
        static string bestKeyLeft;
        static string bestKeyRight;
        static Array keyedAlphabets;
    }
}
