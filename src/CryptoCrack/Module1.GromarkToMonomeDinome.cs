using System;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using System.Resources;

namespace CryptoCrack
{
internal unsafe partial class Module1
{

   /// <summary>
   /// Gives each keyword position its rank in sorted order. The int at offset 2 of c is the keyword
   /// length. A bubble sort runs over a copy of the keyword, and order moves in step with it.
   /// sortedColumnOrder[original position] then gets '1' plus that letter's rank, followed by a
   /// zero terminator. Example: "CAB" sorts to "ABC" with order {1,2,0}, so position 1 gets '1',
   /// position 2 gets '2' and position 0 gets '3', giving "312".
   /// </summary>
   internal static unsafe void gromarkColumnOrder(CGromark* c, sbyte* sortedColumnOrder, sbyte* keyword)
{
   int i;
   int pass;
   sbyte* sortedKey;
   int* order;
   int k;
   sbyte left, right;
   uint count = (uint)(*(((int*)c) + 2) + 1);
   uint size;
   // The buffer holds count ints, so it needs count*4 bytes. 1073741823 is the largest count whose
   // product by 4 still fits in a uint; larger counts saturate at 0xffffffff instead of wrapping
   // to a small size.
   if (count <= 1073741823) size = count * 4;
   else size = 0xffffffff;
   // The sort works on this copy, so the caller's keyword is left unchanged.
   sortedKey = (sbyte*)allocateMemory((uint)(*(((int*)c) + 2) + 1));
   order = (int*)allocateMemory(size);

   // order starts as the identity, so after the sort order[i] is the original position of the i-th
   // smallest letter.
   for (i=0;i<*(((int*)c) + 2);++i)
   {
      *(order + i) = i;
      *(sortedKey + i)= *(keyword + i);
   }
   // After pass p the p largest letters sit at the end, so the inner loop stops p places short.
   for (pass = 1; pass < *(((int*)c) + 2); ++pass)
   {
      for (i = 0; i < *(((int*)c) + 2) - pass; ++i)
      {
         left = *(sortedKey + i);
         right = *(sortedKey + i + 1);
         // Swapping only on a strict > keeps equal letters in left-to-right order, so a repeated
         // letter gets rising digits: "AA" gives "12".
         if (left > right)
         {
            *(sortedKey + i) = right;
            *(sortedKey + i + 1) = left;
            // The original index moves with its letter, so order keeps recording where each sorted
            // letter came from.
            k = *(order + i);
            *(order + i) = *(order + i + 1);
            *(order + i + 1) = k;
         }
      }
   }
   // Adding 49 turns rank 0 into the character '1', rank 1 into '2', and so on.
   for (i=0;i<*(((int*)c)+2);++i)
      *(sortedColumnOrder + *(order+i)) = (sbyte) (i + 49);
   *(sortedColumnOrder + *(((int*)c)+2)) = 0;

   // Only the two scratch buffers are freed; sortedColumnOrder belongs to the caller.
   freeMemory(order);
   freeMemory(sortedKey);
}

/// <summary>
/// Fills runningKey with the primer's digits, then extends it until it holds the count stored in
/// the int at offset 0 of c. Each new value is the sum of two neighbouring earlier values mod 10,
/// written primer-length places after the first of the pair. Example: primer "23" gives 2, 3, then
/// 5 (2+3), 8 (3+5) and 3 (5+8=13).
/// </summary>
internal static unsafe void gromarkExpandPrimer(CGromark* c, int* runningKey, sbyte* primer)
{

   int counter;
   int* pnum;
   int* pnext1;
   int* pnext2;
   sbyte* endprimer;
   pnum = runningKey;
   counter = 0;

   // The primer's length is recounted with a terminator scan on every pass. The loop copies one
   // digit per pass, subtracting 48 to turn '0'..'9' into 0..9, until counter reaches that length.
   while (true) {
      endprimer = primer;
      if (*primer != 0) {
         do {
            endprimer += 1;
         }
         while (*endprimer != 0);
      }
      if (counter >= (((int)endprimer) - ((int)primer))) break;
      *pnum = *(counter + primer) - 48;
      ++pnum;
      ++counter;
   }
      
   pnext1 = runningKey;

   // If the primer already supplies the required count, nothing is extended.
   if (counter < *((int*)c))
   {
      // column is the number of primer digits copied, which is the gap between a pair and the
      // value it produces.
      int column = (int)(pnum - runningKey);
      do
      {
         // Both values read sit below the write position pnext1+column, so each sum uses values
         // already filled in.
         pnext2 = pnext1 + 1;
         *(pnext1 + column) = (*pnext1 + *pnext2) % 10;
         pnext1 = pnext2;
         counter++;
      }
      while (counter < *((int*)c));
   }
}

internal static unsafe void initGlobalsGromark()
{
    beo = 0;
}

internal static unsafe void initGlobalsGromarkToBestKeyFound()
{
    bem = 0;
}

internal static unsafe void initGlobalsGromarkOnThisRun()
{
    bek = 0;
}

internal static unsafe void initGlobalsGromarkKeyWordSave()
{
    bjw = 0;
}

internal static unsafe void initGlobalsGromarkKeyWordA()
{
    bjs = 0;
}

internal static unsafe void initGlobalsGromarkKeyWordN()
{
    bjo = 0;
}

internal static unsafe void initGlobalsGromarkKeyWordCount()
{
    bjk = 0;
}

internal static void fixupMemoryHill()
{
    thisScoreHill = double.PositiveInfinity;
}

/// <summary>
/// This copies thisScoreHill, so the best score starts at infinity only if fixupMemoryHill has run
/// first.
/// </summary>
internal static void setBestScoreToInfinityHill()
{
    bestScoreHill = thisScoreHill;
}

internal static void resetHillDefaults()
{
}

internal static void restoreHillIni()
{
}

internal static void setHillUseWalls()
{
    useWhiteSpaceBoundariesHill = false;
}

internal static void setHillKeywordLength()
{
    useKeyWordSearchHill = false;
}

internal static void setHillKeywordIterations()
{
    keyWordIterationsHill = -1;
}

internal static void setHillKeywordCryptographicAlpha()
{
    letterIterationsHill = 26;
}

/// <summary>
/// Checks that the cipher length is a multiple of the block size, then copies the cipher to
/// unmanaged ANSI memory. It fills header ints of c with the length, cipher type, keyword length
/// and modulus. With no keyword it runs rgg for cipherType 0, or afml, rgl and then rgc once per
/// letter numbering. With a keyword it runs the known-keyword search.
/// </summary>
internal static unsafe void hillSolver(CHill* c, string originalCipher, int cipherType,
								string userKeyword)
{
    int j;
    sbyte* cipher;
    sbyte* pcipher;
    System.IntPtr cipherptr;
    int k;
    sbyte* sortedkeyword;

	int cipherlength = originalCipher.Length;
	// The block size is cipherType+2, so type 0 needs a multiple of 2 and type 1 a multiple of 3.
	// With type 1, a 10-letter cipher stops here because 10 % 3 = 1.
	if (cipherlength % (cipherType+2) != 0) {
	    MessageBox.Show("Cipher contains odd number of characters\n"
		+ 	"Length is " + cipherlength.ToString() 
		+ 	" characters.", "Hill Solver", 
			MessageBoxButtons.OK, MessageBoxIcon.Warning);
		// This return comes before any allocation or beginSolve, so nothing needs releasing.
		return;
   	}

    // The ANSI copy is held in unmanaged memory for the whole search and is released with
    // FreeHGlobal at the end, while the keyword buffer goes back through freeMemory.
    cipherptr = Marshal.StringToHGlobalAnsi(originalCipher);
    // The terminator scan gives the byte length of the ANSI copy, which is stored at int offset 1
    // of c.
    cipher = (sbyte*)cipherptr.ToPointer();
    pcipher = cipher;
    if (*cipher != 0)
        do
        {
            pcipher++;
        }
        while (*pcipher != 0);
    j = ((int)pcipher - (int)cipher);
    *(((int*)c) + 1) = j;
    // This buffer is sized to the cipher length plus one byte for a terminator.
    sortedkeyword = (sbyte*)allocateMemory((uint)(j + 1));
	beginSolve();
    *(((int*)c) + 36) = (int)cipher;
    *(((int*)c) + 37) = (int)sortedkeyword;
    *(((int*)c) + 2) = cipherType;
    // The keyword length goes to offset 4. Offset 5 gets the modulus 26, which hillDeterminant
    // reads. Offsets 35 and 3 start at zero.
    k = userKeyword.Length;
    *(((int*)c) + 4) = k;
    *(((int*)c) + 5) = 26;
    *(((int*)c) + 35) = 0;
    *(((int*)c) + 3) = 0;
    if (k == 0)
    {
        if ((*(((int*)c) + 2)) == 0)
            rgg(c);
         else
         {
			// For cipherType other than 0, rgc runs twice with w set to 0 and then 1. The status
			// line names the letter numbering being tried in each pass.
			afml(getKeywordLanguage());
			rgl(c);
			int w;
			for (w=0; w<2; ++w)
			{
				string choice;
				if (w==0)
					choice = "Testing A=0, Z=25";
				else
					choice = "Testing A=1, Z=26";
				// The status text is set before each rgc call and cleared once both calls have
				// returned.
				setStatusText(choice);
				rgc(c, w);
			}
			setStatusText("");
		 }
    }
    else
    {
        // A supplied keyword is used only when checkValidCharacters accepts it with argument 14.
        if (checkValidCharacters(userKeyword, 14))
            hillSearchGivenKnownKeyword(c, userKeyword);
	}
    // The unmanaged copy and the keyword buffer are released whether or not a search ran,
    // including when checkValidCharacters rejects the keyword.
    endSolve();
    System.IntPtr freecipherptr = new IntPtr((void*)cipher);
    Marshal.FreeHGlobal(freecipherptr);
    freeMemory(sortedkeyword);
}

/// <summary>
/// Keeps bestScores in descending score order. Row 0 of the first dimension holds keys and row 1
/// holds scores. A new entry goes before the first score it beats, and the entries below it move
/// down one place, losing the last one. Example: scores 9,7,5,3 with score 10 walk highest down to
/// 0. Rows 3..1 each take the row above, giving 10,9,7,5.
/// </summary>
internal static unsafe void hillInsertBestScore(CHill *c, int keys, int score,
		  System.Array bestScores)
{
    // A score lower than the last kept score is ignored. An equal score replaces the last entry.
    if (score >= Convert.ToInt32(bestScores.GetValue(1, bestScores.GetUpperBound(1))))
    {
		int highest;
		// The upper-bound check keeps highest-1 valid. The walk stops at index 0, or at the first
		// slot whose predecessor scores at least as much.
		if ((highest = bestScores.GetUpperBound(1)) > 0)  
	        while (score > Convert.ToInt32(bestScores.GetValue(1, highest - 1)))
				 if (--highest <= 0)
					 break;
		int row;
        for (row = bestScores.GetUpperBound(1); row >= highest; --row)
        {
			if (Convert.ToInt32(bestScores.GetValue(1, row)) > 0)
			{
				bestScores.SetValue(bestScores.GetValue(0, row - 1), 0, row);
				bestScores.SetValue(bestScores.GetValue(1, row - 1), 1, row);
			}
			// Stopping at row 1 means row 0 is never shifted, which would read index -1.
			if (row == 1)
				break;
        }

        bestScores.SetValue(keys, 0, highest);
        bestScores.SetValue(score, 1, highest);
    }
}

/// <summary>
/// Returns the determinant of the 2x2 or 3x3 key matrix reduced into 0..modulus-1, with the modulus
/// held at offset 5 (set to 26 by hillSolver). Adding result before the second % keeps a negative value
/// such as -3 at 23 instead of -3.
/// </summary>
internal static unsafe int hillDeterminant(CHill* c, int* key)
{
   int i3;
   int result;
   // The int at offset 2 is the cipher type that hillSolver stored: 0 selects the 2x2 form
   // key[0]*key[3]-key[1]*key[2].
   if (*((int*)c + 2) == 0)
       i3 = (*((int*)key+3) * *((int*)key)) - (*((int*)key+2) * *((int*)key+1));
   else
   {
      int a,b,d,e,g,h,l,r,s;
      r = *((int*)key+6);
      s = *((int*)key+4);
      l = *((int*)key+2);
      h = *((int*)key+7);
      g = *((int*)key+3);
      e = *((int*)key+8);
      d = *((int*)key+1);
      b = *((int*)key+5);
      a = *((int*)key);
      // The letters are assigned out of order, but the six products are the cofactor expansion of
      // the row-major 3x3 matrix key[0..8]. For example, a*e*s is key[0]*key[8]*key[4].
      i3 = a*e*s - a*b*h - d*e*g - l*s*r + b*d*r + g*h*l;
   }
   result = *((int*)c + 5);
   return (i3 % result + result) % result;
}

/// <summary>
/// Reduces a value into 0..modulo-1 even when num is negative: hillModulo(-1, 26) is 25.
/// </summary>
internal static unsafe int hillModulo(CHill* c, int num, int modulo)
{
    return ((num % modulo) + modulo) % modulo;
}


/// <summary>
/// Sums one table int per character up to the terminator, indexed by the character's code.
/// </summary>
internal static unsafe int hillScorePlaintext(CHill *c, sbyte* plain)
{
    sbyte* curr;
    int accum = 0;
    sbyte data;
    sbyte index = *plain;
    curr = plain;
    do
    {
        // For uppercase letters the lookup lands on the 26 ints just before c: 'A' (65) reads c-26
        // and 'Z' (90) reads c-1.
        accum += (*(((int*)c) - 91 + index));
        curr++;
        data = *curr;
        index = data;
    }
    while (data != 0);
    return accum;
}

internal static unsafe void initGlobalsHill()
{
    beo = 0;
}

internal static unsafe void initGlobalsHillToBestKeyFound()
{
    bem = 0;
}

internal static unsafe void initGlobalsHillOnThisRun()
{
    bek = 0;
}

internal static void fixupMemoryHomophonic()
{
    thisScoreHomophonic = double.PositiveInfinity;
}

internal static void setBestScoreToInfinityHomophonic()
{
    bestScoreHomophonic = thisScoreHomophonic;
}

internal static void resetHomophonicDefaults()
{
}

internal static void restoreHomophonicIni()
{
}

internal static void setHomophonicUseWalls()
{
    useWhiteSpaceBoundariesHomophonic = false;
}

internal static void setHomophonicKeywordLength()
{
    useKeyWordSearchHomophonic = false;
}

internal static void setHomophonicKeywordIterations()
{
    keyWordIterationsHomophonic = -1;
}

internal static void setHomophonicKeywordCryptographicAlpha()
{
    letterIterationsHomophonic = 26;
}

internal static unsafe CHomophonic* initCHomophonic(CHomophonic* c)
{
    return c;
}

internal static unsafe void freeCHomophonic(CHomophonic* c)
{
}

internal static unsafe void homophonicDecode(CHomophonic *c, int *cipherPtr)
{
	// converts homophonic cipher position numbers to lowercase plaintext letters
    int column, j;
    int number;
    // The output buffer's address is read from the int at byte offset 24 of c.
    sbyte* text = (sbyte*)*((int*)((int)c + 24));
    
    for (j = 0; j < *((int*)c) / 2; j++)   // (*c / 2) is the expected length of the plaintext
    {
        // cipherPtr holds one int per plaintext letter.
        number = *((int *)(j * 4 + (int)cipherPtr));
        // Numbers fall in blocks of 25: 1..25 is column 0, 26..50 is column 1, and so on.
        column = (number - 1) / 25;
        // This turns a number into its column's key shift plus its position in the block, where
        // the shift is the int at byte offset 4+4*column. Example: shift 3 and number 30 give
        // column 1 and position 5, so 3-25+30 = 8.
        number = (*((int *)(column * 4 + (int)c +4)) - column * 25) + number;
        // Values above 25 wrap back into 1..25, for example 27 becomes 2.
        if (number > 25)
            number = number - 25;

        int offset;
        // Adding 96 maps 1..9 to 'a'..'i'. From 10 on, one more is added, so 10 gives 'k' and 25
        // gives 'z', and 'j' is never produced.
        if (number < 10)
            offset = 0;
        else
            offset = 1;

        *text = (sbyte) (number + offset + 96);
        text++;
    }
    *text = 0;
}

internal static unsafe void initGlobalsHomophonic()
{
    beo = 0;
}

internal static unsafe void initGlobalsHomophonicToBestKeyFound()
{
    bem = 0;
}

internal static unsafe void initGlobalsHomophonicOnThisRun()
{
    bek = 0;
}

internal static unsafe long timeIncompleteColumnar(long* _Time)
{
    return _time64(_Time);
}

internal static void fixupMemoryIncompleteColumnar()
{
    thisScoreIncompleteColumnar = double.PositiveInfinity;
}

/// <summary>
/// Run fixupMemoryIncompleteColumnar first for the best score to start at infinity.
/// </summary>
internal static void setBestScoreToInfinityIncompleteColumnar()
{
    bestScoreIncompleteColumnar = thisScoreIncompleteColumnar;
}

internal static void resetIncompleteColumnarDefaults()
{
}

internal static void restoreIncompleteColumnarIni()
{
}

internal static void setIncompleteColumnarNumberAssumptions()
{
    numberAssumptionsIncompleteColumnar = 32;
}

internal static void setIncompleteColumnarUseWalls()
{
    useWhiteSpaceBoundariesIncompleteColumnar = false;
}

internal static void setIncompleteColumnarKeywordLength()
{
    useKeyWordSearchIncompleteColumnar = false;
}

internal static void setIncompleteColumnarKeywordIterations()
{
    keyWordIterationsIncompleteColumnar = -1;
}

internal static void setIncompleteColumnarKeywordCryptographicAlpha()
{
    letterIterationsIncompleteColumnar = 26;
}

internal static unsafe CIncompleteCol* initCIncompleteCol(CIncompleteCol* c)
{
    return c;
}

internal static unsafe void freeCIncompleteCol(CIncompleteCol* c)
{
}

/// <summary>
/// Copies the cipher to unmanaged memory, with its pointer at int 264 and its length at int 0. It
/// allocates a plaintext buffer at int 263 and a table of per-length buffers at int 260. For each
/// candidate key length it sets up the column sizes and searches by brute force or hill climbing; a
/// user keyword goes to the known-keyword search instead. Everything is freed before returning.
/// </summary>
internal static unsafe void incompleteColumnarSolver(CIncompleteCol * c, string originalCipher,
                         int period, string userKeyword)
{
    *(((int*)c) + 8) = 0;

    // With period at most 50, the index k in the bands at int offsets 60, 110 and 160, which are
    // 50 ints apart, stays inside its own band.
    if (period > 50)
    {
        MessageBox.Show("Keylength too long\nMaximum length is 50\n",
        "Incomplete Columnar Solver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
    }

    int j;
    int k, m, n, maxkeylength;
    sbyte** pp;
    void* cipherVal;
    void* pcipher;
    int en;
    uint to, size;
    int temp, kStep, tries;
    int keyLength;
    int buffer;
    System.IntPtr cipherptr;

    cipherptr = Marshal.StringToHGlobalAnsi(originalCipher);
    cipherVal = cipherptr.ToPointer();
    *(((int*)c) + 264) = (int) cipherVal;
    pcipher = cipherVal;
    if (*((sbyte*) pcipher) != 0)
        do
        {
            pcipher = (void*)((int)pcipher + 1);
        }
        while (*((sbyte*)pcipher) != 0);
    // en is the byte length of the ANSI copy, not counting the terminator.
    en = (((int)pcipher) - ((int)cipherVal));
    *((int*)c) = en;
    *(((int*)c) + 263) = (int)allocateMemory((uint)(en + 1));

    *(((int*)c) + 8) = 0;
 	beginSolve();

    // A positive period tests only that length, with 10000 tries. Zero or less tests the option
    // range from minimum to maximum, with 20 tries.
    if (period > 0)
    {
        n = period;
        maxkeylength = period;
        tries = 10000;
    }
    else
    {
        n = CryptoCrack.Options.getDefaultMinKeywordLength();
		maxkeylength = CryptoCrack.Options.getDefaultMaxKeywordLength();

        tries = 20;
    }

    // The same saturation as in gromarkColumnOrder protects the size of the table of
    // maxkeylength+1 pointers.
    if ((uint)(maxkeylength + 1) <= 1073741823u)
        size = (uint)(maxkeylength + 1) * 4u;
    else
        size = 0xffffffff;


    // pp has one slot per key length from 0 to maxkeylength.
    pp = (sbyte**)allocateMemory(size);

    j = 0;
    if (0 < maxkeylength + 1)
        do
        {
            // Each buffer holds cipher length / n + 2 bytes, where n is the smallest length
            // tested. That fits the longest column at any tested length plus a terminator: 26
            // letters with n = 5 give 7 bytes for a longest column of 6.
            buffer = (int)allocateMemory((uint)(*((int*)c) / n + 2));
            *(((int*)pp) + j) = buffer;
            j++;
        }
        while (j < maxkeylength + 1);

    *(((int*)c) + 260) = (int)pp;
    *(bool*)((byte*)c + 36) = CryptoCrack.Options.getDefaultLowerCasePlaintext();
    *(((int*)c) + 7) = 0;

    // The current key length lives at int offset 1 and steps from n up to maxkeylength.
    if (userKeyword.Length == 0)
    {
        *(((int*)c) + 1) = n;
        if (n <= maxkeylength)
        {
            do
            {
                // Once the solver stops, the loop still steps through the remaining lengths
                // without testing any of them.
                if (isSolverRunning())
                {
                    keyLength = *(((int*)c) + 1);
                    // Only lengths that leave a remainder are tested, so every tested length has
                    // both long and short columns.
                    if (*((int*)c) % keyLength != 0)
                    {
                        setStatusText("Testing key length " + Convert.ToString(keyLength));
                        m = (*(((int*)c) + 1));         // first key element to be permuted
                        to = (uint)*((int*)c);          // length of cipher
                        // Example: 26 letters and key length 5 give short columns of 5 at int 2
                        // and long columns of 6 at int 3. kStep = 1 long column goes to int 4 and
                        // 4 short columns to int 5.
                        temp = ((int)to / m);

                        *(((int*)c) + 2) = temp;
                        *(((int*)c) + 3) = temp + 1;

                        kStep = ((int)to % m);
                        *(((int*)c) + 4) = kStep;
                        *(((int*)c) + 5) = (m - kStep);
                        // The identity permutation is written at int offset 60, one entry per key
                        // position.
                        for (k = 0; k < *(((int*)c) + 1); ++k)
                        {
                            *(((int*)c) + (60+k)) = k;
                        }

                        // Short keys get every permutation through incompleteColumnarSearchBruteForce, starting from the identity
                        // held at int offset 110. Longer keys use hill climbing instead, because
                        // the number of permutations grows factorially.
                        if (*(((int*)c) + 1) <= CryptoCrack.Options.getDefaultMaxBruteForceKeyLen())
                        {
                            setSearchMethodText("Brute force search");
                            for (k = 0; k < *(((int*)c) + 1); ++k)
                            {
                                *(((int*)c) + (110+k)) = k;
                            }
                            incompleteColumnarSearchBruteForce(c, ((int*)c) + 110, 0, *(((int*) c) + 1));
                        }
                        else
                        {
                            setSearchMethodText("Hill climbing search");
                            incompleteColumnarSearchHillClimbing(c, tries);
                        }
                    }
                }
                *(((int*)c) + 1) = *(((int*)c) + 1) + 1;
            }
            while ((*(((int*)c) + 1)) <= maxkeylength);
        }
        setSearchMethodText("");
    }
    else
    if (!hasValidCharacters(userKeyword, 1) && !hasValidCharacters(userKeyword, 2))
    {
        // A keyword is rejected only when both hasValidCharacters checks fail.
        MessageBox.Show(string.Concat(string.Concat("Keyword '", userKeyword), 
		"' contains invalid characters\n" +
        "for this type of cipher.\nKeyword must contain all numbers or letters."),
        "Incomplete Columnar Cipher", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
    else
    {
        // The keyword is uppercased first. Afterwards int 8, which was zeroed on entry, is set to
        // 1 and progress shows 1.
        incompleteColumnarSearchGivenKnownKeyword(c, userKeyword.ToUpper());
        *(((int*)c) + 8) = 1;
        setProgressValue(1);
    }

    // The cipher pointer is read back from int 264 so the same block is passed to FreeHGlobal.
    System.IntPtr freecipherptr = new IntPtr(*(((int *)c) + 264));
    Marshal.FreeHGlobal(freecipherptr);
    endSolve();
    // Each per-length buffer is freed and its slot zeroed, then the table itself. Finally the
    // plaintext buffer is freed and int 263 cleared.
    for (j = 0; j < maxkeylength + 1; j++)
    {
        freeMemory((void*)*(((int*)pp) + j));
        *(((int*)pp) + j) = 0;
    }

    freeMemory(pp);
    freeMemory((void*)*(((int*)c) + 263));
    *(((int*)c) + 263) = 0;
}

/// <summary>
/// Copies the first (int 1 of c) entries of columnKey into the band at int offset 160, then
/// exchanges the entries at posn and posn2. The exchange repeats len-posn times, so the pair ends
/// swapped when that count is odd and unchanged when it is even. Example: posn 2 and len 5 give
/// three swaps, so the pair ends swapped.
/// </summary>
internal static unsafe void incompleteColumnarSwapColumns(CIncompleteCol* c, int* columnKey, int posn,
		    int posn2, int len)
{
    int count;
    int l = 0;
    int temp;
    {
	   if (0 < *(((int*)c)+1))
	       do
	       {
		   *(((int*)c)+160+l) = *(((int*)columnKey)+l);
		   l++;
	       }
	       while (l < *(((int*)c)+1));
    }

    if (posn < len)
    {
       // count starts positive because posn < len, so the uint cast only tests count != 0.
       for (count = len - posn; (uint)count>0; --count)
       {
          temp = *(((int*)c) + 160 + posn);
          *(((int*)c) + 160 + posn) = *(((int*)c) + 160 + posn2);
          *(((int*)c) + 160 + posn2) = temp;
       }
    }
}

internal static unsafe void initGlobalsIncompleteColumnar()
{
    beo = 0;
}

internal static unsafe void initGlobalsIncompleteColumnarToBestKeyFound()
{
    bem = 0;
}

internal static unsafe void initGlobalsIncompleteColumnarOnThisRun()
{
    bek = 0;
}

internal static unsafe void initGlobalsIncompleteColumnarKeyWordSave()
{
    bjw = 0;
}

internal static unsafe void initGlobalsIncompleteColumnarKeyWordA()
{
    bjs = 0;
}

internal static unsafe void initGlobalsIncompleteColumnarKeyWordN()
{
    bjo = 0;
}

internal static unsafe void initGlobalsIncompleteColumnarKeyWordCount()
{
    bjk = 0;
}

internal static void fixupMemoryInterruptedKey()
{
    thisScoreInterruptedKey = double.PositiveInfinity;
}

internal static void setBestScoreToInfinityInterruptedKey()
{
    bestScoreInterruptedKey = thisScoreInterruptedKey;
}

internal static void resetInterruptedKeyDefaults()
{
}

internal static void restoreInterruptedKeyIni()
{
}

internal static void setInterruptedKeyUseWalls()
{
    useWhiteSpaceBoundariesInterruptedKey = false;
}

internal static void setInterruptedKeyKeywordLength()
{
    useKeyWordSearchInterruptedKey = false;
}

internal static void setInterruptedKeyKeywordIterations()
{
    keyWordIterationsInterruptedKey = -1;
}

internal static void setInterruptedKeyKeywordCryptographicAlpha()
{
    letterIterationsInterruptedKey = 26;
}

internal static unsafe CInterruptedKey* initCInterruptedKey(CInterruptedKey* c)
{
    return c;
}

internal static unsafe void freeCInterruptedKey(CInterruptedKey* c)
{
}


/// <summary>
/// For each key length it reads the NonPat file and then the Patt file from the dictionary folder,
/// passing each word, cut to 8 characters, to interruptedKeyTryKeyword. It stops at every level as soon as isSolverRunning returns
/// false.
/// </summary>
internal static unsafe void interruptedKeySearchDictionary(CInterruptedKey * c, int minKeyLength,
                         int maxKeyLength)
{
    int keyLength;
    string[] nonPatParts;
    string[] pattParts;
    string fileName;
    int filenum = 0;
    int pass;
    string[] lines;
    int lineIndex;
    bool pattern = false;

    System.Text.Encoding encoding = System.Text.Encoding.Default;

    // The progress maximum is the word count over the whole length range, matching filenum, which
    // counts words across all files.
    setProgressMaximum(countDictionaryWords(minKeyLength, maxKeyLength, true, true));

    string dwdp = CryptoCrack.Options.getDefaultDictionaryPath();
	string mname = getKeywordLanguage();
    keyLength = minKeyLength;

    // pattern flips after each pass, so every length reads NonPat first and Patt second. After two
    // flips it is false again for the next length.
    while (keyLength <= maxKeyLength)
    {
        *(((int*)c) + 5) = keyLength;
        for (pass = 0; pass < 2; pass++)
        {
            if (pattern)
            {
                pattParts = new string[6];
                pattParts[0] = dwdp;
                pattParts[1] = "\\";
				pattParts[2] = mname;
                pattParts[3] = "\\Patt";
                pattParts[4] = Convert.ToString(keyLength);
                pattParts[5] = ".txt";
                fileName = string.Concat(pattParts);
            }
            else
            {
                nonPatParts = new string[6];
                nonPatParts[0] = dwdp;
                nonPatParts[1] = "\\";
	    		nonPatParts[2] = mname;
                nonPatParts[3] = "\\NonPat";
                nonPatParts[4] = Convert.ToString(keyLength);
                nonPatParts[5] = ".txt";
                fileName = string.Concat(nonPatParts);
            }
            setStatusText(fileName);

			// A missing file is skipped, but pattern still flips, so the next pass reads the other
			// file.
			if (System.IO.File.Exists(fileName) && isSolverRunning())
			{	
                System.IO.FileStream stream = System.IO.File.OpenRead(fileName);
                try
                {
                    // Encoding.Default decodes with the system's ANSI code page.
                    lines = System.IO.File.ReadAllLines(fileName, encoding);
                    lineIndex = lines.GetLowerBound(0);
                    while (lineIndex <= lines.GetUpperBound(0))
                    {
                        string word;
                        word = lines[lineIndex];
                        if (word.Length > 8)
                        {
                            word = word.Substring(0, 8);
                        }
                        interruptedKeyTryKeyword(c, word);
                        filenum++;
                        // filenum - filenum/10*10 is filenum % 10, so the progress bar and message
                        // pump run after every tenth word.
                        if ((filenum - filenum / 10 * 10) == 0)
                        {
                            setProgressValue(filenum);
                            Application.DoEvents();
                        }
	                    if (!isSolverRunning()) break;
                        lineIndex++;
                    }
                }
                finally
                {
                    if (stream != null)
                    {
                        ((IDisposable)stream).Dispose();
                    }
                }
            }

	        if (!isSolverRunning()) break;

	        pattern = !pattern;
        }
		if (!isSolverRunning()) break;
        keyLength++;
    }

    setStatusText("");
    // This final update shows the exact count, which the every-tenth updates can miss.
    setProgressValue(filenum);
    Application.DoEvents();
}

internal static unsafe void initGlobalsInterruptedKey()
{
    beo = 0;
}
internal static unsafe void initGlobalsInterruptedKeyToBestKeyFound()
{
    bem = 0;
}

internal static unsafe void initGlobalsInterruptedKeyOnThisRun()
{
    bek = 0;
}

internal static unsafe void initGlobalsInterruptedKeyKeyWordSave()
{
    bjw = 0;
}

internal static unsafe void initGlobalsInterruptedKeyKeyWordA()
{
    bjs = 0;
}

internal static unsafe void initGlobalsInterruptedKeyKeyWordN()
{
    bjo = 0;
}

internal static unsafe void initGlobalsInterruptedKeyKeyWordCount()
{
    bjk = 0;
}

internal static void tht()
{
    cfu = false;
}

internal static void thu()
{
    cfs = false;
}

internal static void thv()
{
    cfq = double.PositiveInfinity;
}

/// <summary>
/// cfo takes cfq, which thv sets to infinity, so thv has to run first for cfo to start at infinity.
/// </summary>
internal static void thw()
{
    cfo = cfq;
}

internal static void thx()
{
}

internal static void thy()
{
}

internal static void thz()
{
    cfi = 32;
}

internal static void fixupMemoryKeyphrase()
{
    thisScoreKeyphrase = double.PositiveInfinity;
}

internal static void setBestScoreToInfinityKeyphrase()
{
    bestScoreKeyphrase = thisScoreKeyphrase;
}

internal static void resetKeyphraseDefaults()
{
}

internal static void restoreKeyphraseIni()
{
}

internal static void setKeyphraseUseWalls()
{
    useWhiteSpaceBoundariesKeyphrase = false;
}

internal static void setKeyphraseKeywordLength()
{
    useKeyWordSearchKeyphrase = false;
}

internal static void setKeyphraseKeywordIterations()
{
    keyWordIterationsKeyphrase = -1;
}

internal static void setKeyphraseKeywordCryptographicAlpha()
{
    letterIterationsKeyphrase = 26;
}

internal static unsafe CKeyPhrase* initCKeyPhrase(CKeyPhrase* c)
{
    return c;
}

internal static unsafe void freeCKeyPhrase(CKeyPhrase* c)
{
}

/// <summary>
/// Keeps only uppercase letters and spaces, with '=' treated as a space, and copies the words
/// split at the spaces into words, which must have room for them.
/// </summary>
internal static unsafe void keyphraseSplitWords(CKeyPhrase *c, string originalCipher, string[] words)
{
    // '=' becomes a space before filtering, so it splits words like a space does.
    originalCipher = originalCipher.Replace('=', ' ');
    string cipherWord = "";
	int baseIndex = 0;
    if (0 < originalCipher.Length)
        do
        {
            // Only 'A'..'Z' (65..90) and spaces are kept, so "AB,C D" becomes "ABC D".
            if (((originalCipher[baseIndex] >= 65) && (originalCipher[baseIndex] <= 90)) || (originalCipher[baseIndex] == ' '))
                cipherWord = cipherWord + originalCipher[baseIndex];

	        baseIndex = baseIndex + 1;
        }
        while (baseIndex < originalCipher.Length);
    char[] Delimiters = " ".ToCharArray();
    // Consecutive spaces yield empty strings, so "HI  THERE" gives "HI", "" and "THERE". CopyTo
    // throws if words is too short.
    cipherWord.Split(Delimiters).CopyTo(words, 0);
}

/// <summary>
/// Appends each dictionary word that keyphraseWordMatches matches to row wordNumber of dictionaryList, using the
/// running counter at byte offset 32 of c as the column. The array must have room for every match
/// across both files.
/// </summary>
internal static unsafe void keyphraseFindDictionaryWords(CKeyPhrase* c, string cipherWord,
                         int wordNumber, System.Array dictionaryList)
{

    int j;
    int filecount = 0;
    int idx = 0;
    string[] nonPatParts;
    bool pattern = false;
    string[] pattParts;
    string[] lines;
    string fileName;
    int pass;

    // Files come from the plaintext language's folder under the dictionary path, named NonPat or
    // Patt plus the cipher word's length.
    string dwdp = getPlaintextLanguage();
   
    string mnom = CryptoCrack.Options.getDefaultDictionaryPath();
    // As in interruptedKeySearchDictionary, the NonPat file is read before the Patt file.
    for (pass = 0; pass < 2; pass++)
    {
        if (pattern)
        {
            pattParts = new string[6];
            pattParts[0] = mnom;
            pattParts[1] = "\\";
            pattParts[2] = dwdp;
            pattParts[3] = "\\Patt";
            pattParts[4] = Convert.ToString(cipherWord.Length);
            pattParts[5] = ".txt";
            fileName = string.Concat(pattParts);
        }
        else
        {
            nonPatParts = new string[6];
            nonPatParts[0] = mnom;
            nonPatParts[1] = "\\";
            nonPatParts[2] = dwdp;
            nonPatParts[3] = "\\NonPat";
            nonPatParts[4] = Convert.ToString(cipherWord.Length);
            nonPatParts[5] = ".txt";
            fileName = string.Concat(nonPatParts);
        }
        setStatusText(fileName);
        if (System.IO.File.Exists(fileName))
        {
            System.IO.FileStream stream = System.IO.File.OpenRead(fileName);
            try
            {
                // This overload of File.ReadAllLines decodes as UTF-8, unlike the Encoding.Default
                // read in interruptedKeySearchDictionary.
                lines = System.IO.File.ReadAllLines(fileName);
                j = lines.GetLowerBound(0);
                while (j <= lines.GetUpperBound(0))
                {
                    if (keyphraseWordMatches(c, cipherWord, lines[j]))
                    {
                        // The counter is not reset here, so it keeps growing across calls until
                        // something else writes byte offset 32.
                        filecount = *((int*)((int)c + 32));
                        idx = filecount;
                        *((int*)((int)c + 32)) = filecount + 1;
                        dictionaryList.SetValue(lines[j], wordNumber, idx);
                    }
                    j++;
                }
            }
            finally
            {
                if (stream != null)
                {
                    ((IDisposable)stream).Dispose();
                }
            }
        }
        pattern = !pattern;
    }
}

/// <summary>
/// Clears validWordLengths to null, then sets index n to 1 for each word length n found after
/// splitting on spaces and punctuation.
/// </summary>
internal static void keyphraseMarkWordLengths(string cipher, System.Array validWordLengths)
{
    for (int val = validWordLengths.GetLowerBound(0); val <= validWordLengths.GetUpperBound(0); val++)
    {
        validWordLengths.SetValue(null, val);
    }
    // Example: "IT'S A TEST." splits into "IT", "S", "A", "TEST" and "". That marks lengths 2, 1
    // and 4, and the empty piece is skipped.
    char[] Delimiters = " !'(),-.:;?*=\"".ToCharArray();
    string[] wordarray = cipher.Split(Delimiters);
    int lowerBound = 0;
    if (lowerBound <= wordarray.GetUpperBound(0))
    {
        do
        {
            // A word longer than the array's upper bound makes SetValue throw.
            if (wordarray[lowerBound].Length > 0)
                validWordLengths.SetValue(1, wordarray[lowerBound].Length);
            lowerBound++;
        }
        while (lowerBound <= wordarray.GetUpperBound(0));
    }
}

internal static unsafe void initGlobalsKeyphrase()
{
    beo = 0;
}

internal static unsafe void initGlobalsKeyphraseToBestKeyFound()
{
    bem = 0;
}
internal static unsafe void initGlobalsKeyphraseOnThisRun()
{
    bek = 0;
}

internal static void twd()
{
    cgp = false;
}

internal static void twe()
{
    cgn = false;
}

internal static void twf()
{
    chd = double.PositiveInfinity;
}

internal static void twg()
{
    chb = chd;
}

internal static void twh()
{
}

internal static void twi()
{
}

internal static void twj()
{
    cgv = 32;
}

internal static void twk()
{
    cgt = false;
}

internal static void twl()
{
    cgr = false;
}

internal static unsafe long timeMonomeDinome(long* _Time)
{
    return _time64(_Time);
}

internal static void txl()
{
    thisScoreMonomeDinome = double.PositiveInfinity;
}

/// <summary>
/// Run txl first for bestScoreMonomeDinome to start at infinity.
/// </summary>
internal static void txm()
{
    bestScoreMonomeDinome = thisScoreMonomeDinome;
}

internal static void txn()
{
}

internal static void txo()
{
}

internal static void setMonomeDinomeNumberAssumptions()
{
    numberAssumptionsMonomeDinome = 32;
}

internal static void setMonomeDinomeUseWalls()
{
    useWhiteSpaceBoundariesMonomeDinome = false;
}

internal static void tyf()
{
    useKeyWordSearchMonomeDinome = false;
}

internal static void tyg()
{
    keyWordIterationsMonomeDinome = -1;
}

internal static void tyh()
{
    letterIterationsMonomeDinome = 26;
}

internal static unsafe CMonomeDinome* initCMonomeDinome(CMonomeDinome *c)
{
    return c;
}

internal static unsafe void freeCMonomeDinome(CMonomeDinome *c)
{
}


/// <summary>
/// Keeps 100 result records of 2056 bytes each, in descending fitness order. Record i holds
/// plaintext at byte i*2056+16 (2001 bytes), key at +2017 (50 bytes) and fitness at +2068. The int
/// at offset 2 of c mirrors the fitness of record 99, the lowest kept.
/// </summary>
internal static unsafe void monomeDinomeInsertBestResult(CMonomeDinome* c, sbyte* plain, sbyte* key, int fitness)
{
    int i4;
    sbyte* bestAddr;
    sbyte* copyAddress;
    sbyte* temp;
    sbyte curPlainChar;
    sbyte ch;
    int offset;
    bool isDuplicate = false;

    // Fitness below the lowest kept one is rejected at once. Equal fitness can enter.
    if (fitness >= *(((int*)c) + 2))
    {
        // i4 ends as the slot for the new result; if it stays at 100, nothing is inserted.
        i4 = 100;
        bestAddr = ((sbyte*)c) + 205612;
        // 205612 is 99*2056+2068, the fitness of record 99. The walk moves up one record at a time
        // while the stored fitness does not exceed the new one. Example: fitnesses 50, 40, 30 in
        // records 97..99 and new fitness 45 stop with i4 = 98.
        while (*((int*)bestAddr) <= fitness)
        {
            curPlainChar = *(bestAddr - 2052);

            ch = *plain;
            if (curPlainChar >= ch)
            {
                offset = 0;
                do
                {
                    if (curPlainChar > ch)
                        break;
                    // Reaching a zero while the bytes still match means both strings ended
                    // together. The walked record holds identical plaintext, and the new result is
                    // dropped.
                    if (curPlainChar == 0)
                    {
                        isDuplicate = true;
                        break;
                    }

                    ++offset;
                    curPlainChar = *(bestAddr - 2052 + offset);
                    ch = *(plain + offset);
                }
                while (curPlainChar >= ch);
            }
            --i4;
            bestAddr -= 2056;
            if (i4 <= 0)
                break;
        }
        // Records i4..98 move down one place, from the bottom up, dropping record 99. The new
        // result then goes into record i4.
        if ((!isDuplicate) && (i4 < 100))
        {
            // 201504 is 98*2056+16, the plaintext of record 98. Adding 2056 reaches the same field
            // one record lower.
            copyAddress = ((sbyte*)c) + 201504;
            for (int m = 99; m >= i4; --m)
            {
                temp = copyAddress;
                if (*copyAddress != 0)
                {
                    do
                    {
                        temp++;
                    }
                    while (*temp != 0);
                }

	            // A source record with empty plaintext is not copied.
	            if (temp - copyAddress != 0)
	            {
		            // The copy limits 2001 and 50 match the plaintext and key field widths.
		            strcpy_s(copyAddress + 2056, 2001, copyAddress);
		            strcpy_s(copyAddress + 4057, 50, copyAddress + 2001);
		            *((int*)(copyAddress + 4108)) = *((int*)(copyAddress + 2052));
	            }
                // The copy from record 0 into record 1 is the last one, so the walk never steps
                // before record 0.
                if (m == 1)
                    break;
                copyAddress -= 2056;
            }
            temp = ((sbyte*)c) + (i4 * 2056);

            // The threshold at int offset 2 is then refreshed from record 99's fitness.
            strcpy_s(temp + 16, 2001, plain);
            strcpy_s(temp + 2017, 50, key);
            *((int*)(temp + 2068))  = fitness;
            *(((int*)c) + 2) = *((int*)(((sbyte*)c) + 205612));
        }
    }
}

/// <summary>
/// Blanks the plaintext's first byte, the key's first byte and the fitness of all 100 records. It
/// then sets chp to false and zeroes the threshold, so the next insert accepts any non-negative
/// fitness.
/// </summary>
internal static unsafe void monomeDinomeClearBestResults(CMonomeDinome* c)
{
	int j=100;
	CMonomeDinome * best;

	// The walk is anchored on record 0's key field (byte 2017). The plaintext lies 2001 bytes
	// before it and the fitness 51 bytes after it.
	best = (CMonomeDinome *)((int)c+2017);
	do
	{
		*( (sbyte*)best - 2001 )= 0;
		*((sbyte*)best)      = 0;
		*((int*)((sbyte*)best + 51)) = 0;
        best = (CMonomeDinome*)((int)best + 2056);
        j--;
	}
	while (j > 0);
	chp = false;
	*((int*)c+2) = 0;
}

/// <summary>
/// Decodes digit ciphertext up to the length in the int at offset 0 of c. A digit other than row1
/// or row2 maps through position straight into key. row1 or row2 followed by a digit d selects
/// key[position[d]+8] or key[position[d]+16]. The plaintext is lowercased at the end.
/// </summary>
internal static unsafe void monomeDinomeDecode(CMonomeDinome *c, sbyte *cipher, sbyte *key,  sbyte *plain,
                         int *position, int row1, int row2)
{
	sbyte *cipherp;
	int cipherindex=0;
	cipherp = cipher;
	int j;
	for (j=0; j< *((int*)c); )
	{
		int index;

		// Characters outside '0'..'9', such as spaces, are skipped without producing output.
		index = *(cipher + j)-48;
		if (index < 0 || index > 9)
		{
			j++;
			continue;
		}
		// Example: with row1 = 2, the pair "25" produces key[position[5]+8]. If row1 or row2 is
		// the last character, decoding stops there.
		if (index == row1)
		{
			j++;
			if (j >= *((int*)c))
				break;
			cipherp = cipher + j;
			if (*cipherp < 48 || *cipherp > 57)
			{
				// If a non-digit follows row1, both characters are skipped.
				j++;
				continue;
			}
			index = *(position + (*cipherp - 48)) + 8;
		}
		else
		if (index == row2)
		{
			j++;
			if (j >= *((int*)c))
				break;
			cipherp = cipher + j;
			if (*cipherp < 48 || *cipherp > 57)
			{
				// The same skip applies after row2.
				j++;
				continue;
			}
			index = *(position + (*cipherp - 48)) + 16;
		}
		else
			index = *((int*)position + index);	

		*(plain + cipherindex) = *(key + index);
		cipherindex++;
		j++;
	}
	*(plain + cipherindex) = 0;

	sbyte* ptext = plain;
	if (*plain != 0) {
		do {
			ptext++;
		}
		while (*ptext != 0);
	}
	// count is the decoded length, and _strlwr_s gets room for the terminator as well.
	int count = (((int)ptext) - ((int)plain));
	_strlwr_s( plain, (uint)(count +1) );		// convert plaintext to lower case
}

/// <summary>
/// Bubble-sorts the first (int 1 of c) columns of bestMatch by row 0 in descending order, moving
/// rows 1 and 2 with it. Comparisons parse ToString, so row 0 must hold integer text.
/// </summary>
internal static unsafe void monomeDinomeSortBestMatches(CMonomeDinome* c, System.Array bestMatch)
{
    // bubble sort by fitness 2 dimensional array
    int j;
    for (int k = 0; k < *(((int*)c) + 1); k = k + 1)
    {
        for (j = 0; j < *(((int*)c) + 1) - k - 1; j = j + 1)
        {
            if (Convert.ToInt32(bestMatch.GetValue(0, j + 1).ToString()) > Convert.ToInt32(bestMatch.GetValue(0, j).ToString()))
            {
                // Rows 1 and 2 are written back as ToString strings, while row 0 keeps its
                // original objects.
                string temp = bestMatch.GetValue(2, j + 1).ToString();
                object temp3 = bestMatch.GetValue(0, j + 1);
                
                bestMatch.SetValue(bestMatch.GetValue(0, j), 0, j + 1);
                bestMatch.SetValue(temp3, 0, j);

                string temp2 = bestMatch.GetValue(1, j + 1).ToString();
                bestMatch.SetValue(bestMatch.GetValue(1, j), 1, j + 1);
                bestMatch.SetValue(temp2, 1, j);
                bestMatch.SetValue(bestMatch.GetValue(2, j), 2, j + 1);
                bestMatch.SetValue(temp, 2, j);
            }
        }
    }
}
}
}
