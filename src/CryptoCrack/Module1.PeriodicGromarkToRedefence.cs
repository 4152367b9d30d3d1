/*
 * These helpers reset shared static counters and scores and write fixed option defaults for
 * several cipher solvers, and a few of them do real work on raw cipher structures, strings and
 * byte ranges. The structures are read and written through fixed byte offsets, and some hold
 * buffer addresses as 32-bit ints, so their layout is defined only by those offsets. For each
 * cipher that has both methods, fixupMemory sets the current score to positive infinity and
 * setBestScoreToInfinity copies the current score into the best score, so they must run in that
 * order. The Pollux and Portax entry points copy managed strings into unmanaged ANSI buffers, pass
 * them to search routines, and free the buffers before returning. The other helpers rank keyword
 * letters into a column order, lay out rearranged rows of a 25-byte block, drop non-letters, sum a
 * fixed per-rail-count table, and partition or heap-sort byte ranges.
 */
using System;
using System.Runtime.InteropServices;

namespace CryptoCrack
{
internal partial class Module1
{
    /// <summary>
    /// Ranks the first period letters of keyword and writes each column's rank as a character,
    /// starting at '1', into sortedColumnOrder, followed by a terminator, so the caller must supply
    /// period + 1 bytes. Example with period 3 and keyword "cab": the sort leaves order = {1, 2,
    /// 0}, so column 1 gets '1', column 2 gets '2' and column 0 gets '3', giving "312". The period
    /// is read from offset 4 of the structure.
    /// </summary>
    internal static unsafe void periodicGromarkColumnOrder(CPeriodicGromark* c, sbyte* sortedColumnOrder, sbyte* keyword)
    {
        int period = *(int*)((byte*)c + 4);
        sbyte* letters = (sbyte*)allocateMemory((uint)(period + 1));
        // The int array needs 4 bytes per entry; when count * 4 would not fit in 32 bits, the size
        // saturates to uint.MaxValue instead of wrapping to a small value.
        uint count = (uint)(period + 1);
        uint size;
        if (count <= 1073741823u)
        {
            // 1073741823 * 4 = 4294967292 still fits in a uint, so the shift cannot overflow
            // inside this branch.
            size = count << 2;
        }
        else
        {
            size = uint.MaxValue;
        }
        int* order = (int*)allocateMemory(size);
        for (int i = 0; i < period; i++)
        {
            order[i] = i;
            letters[i] = keyword[i];
        }
        // Bubble sort on the letters that moves the column indices with them. It swaps only on a
        // strict '>', so repeated letters keep their left-to-right order and the earlier column
        // gets the lower rank.
        for (int pass = 1; pass < period; pass++)
        {
            for (int k = 0; k < period - pass; k++)
            {
                sbyte left = letters[k];
                sbyte right = letters[k + 1];
                if (left > right)
                {
                    sbyte letter = left;
                    letters[k] = right;
                    letters[k + 1] = letter;
                    int column = order[k];
                    order[k] = order[k + 1];
                    order[k + 1] = column;
                }
            }
        }
        for (int m = 0; m < period; m++)
        {
            // order[m] is the column holding the m-th smallest letter, so that column receives
            // rank m written as the character code 49 + m ('1' for m = 0).
            sortedColumnOrder[order[m]] = (sbyte)(m + 49);
        }
        sortedColumnOrder[period] = 0;
        freeMemory(order);
        freeMemory(letters);
    }

    /// <summary>
    /// Each initGlobals method zeroes one shared static. The Playfair, Pollux, Progressive Key,
    /// Quagmire and Railfence sets below zero the same seven fields, and the shorter sets zero beo,
    /// bem and bek, so a reset made for one cipher also clears the state another cipher sees.
    /// </summary>
    internal static void initGlobalsPhillips()
    {
        beo = 0;
    }
    internal static void initGlobalsPhillipsToBestKeyFound()
    {
        bem = 0;
    }
    internal static void initGlobalsPhillipsOnThisRun()
    {
        bek = 0;
    }
    internal static void initGlobalsPhillipsKeyWordSave()
    {
        bjw = 0;
    }
    internal static void initGlobalsPhillipsKeyWordA()
    {
        bjs = 0;
    }
    internal static void initGlobalsPhillipsKeyWordN()
    {
        bjo = 0;
    }
    internal static void initGlobalsPhillipsKeyWordCount()
    {
        bjk = 0;
    }
    internal static unsafe long timePhillips(long* _Time)
    {
        return _time64(_Time);
    }

