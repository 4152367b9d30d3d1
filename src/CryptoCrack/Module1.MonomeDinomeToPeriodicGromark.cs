/*
 * Sets up and runs the searches for a group of classical cipher solvers, all as static members of
 * one partial class: monome-dinome, morbit, Morse code, Myszkowski, Nicodemus, Nihilist
 * substitution and transposition, null, patristocrat, periodic and periodic gromark. Each cipher
 * has small helpers that zero the shared best-key and keyword counters, set its current score to
 * positive infinity and then copy that into its best score, so the fixup call has to come before
 * the best-score call. The Myszkowski, Nicodemus, Nihilist substitution and periodic entry points
 * copy the cipher text into unmanaged ANSI memory, store a length and buffer pointers at fixed
 * byte offsets in the solver structure, wrap the search in beginSolve and endSolve, and free their
 * buffers afterwards. The rest of the code validates keys, builds keys and permutations, and turns
 * cipher letters or digit pairs into plaintext with pointer arithmetic over null-terminated byte
 * strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CryptoCrack;

namespace CryptoCrack
{
unsafe internal partial class Module1
{
    //******************************************************************************
    //*                         MONOME-DINOME AND MORBIT                           *
    //******************************************************************************

    // Main entry point for calling Monome dinome functions from the interface module
    internal static unsafe bool monomeDinomeSolver(CMonomeDinome* c, string key1,
                    string key2, string key3)
    {
        // Starts false, so each early return below reports that the keys were rejected; only the
        // uniqueness check at the end can return true.
        bool retVal = false;

        // The first key has to be exactly two characters long, for example "37"; any other length
        // is refused with a message before its characters are validated.
        if (key1.Length != 2)
        {
            MessageBox.Show("Row number key must contain two numbers.", "Monome Dinome Solver", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return retVal;
        };
        if (!checkValidCharacters(key1, 2))
            return retVal;
        // The second key gets no length check here, only the character check.
        if (!checkValidCharacters(key2, 1))
            return retVal;
        // The third key must be exactly eight characters; with the two-character first key that
        // gives ten characters for the uniqueness check below.
        if (key3.Length != 8)
        {
            MessageBox.Show("Row number key must contain 8 numbers.", "Monome Dinome Solver", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return retVal;
        };
        if (!checkValidCharacters(key3, 2))
            return retVal;

        // The first and third keys are checked as one joined string, so a character that appears
        // in both is refused just like one repeated inside a single key, and that check's result
        // is the method's result.
        retVal = checkKeywordUnique(key1 + key3);

        return retVal;
    }

    //*********************************************************************
    //* Clear the globals used by the monome-dinome algorithm
    //*

    internal static unsafe void initGlobalsMonomeDinome()
    {
        // bestKeyAGlobalSave, bestKeyA and bestKeyN are the same fields for every cipher section
        // in this file, so each section's reset helpers clear values that the other sections also
        // read and write.
        bestKeyAGlobalSave = 0;
    }

    internal static unsafe void initGlobalsMonomeDinomeToBestKeyFound()
    {
        bestKeyA = 0;
    }

    internal static unsafe void initGlobalsMonomeDinomeOnThisRun()
    {
        bestKeyN = 0;
    }

    internal static void fixupMemoryMonomeDinome()
    {
        // Each fixupMemory helper sets the cipher's current score to positive infinity; the
        // matching setBestScoreToInfinity helper copies the current score into the best score, so
        // the best score becomes infinity only when this runs first.
        thisScore = double.PositiveInfinity;
        return;
    }

    internal static void setBestScoreToInfinityMonomeDinome()
    {
        // The current score is copied rather than infinity written directly: if a score has been
        // computed since the fixup call, that score becomes the best score instead.
        bestScore = thisScore;
    }

    internal static void resetMonomeDinomeDefaults()
    {
        return;
    }

    internal static void restoreMonomeDinomeIni()
    {
        return;
    }


    internal static void setUseWalls()
    {
        // These setters take no arguments and write fixed values: no white-space boundaries,
        // keyword search off, an iteration count of -1 and a 26-letter alphabet; the other cipher
        // sections repeat the same pattern on their own fields.
        useWhiteSpaceBoundaries = false;
    }

    internal static void setMonomeDinomeKeywordLength()
    {
        useKeyWordSearch = false;
    }

    internal static void setMonomeDinomeKeywordIterations()
    {
        keyWordIterations = -1;
    }

    internal static void setMonomeDinomeKeywordCryptographicAlpha()
    {
        letterIterations = 26;
    }

 
    internal static unsafe CMorbit* initCMorbit(CMorbit* c)
    {
        return c;
    }

    internal static unsafe void freeCMorbit(CMorbit* c)
    {
        return;
    }

    //****************************************************************************
    //*
    //* Comment: A known keyword must hold all the numbers 1-9 before the
    //* morbit search is run with it.
    //*

    internal static unsafe void morbitSolver(CMorbit* c, string userKeyword)
    {
        // The keyword passes three checks in turn: no repeated characters, all required numbers
        // present, then a length of exactly nine; this method shows a message only when the length
        // check fails.
        if (checkKeywordUnique(userKeyword))
        {
            if (checkKeywordComplete(userKeyword))
            {
                if (userKeyword.Length == 9)
                {
                    sbyte* strp;
                    // StringToHGlobalAnsi makes a null-terminated single-byte copy of the keyword
                    // in unmanaged memory, which the morbit search reads through a raw sbyte
                    // pointer.
                    System.IntPtr vstrp = Marshal.StringToHGlobalAnsi(userKeyword);
                    strp = (sbyte*) vstrp.ToPointer();

                    morbitSearchKnownKeyword(c, strp);

                    // The unmanaged copy is released with FreeHGlobal only after the search has
                    // returned, since the search works directly on that memory.
                    System.IntPtr jj = new System.IntPtr(strp);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(jj);

                }
                    else
                    MessageBox.Show("Keyword '" + userKeyword + "' incomplete.\n"+
                                 "Keyword must contain all numbers in the range 1-9.", "Morbit Solver", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }


    //***************************************************************************
    //*
    //* Comment: Recursively try all permutations of the keyword from
    //* changePosn onwards, and search with each complete permutation.
    //*

    internal static unsafe void morbitPermuteConstrainedKeyword(CMorbit* c,
                    sbyte* key, int changePosn)
    {
        // Checked at every level of the recursion, so a stop request cuts off the remaining
        // permutations without searching them.
        if (!isSolverRunning())
            return;
        sbyte* strp;
        // The int at offset 4 of the structure serves as the keyword length here; the loop below
        // reads it again on every pass.
        int len = *(int*)((int)c + 4);

        // Do the recursion until changePosn hits the keyword length.
        if (changePosn >= len)
        {
            // Base case: every position has been fixed, so the key is one complete permutation and
            // is searched. Starting at position 0 with a length of 3, this line is reached 3 × 2 ×
            // 1 = 6 times.
            morbitSearchKnownKeyword(c, key);
            return;
        }

        // Each pass puts a different remaining character at changePosn and recurses on the rest;
        // with key "123" and changePosn 0 the passes try "123", "213" and "321" at this level, and
        // each of those is permuted again from position 1.
        for (int i = changePosn; i < *(int*)((int)c + 4); i++)
        {
            // Allocate a temp array to try out a keyword permutation.
            strp = (sbyte*) allocateMemory((uint)(*(int*)((int)c + 4) + 1));
            // Each branch works on its own copy, of length plus one for the terminator, so the
            // swap never changes the caller's key and the next pass starts from the same order;
            // the copy is freed once the deeper calls return.
            strcpy_s(strp, (uint)*(int*)((int)c + 4) + 1, key);

            // swap the characters at the location change_position
            sbyte temp = *(sbyte*)((int)strp + i);
            *(sbyte*)((int)strp + i) = *(sbyte*)((int)strp + changePosn);
            *(sbyte*)((int)strp + changePosn) = temp;

            // Recursively call the next(change_position+1) position permutation
            // with the permutation we just did at position change_position.
            morbitPermuteConstrainedKeyword(c, strp, changePosn + 1);

            // free up the temp array
            freeMemory(strp);
        }

    }

    internal static unsafe void morbitSwap(CMorbit* c, sbyte* p, sbyte* q)
    {
        // Exchanges the two bytes that p and q point to through a temporary.
        sbyte tempc = *p;
        *p = *q;
        *q = tempc;
    }

    internal static unsafe void morbitFilterPlaintext(CMorbit* c)
    {
        // The source is the null-terminated buffer at offset 32 and the destination the buffer at
        // offset 36; the destination needs room for every letter of the source plus a terminator.
        sbyte* cipherPosn = *(sbyte**)((int)c + 32);
        sbyte* plainPosn = *(sbyte**)((int)c + 36);
        sbyte res;

        // Only bytes for which isalpha is nonzero are copied, in order, so "AB C,D" becomes
        // "ABCD"; spaces, digits and punctuation are dropped.
        while ((res = *cipherPosn) != 0)
        {
            if (isalpha(res) != 0)
            {
                *plainPosn = *cipherPosn;
                // The destination pointer moves only when a letter is written, while the source
                // pointer moves on every byte.
                plainPosn++;
            }
            cipherPosn++;
        }
        *plainPosn = (sbyte)'\0';
    }

    //******************************************************************************
    //*                                MORSE CODE                                  *
    //******************************************************************************

    internal static unsafe void initGlobalsMorseCode()
    {
        // The Morse code helpers follow the monome-dinome pattern but keep their scores in
        // thisScoreMorseCode and bestScoreMorseCode.
        bestKeyAGlobalSave = 0;
    }

    internal static unsafe void initGlobalsMorseCodeToBestKeyFound()
    {
        bestKeyA = 0;
    }

    internal static unsafe void initGlobalsMorseCodeOnThisRun()
    {
        bestKeyN = 0;
    }

    internal static void fixupMemoryMorseCode()
    {
        thisScoreMorseCode = Double.PositiveInfinity;
        return;
    }

    internal static void setBestScoreToInfinityMorseCode()
    {
        bestScoreMorseCode = thisScoreMorseCode;
    }

    internal static void resetMorseCodeDefaults()
    {
        return;
    }

    internal static void restoreMorseCodeIni()
    {
        return;
    }


    internal static unsafe CMorseCode* initCMorseCode(CMorseCode* c)
    {
        return c;
    }

    internal static unsafe void freeCMorseCode(CMorseCode* c)
    {
        return;
    }

    //******************************************************************************
    //*                                MYSZKOWSKI                                  *
    //******************************************************************************

    //*********************************************************************
    //* Clear the globals used by the transposition algorithm
    //*

    internal static unsafe void initGlobalsMyszkowski()
    {
        bestKeyAGlobalSave = 0;
    }

    internal static unsafe void initGlobalsMyszkowskiToBestKeyFound()
    {
        bestKeyA = 0;
    }

    internal static unsafe void initGlobalsMyszkowskiOnThisRun()
    {
        bestKeyN = 0;
    }

    internal static void fixupMemoryMyszkowski()
    {
        thisScoreMyszkowski = Double.PositiveInfinity;
        return;
    }

    internal static void setBestScoreToInfinityMyszkowski()
    {
        bestScoreMyszkowski = thisScoreMyszkowski;
    }

    internal static void resetMyszkowskiDefaults()
    {
    }

    internal static void restoreMyszkowskiIni()
    {

    }

    internal static void setMyszkowskiUseWalls()
    {
        useWhiteSpaceBoundariesMyszkowski = false;
    }

    internal static void setMyszkowskiKeywordLength()
    {
        useKeyWordSearchMyszkowski = false;
    }

    internal static void setMyszkowskiKeywordIterations()
    {
        keyWordIterationsMyszkowski = -1;
    }

    internal static void setMyszkowskiKeywordCryptographicAlpha()
    {
        letterIterationsMyszkowski = 26;
    }

    internal static unsafe CMyszkowski* initCMyszkowski(CMyszkowski* c)
    {
        return c;
    }

    internal static unsafe void freeCMyszkowski(CMyszkowski* c)
    {
    }

    //****************************************************************************
    //*
    //* Comment: A brute force search needs a key length. A known keyword is
    //* tried on its own, otherwise probable keywords or every key of the
    //* given period are searched.
    //*

    internal static unsafe void myszkowskiSolver(CMyszkowski* c, string originalCipher,
            int period, string userKeyword)
    {
        // With no keyword and no probable keyword search, a period of 0 leaves nothing to
        // search, so the run stops here.
        if ((isDictionarySearch() == false) && (period == 0) && (userKeyword.Length == 0))
        {
            MessageBox.Show("A key length must be entered for a brute force search.\n"+
                "Please select a key length and try again.","Myszkowski Solver",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            return;
        }

        sbyte* ip;		// the original cipher text
        sbyte* temp;

        // The cipher text is copied into unmanaged memory as single-byte ANSI text so the search
        // can walk it with sbyte pointers; it is freed with FreeHGlobal only after endSolve.
        System.IntPtr vip = Marshal.StringToHGlobalAnsi(originalCipher);
        ip = (sbyte*)vip.ToPointer();

        // For a 120-character cipher the scan stops at ip + 120, giving a stored length of 120 and
        // a work buffer of 121 bytes.
        temp = ip;
        while (*temp != '\0')
            temp++;

        // Length including line breaks but excluding terminating NULL.
        *(int*)((int)c + 0) = ((int)temp - (int)ip);

        //Allocation of new memory in this, which will have to get de-allocated later.
        *((int*)((int)c + 32)) = (int)allocateMemory((uint)(*(int*)((int)c + 0) + 1));	// Extra byte for null terminator
        // beginSolve is called only after the work buffer exists; every path from here reaches
        // endSolve before the buffers are freed.
        beginSolve();

        *((int*)((int)c + 28)) = (int)ip;

        *((bool*)((int)c + 8)) = CryptoCrack.Options.getDefaultLowerCasePlaintext();

        // A typed keyword takes priority over the period and the dictionary setting; it is tried
        // only if its characters pass validation, and progress is then set to 1 at once.
        if (userKeyword.Length > 0)
        {
            if (checkValidCharacters(userKeyword, 13))
            {
                myszkowskiSearchGivenKnownKeyword(c, ip, userKeyword);
                setProgressValue(1);
            }
        }
        else
        {
            // Without a keyword, probable-keyword search uses the given period, while otherwise
            // every key of that period is searched.
            if (isDictionarySearch())
            {
                myszkowskiSearchProbableKeyword(c, ip, period);
            }
            else
            {
                myszkowskiSearchPeriod(c, period);
            }
        }

        // The unmanaged cipher copy and the work buffer are released only after endSolve, so no
        // search step runs against freed memory.
        endSolve();	// To release the lock
        System.IntPtr jj = new System.IntPtr(ip);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(jj);

        // The slot at offset 32 is set to zero after the buffer is freed, so the structure no
        // longer holds the freed address.
        freeMemory((void*)*((int*)((int)c + 32)));
        *((int*)((int)c + 32)) = 0;

    }

    internal static unsafe void constructMyszkowskiKey(CMyszkowski* c, sbyte* key,
            int* columnOrder)
    {
        int j;
        // The marker array is sized from the int at offset 4, used here as the key length, plus
        // one entry; the key buffer passed in needs that length plus one byte for the terminator.
        int* columnFound = (int*)allocateMemory((uint)((*(int*)((int)c + 4) + 1) * sizeof(int)));

        // Initialisation
        for (int i = 0; i < *(int*)((int)c + 4); i++)
            columnFound[i] = 0;

        // The columnOrder array shows the position which the nth encrypted column
        // falls into the cipher text sequence. 
        for (int i = 0; i < *(int*)((int)c + 4); i++)
        {
            // Each column number that appears in columnOrder is marked, so a column used twice is
            // marked once; columnOrder values must lie between 0 and the key length minus one.
            columnFound[(columnOrder[i])] = 1;
        }

        int countKey = 0;
        // Marked columns are renumbered in ascending order 0, 1, 2 and so on, so the key uses
        // consecutive ranks even when some column numbers are absent; for key length 4 and
        // columnOrder {2, 0, 2, 3}, columns 0, 2 and 3 get ranks 0, 1 and 2.
        for (j = 0; j < *(int*)((int)c + 4); j++)
        {
            if (columnFound[j] == 1)
                columnFound[j] = countKey++;
        }

        int gen;

        gen = 0;
        // The bound is read again from the structure on each pass. Continuing the example, the
        // positions map to ranks 1, 0, 1, 2, so the key becomes "2123", with a repeated digit
        // where two positions share a column.
        for (uint j2 = (uint)*(int*)((int)c + 4); gen < (int)j2; j2 = (uint)*(int*)((int)c + 4))
        {
            // Keys shorter than nine positions are written as digits starting at '1'; from nine
            // positions on, ranks are written as letters starting at 'A', so rank 0 becomes 'A'.
            if ((int)j2 < 9)
                key[gen] = (sbyte)(columnFound[(columnOrder[gen])] + '1');
            else
                key[gen] = (sbyte)(columnFound[(columnOrder[gen])] + 'A');
            gen++;
        }
        key[gen] = (sbyte)'\0';

        freeMemory(columnFound);
    }

    //******************************************************************************
    //*                                NICODEMUS                                   *
    //******************************************************************************

    //*********************************************************************
    //* Clear the globals used by the nicodemus algorithm
    //*

    internal static unsafe void initGlobalsNicodemus()
    {
        // The Nicodemus helpers reset the same shared best-key fields, and the extra helpers below
        // also zero the shared keyword counters keyWordGlobalSave, keyWordA, keyWordN and
        // keyWordCount.
        bestKeyAGlobalSave = 0;
    }

    internal static unsafe void initGlobalsNicodemusToBestKeyFound()
    {
        bestKeyA = 0;
    }

    internal static unsafe void initGlobalsNicodemusOnThisRun()
    {
        bestKeyN = 0;
    }

    internal static unsafe void initGlobalsNicodemusKeyWordSave()
    {
        keyWordGlobalSave = 0;
    }

    internal static unsafe void initGlobalsNicodemusKeyWordA()
    {
        keyWordA = 0;
    }

    internal static unsafe void initGlobalsNicodemusKeyWordN()
    {
        keyWordN = 0;
    }

    internal static unsafe void initGlobalsNicodemusKeyWordCount()
    {
        keyWordCount = 0;
    }

    internal static void fixupMemoryNicodemus()
    {
        thisScoreNicodemus = Double.PositiveInfinity;
        return;
    }

    internal static void setBestScoreToInfinityNicodemus()
    {
        bestScoreNicodemus = thisScoreNicodemus;
    }

    internal static void resetNicodemusDefaults()
    {
        return;
    }

    internal static void restoreNicodemusIni()
    {
        return;
    }

    internal static void setNicodemusUseWalls()
    {
        useWhiteSpaceBoundariesNicodemus = false;
    }

    internal static unsafe void setNicodemusKeywordLength()
    {
        useKeyWordSearchNicodemus = false;
    }

    internal static unsafe void setNicodemusKeywordIterations()
    {
        keyWordIterationsNicodemus = -1;
    }

    internal static void setNicodemusKeywordCryptographicAlpha()
    {
        letterIterationsNicodemus = 26;
    }

    internal static unsafe CNicodemus* initCNicodemus(CNicodemus* c)
    {
        return c;
    }

    internal static unsafe void freeCNicodemus(CNicodemus* c)
    {
    }

    internal static unsafe void nicodemusSolver(CNicodemus* c, string originalCipher,
                                        int cipherType, string userKeyword)
    {

        sbyte* ip;
        sbyte* temp;

        // The cipher text is copied to unmanaged memory and measured by scanning to the
        // terminator; the length goes to offset 0 and a work buffer one byte longer to offset 32.
        System.IntPtr vip = Marshal.StringToHGlobalAnsi(originalCipher);
        ip = (sbyte*)vip.ToPointer();

        temp = ip;
        while (*temp != '\0')
            temp++;

        *(int*)((int)c + 0) = ((int)temp - (int)ip);

        *(int*)((int)c + 32) = (int)allocateMemory((uint)(*(int*)((int)c + 0) + 1));
        // beginSolve follows the allocations, and endSolve below is reached whichever branch is
        // taken.
        beginSolve();

        *(int*)((int)c + 28) = (int)ip;		// storing the pointer so we can free it later

        *(bool*)((int)c + 8) = Options.getDefaultLowerCasePlaintext();

        // Processing loop
        if (userKeyword.Length == 0)
            nicodemusSearchCipherType(c, ip, cipherType);
        else if (checkValidCharacters(userKeyword, 1))
        {
            // A keyword is searched only if its characters pass validation; a keyword that fails
            // runs no search, but the lock and buffers are still released below.
            nicodemusSearchGivenKnownKeyword(c, ip, userKeyword);
            setProgressValue(1);
        }

        endSolve();	// To release the lock

        System.IntPtr jj = new System.IntPtr(ip);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(jj);

        // The work buffer is freed and its slot cleared after endSolve, in the same order as the
        // Myszkowski solver.
        freeMemory((void*)*(int*)((int)c + 32));
        *(int*)((int)c + 32) = 0;
    }

    //******************************************************************************
    //*                          NIHILIST SUBSTITUTION                             *
    //******************************************************************************

    //*********************************************************************
    //* Clear the globals used by the nihilist substitution algorithm
    //*

    internal static unsafe void initGlobalsNihilistSubs()
    {
        bestKeyAGlobalSave = 0;
    }

    internal static unsafe void initGlobalsNihilistSubsToBestKeyFound()
    {
        bestKeyA = 0;
    }

    internal static unsafe void initGlobalsNihilistSubsOnThisRun()
    {
        bestKeyN = 0;
    }

    internal static unsafe void initGlobalsNihilistSubsKeyWordSave()
    {
        keyWordGlobalSave = 0;
    }

    internal static unsafe void initGlobalsNihilistSubsKeyWordA()
    {
        keyWordA = 0;
    }

    internal static unsafe void initGlobalsNihilistSubsKeyWordN()
    {
        keyWordN = 0;
    }

    internal static unsafe void initGlobalsNihilistSubsKeyWordCount()
    {
        keyWordCount = 0;
    }

    internal static void fixupMemoryNihilistSubstitution()
    {
        thisScoreNihilistSubstitution = Double.PositiveInfinity;
        return;
    }

    internal static void setBestScoreToInfinityNihilistSubstitution()
    {
        bestScoreNihilistSubstitution = thisScoreNihilistSubstitution;
    }

    internal static void RecordDefaultNihilistCipher()
    {
        return;
    }

    internal static void RetreiveDefaultNihilistCipher()
    {
        return;
    }

    internal static void setNihilistSubstitutionUseWalls()
    {
        useWhiteSpaceBoundariesNihilistSubstitution = false;
    }

    internal static void setNihilistSubstitutionBruteForce()
    {
        useKeyWordSearchNihilistSubstitution = false;
    }

    internal static void setNihilistSubstitutionKeyWordIterations()
    {
        keyWordIterationsNihilistSubstitution = -1;
    }

    internal static void setNihilistSubstitutionCryptographicAlphabetSize()
    {
        letterIterationsNihilistSubstitution = 26;
    }

    internal static unsafe CNihilistSubs* initCNihilistSubs(CNihilistSubs* c)
    {

        return c;
    }

    internal static unsafe void freeCNihilistSubs(CNihilistSubs* c)
    {
        return;
    }

    //****************************************************************************
    //*
    //* Comment: The cipher text is read as pairs of digits. Without a keyword
    //* every period in the allowed range is tried; otherwise a letter keyword
    //* or a list of numbers is used as the key.
    //*

    internal static unsafe void NihilistSubSolver(CNihilistSubs* c, string originalCipher,
                                    int period, string userKeyword)
    {
        sbyte* ip;		// the original cipher text
        sbyte* temp;

        // Check the cipher holds whole pairs of digits
        if ((originalCipher.Length % 2) != 0)
        {
            // An odd character count cannot be split into two-digit numbers, so the solver stops
            // before allocating anything; a 41-character cipher, for example, is refused.
            MessageBox.Show ("Cipher contains odd number of characters\n"+
                "Length is " +originalCipher.Length+" characters.",
                "Nihilist Substitution Solver", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

            System.IntPtr vip = Marshal.StringToHGlobalAnsi(originalCipher);
            ip = (sbyte*)vip.ToPointer();

            temp = ip;

            while (*temp != '\0')
                temp++;

            // The stored count is the number of digit pairs, so a 40-character cipher gives 20
            // numbers.
            int num = (int)((int) temp - (int) ip) / 2;
            // Number of digit pairs in the cipher text.
            *(int*)((int)c + 0) = num; 

            // Now calculate the memory required for the cipher text
            sbyte* cipherAlloc = (sbyte*)allocateMemory((uint)(num + 1));
            // beginSolve follows the first allocation; from here every path reaches endSolve and
            // the frees at the end of the method.
            beginSolve();
            *(int*)((int)c + 176) = (int)cipherAlloc;

            // One number for each pair of digits
            int* cipherGroups = (int*)allocateMemory((uint)((*(int*)((int)c + 0) + 1) * sizeof(int)));

            int firstPeriod;
            int lastPeriod;
            // A positive period fixes a single period to try; zero or less uses the minimum and
            // maximum keyword lengths from the options.
            if (period > 0)
            {
                firstPeriod = period;
                lastPeriod = period;
            }
            else
            {
                firstPeriod = CryptoCrack.Options.getDefaultMinKeywordLength();
                lastPeriod = CryptoCrack.Options.getDefaultMaxKeywordLength();
            }

            // Clear the fifteen pairs of key limits
            for (int pair = 0; pair < 15; pair++)
            {
                *(int*)((int)c + 52 + 8 * pair) = 0;
                *(int*)((int)c + 56 + 8 * pair) = 0;
            }
            *(int*)((int)c + 180) = 0;
            *(double*)((int)c + 24) = 0;

            int multnum;

            // get number from plaintext pair of numbers in strings to ints loop
            sbyte* pairPosn = ip;
            // Each number is built from two bytes of the cipher copy, moving two bytes per step;
            // the pair count bounds the loop, so the terminator is never read as a digit.
            for (int gen = 0; gen < *(int*)((int)c + 0); gen++)
            {
                // Subtracting 48 × 11 removes the character code of '0' from both digits at once;
                // for "35" this is 53 + 51 × 10 − 528 = 35.
                multnum = *(pairPosn + 1) + *pairPosn * 10 - 48 * 11; // convert the ascii pair to a number 

                cipherGroups[gen] = multnum;
                // Numbers of 10 or less are lifted by 100, so "10" becomes 110, "05" becomes 105
                // and "00" becomes 100; the digit check later reads 110 as tens 10 and units 10,
                // and 105 as tens 10 and units 5.
                if (multnum <= 10)
                    cipherGroups[gen] = multnum + 100;
                pairPosn += 2;
            }
            *(int*)((int)c + 172) = (int)cipherGroups;

            // Row 0 holds scores and row 1 keys for up to 100 recorded attempts; the sort moves
            // both rows together, and the count of entries in use is kept at offset 8.
            Array bestMatch = Array.CreateInstance(typeof(object), 2, 100);

            if (userKeyword.Length == 0)
            {
                *(int*)((int)c + 8) = 0;
                // found counts the periods that pass the digit-distance check and get their key
                // limits worked out.
                int found = 0;
                // The loop counter lives in the structure at offset 4, so the check and limit
                // methods called inside read the current period from there.
                for (*(int*)((int)c + 4) = firstPeriod; *(int*)((int)c + 4) <= lastPeriod; *(int*)((int)c + 4) += 1)
                {
                    // Only periods up to 15 are tried, because just fifteen limit pairs are
                    // stored. A period also has to pass the digit-distance check first.
                    if (*(int*)((int)c + 4) <= 15 && NihilistSubArrangeKeyword(c, cipherGroups))
                    {
                        // For each passing period the key limits are computed before the
                        // white-space spread check, and the count of passing periods then goes up
                        // by one.
                        NihilistSubIterateThroughProbable(c, cipherGroups);
                        NihilistSubCheckwhiteSpaceSpread(c, bestMatch);
                        found++;
                    }
                }

                // Results are printed only when at least one attempt is recorded at offset 8, and
                // are sorted by score first when exactly one period passed.
                if (*(int*)((int)c + 8) > 0)
                {
                    if (found == 1)
                        NihilistSubSortBestMatches(c, bestMatch);
                    NihilistSubPrintBestAttempt(c, bestMatch);
                }
            }
            else // there is a keyword
            {
                // A keyword holding any of the digits 1-5 is a list of numbers,
                // otherwise it is a letter keyword.
                int foundSubKeywordValue = userKeyword.IndexOfAny(new char[] { '1', '2', '3', '4', '5'});

                // IndexOfAny returns -1 only when none of '1' to '5' appears, so "SECRET" is read
                // as a letter keyword, while "12 34 55" or "A1" is read as numbers.
                if (foundSubKeywordValue == -1)
                {
                    // Each kind of keyword is validated against its own character rule before use;
                    // a refused keyword runs no search but still reaches endSolve.
                    if (checkValidCharacters(userKeyword, 13))
                    {
                        // After a keyword search the flag at offset 180 is set to 1 and progress
                        // goes straight to 1.
                        NihilistSubSearchGivenProbableCipher(c, userKeyword);
                        *(int*)((int)c + 180) = 1;
                        setProgressValue(1);
                    }
                }
                else
                {
                    if (checkValidCharacters(userKeyword, 14))
                    {
                        NihilistSubSearchNumeralKeywordCipher(c, userKeyword, bestMatch);
                        *(int*)((int)c + 180) = 1;
                        setProgressValue(1);
                    }
                }
            }

            // The ANSI copy and both allocated buffers are freed only after the lock is released.
            endSolve();	// To release the lock

            // Free the memory!
            IntPtr jj = new IntPtr(ip);
            Marshal.FreeHGlobal(jj);
            freeMemory(cipherAlloc);
            freeMemory(cipherGroups);

            return;            
    }

    // Sort the recorded attempts by score, moving their keys with them.
    internal static unsafe void NihilistSubSortBestMatches(CNihilistSubs* c, Array bestMatch)
    {
        // Bubble sort over the first count entries, count being the int at offset 8: each pass
        // carries the highest remaining score to the end, so scores end up ascending with the
        // lowest at index 0.
        for (int pass = 0; pass < *(int*)((int)c + 8); pass++)
        {
            for (int entry = 0; entry < *(int*)((int)c + 8) - pass - 1; entry++)
            {
                if ((double)bestMatch.GetValue(0, entry) > (double)bestMatch.GetValue(0, entry + 1))
                {
                    // The score and its key are swapped as a pair, keeping each key beside its
                    // score; scores {5, 2} with keys {"A", "B"} become {2, 5} with {"B", "A"}.
                    double score = (double)bestMatch.GetValue(0, entry + 1);
                    bestMatch.SetValue(bestMatch.GetValue(0, entry), 0, entry + 1);
                    bestMatch.SetValue(score, 0, entry);
                    string key = bestMatch.GetValue(1, entry + 1).ToString();
                    bestMatch.SetValue(bestMatch.GetValue(1, entry), 1, entry + 1);
                    bestMatch.SetValue(key, 1, entry);
                }
            }
        }
    }

    internal static unsafe void NihilistSubSearchNumeralKeywordCipher(CNihilistSubs* c, string userKeyword, Array bestMatch)
    {
        // The keyword is split on spaces, commas, colons, hyphens and slashes, with empty pieces
        // dropped, and the number of pieces becomes the period at offset 4; "12 34-56" gives "12",
        // "34" and "56", so period 3.
        string word = "";
        userKeyword = userKeyword.ToUpper();

        // First split the string into its numbers
        string[] splitKeyword = userKeyword.Split(new char[] { ' ', ',', ':', '-', '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
        *(int*)((int)c + 4) = splitKeyword.GetUpperBound(0) + 1;
        // The period is refused if cipher numbers one period apart differ by more than 4 in either
        // digit, using the numbers the solver stored at offset 172.
        if (NihilistSubArrangeKeyword (c, (int*)*(int*)((int)c + 172)) == false)
        {
            MessageBox.Show("Invalid keylength.", "Nihilist Substitution Solver", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        // The pieces are joined with no separator, so the example becomes "123456", which is
        // recorded as the only attempt, with score 1, before printing.
        for (int i = 0; i < *(int*)((int)c + 4); ++i)
        {
            word+=splitKeyword.GetValue (i);
        }

        bestMatch.SetValue(1, 0, 0);
        bestMatch.SetValue(word, 1, 0);
        NihilistSubPrintBestAttempt(c, bestMatch);
    }

    // Checks that every number differs from the one a period further on by
    // no more than 4 in each digit.
    internal static unsafe bool NihilistSubArrangeKeyword(CNihilistSubs* c, int* cipherGroups)
    {
        // The loop runs while retVal still equals set, which is true, so it stops at the first
        // pair that fails and returns false.
        bool retVal = true;
        bool set = true;
        int length = *(int*)((int)c + 4);
        // This is the count of numbers that have a partner one period later. When it is zero or
        // less, nothing is compared and the period passes.
        int numElements = *(int*)((int)c + 0) - length;
        // For 20 numbers and period 3 there are 17 pairs to compare.
        int j = 0;
        // maskPosn runs one period ahead of index j, so number j is always compared with the
        // number at j plus the period.
        int* maskPosn = cipherGroups + length;

        while ((retVal == set) && (j < numElements))
        {
            int digit = cipherGroups[j];
            int x = digit / 10;
            int y = digit % 10;
            // A units digit of 0 is read as 10 borrowed from the tens, so 40 becomes tens 3 and
            // units 10, and 110 becomes tens 10 and units 10.
            if (y == 0)
            {
                x--;
                y = 10;
            }
            int mask = *maskPosn;
            int x0 = mask / 10;
            int y0 = mask % 10;
            if (y0 == 0)
            {
                x0--;
                y0 = 10;
            }
            // Both digits must differ by at most 4: for 35 and 78 the units differ by 3 and the
            // tens by 4, so the pair passes, while 35 and 91 fail because the tens differ by 6.
            retVal = retVal && Math.Abs(y - y0) <= 4;
            retVal = retVal && Math.Abs(x - x0) <= 4;
            ++j;
            ++maskPosn;
        }

        return retVal;
    }

    // For each key position, work out the range of key values that fits
    // every number in that column.
    internal static unsafe void NihilistSubIterateThroughProbable(CNihilistSubs* c, int* cipherGroups)
    {
        // Each key position div covers the numbers at div, div + period, div + 2 × period and so
        // on, and keeps the smallest and largest tens and units digit seen there.
        for (int div = 0; div < *(int*)((int)c + 4); ++div)
        {
            int period = *(int*)((int)c + 4);

            // The start values begin at 10 and the end values at 1, so the first number in the
            // column sets both; a column with no numbers keeps these values.
            int startzero = 10;
            int endzero = 1;
            int startone = 10;
            int endone = 1;
            for (int k = div; k < *(int*)((int)c + 0); k += period)
            {
                int digit = cipherGroups[k];
                int tempin = digit / 10;
                // A tens digit of 0 is read as 10, and a units digit of 0 is read as 10 with one
                // taken from the tens.
                if (tempin == 0)
                    tempin = 10;
                int counter = digit % 10;
                if (counter == 0)
                {
                    counter = 10;
                    tempin--;
                }
                if (tempin < startzero)
                    startzero = tempin;
                if (tempin > endzero)
                    endzero = tempin;

                if (counter < startone)
                    startone = counter;
                if (counter > endone)
                    endone = counter;
            }

            // The lower limit is the largest digit less 5 but at least 1, and the upper limit the
            // smallest digit less 1 but at most 5; a column of 35 and 47 gives lower 1 and 2 and
            // upper 2 and 4, stored as tens × 10 + units, so 12 at offset 52 + 8 × div and 24 at
            // 56 + 8 × div.
            int retVal1 = Math.Max(endzero - 5, 1), retVal2 = Math.Max(endone - 5, 1);
            int retVal3 = Math.Min(startzero - 1, 5);
            int retVal4 = Math.Min(startone - 1, 5);
            *(int*)((int)c + 52 + 8 * div) = retVal1 * 10 + retVal2;
            *(int*)((int)c + 56 + 8 * div) = retVal3 * 10 + retVal4;
        }
    }

    //******************************************************************************
    //*                          NIHILIST TRANSPOSITION                            *
    //******************************************************************************

    //*********************************************************************
    //* Clear the globals used by the nihilist transposition algorithm
    //*

    internal static unsafe void initGlobalsNihilistTrans()
    {
        bestKeyAGlobalSave = 0;
    }

    internal static unsafe void initGlobalsNihilistTransToBestKeyFound()
    {
        bestKeyA = 0;
    }

    internal static unsafe void initGlobalsNihilistTransOnThisRun()
    {
        bestKeyN = 0;
    }

    internal static void fixupMemoryNihilistTransposition()
    {
        thisScoreNihilistTransposition = Double.PositiveInfinity;
    }

    internal static void setBestScoreToInfinityNihilistTransposition()
    {
        bestScoreNihilistTransposition = thisScoreNihilistTransposition;
    }

    internal static void resetNihilistTranspositionDefaults()
    {
    }

    internal static void restoreNihilistTranspositionIni()
    {

    }

    internal static void setNihilistTranspositionNumberAssumptions()
    {
        // This section fixes its assumption count at 32, alongside the same fixed settings the
        // other sections use.
        numberAssumptionsNihilistTransposition = 32;
    }

    internal static void setNihilistTranspositionUseWalls()
    {
        useWhiteSpaceBoundariesNihilistTransposition = false;
    }

    internal static void setNihilistTranspositionBruteForce()
    {
        useKeyWordSearchNihilistTransposition = false;
    }

    internal static void setNihilistTranspositionKeyWordIterations()
    {
        keyWordIterationsNihilistTransposition = -1;
    }

    internal static void setNihilistTranspositionCryptographicAlphabetSize()
    {
        letterIterationsNihilistTransposition = 26;
    }

    internal static unsafe CNihilistTrans* initCNihilistTrans(CNihilistTrans* c)
    {
        return c;
    }

    internal static unsafe void freeCNihilistTrans(CNihilistTrans* c)
    {
        return;
    }

    //******************************************************************************
    //*                                NULL CIPHER                                 *
    //******************************************************************************

    //*********************************************************************
    //* Clear the globals used by the null cipher algorithm
    //*

    internal static unsafe void initGlobalsNull()
    {
        bestKeyAGlobalSave = 0;
    }

    internal static unsafe void initGlobalsNullToBestKeyFound()
    {
        bestKeyA = 0;
    }

    internal static unsafe void initGlobalsNullOnThisRun()
    {
        bestKeyN = 0;
    }

    internal static unsafe void initGlobalsNullKeyWordSave()
    {
        keyWordGlobalSave = 0;
    }

    internal static unsafe void initGlobalsNullKeyWordA()
    {
        keyWordA = 0;
    }

    internal static unsafe void initGlobalsNullKeyWordN()
    {
        keyWordN = 0;
    }

    internal static unsafe void initGlobalsNullKeyWordCount()
    {
        keyWordCount = 0;
    }

    internal static void fixupMemoryNull()
    {
        thisScoreNull = Double.PositiveInfinity;
        return;
    }

    internal static void setBestScoreToInfinityNull()
    {
        bestScoreNull = thisScoreNull;
    }

    internal static void resetNullDefaults()
    {
        return;
    }

    internal static void restoreNullIni()
    {
        return;
    }

    internal static void setNullUseWalls()
    {
        useWhiteSpaceBoundariesNull = false;
    }

    internal static void setNullKeywordLength()
    {
        useKeyWordSearchNull = false;
    }

    internal static void setNullKeywordIterations()
    {
        keyWordIterationsNull = -1;
    }

    internal static void setNullKeywordCryptographicAlpha()
    {
        letterIterationsNull = 26;
    }

    internal static unsafe CNull* initCNull(CNull* c)
    {
        return c;
    }

    internal static unsafe void freeCNull(CNull* c)
    {
        return;
    }

    //******************************************************************************
    //*                        PATRISTOCRAT SUBSTITUTION                           *
    //******************************************************************************

    //*********************************************************************
    //* Clear the globals used by the patristocrat algorithm
    //*

    internal static unsafe void initGlobalsPatristocratSubstitution()
    {
        // The patristocrat reset helpers touch only the best-key fields, not the keyword counters
        // that the Nicodemus, Nihilist substitution, null, periodic and periodic gromark sections
        // also reset.
        bestKeyAGlobalSave = 0;
    }

    internal static unsafe void initGlobalsPatristocratSubsToBestKeyFound()
    {
        bestKeyA = 0;
    }

    internal static unsafe void initGlobalsPatristocratSubsOnThisRun()
    {
        bestKeyN = 0;
    }

    internal static void fixupMemoryPatristocratSubs()
    {
        thisScorePatristocratSubs = Double.PositiveInfinity;
        return;
    }

    internal static void setBestScoreToInfinityPatristocratSubs()
    {
        bestScorePatristocratSubs = thisScorePatristocratSubs;
    }

    internal static void keepdefaultsPatristocratSubs()
    {
        return;
    }

    internal static void restoreIniPatristocratSubs()
    {
        return;
    }

    internal static void setPatristocratSubsUseWalls()
    {
        useWhiteSpaceBoundariesPatristocratSubs = false;
    }

    internal static void setPatristocratSubsKeywordLength()
    {
        useKeyWordSearchPatristocratSubs = false;
    }

    internal static void setPatristocratSubsKeywordIterations()
    {
        keyWordIterationsPatristocratSubs = -1;
    }

    internal static void setPatristocratSubsKeywordCryptographicAlpha()
    {
        letterIterationsPatristocratSubs = 26;
    }

    internal static unsafe CPatristocrat* initCPatristocrat(CPatristocrat* c)
    {

        return c;
    }

    internal static unsafe void freeCPatristocrat(CPatristocrat* c)
    {
    }

    //************************************************************************************
    //* Replace cipher characters with plaintext characters, in lower case, and
    //* record the alphabet offset of each plaintext letter.
    //*

    internal static unsafe void UpdateProbableWordRunningKey(CPatristocrat* c, sbyte* cipher,
                     sbyte* key, sbyte* alphabet, sbyte* plain, int* plainScore)
    {
        int i, gen2 = 0;
        sbyte* optemp = plain;

        // cip is the byte distance from the plain buffer to the cipher buffer, so adding it to
        // optemp reads the cipher character at the index being written; the loop runs for the
        // length at offset 0, and the plain buffer needs one more byte for the terminator.
        for (int cip = (int)((int)cipher - (int)plain);
            gen2 < (int)*(int*)((int)c + 0);		// length of cipher text
            optemp++, gen2++)
        {
            // The key holds pairs of letters; the cipher letter may be either one.
            for (i = 0; i < 26; i += 2)
            {
                // The key is read as 13 pairs of characters: a cipher character matching the first
                // of a pair gives its even index, and one matching the second gives the odd index
                // after it.
                if (*(optemp + cip) == key[i])
                    break;
                if (*(optemp + cip) == key[i + 1])
                {
                    i++;
                    break;
                }
            }

            // The chosen index picks the plaintext letter from the alphabet: if a cipher 'Q'
            // matches key[5] and alphabet[5] is 'F', the score entry is 5 and the plain character
            // is 'f', since adding 32 to an upper case letter gives its lower case form.
            plainScore[gen2] = alphabet[i] - 'A';

            *optemp = (sbyte)(alphabet[i] + 32);		// Make them all lower case so that we can see it doesn't satisfy solution

        }
        *((plain) + (*(int*)((int)c + 0))) = 0;
    }

    //******************************************************************************
    //*                                 PERIODIC                                   *
    //******************************************************************************

    //*********************************************************************
    //* Clear the globals used by the periodic algorithm
    //*

    internal static unsafe void initGlobalsPeriodic()
    {
        bestKeyAGlobalSave = 0;
    }

    internal static unsafe void initGlobalsPeriodicToBestKeyFound()
    {
        bestKeyA = 0;
    }

    internal static unsafe void initGlobalsPeriodicOnThisRun()
    {
        bestKeyN = 0;
    }

    internal static unsafe void initGlobalsPeriodicKeyWordSave()
    {
        keyWordGlobalSave = 0;
    }

    internal static unsafe void initGlobalsPeriodicKeyWordA()
    {
        keyWordA = 0;
    }

    internal static unsafe void initGlobalsPeriodicKeyWordN()
    {
        keyWordN = 0;
    }

    internal static unsafe void initGlobalsPeriodicKeyWordCount()
    {
        keyWordCount = 0;
    }

    internal static void fixupMemoryPeriodic()
    {
        thisScorePeriodic = Double.PositiveInfinity;
        return;
    }

    internal static void setBestScoreToInfinityPeriodic()
    {
        bestScorePeriodic = thisScorePeriodic;
    }

    internal static void resetPeriodicDefaults()
    {
        return;
    }

    internal static void restoreIniPeriodic()
    {
        return;
    }

    internal static void setPeriodicUseWalls()
    {
        useWhiteSpaceBoundariesPeriodic = false;
    }

    internal static void setPeriodicKeywordLength()
    {
        useKeyWordSearchPeriodic = false;
    }

    internal static void setPeriodicKeywordIterations()
    {
        keyWordIterationsPeriodic = -1;
    }

    internal static void setPeriodicKeywordCryptographicAlpha()
    {
        letterIterationsPeriodic = 26;
    }

    internal static unsafe CPeriodic* initCPeriodic(CPeriodic* c)
    {

        return c;
    }

    internal static unsafe void periodicFree(CPeriodic* c)
    {
        return;
    }

    //****************************************************************************
    //*
    //* Searches every key of the allowed periods, or tries the known keyword.
    //*

    internal static unsafe void periodicSolver(CPeriodic* c, string originalCipher,
                        int cipherType, int keyLength, string userKeyword)
    {

        sbyte* ip;
        sbyte* temp;
        // The cipher text is copied to unmanaged ANSI memory and measured; the length goes to
        // offset 0, the copy's address to offset 16, and a second buffer of the same length plus
        // one to offset 20.
        System.IntPtr vip = Marshal.StringToHGlobalAnsi(originalCipher);
        ip = (sbyte*)vip.ToPointer();

        sbyte* forKey;
        temp = ip;
        while (*temp != '\0')
            temp++;

        int num = (int)((int)temp - (int)ip);

        *(int*)((int)c + 0) = num;

        forKey = (sbyte*)allocateMemory((uint)(num + 1));
        // beginSolve follows both allocations, and endSolve below is reached whichever branch
        // runs.
        beginSolve();

        *((int*)((int)c + 16)) = (int)ip;
        *((int*)((int)c + 20)) = (int)forKey;		// saving the pointer so we can free it later
        *((int*)((int)c + 4)) = cipherType;

        int initPeriod;
        int lastPeriod;
        // A positive key length fixes one period; otherwise the range comes from the minimum and
        // maximum keyword lengths in the options.
        if (keyLength > 0)
        {
            initPeriod = keyLength;
            lastPeriod = keyLength;
        }
        else
        {
            initPeriod = Options.getDefaultMinKeywordLength();
            lastPeriod = Options.getDefaultMaxKeywordLength();
        }
        int numElements = 0;
        // The cipher type at offset 4 sets the size of the element set passed to the searches: 10
        // for type 3 and 26 for every other type.
        if (*(int*)((int)c + 4) == 3)
            numElements = 10;
        else
            numElements = 26;

        *(int*)((int)c + 12) = 0;
        // Progress is scaled by the number of periods tried, at 456976 steps each; for periods 3
        // to 5 the maximum is 3 × 456976 = 1370928.
        setProgressMaximum((lastPeriod - initPeriod + 1) * 456976);

        if (userKeyword.Length == 0)
        {
            // Brute force splits into the Porta search for type 4 and a general search for every
            // other type; both get the same period range and element count.
            if (*(int*)((int)c + 4) == 4)    // preset to 4 for Porta only
                periodicSearchAllPorta(c, initPeriod, lastPeriod, numElements);
            else
                periodicSearchBruteforce(c, initPeriod, lastPeriod, numElements);
        }
        else
        {
            // A keyword is searched only if its characters pass validation; the flag at offset 12
            // and progress are then set to 1.
            if (checkValidCharacters(userKeyword, 1))
            {
                periodicSearchGivenKnownKeyword(c, cipherType, userKeyword);
                *(int*)((int)c + 12) = 1;
                setProgressValue(1);
            }
        }

        // After endSolve both the ANSI copy and the second buffer are freed.
        endSolve();	// To release the lock

        // Free the memory!
        IntPtr jj = new IntPtr(ip);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(jj);
        freeMemory(forKey);

    }

    // Upper case cipher letter less the key shift, as a lower case letter.
    internal static sbyte periodicVigenereLetter(sbyte cipherLtr, sbyte keyLtr)
    {
        // The key value is a shift from 0 to 25, not a letter; adding 32 gives the lower case
        // result, and 26 is added when it falls below 'a'. For 'C' with shift 2: 67 − 2 + 32 = 97,
        // 'a'; for 'A' with shift 2: 95, raised to 121, 'y'.
        int letter = cipherLtr - keyLtr + 32;
        if (letter < 'a')
            letter += 26;
        return (sbyte)letter;
    }

    // Key shift less the cipher letter, as a lower case letter.
    internal static sbyte periodicBeaufortLetter(sbyte cipherLtr, sbyte keyLtr)
    {
        // For shift 3 and cipher 'B': 3 − 66 + 162 = 99, 'c'; for shift 0 and 'B': 96, below 'a',
        // so it is raised by 26 to 122, 'z'.
        int letter = keyLtr - cipherLtr + 162;
        if (letter < 'a')
            letter += 26;
        return (sbyte)letter;
    }

    // Upper case cipher letter plus the key shift, as a lower case letter.
    internal static sbyte periodicVariantLetter(sbyte cipherLtr, sbyte keyLtr)
    {
        // For shift 1 and 'A': 1 + 65 + 32 = 98, 'b'; for shift 1 and 'Z': 123, above 'z', so it
        // is lowered by 26 to 97, 'a'.
        int letter = keyLtr + cipherLtr + 32;
        if (letter < 'a')
            letter += 26;
        if (letter > 'z')
            letter -= 26;
        return (sbyte)letter;
    }

    // Porta: the two halves of the alphabet are shifted against each other.
    internal static sbyte periodicPortaLetter(sbyte cipherLtr, sbyte keyLtr)
    {
        int letter;
        // Letters after 'M' have the shift subtracted, with 13 added when the result falls below
        // 'a'; letters up to 'M' have it added, with 13 taken off past 'z'. For shift 2, 'P' gives
        // 80 − 2 + 32 = 110, 'n', and 'A' gives 2 + 65 + 32 = 99, 'c'.
        if (cipherLtr > 'M')
        {
            letter = cipherLtr - keyLtr + 32;
            if (letter < 'a')
                letter += 13;
        }
        else
        {
            letter = keyLtr + cipherLtr + 32;
            if (letter > 'z')
                letter -= 13;
        }
        return (sbyte)letter;
    }

    //******************************************************************************
    //*                             PERIODIC GROMARK                               *
    //******************************************************************************

    //*********************************************************************
    //* Clear the globals used by the periodic gromark algorithm
    //*

    internal static unsafe void initGlobalsPeriodicGromark()
    {
        // The periodic gromark helpers repeat the periodic ones field for field, each writing its
        // own score and setting fields.
        bestKeyAGlobalSave = 0;
    }

    internal static unsafe void initGlobalsPeriodicGromarkToBestKeyFound()
    {
        bestKeyA = 0;
    }

    internal static unsafe void initGlobalsPeriodicGromarkOnThisRun()
    {
        bestKeyN = 0;
    }

    internal static unsafe void initGlobalsPeriodicGromarkKeyWordSave()
    {
        keyWordGlobalSave = 0;
    }

    internal static unsafe void initGlobalsPeriodicGromarkKeyWordA()
    {
        keyWordA = 0;
    }

    internal static unsafe void initGlobalsPeriodicGromarkKeyWordN()
    {
        keyWordN = 0;
    }

    internal static unsafe void initGlobalsPeriodicGromarkKeyWordCount()
    {
        keyWordCount = 0;
    }

    internal static void fixupMemoryPeriodicGromark()
    {
        thisScorePeriodicGromark = Double.PositiveInfinity;
        return;
    }

    internal static void setBestScoreToInfinityPeriodicGromark()
    {
        bestScorePeriodicGromark = thisScorePeriodicGromark;
    }

    internal static void resetPeriodicGromarkDefaults()
    {
        return;
    }

    internal static void restoreIniPeriodicGromark()
    {
        return;
    }

    internal static void setPeriodicGromarkUseWalls()
    {
        useWhiteSpaceBoundariesPeriodicGromark = false;
    }

    internal static void setPeriodicGromarkKeywordLength()
    {
        useKeyWordSearchPeriodicGromark = false;
    }

    internal static void setPeriodicGromarkKeywordIterations()
    {
        keyWordIterationsPeriodicGromark = -1;
    }

    internal static void setPeriodicGromarkKeywordCryptographicAlpha()
    {
        letterIterationsPeriodicGromark = 26;
    }

    internal static unsafe CPeriodicGromark* initCPeriodicGromark(CPeriodicGromark* c)
    {
        return c;
    }

    internal static unsafe void freeCPeriodicGromark(CPeriodicGromark* c)
    {
        return;
    }

    //****************************************************************************
    //*
    //* Comment: The running key starts with the digits of the primer. Each
    //*			further digit is the sum, modulo 10, of two neighbouring
    //*			digits, until the key is as long as the cipher text.
    //*

    internal static unsafe void periodicGromarkDisplayState(CPeriodicGromark* c,
                        int* runningKey, sbyte* primer)
    {
        int el_no;
        int* h;
        sbyte* temp;

        temp = primer;
        while (*temp != '\0')
            temp++;
        // The primer length is the byte count up to its terminator, so the primer "2613" has
        // length 4.
        int primerLength = (int)temp - (int)primer;

        int* run = runningKey;
        // Each primer character becomes its digit value by subtracting 48, the code of '0', so '2'
        // becomes 2.
        for (el_no = 0; el_no < primerLength; el_no++, run++)
            *run = *(el_no + primer) - 48;

        h = runningKey;
        // The count at offset 0 of the structure is the number of key digits wanted; when the
        // primer is already that long or longer, only the primer digits are written.
        if (el_no < *(int*)c)
        {
            // v is the byte gap between h and the slot it fills, 4 × primer length, so for a
            // four-digit primer each new digit lands four ints after the first digit of its pair.
            int v = (int)run - (int)runningKey; // distance in bytes from each digit to the one it produces
            do
            {
                // With primer 2613 and a count of 7, the pairs (2, 6), (6, 1) and (1, 3) give 8, 7
                // and 4, so the key becomes 2613874; runningKey must hold the larger of the primer
                // length and the count.
                int* next = h + 1;		// 2nd digit in each pair in sum table
                *(int*)((int)h + v) = ((*h) + (*next)) % 10;
                h = next;

            } while (++el_no < *(int*)c);
        }
    }
}
}
