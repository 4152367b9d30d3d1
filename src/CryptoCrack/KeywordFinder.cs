using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Security;

namespace CryptoCrack
{
    public partial class KeywordFinder : System.Windows.Forms.Form
    {
        /// <summary>
        /// Search state is held in static fields, so it is shared by every instance of the dialog
        /// and carries over from one search to the next unless a search entry point resets it.
        /// </summary>
        static int highScore;
        static int numberFound;
        static int keyTrials;
        static string keywordResult;
        static string cipherText;
        static string bestMatchText;
        static string plainAlphabet;

        public KeywordFinder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the plaintext and ciphertext strings from the known positions of the keyed
        /// alphabet, where '-' marks an unsolved slot, and then searches the word lists. Slots past
        /// the end of a shorter keyed alphabet count as unsolved.
        /// </summary>
        public static void keywordSearch(string straightAlphabet, string keyedAlphabet)
        {
            int n;
            string kw;
            string plain = "";

            // Both kw and plain start out empty. The pair of letters at each position is appended
            // in step, so index i of plain always maps to index i of kw.
            kw = plain;
            keywordResult = "";
            for (n = 0; n < straightAlphabet.Length && n < keyedAlphabet.Length; n++)
            {
                if (keyedAlphabet[n] != '-')
                {
                    plain = plain + straightAlphabet[n];
                    kw = kw + keyedAlphabet[n];
                }
            }

            // With no known letter pair there is nothing to test a word against.
            if (plain.Length > 0)
            {
                searchDictionary(plain, kw);
            }
            return;
        }

        /// <summary>
        /// Cycle-based search: the cipher letters that do not yet appear in the keyed alphabet are
        /// sorted and then permuted into its '-' holes.
        /// </summary>
        public static void keywordSearch(string straightAlphabet, string keyedAlphabet, int gridType)
        {
            // create array of unused cipher alphabet letters.
            // find keyword by permuting letters using this array as the key.
            int ctr;
            string usedCipherLetters;
            string sortedUnusedLetters;
            char[] caArray;

            // plainAlphabet is static and is later read by makeKeyChain and keywordType3Finder, so
            // it must be set before permuteKey runs.
            plainAlphabet = (string)straightAlphabet.Clone();
            usedCipherLetters = getUnusedCipherLetters(straightAlphabet, keyedAlphabet);
            caArray = usedCipherLetters.ToCharArray();
            Array.Sort(caArray);

            sortedUnusedLetters = "";
            // Rebuilds the sorted letters as a string. It has the same length as the unsorted set,
            // so the loop bound is valid.
            for (ctr = 0; ctr < usedCipherLetters.Length; ctr++)
            {
                sortedUnusedLetters = sortedUnusedLetters + caArray.GetValue(ctr);
            }

            // The progress bar maximum depends only on how many letters are being permuted.
            Module1.setProgressMaximum(getMaxKeywordTrials(sortedUnusedLetters.Length));
            Application.DoEvents();

            // The search state is reset here, so no result of an earlier run is kept.
            keyTrials = 0;
            highScore = 0;
            numberFound = 0;
            keywordResult = "";
            // Only a keyed alphabet with a letter or '-' for every straight letter can be completed.
            if (keyedAlphabet.Length == straightAlphabet.Length)
            {
                permuteKey(sortedUnusedLetters, keyedAlphabet, gridType);
            }
            return;
        }

        public static string getAllSolutions()
        {
            return keywordResult;
        }