    /// <summary>
    /// Must run before setBestScoreToInfinityPhillips, which copies this value; the best score is
    /// only infinite if this reset has happened first.
    /// </summary>
    internal static void fixupMemoryPhillips()
    {
        thisScorePhillips = double.PositiveInfinity;
    }
    /// <summary>
    /// Copies the current score rather than writing infinity itself, so called on its own it copies
    /// whatever score was left from the last run.
    /// </summary>
    internal static void setBestScoreToInfinityPhillips()
    {
        bestScorePhillips = thisScorePhillips;
    }
    internal static void resetPhillipsDefaults()
    {
    }
    internal static void restorePhillipsIni()
    {
    }

    /// <summary>
    /// These setters take no argument and always write the same fixed value, so calling one
    /// restores that option to its default and discards any earlier setting.
    /// </summary>
    internal static void setPhillipsUseWalls()
    {
        useWhiteSpaceBoundariesPhillips = false;
    }
    internal static void setPhillipsKeywordLength()
    {
        useKeyWordSearchPhillips = false;
    }
    internal static void setPhillipsKeywordIterations()
    {
        keyWordIterationsPhillips = -1;
    }
    internal static void setPhillipsKeywordCryptographicAlpha()
    {
        letterIterationsPhillips = 26;
    }
    /// <summary>
    /// Performs no setup and returns the pointer it was given, so every field must already be
    /// filled in by the caller.
    /// </summary>
    internal static unsafe CPhillips* initCPhillips(CPhillips* c)
    {
        return c;
    }
    internal static unsafe void freeCPhillips(CPhillips* c)
    {
    }

    /// <summary>
    /// Treats the structure as a byte buffer whose 25 bytes at offset 16 are five 5-byte rows, R0
    /// at 16, R1 at 21, R2 at 26, R3 at 31 and R4 at 36. It writes eight rearrangements into
    /// 30-byte slots starting at 56, each ended at slot start + 25. With rows named A to E, the
    /// slots read ABCDE, BACDE, BCADE, BCDAE, ABCDE, CBDEA, CDBEA and BACDE.
    /// </summary>
    internal static unsafe void phillipsBuildSquares(CPhillips* c)
    {
        sbyte* b = (sbyte*)c;
        int k;
        // strcpy_s copies up to the source's own terminator, with 30 as the destination capacity;
        // this slot gets no explicit terminator of its own.
        strcpy_s(b + 56, 30u, b + 16);

        for (k = 0; k < 5; k++) b[86 + k] = b[21 + k];
        for (k = 0; k < 5; k++) b[91 + k] = b[16 + k];
        // The 15 bytes from offset 26 are rows R2, R3 and R4 in one copy, so this slot reads R1 R0
        // R2 R3 R4.
        for (k = 0; k < 15; k++) b[96 + k] = b[26 + k];
        b[111] = 0;

        for (k = 0; k < 5; k++) b[116 + k] = b[21 + k];
        for (k = 0; k < 5; k++) b[121 + k] = b[26 + k];
        for (k = 0; k < 5; k++) b[126 + k] = b[16 + k];
        for (k = 0; k < 10; k++) b[131 + k] = b[31 + k];
        b[141] = 0;

        // The 15 bytes from offset 21 cover rows R1, R2 and R3, so with R0 and R4 appended this
        // slot reads R1 R2 R3 R0 R4.
        for (k = 0; k < 15; k++) b[146 + k] = b[21 + k];
        for (k = 0; k < 5; k++) b[161 + k] = b[16 + k];
        for (k = 0; k < 5; k++) b[166 + k] = b[36 + k];
        b[171] = 0;

        strcpy_s(b + 176, 30u, b + 16);
        // The strcpy above copies everything up to the source terminator; writing a zero at 176 +
        // 25 cuts the slot to exactly 25 letters.
        b[201] = 0;

        for (k = 0; k < 5; k++) b[206 + k] = b[26 + k];
        for (k = 0; k < 5; k++) b[211 + k] = b[21 + k];
        for (k = 0; k < 10; k++) b[216 + k] = b[31 + k];
        for (k = 0; k < 5; k++) b[226 + k] = b[16 + k];
        b[231] = 0;

        for (k = 0; k < 10; k++) b[236 + k] = b[26 + k];
        for (k = 0; k < 5; k++) b[246 + k] = b[21 + k];
        for (k = 0; k < 5; k++) b[251 + k] = b[36 + k];
        for (k = 0; k < 5; k++) b[256 + k] = b[16 + k];
        b[261] = 0;

        // Copies the slot built at 86 (R1 R0 R2 R3 R4), so it must stay after that slot is filled;
        // moving it earlier would copy stale bytes.
        strcpy_s(b + 266, 30u, b + 86);
        b[291] = 0;
    }

    /// <summary>
    /// Same shared fields as the Phillips set; zeroing beo here also clears it for every other
    /// cipher that uses it.
    /// </summary>
    internal static void initGlobalsPlayfair()
    {
        beo = 0;
    }
    internal static void initGlobalsPlayfairToBestKeyFound()
    {
        bem = 0;
    }
    internal static void initGlobalsPlayfairOnThisRun()
    {
        bek = 0;
    }
    internal static void initGlobalsPlayfairKeyWordSave()
    {
        bjw = 0;
    }
    internal static void initGlobalsPlayfairKeyWordA()
    {
        bjs = 0;
    }
    internal static void initGlobalsPlayfairKeyWordN()
    {
        bjo = 0;
    }
    internal static void initGlobalsPlayfairKeyWordCount()
    {
        bjk = 0;
    }

    internal static unsafe long timePlayfair(long* _Time)
    {
        return _time64(_Time);
    }

    internal static void fixupMemoryPlayfair()
    {
        // Playfair version of the reset; it must run before setBestScoreToInfinityPlayfair for the
        // best score to start at infinity.
        thisScorePlayfair = double.PositiveInfinity;
    }
    internal static void setBestScoreToInfinityPlayfair()
    {
        bestScorePlayfair = thisScorePlayfair;
    }
    internal static void resetPlayfairDefaults()
    {
    }
    internal static void restorePlayfairIni()
    {
    }

    internal static void setPlayfairUseWalls()
    {
        useWhiteSpaceBoundariesPlayfair = false;
    }
    internal static void setPlayfairKeywordLength()
    {
        useKeyWordSearchPlayfair = false;
    }
    internal static void setPlayfairKeywordIterations()
    {
        keyWordIterationsPlayfair = -1;
    }
    internal static void setPlayfairKeywordCryptographicAlpha()
    {
        letterIterationsPlayfair = 26;
    }
    internal static unsafe CPlayfair* initCPlayfair(CPlayfair* c)
    {
        return c;
    }
    internal static unsafe void freeCPlayfair(CPlayfair* c)
    {
    }

    /// <summary>
    /// Copies only the characters isalpha accepts from plain into the buffer whose address is held
    /// as a 32-bit int at offset 16, then terminates it. Example: "ab c1d" becomes "abcd". An empty
    /// plain writes only the terminator. The target must have room for the whole input plus one
    /// byte.
    /// </summary>
    internal static unsafe void playfairFilterPlaintext(CPlayfair* c, sbyte* plain)
    {
        sbyte* source = plain;
        sbyte* target = (sbyte*)*(int*)((byte*)c + 16);
        if (*plain != 0)
        {
            do
            {
                // The loop is a do-while guarded by the first-character test, so an empty string
                // never enters it and never reads past its terminator.
                if (isalpha(*source) != 0)
                {
                    *target = *source;
                    target++;
                }
                source++;
            } while (*source != 0);
        }
        *target = 0;
    }

    internal static void initGlobalsPollux()
    {
        beo = 0;
    }
    internal static void initGlobalsPolluxToBestKeyFound()
    {
        bem = 0;
    }
    internal static void initGlobalsPolluxOnThisRun()
    {
        bek = 0;
    }
    internal static void initGlobalsPolluxKeyWordSave()
    {
        bjw = 0;
    }
    internal static void initGlobalsPolluxKeyWordA()
    {
        bjs = 0;
    }
    internal static void initGlobalsPolluxKeyWordN()
    {
        bjo = 0;
    }
    internal static void initGlobalsPolluxKeyWordCount()
    {
        bjk = 0;
    }

    internal static void fixupMemoryPollux()
    {
        // Pollux version of the reset; run it before setBestScoreToInfinityPollux.
        thisScorePollux = double.PositiveInfinity;
    }
    internal static void setBestScoreToInfinityPollux()
    {
        bestScorePollux = thisScorePollux;
    }
    internal static void resetPolluxDefaults()
    {

    }
    internal static void restorePolluxIni()
    {

    }