        internal static string getAlphabet()
        {
            return "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        }

        /// <summary>
        /// The number of orders of n letters, n!, or int.MaxValue where n! does not fit in an int.
        /// </summary>
        private static int getMaxKeywordTrials(int n)
        {
            return n > 12 ? int.MaxValue : Module1.factorial(n);
        }

        /// <summary>
        /// Puts every order of the sorted letters into the '-' holes of the keyed alphabet, in
        /// lexicographic order, and scores each complete alphabet with keywordType3Finder.
        /// </summary>
        unsafe private static void permuteKey(string sortedLetters, string keyedAlphabet, int type)
        {
            int n = sortedLetters.Length;
            sbyte* letters = stackalloc sbyte[n + 1];
            for (int i = 0; i < n; i++)
            {
                letters[i] = (sbyte)sortedLetters[i];
            }
            letters[n] = 0;

            while (Module1.isSolverRunning())
            {
                keywordType3Finder(insertCharsIntoKey(letters, keyedAlphabet));
                keyTrials = keyTrials + 1;
                if (keyTrials % 1000 == 0)
                {
                    Module1.setProgressValue(keyTrials);
                    Application.DoEvents();
                }
                if (!Module1.nextPermutation(letters, n))
                {
                    break;
                }
            }
            Module1.setProgressValue(keyTrials);
        }
        
        /// <summary>
        /// Returns the straight-alphabet letters that are missing from the keyed alphabet, in
        /// straight-alphabet order. The name of the receiving variable says "used", but it holds
        /// these missing letters.
        /// </summary>
        private static string getUnusedCipherLetters(string straightAlphabet, string keyedAlphabet)
        {
            int n;
            string restLetters = "";

            for (n = 0; n < straightAlphabet.Length; n++)
            {
                if (keyedAlphabet.IndexOf(straightAlphabet[n]) == -1)
                {
                    restLetters = restLetters + straightAlphabet[n];
                }
            }

            return restLetters;
        }

        /// <summary>
        /// Fills the '-' holes of keyword from left to right, one letter from letters per hole.
        /// letters must point to a null-terminated byte string with at least as many letters as
        /// there are holes, or Substring throws.
        /// </summary>
        unsafe private static string insertCharsIntoKey(sbyte* letters, string keyword)
        {
            int holePos = 0;
            int nextHole = 0;
            int lettctr = 0;

            string insertion = new string(letters);
            if (keyword.Length > 0)
            {
                while (holePos > -1)
                {
                    holePos = keyword.IndexOf('-', nextHole);
                    if (holePos == -1)
                    {
                        break;
                    }
                    // Remove followed by Insert at the same index replaces the hole with a letter
                    // and leaves the keyword length unchanged.
                    keyword = keyword.Remove(holePos, 1);
                    string newletter = insertion.Substring(lettctr, 1);
                    keyword = keyword.Insert(holePos, newletter);
                    lettctr = lettctr + 1;
                    nextHole = holePos + 1;
                    // The scan stops once the position after the last filled hole reaches the end,
                    // so a hole in the final position is still filled.
                    if (nextHole >= keyword.Length)
                    {
                        break;
                    }
                }
            }

            return keyword;
        }
        
        /// <summary>
        /// Follows the permutation plain[i] -&gt; completeKeyword[i], starting from startLetter,
        /// until the chain revisits a letter or covers the whole alphabet. For example, with
        /// A-&gt;C, C-&gt;B and B-&gt;A, starting at 'A' gives "ACB".
        /// </summary>
        private static string makeKeyChain(string completeKeyword, sbyte startLetter)
        {
            bool chainBroken = false;
            byte chainPos;
            string keyChain;
            char nextChar = (char)startLetter;
            keyChain = nextChar.ToString();
            do
            {
                // The index is narrowed to byte. If nextChar is absent from plainAlphabet, -1
                // becomes 255, and indexing completeKeyword then throws.
                chainPos = (byte)plainAlphabet.IndexOf(nextChar);
                nextChar = completeKeyword[chainPos];
                if (keyChain.IndexOf(nextChar) < 0)
                {
                    keyChain = keyChain + nextChar;
                }
                else
                {
                    chainBroken = true; // chain has been repeated.
                }
            } while (keyChain.Length != plainAlphabet.Length && !chainBroken);

            return keyChain;
        }
        
        /// <summary>
        /// Scores keyword candidates taken from the cycle structure of a complete keyed alphabet. A
        /// single cycle of 26, or two cycles of 13, is rearranged by decimation and each
        /// arrangement is scored.
        /// </summary>
        private static void keywordType3Finder(string completeKeyword)
        {

            // The start of the alphabet is used as the one with a 13 length cycle as
            // this point is not ambiguous on this type of key (type 3) and produced the best result.
            string keyChain = makeKeyChain(completeKeyword, 65);

            // If the keychain is 13 long, then there are 1 or 2 separate cycles.
            if (keyChain.Length % 13 == 0)
            {
                int n, m, m2, loop, n2, n3, score;
                int loop2, loop3, loop4;
                if (keyChain.Length == plainAlphabet.Length)
                {
                    score = getKeywordScore(keyChain);
                    // The >= test keeps ties with the current best as well. Each improving or
                    // tying candidate is put in front, so the newest best candidate appears first.
                    if (score >= highScore)
                    {
                        highScore = score;
                        keywordResult = keyChain + "  " + Convert.ToString(score) + "\r\n" + keywordResult;
                        numberFound = numberFound + 1;
                    }
                    // Decimation steps are odd and skip 13, because these are the steps coprime to
                    // 26. Reading every nth letter of a 26-cycle then visits each letter once. For
                    // example, n=3 reads positions 0,3,6,…,24,1,4,…
                    for (n = 3; n < plainAlphabet.Length - 1; n = n + 2)
                    {
                        if (n != 13)
                        {
                            n3 = 0;
                            string nextKeyword = "";
                            for (loop2 = 0; loop2 < plainAlphabet.Length; loop2++)
                            {
                                // n3 wraps modulo the alphabet length, so every step yields a
                                // permutation of keyChain.
                                nextKeyword = nextKeyword + keyChain[n3];
                                n3 = n + n3;
                                if (n3 >= plainAlphabet.Length)
                                {
                                    n3 = n3 - plainAlphabet.Length;
                                }
                            }

                            score = getKeywordScore(nextKeyword);
                            if (score >= highScore)
                            {
                                highScore = score;
                                keywordResult = nextKeyword + "  " + Convert.ToString(score) + "\r\n" + keywordResult;
                                numberFound = numberFound + 1;
                            }
                        }
                    }
                }
                else
                {
                    // There are 2 cycles of 13 length each.

                    // Find the second cycle of length 13 and interleave it with the first one,
                    // trying every starting offset of both cycles.

                    string secondKeyword;
                    string tmpKeyword = (string)keyChain.Clone();

                    // Scans upward from 'A' (65) for the first letter that is not in the first
                    // cycle. That letter is used as the start of the second cycle.
                    uint nextNewChar = 64;
                    char checkInChar;
                    do
                    {
                        nextNewChar = nextNewChar + 1;
                        checkInChar = (char)nextNewChar;
                    } while (keyChain.IndexOf(checkInChar.ToString()) >= 0);

                    secondKeyword = makeKeyChain(completeKeyword, (sbyte)nextNewChar);

                    // Both cycles are interleaved letter by letter at every pair of start offsets,
                    // which gives 13 x 13 candidates. Each candidate is then decimated as in the
                    // single-cycle case.
                    if (secondKeyword.Length % 13 == 0)
                    {
                        // Therefore include both cycles of two length 13.
                        for (n = 0; n < plainAlphabet.Length / 2; n++)
                        {
                            n2 = n;
                            for (m = 0; m < plainAlphabet.Length / 2; m++)
                            {
                                m2 = m;
                                string bothKeywords = "";
                                for (loop = 0; loop < plainAlphabet.Length / 2; loop++)
                                {
                                    // Get the next pair to form the new keyword.
                                    uint tmpChar = tmpKeyword[n2];
                                    n2++;
                                    bothKeywords = bothKeywords + (char)tmpChar;
                                    tmpChar = secondKeyword[m2];
                                    m2++;
                                    bothKeywords = bothKeywords + (char)tmpChar;

                                    // Offsets wrap at half the alphabet length, because each cycle
                                    // here holds 13 letters.
                                    if (n2 >= plainAlphabet.Length / 2)
                                    {
                                        n2 = 0;
                                    }
                                    if (m2 >= plainAlphabet.Length / 2)
                                    {
                                        m2 = 0;
                                    }
                                }
                                score = getKeywordScore(bothKeywords);
                                if (score >= highScore)
                                {
                                    highScore = score;
                                    keywordResult = bothKeywords + "  " + Convert.ToString(score) + "\r\n" + keywordResult;
                                    numberFound = numberFound + 1;
                                }
                                for (loop3 = 3; loop3 < plainAlphabet.Length - 1; loop3 = loop3 + 2)
                                {
                                    if (loop3 != 13)
                                    {
                                        n3 = 0;
                                        string nextKeyword = "";
                                        for (loop4 = 0; loop4 < plainAlphabet.Length; loop4++)
                                        {
                                            nextKeyword = nextKeyword + bothKeywords[n3];
                                            n3 = loop3 + n3;
                                            if (n3 >= plainAlphabet.Length)
                                            {
                                                n3 = n3 - plainAlphabet.Length;
                                            }
                                        }

                                        score = getKeywordScore(nextKeyword);
                                        if (score >= highScore)
                                        {
                                            highScore = score;
                                            keywordResult = nextKeyword + "  " + Convert.ToString(score) + "\r\n" + keywordResult;
                                            numberFound = numberFound + 1;
                                        }
                                    }
                                }
                            } // for m
                        } // for n
                    }  // if secondKeyword.Length % 13 == 0
                }
            } // if keyChain.Length % 13 == 0
            return;
        }

        /// <summary>
        /// The score is the length of the longest run of strictly increasing letters, minus one.
        /// The key is doubled so that a run crossing the end wraps around. For example, "XYZAB"
        /// doubled contains the run XYZ, which scores 2.
        /// </summary>
        private static int getKeywordScore(string completeKey)
        {
            int n, longestCycle = 0, cycleLength = 0;
            completeKey = completeKey + completeKey;
            for (n = 1; n < completeKey.Length; n++)
            {
                if (completeKey[n] > completeKey[n - 1])
                {
                    cycleLength = cycleLength + 1;
                }
                else
                {
                    // longestCycle is updated only when a run breaks. A run still open at the end
                    // of the doubled string is never counted.
                    longestCycle = Math.Max(cycleLength, longestCycle);
                    cycleLength = 0;
                }
            }
            return (int)(longestCycle);
        }
       
        /// <summary>
        /// Tries every word in the pattern and non-pattern word lists for each keyword length, and
        /// checks it against the known plaintext/ciphertext letter pairs under column widths 5 to
        /// 10.
        /// </summary>
        private static void searchDictionary(string usedPlainLetters, string usedCipherLetters)
        {
            int n = 0;
            int p, sl, cl, pass;
            int nextCount;
            string currPath;
            string word;
            string[] words;

            System.Text.Encoding en = System.Text.Encoding.Default;
            bool pattFile = false;

            int startingLength = Options.getDefaultMinDictKeyLen();
            int endingLength = Options.getDefaultMaxDictKeyLen();
            Module1.setProgressMaximum(Module1.countDictionaryWords(startingLength, endingLength, true, true));
            string dictionaryDirectory = Options.getDefaultDictionaryPath();
            string fileType = Module1.getKeywordLanguage();
            for (cl = startingLength; cl <= endingLength; cl++)
            {
                // pattFile starts false and flips after each pass. The NonPat file is therefore
                // read first and the Patt file second, and the order continues in step across
                // lengths.
                for (pass = 0; pass < 2; pass++)
                {
                    // loop twice, first time with NONPAT, then with PATT.
                    if (pattFile)
                    {
                        currPath = dictionaryDirectory + "\\" + fileType + "\\Patt" + Convert.ToString(cl) + ".txt";
                    }
                    else
                    {
                        currPath = dictionaryDirectory + "\\" + fileType + "\\NonPat" + Convert.ToString(cl) + ".txt";
                    }

                    Module1.setStatusText(currPath);

                    if (System.IO.File.Exists(currPath))
                    {
                        // isSolverRunning returns true while the search may continue. False stops
                        // both the word loop and the file loop.
                        if (Module1.isSolverRunning())
                        {
                            using (var fs = File.OpenRead(currPath))
                            {
                                {
                                    words = File.ReadAllLines(currPath, en);
                                    for (List<string>.Enumerator itr = new List<string>(words).GetEnumerator(); itr.MoveNext();)
                                    {
                                        word = itr.Current;
                                        string alphabet = getKeyedAlphabet(word);

                                        for (sl = 5; sl < 11; sl++)
                                        {
                                            // p is the number of alphabet cells that have a cell
                                            // directly below them in a 26-letter grid of width sl.
                                            // For example, with sl=5, p=21.
                                            p = 26 - sl;
                                            bool isMatch = true;
                                            nextCount = 0;
                                            do
                                            {
                                                int itrPos = alphabet.IndexOf(usedPlainLetters[nextCount]);
                                                int desired1 = alphabet.IndexOf(usedCipherLetters[nextCount]);
                                                if (itrPos < p && desired1 < p)
                                                {
                                                    int itrPosNext = usedPlainLetters.IndexOf(alphabet[itrPos + sl]);
                                                    int desiredNext = usedCipherLetters.IndexOf(alphabet[desired1 + sl]);
                                                    if ((itrPosNext >= 0 && desiredNext >= 0 && itrPosNext != desiredNext) || (itrPosNext == -1 && desiredNext >= 0) || (itrPosNext >= 0 && desiredNext == -1))
                                                    {
                                                        isMatch = false;
                                                        break;
                                                    }

                                                }
                                                else if (itrPos < p && desired1 >= p)
                                                {
                                                    int itrPosNext = usedPlainLetters.IndexOf(alphabet[itrPos + sl]);
                                                    int desiredNext = usedCipherLetters.IndexOf(alphabet[desired1]);
                                                    if (itrPosNext >= 0 && desiredNext >= 0 && desiredNext < sl && itrPosNext % cl == desiredNext % sl)
                                                    {
                                                        isMatch = false;
                                                        break;
                                                    }
                                                }
                                                if (itrPos >= p && desired1 < p)
                                                {
                                                    int itrPosNext = usedPlainLetters.IndexOf(alphabet[itrPos]);
                                                    int desiredNext = usedCipherLetters.IndexOf(alphabet[desired1 + sl]);
                                                    if (itrPosNext >= 0 && desiredNext >= 0 && itrPosNext < sl && (itrPosNext % cl == desiredNext % sl))
                                                    {
                                                        isMatch = false;
                                                        break;
                                                    }
                                                }

                                                nextCount = nextCount + 1;
                                            } while (nextCount < usedPlainLetters.Length && isMatch);

                                            if (isMatch)
                                            {
                                                keywordResult = keywordResult + word + "\r\n";
                                                // Writes the matching alphabet in rows of sl
                                                // letters. The last partial row, or the last full
                                                // row, is added after the loop.
                                                for (nextCount = 0; nextCount < alphabet.Length - sl; nextCount = sl + nextCount)
                                                {
                                                    keywordResult = keywordResult + alphabet.Substring(nextCount, sl) + "\r\n";
                                                }
                                                string blankOrNot = "\r\n";
                                                keywordResult = keywordResult + alphabet.Substring(nextCount, alphabet.Length - nextCount) + blankOrNot + blankOrNot;
                                            }
                                        }

                                        n = n + 1;
                                        // The UI is refreshed only every 100 words, to limit the
                                        // cost of DoEvents.
                                        if ((n - (n / 100 * 100)) == 0)
                                        {
                                            Module1.setProgressValue(n);
                                            Application.DoEvents();
                                        }

                                        if (!Module1.isSolverRunning())
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (!Module1.isSolverRunning())
                    {
                        break;
                    }
                    pattFile = !pattFile;
                }
            }

            keywordResult = keywordResult + "Finished\r\n";

            Module1.setStatusText("");
            Module1.setProgressValue(n);
            Application.DoEvents();
            return;

        }
        
        /// <summary>
        /// Builds a keyed alphabet: the distinct keyword letters in order, followed by the unused
        /// A-Z letters. For example, "KEYWORD" gives "KEYWORDABCFGHIJLMNPQSTUVXZ". Letters outside
        /// A-Z are kept without removing any letter, so the result can exceed 26 letters.
        /// </summary>
        private static string getKeyedAlphabet(string keyword)
        {
            int n;
            string completeAlphabet;
            string normalAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            completeAlphabet = "";
            for (n = 0; n < keyword.Length; n++)
            {
                if (completeAlphabet.IndexOf(keyword[n]) == -1)
                {
                    completeAlphabet = completeAlphabet + keyword[n];
                    int remChar = normalAlphabet.IndexOf(keyword[n]);
                    if (remChar >= 0)
                    {
                        normalAlphabet = normalAlphabet.Remove(remChar, 1);
                    }
                }
            }

            // Add remaining letters to complete key...
            completeAlphabet = completeAlphabet + normalAlphabet;
            return completeAlphabet;
        }        

        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void optK1_CheckedChanged(object sender, EventArgs e)
        {
            string tmpStr;

            int pos;

            lblStatic.Text = "Ciphertext";
            lblVariable.Text = "Plaintext";

            string alphabet = getAlphabet();

            lblStaticText.Text = alphabet.ToUpper();
            
            // cipherText and bestMatchText must both have been set before the option is checked.
            // Null in either one throws here.
            if (bestMatchText.Length == cipherText.Length)
            {
                tmpStr = "";
                for (int i = 0; i < alphabet.Length; i++)
                {
                    // The uppercase letter (char)(i + 65) is matched at its first position only.
                    // cipherText is stored without case conversion, so lowercase ciphertext
                    // letters are not found.
                    pos = cipherText.IndexOf((char)(i + 65));
                    if (pos > -1)
                    {
                        tmpStr = tmpStr + bestMatchText[pos];
                    }
                    else
                    {
                        tmpStr = tmpStr + '-';
                    }                    
                }
                txtVariableText.Text = tmpStr;
            }
        }

        private void optK2_CheckedChanged(object sender, EventArgs e)
        {
            string tmpStr;
            int pos;

            lblStatic.Text = "Plaintext";
            lblVariable.Text = "Ciphertext";

            string alphabet = getAlphabet();

            lblStaticText.Text = alphabet.ToLower();

            if (bestMatchText.Length == cipherText.Length)
            {
                tmpStr = "";
                for (int i = 0; i < alphabet.Length; i++)
                {
                    // bestMatchText is upper-cased in setbestMatchText, so the uppercase lookup
                    // matches it. The first occurrence decides which cipher letter is shown.
                    pos = bestMatchText.IndexOf((char)(i + 65));
                    if (pos > -1)
                    {
                        tmpStr = tmpStr + cipherText[pos];
                    }
                    else
                    {
                        tmpStr = tmpStr + '-';
                    }                    
                }
                txtVariableText.Text = tmpStr;
            }
        }

        private void optK3_CheckedChanged(object sender, EventArgs e)
        {
            string tmpStr;
            int pos;

            lblStatic.Text = "Plaintext";
            lblVariable.Text = "Ciphertext";

            string alphabet = getAlphabet();

            lblStaticText.Text = alphabet.ToLower();

            if (bestMatchText.Length == cipherText.Length)
            {
                tmpStr = "";
                for (int i = 0; i < alphabet.Length; i++)
                {
                    pos = bestMatchText.IndexOf((char)(i + 65));
                    if (pos > -1)
                    {
                        tmpStr = tmpStr + cipherText[pos];
                    }
                    else
                    {
                        tmpStr = tmpStr + '-';
                    }
                }
                txtVariableText.Text = tmpStr;
            }
        }
        public void setCipherText(string cipher)
        { 
            cipherText = cipher;
        }
        public void setbestMatchText(string bestMatch)
        {
            bestMatchText = bestMatch.ToUpper();
        }
    }
}