    internal static void setPolluxUseWalls()
    {
        useWhiteSpaceBoundariesPollux = false;
    }
    internal static void setPolluxKeywordLength()
    {
        useKeyWordSearchPollux = false;
    }
    internal static void setPolluxKeywordIterations()
    {
        keyWordIterationsPollux = -1;
    }
    internal static void setPolluxKeywordCryptographicAlpha()
    {
        letterIterationsPollux = 26;
    }
    internal static unsafe CPollux* initCPollux(CPollux* c)
    {
        return c;
    }
    internal static unsafe void freeCPollux(CPollux* c)
    {
    }
    /// <summary>
    /// Accepts only a 10-character keyword made entirely of '.', '-' and 'x' (case-insensitive).
    /// Lowercasing and then deleting those three characters leaves an empty string exactly when
    /// nothing else was present. Example: ".-x.-x.-x." passes, ".-X.-x.-x." passes after
    /// lowercasing, and ".-y.-x.-x." leaves "y" and is rejected with the message below.
    /// </summary>
    internal static unsafe void polluxSolver(CPollux* c, string userKeyword, sbyte* cipher)
    {
        if (userKeyword.Length == 10)
        {
            string by = string.Copy(userKeyword.ToLower());
            by = by.Replace(".", "");
            by = by.Replace("-", "");
            by = by.Replace("x", "");
            if (string.IsNullOrEmpty(by))
            {
                CryptoCrack.Options.getDefaultLowerCasePlaintext();
                // The ANSI copy in unmanaged memory is owned here and freed after the solve
                // returns, so polluxSearchGivenKnownKeyword must not keep the pointer.
                IntPtr buffer = Marshal.StringToHGlobalAnsi(userKeyword.ToLower());
                // The search receives the lowercased keyword, not the original text, so uppercase
                // 'X' reaches it as 'x'.
                sbyte* keyword = (sbyte*)buffer.ToPointer();
                polluxSearchGivenKnownKeyword(c, keyword, cipher);
                // DoEvents lets the window process pending messages, so the progress update is
                // painted while this method still holds the UI thread.
                setProgressValue(1);
                System.Windows.Forms.Application.DoEvents();
                var ptr = new IntPtr((void*)keyword);
                Marshal.FreeHGlobal(ptr);
            }
            else
            {
                // Reached only when the length is right but some character lies outside ".-x"; a
                // wrong length is reported separately below.
                System.Windows.Forms.MessageBox.Show("Keyword '" + userKeyword + "' not valid.\nKeyword must contain only .-x characters\nrepresenting the numbers 1234567890.", "Pollux Solver", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }
        else
        {
            System.Windows.Forms.MessageBox.Show("Keyword '" + userKeyword + "' not valid.\nKeyword must contain 10 characters\nrepresenting the numbers 1234567890.", "Pollux Solver", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }
    }

    /// <summary>
    /// Same letter-only filter as playfairFilterPlaintext, but from the text at offset 16 into the buffer at offset
    /// 20.
    /// </summary>
    internal static unsafe void polluxFilterPlaintext(CPollux* c)
    {
        // The source text address is at offset 16 and the target buffer address at offset 20, both
        // held as 32-bit ints. An empty source yields an empty target.
        sbyte* source = (sbyte*)*(int*)((byte*)c + 16);
        sbyte* target = (sbyte*)*(int*)((byte*)c + 20);
        sbyte letter = *source;
        if (letter != 0)
        {
            do
            {
                if (isalpha(letter) != 0)
                {
                    *target = *source;
                    target++;
                }
                source++;
                letter = *source;
            } while (letter != 0);
        }
        *target = 0;
    }

    /// <summary>
    /// Portax resets only beo, bem and bek; the keyword counters zeroed by other ciphers' sets are
    /// left as they are.
    /// </summary>
    internal static void initGlobalsPortax()
    {
        beo = 0;
    }
    internal static void initGlobalsPortaxToBestKeyFound()
    {
        bem = 0;
    }
    internal static void initGlobalsPortaxOnThisRun()
    {
        bek = 0;
    }
    internal static void fixupMemoryPortax()
    {
        thisScorePortax = double.PositiveInfinity;
    }
    internal static void setBestScoreToInfinityPortax()
    {
        bestScorePortax = thisScorePortax;
    }
    internal static void resetPortaxDefaults()
    {
    }
    internal static void restorePortaxIni()
    {
    }

    internal static void setPortaxUseWalls()
    {
        useWhiteSpaceBoundariesPortax = false;
    }
    internal static void setPortaxKeywordLength()
    {
        useKeyWordSearchPortax = false;
    }
    internal static void setPortaxKeywordIterations()
    {
        keyWordIterationsPortax = -1;
    }
    internal static void setPortaxKeywordCryptographicAlpha()
    {
        letterIterationsPortax = 26;
    }
    internal static unsafe CPortax* initCPortax(CPortax* c)
    {
        return c;
    }
    internal static unsafe void freeCPortax(CPortax* c)
    {

    }

    /// <summary>
    /// The cipher text is lowercased and copied into unmanaged ANSI memory, and its length is
    /// stored at offset 0. The plaintext buffer (length + 1 bytes) and a 100-byte work buffer are
    /// allocated, and their addresses are recorded as 32-bit ints at 24, 28 and 32. All three are
    /// freed before return, so those fields must not be followed after portaxSolver ends.
    /// beginSolve and endSolve bracket every path, including a keyword that fails
    /// checkValidCharacters.
    /// </summary>
    internal static unsafe void portaxSolver(CPortax* c, string originalCipher, int period, string userKeyword)
    {
        IntPtr buffer = Marshal.StringToHGlobalAnsi(originalCipher.ToLower());
        sbyte* cipher = (sbyte*)buffer.ToPointer();
        sbyte* end = cipher;
        while (*end != 0)
        {
            end++;
        }

        // Counts bytes up to the terminator of the ANSI copy, which is the length the search
        // routines work on.
        int length = (int)(end - cipher);
        *(int*)c = length;
        sbyte* plain = (sbyte*)allocateMemory((uint)(length + 1));
        sbyte* work = (sbyte*)allocateMemory(100u);
        beginSolve();
        *(bool*)((byte*)c + 36) = CryptoCrack.Options.getDefaultLowerCasePlaintext();
        *(int*)((byte*)c + 24) = (int)cipher;
        *(int*)((byte*)c + 28) = (int)plain;
        *(int*)((byte*)c + 32) = (int)work;
        *(int*)((byte*)c + 20) = 0;
        // An empty keyword means the key is searched for. isDictionarySearch picks between the two search
        // routes. A supplied keyword is validated by checkValidCharacters and then applied directly, and offset 20
        // is set to 1 to mark a keyed decrypt.
        if (userKeyword.Length == 0)
        {
            if (isDictionarySearch())
            {
                portaxSearchProbableKeyword(c, cipher, period);
            }
            else
            {
                portaxSearchPeriod(c, period);
            }
        }
        else if (checkValidCharacters(userKeyword, 1))
        {
            portaxSearchGivenKnownKeyword(c, cipher, userKeyword);
            *(int*)((byte*)c + 20) = 1;
            // Progress is set to 1 only on the keyed path; the search routes handle their own
            // progress.
            setProgressValue(1);
        }
        // endSolve runs before the frees, so any work it does still sees the buffers as valid.
        endSolve();
        var ptr = new IntPtr((void*)cipher);
        Marshal.FreeHGlobal(ptr);
        freeMemory(plain);
        freeMemory(work);
    }
    /// <summary>
    /// Progressive Key version of the seven shared resets; each of these fields is shared with the
    /// other ciphers' sets.
    /// </summary>
    internal static void initGlobalsProgressiveKey()
    {
        beo = 0;
    }
    internal static void initGlobalsProgressiveKeyToBestKeyFound()
    {
        bem = 0;
    }
    internal static void initGlobalsProgressiveKeyOnThisRun()
    {
        bek = 0;
    }
    internal static void initGlobalsProgressiveKeyKeyWordSave()
    {
        bjw = 0;
    }
    internal static void initGlobalsProgressiveKeyKeyWordA()
    {
        bjs = 0;
    }
    internal static void initGlobalsProgressiveKeyKeyWordN()
    {
        bjo = 0;
    }
    internal static void initGlobalsProgressiveKeyKeyWordCount()
    {
        bjk = 0;
    }

    internal static void fixupMemoryProgressiveKey()
    {
        // Run before setBestScoreToInfinityProgressiveKey so the copied best score starts at
        // infinity.
        thisScoreProgressiveKey = double.PositiveInfinity;
    }
    internal static void setBestScoreToInfinityProgressiveKey()
    {
        bestScoreProgressiveKey = thisScoreProgressiveKey;
    }
    internal static void resetProgressiveKeyDefaults()
    {
    }
    internal static void restoreProgressiveKeyIni()
    {
    }

    internal static void setProgressiveKeyUseWalls()
    {
        useWhiteSpaceBoundariesProgressiveKey = false;
    }
    internal static void setProgressiveKeyKeywordLength()
    {
        useKeyWordSearchProgressiveKey = false;
    }
    internal static void setProgressiveKeyKeywordIterations()
    {
        keyWordIterationsProgressiveKey = -1;
    }
    internal static void setProgressiveKeyKeywordCryptographicAlpha()
    {
        letterIterationsProgressiveKey = 26;
    }
    internal static unsafe CProgressiveKey* initCProgressiveKey(CProgressiveKey* c)
    {
        return c;
    }
    internal static unsafe void freeCProgressiveKey(CProgressiveKey* c)
    {
    }

    /// <summary>
    /// Quagmire version of the seven shared resets; each of these fields is shared with the other
    /// ciphers' sets.
    /// </summary>
    internal static void initGlobalsQuagmire()
    {
        beo = 0;
    }
    internal static void initGlobalsQuagmireToBestKeyFound()
    {
        bem = 0;
    }
    internal static void initGlobalsQuagmireOnThisRun()
    {
        bek = 0;
    }
    internal static void initGlobalsQuagmireKeyWordSave()
    {
        bjw = 0;
    }
    internal static void initGlobalsQuagmireKeyWordA()
    {
        bjs = 0;
    }
    internal static void initGlobalsQuagmireKeyWordN()
    {
        bjo = 0;
    }
    internal static void initGlobalsQuagmireKeyWordCount()
    {
        bjk = 0;
    }

    internal static unsafe long timeQuagmire(long* _Time)
    {
        return _time64(_Time);
    }
    internal static void fixupMemoryQuagmire()
    {
        thisScoreQuagmire = double.PositiveInfinity;
    }

    /// <summary>
    /// Copies thisScoreQuagmire, so fixupMemoryQuagmire must come first for this to set infinity.
    /// </summary>
    internal static void setBestScoreToInfinityQuagmire()
    {
        bestScoreQuagmire = thisScoreQuagmire;
    }
    internal static void resetQuagmireDefaults()
    {
    }
    internal static void restoreQuagmireIni()
    {
    }

    internal static void setQuagmireUseWalls()
    {
        useWhiteSpaceBoundariesQuagmire = false;
    }
    internal static void setQuagmireKeywordLength()
    {
        useKeyWordSearchQuagmire = false;
    }
    internal static void setQuagmireKeywordIterations()
    {
        keyWordIterationsQuagmire = -1;
    }
    internal static void setQuagmireKeywordCryptographicAlpha()
    {
        letterIterationsQuagmire = 26;
    }

    /// <summary>
    /// Treats the 30-byte fixed array as a plain byte string with capacity 30, so its text must be
    /// terminated within those 30 bytes.
    /// </summary>
    internal static unsafe int _strupr_s(FixedCharArrays.Chars30* _String)
    {
        return _strupr_s((sbyte*)_String, 30u);
    }
    /// <summary>
    /// Ragbaby resets only beo, bem and bek, like Portax.
    /// </summary>
    internal static void initGlobalsRagbaby()
    {
        beo = 0;
    }

    internal static void initGlobalsRagbabyToBestKeyFound()
    {
        bem = 0;
    }
    internal static void initGlobalsRagbabyOnThisRun()
    {
        bek = 0;
    }

    internal static unsafe long timeRagbaby(long* _Time)
    {
        return _time64(_Time);
    }
    internal static void fixupMemoryRagbaby()
    {
        // Run before setBestScoreToInfinityRagbaby so the copied best score starts at infinity.
        thisScoreRagbaby = double.PositiveInfinity;
    }
    internal static void setBestScoreToInfinityRagbaby()
    {
        bestScoreRagbaby = thisScoreRagbaby;
    }
    internal static void resetRagbabyDefaults()
    {
    }
    internal static void restoreRagbabyIni()
    {
    }

    internal static void setRagbabyUseWalls()
    {
        useWhiteSpaceBoundariesRagbaby = false;
    }
    internal static void setRagbabyKeywordLength()
    {
        useKeyWordSearchRagbaby = false;
    }
    internal static void setRagbabyKeywordIterations()
    {
        keyWordIterationsRagbaby = -1;
    }
    internal static void setRagbabyKeywordCryptographicAlpha()
    {
        letterIterationsRagbaby = 26;
    }
    internal static unsafe CRagbaby* initCRagbaby(CRagbaby* c)
    {
        return c;
    }
    internal static unsafe void freeCRagbaby(CRagbaby* c)
    {

    }

    /// <summary>
    /// Railfence version of the seven shared resets; each of these fields is shared with the other
    /// ciphers' sets.
    /// </summary>
    internal static void initGlobalsRailfence()
    {
        beo = 0;
    }

    internal static void initGlobalsRailfenceToBestKeyFound()
    {
        bem = 0;
    }
    internal static void initGlobalsRailfenceOnThisRun()
    {
        bek = 0;
    }
    internal static void initGlobalsRailfenceKeyWordSave()
    {
        bjw = 0;
    }
    internal static void initGlobalsRailfenceKeyWordA()
    {
        bjs = 0;
    }
    internal static void initGlobalsRailfenceKeyWordN()
    {
        bjo = 0;
    }
    internal static void initGlobalsRailfenceKeyWordCount()
    {
        bjk = 0;
    }

    internal static void fixupMemoryRailfence()
    {
        // Run before setBestScoreToInfinityRailfence so the copied best score starts at infinity.
        thisScoreRailfence = double.PositiveInfinity;
    }
    internal static void setBestScoreToInfinityRailfence()
    {
        bestScoreRailfence = thisScoreRailfence;
    }
    internal static void resetRailfenceDefaults()
    {
    }
    internal static void restoreRailfenceIni()
    {
    }

    internal static void setRailfenceUseWalls()
    {
        useWhiteSpaceBoundariesRailfence = false;
    }
    internal static void setRailfenceKeywordLength()
    {
        useKeyWordSearchRailfence = false;
    }
    internal static void setRailfenceKeywordIterations()
    {
        keyWordIterationsRailfence = -1;
    }
    internal static void setRailfenceKeywordCryptographicAlpha()
    {
        letterIterationsRailfence = 26;
    }
    internal static unsafe CRailfence* initCRailfence(CRailfence* c)
    {
        return c;
    }
    internal static unsafe void freeCRailfence(CRailfence* c)
    {

    }

    /// <summary>
    /// Redefence resets only beo, bem and bek.
    /// </summary>
    internal static void initGlobalsRedefence()
    {
        beo = 0;
    }
    internal static void initGlobalsRedefenceToBestKeyFound()
    {
        bem = 0;
    }

    internal static void initGlobalsRedefenceOnThisRun()
    {
        bek = 0;
    }

    internal static void fixupMemoryRedefence()
    {
        // Run before setBestScoreToInfinityRedefence so the copied best score starts at infinity.
        thisScoreRedefence = double.PositiveInfinity;
    }
    internal static void setBestScoreToInfinityRedefence()
    {
        bestScoreRedefence = thisScoreRedefence;
    }
    internal static void resetRedefenceDefaults()
    {
    }
    internal static void restoreRedefenceIni()
    {
    }

    internal static void setRedefenceUseWalls()
    {
        useWhiteSpaceBoundariesRedefence = false;
    }
    internal static void setRedefenceKeywordLength()
    {
        useKeyWordSearchRedefence = false;
    }
    internal static void setRedefenceKeywordIterations()
    {
        keyWordIterationsRedefence = -1;
    }
    internal static void setRedefenceKeywordCryptographicAlpha()
    {
        letterIterationsRedefence = 26;
    }
    internal static void setRedefenceNumberAssumptions()
    {
        numberAssumptionsRedefence = 32;
    }
    internal static unsafe CRedefence* initCRedefence(CRedefence* c)
    {
        return c;
    }
    internal static unsafe void freeCRedefence(CRedefence* c)
    {

    }
    /// <summary>
    /// Adds one fixed term for each rail count from 3 to 10 that lies inside minRails..maxRails.
    /// Counts outside 3..10 add nothing, and minRails &gt; maxRails gives 0. Example: 3..5 gives 24
    /// + 144 + 960 = 1128. The full range 3..10 gives 71757768, which fits in an int.
    /// </summary>
    internal static unsafe int redefenceKeyCount(CRedefence* c, int minRails, int maxRails)
    {
        int total = 0;
        // This branch has a different shape but the same effect as the checks below: 24 is counted
        // only when 3 lies in the range, because maxRails < 3 keeps total at 0.
        if (minRails <= 3)
        {
            int count;
            if (maxRails < 3)
            {
                count = total;
            }
            else
            {
                count = 24;
            }
            total = count;
        }
        if (minRails <= 4 && maxRails >= 4)
        {
            total += 144;
        }
        if (minRails <= 5 && maxRails >= 5)
        {
            total += 960;
        }
        if (minRails <= 6 && maxRails >= 6)
        {
            total += 7200;
        }
        if (minRails <= 7 && maxRails >= 7)
        {
            total += 60480;
        }
        if (minRails <= 8 && maxRails >= 8)
        {
            total += 564480;
        }
        if (minRails <= 9 && maxRails >= 9)
        {
            total += 5806080;
        }
        if (minRails <= 10 && maxRails >= 10)
        {
            total += 65318400;
        }
        return total;
    }

    internal static void initGlobalsRouteTransposition()
    {
        beo = 0;
    }
    internal static void initGlobalsRouteTranspositionToBestKeyFound()
    {
        bem = 0;
    }

    internal static void initGlobalsRouteTranspositionOnThisRun()
    {
        bek = 0;
    }
    /// <summary>
    /// Hands the whole range to _Sort, with the element count as its third argument.
    /// </summary>
    internal static unsafe void sort(sbyte* _First, sbyte* _Last, std.less _Pred)
    {
        _Sort(_First, _Last, (int)(_Last - _First), _Pred);
    }
    /// <summary>
    /// Three-way partition around the median-of-three value of first, middle and last, using plain
    /// byte '&lt;'. On return, the pair holds pFirst at offset 0 and pLast at offset 4 as 32-bit
    /// ints. Every byte in [pFirst, pLast) equals the pivot, bytes before it are smaller and bytes
    /// after it are larger, so the caller only needs to recurse on the two outer parts.
    /// </summary>
    internal static unsafe std.pair* _Unguarded_partition(std.pair* c, sbyte* _First, sbyte* _Last, std.less _Pred)
    {
        sbyte* mid = _First + (_Last - _First) / 2;
        _Median(_First, mid, _Last - 1, _Pred);
        sbyte* pFirst = mid;
        sbyte* pLast = mid + 1;
        sbyte temp;

        // Widens the pivot run leftward over neighbours equal to the middle value. Neither '<'
        // holding means the two bytes are equal.
        while (_First < pFirst)
        {
            sbyte previous = *(pFirst - 1);
            sbyte current = *pFirst;
            if (previous < current || current < previous)
            {
                break;
            }
            pFirst--;
        }

        // Widens the pivot run rightward in the same way, so the run starts as every adjacent copy
        // of the pivot value.
        while (pLast < _Last)
        {
            sbyte next = *pLast;
            if (next < *pFirst || *pFirst < next)
            {
                break;
            }
            pLast++;
        }

        sbyte* gFirst = pLast;
        sbyte* gLast = pFirst;
        while (true)
        {
            // Scans right from the run: larger bytes stay in place, equal bytes are swapped onto
            // the end of the run, and the scan stops at the first smaller byte, which is on the
            // wrong side.
            for (; gFirst < _Last; gFirst++)
            {
                sbyte pivot = *pFirst;
                sbyte value = *gFirst;
                if (!(pivot < value))
                {
                    if (value < pivot)
                    {
                        break;
                    }
                    sbyte* old = pLast;
                    pLast++;
                    if (old != gFirst)
                    {
                        temp = *(pLast - 1);
                        *(pLast - 1) = value;
                        *gFirst = temp;
                    }
                }
            }

            // Mirror scan to the left: smaller bytes stay, equal ones join the front of the run,
            // and it stops at the first larger byte.
            for (; _First < gLast; gLast--)
            {
                sbyte value = *(gLast - 1);
                sbyte pivot = *pFirst;
                if (!(value < pivot))
                {
                    if (pivot < value)
                    {
                        break;
                    }
                    pFirst--;
                    if (pFirst != gLast - 1)
                    {
                        temp = *pFirst;
                        *pFirst = value;
                        *(gLast - 1) = temp;
                    }
                }
            }

            // When nothing is left on the left, the smaller byte found on the right is moved left
            // of the run by shifting the run one place right. If both scans are exhausted, the
            // partition is complete.
            if (gLast == _First)
            {
                if (gFirst == _Last)
                {
                    break;
                }
                if (pLast != gFirst)
                {
                    temp = *pFirst;
                    *pFirst = *pLast;
                    *pLast = temp;
                }
                pLast++;
                temp = *pFirst;
                *pFirst = *gFirst;
                *gFirst = temp;
                pFirst++;
                gFirst++;
            }
            else if (gFirst == _Last)
            {
                // When nothing is left on the right, the larger byte at gLast - 1 is moved right
                // of the run by shifting the run one place left.
                gLast--;
                pFirst--;
                if (gLast != pFirst)
                {
                    temp = *gLast;
                    *gLast = *pFirst;
                    *pFirst = temp;
                }
                pLast--;
                temp = *pFirst;
                *pFirst = *pLast;
                *pLast = temp;
            }
            else
            {
                // Both scans stopped on misplaced bytes, a larger one on the left and a smaller
                // one on the right, so swapping them fixes both sides at once.
                gLast--;
                temp = *gFirst;
                *gFirst = *gLast;
                *gLast = temp;
                gFirst++;
            }
        }
        *(int*)c = (int)pFirst;
        *(int*)((byte*)c + 4) = (int)pLast;
        return c;
    }

    /// <summary>
    /// Repeatedly calls pop_heap on a range that shrinks from the end, down to two elements. A range of
    /// 0 or 1 element is left untouched.
    /// </summary>
    internal static unsafe void sort_heap(sbyte* _First, sbyte* _Last, std.less _Pred)
    {
        // The range must already be a heap under pred. Each pop_heap moves the largest remaining
        // byte to the current end, so the range ends in ascending order. Example: 4 bytes lead to
        // pop_heap on lengths 4, 3 and 2, which is three calls.
        std.less pred = _Pred;
        sbyte* last = _Last;
        int count = (int)(_Last - _First);
        if (1 < count)
        {
            int remaining = count;
            do
            {
                pop_heap(_First, last, pred);
                last--;
                remaining -= 1;
            } while (remaining > 1);
        }
    }
    internal static unsafe void _Insertion_sort(sbyte* _First, sbyte* _Last, std.less _Pred)
    {
        _Insertion_sort1(_First, _Last, _Pred, null);
    }
}
}
