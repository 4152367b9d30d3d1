// Declarations for the cipher sections of Module1 that nothing in the program reaches (see the README):
// their engine types, per-cipher globals and missing core routines. They are built, not offered.
using System;

namespace CryptoCrack
{
	/// <summary>
	/// These structs declare no fields, so by C#'s rule for empty structs each is one byte; a
	/// pointer such as CHill* or CPortax* to one can be formed and passed, but there is nothing
	/// behind it to read or write.
	/// </summary>
	internal struct CGromark { }
	internal struct CHill { }
	internal struct CHomophonic { }
	internal struct CIncompleteCol { }
	internal struct CInterruptedKey { }
	internal struct CKeyPhrase { }
	internal struct CMonomeDinome { }
	internal struct CMorbit { }
	internal struct CMorseCode { }
	internal struct CMyszkowski { }
	internal struct CNicodemus { }
	internal struct CNihilistSubs { }
	internal struct CNihilistTrans { }
	internal struct CNull { }
	internal struct CPatristocrat { }
	internal struct CPeriodic { }
	internal struct CPeriodicGromark { }
	internal struct CPhillips { }
	internal struct CPlayfair { }
	internal struct CPollux { }
	internal struct CPortax { }
	internal struct CProgressiveKey { }
	internal struct CRagbaby { }
	internal struct CRailfence { }
	internal struct CRedefence { }
	internal struct CRouteTrans { }
	internal struct CRunningKey { }
	internal struct CScoring { }
	internal struct CSeriatedPlayfair { }
	internal struct CSharedLibrary { }

	/// <summary>
	/// Its two nested structs also declare no fields, so each takes one byte whatever its name
	/// says; no character storage of any length is laid out by them.
	/// </summary>
	internal static class FixedCharArrays
	{
		internal struct Chars21000 { }
		internal struct Chars30 { }
	}

	internal unsafe partial class Module1
	{
		/// <summary>
		/// Nested in Module1, unlike the empty structs above, so code outside this class must name
		/// it Module1.CSlidefair, as the signatures below do. As a struct it gets sequential layout
		/// by default, with fields in the declared order, and it has no members that allocate or
		/// free the buffers its pointers hold.
		/// </summary>
		internal struct CSlidefair
		{
			internal int agxf;
			/// <summary>
			/// Copying a CSlidefair copies only this address, so both copies then point at the same
			/// cipher bytes, and a write through one is seen through the other.
			/// </summary>
			internal sbyte* slidefairCipher;
			internal int slidefairCipherType;
			internal sbyte* slidefairPlaintext;
			internal bool slidefairLowerCasePlaintext;
			internal sbyte* slidefairKey;
		}

		/// <summary>
		/// Holds swagmanTotalKeys beside agvx and agvz and two sbyte pointers; as with CSlidefair,
		/// copying the struct copies the addresses and not the bytes they point at.
		/// </summary>
		internal struct CSwagman
		{
			internal int agvx;
			internal int swagmanTotalKeys;
			internal int agvz;
			internal sbyte* swagmanCipher;
			internal sbyte* agwb;
		}

		/// <summary>
		/// CTest has no fields either; being nested, it is Module1.CTest outside this class and a
		/// different type from any top-level struct.
		/// </summary>
		internal struct CTest { }

		// per-cipher globals (int)
		internal static int bek, bem, beo, bestKeyA, bestKeyAGlobalSave, bestKeyN, bjk, bjo, bjs, bjw;
		/// <summary>
		/// Static fields start at 0 and are shared by every call and every thread in the process,
		/// so a read before any store yields 0 and a store made for one search is what the next
		/// search reads.
		/// </summary>
		internal static int letterIterationsHill, keyWordIterationsHill, letterIterationsHomophonic, keyWordIterationsHomophonic, letterIterationsIncompleteColumnar, keyWordIterationsIncompleteColumnar, numberAssumptionsIncompleteColumnar, letterIterationsInterruptedKey, keyWordIterationsInterruptedKey, cfi;
		internal static int letterIterationsKeyphrase, keyWordIterationsKeyphrase, cgv, letterIterationsMonomeDinome, keyWordIterationsMonomeDinome, numberAssumptionsMonomeDinome, letterIterationsPhillips, keyWordIterationsPhillips, letterIterationsPlayfair, keyWordIterationsPlayfair;
		internal static int letterIterationsPollux, keyWordIterationsPollux, letterIterationsPortax, keyWordIterationsPortax, letterIterationsProgressiveKey, keyWordIterationsProgressiveKey, letterIterationsQuagmire, keyWordIterationsQuagmire, letterIterationsRagbaby, keyWordIterationsRagbaby;
		internal static int letterIterationsRailfence, keyWordIterationsRailfence, numberAssumptionsRedefence, letterIterationsRedefence, keyWordIterationsRedefence, letterIterationsRouteTransposition, keyWordIterationsRouteTransposition, letterIterationsRunningKey, keyWordIterationsRunningKey, letterIterationsSeriatedPlayfair;
		internal static int keyWordIterationsSeriatedPlayfair, letterIterationsSlidefair, keyWordIterationsSlidefair, numberAssumptionsSwagman, letterIterationsSwagman, keyWordIterationsSwagman, letterIterationsTest, keyWordIterationsTest, keyWordA, keyWordCount;
		internal static int keyWordGlobalSave, keyWordIterations, keyWordIterationsMyszkowski, keyWordIterationsNicodemus, keyWordIterationsNihilistSubstitution, keyWordIterationsNihilistTransposition, keyWordIterationsNull, keyWordIterationsPatristocratSubs, keyWordIterationsPeriodic, keyWordIterationsPeriodicGromark;
		internal static int keyWordN, letterIterations, letterIterationsMyszkowski, letterIterationsNicodemus, letterIterationsNihilistSubstitution, letterIterationsNihilistTransposition, letterIterationsNull, letterIterationsPatristocratSubs, letterIterationsPeriodic, letterIterationsPeriodicGromark;
		internal static int numberAssumptionsNihilistTransposition;
		// per-cipher globals (double)
		internal static double bestScore, bestScoreMorseCode, bestScoreMyszkowski, bestScoreNicodemus, bestScoreNihilistSubstitution, bestScoreNihilistTransposition, bestScoreNull, bestScorePatristocratSubs, bestScorePeriodic, bestScorePeriodicGromark;
		/// <summary>
		/// Doubles start at 0.0; each cipher has its own bestScore and thisScore pair, so storing a
		/// score for one cipher leaves every other cipher's pair untouched.
		/// </summary>
		internal static double bestScoreHill, thisScoreHill, bestScoreHomophonic, thisScoreHomophonic, bestScoreIncompleteColumnar, thisScoreIncompleteColumnar, bestScoreInterruptedKey, thisScoreInterruptedKey, cfo, cfq;
		internal static double bestScoreKeyphrase, thisScoreKeyphrase, chb, chd, bestScoreMonomeDinome, thisScoreMonomeDinome, bestScorePhillips, thisScorePhillips, bestScorePlayfair, thisScorePlayfair;
		internal static double bestScorePollux, thisScorePollux, bestScorePortax, thisScorePortax, bestScoreProgressiveKey, thisScoreProgressiveKey, bestScoreQuagmire, thisScoreQuagmire, bestScoreRagbaby, thisScoreRagbaby;
		internal static double bestScoreRailfence, thisScoreRailfence, bestScoreRedefence, thisScoreRedefence, bestScoreRouteTransposition, thisScoreRouteTransposition, bestScoreRunningKey, thisScoreRunningKey, bestScoreScoring, thisScoreScoring;
		internal static double bestScoreSeriatedPlayfair, thisScoreSeriatedPlayfair, bestScoreSlidefair, thisScoreSlidefair, dak, dam, bestScoreSwagman, thisScoreSwagman, bestScoreTest, thisScoreTest;
		internal static double ddy, dea, thisScore, thisScoreMorseCode, thisScoreMyszkowski, thisScoreNicodemus, thisScoreNihilistSubstitution, thisScoreNihilistTransposition, thisScoreNull, thisScorePatristocratSubs;
		internal static double thisScorePeriodic, thisScorePeriodicGromark;
		// per-cipher globals (bool)
		internal static bool useKeyWordSearchHill, useWhiteSpaceBoundariesHill, useKeyWordSearchHomophonic, useWhiteSpaceBoundariesHomophonic, useKeyWordSearchIncompleteColumnar, useWhiteSpaceBoundariesIncompleteColumnar, useKeyWordSearchInterruptedKey, useWhiteSpaceBoundariesInterruptedKey, cfs, cfu;
		/// <summary>
		/// Bools start false, so every useKeyWordSearch and useWhiteSpaceBoundaries flag is off
		/// until something assigns it.
		/// </summary>
		internal static bool useKeyWordSearchKeyphrase, useWhiteSpaceBoundariesKeyphrase, cgn, cgp, cgr, cgt, useKeyWordSearchMonomeDinome, useWhiteSpaceBoundariesMonomeDinome, chp, useKeyWordSearchPhillips;
		internal static bool useWhiteSpaceBoundariesPhillips, useKeyWordSearchPlayfair, useWhiteSpaceBoundariesPlayfair, useKeyWordSearchPollux, useWhiteSpaceBoundariesPollux, useKeyWordSearchPortax, useWhiteSpaceBoundariesPortax, useKeyWordSearchProgressiveKey, useWhiteSpaceBoundariesProgressiveKey, useKeyWordSearchQuagmire;
		internal static bool useWhiteSpaceBoundariesQuagmire, useKeyWordSearchRagbaby, useWhiteSpaceBoundariesRagbaby, useKeyWordSearchRailfence, useWhiteSpaceBoundariesRailfence, useKeyWordSearchRedefence, useWhiteSpaceBoundariesRedefence, useKeyWordSearchRouteTransposition, useWhiteSpaceBoundariesRouteTransposition, useKeyWordSearchRunningKey;
		internal static bool useWhiteSpaceBoundariesRunningKey, useKeyWordSearchScoring, useWhiteSpaceBoundariesScoring, useKeyWordSearchSeriatedPlayfair, useWhiteSpaceBoundariesSeriatedPlayfair, useKeyWordSearchSlidefair, useWhiteSpaceBoundariesSlidefair, dao, daq, dat;
		internal static bool dav, useKeyWordSearchSwagman, useWhiteSpaceBoundariesSwagman, useKeyWordSearchTest, useWhiteSpaceBoundariesTest, dec, dee, useKeyWordSearch, useKeyWordSearchMyszkowski, useKeyWordSearchNicodemus;
		internal static bool useKeyWordSearchNihilistSubstitution, useKeyWordSearchNihilistTransposition, useKeyWordSearchNull, useKeyWordSearchPatristocratSubs, useKeyWordSearchPeriodic, useKeyWordSearchPeriodicGromark, useWhiteSpaceBoundaries, useWhiteSpaceBoundariesMyszkowski, useWhiteSpaceBoundariesNicodemus, useWhiteSpaceBoundariesNihilistSubstitution;
		internal static bool useWhiteSpaceBoundariesNihilistTransposition, useWhiteSpaceBoundariesNull, useWhiteSpaceBoundariesPatristocratSubs, useWhiteSpaceBoundariesPeriodic, useWhiteSpaceBoundariesPeriodicGromark;

		// core search routines of these sections: their bodies are not part of the program, so each throws
		internal static void NihilistSubCheckwhiteSpaceSpread(CNihilistSubs* c, Array bestMatch)
		{
			// Throws NotSupportedException on every call without reading c or bestMatch, so a null
			// pointer or a null Array still ends in this exception and not in a
			// NullReferenceException; a caller must catch it or not call this.
			throw new NotSupportedException();
		}
		internal static void NihilistSubPrintBestAttempt(CNihilistSubs* c, Array bestMatch)
		{
			// The throw comes before any output, so no partial attempt is printed when this is
			// called.
			throw new NotSupportedException();
		}
		internal static void NihilistSubSearchGivenProbableCipher(CNihilistSubs* c, string userKeyword)
		{
			// userKeyword is never examined; null, empty or any other text all end in the same
			// NotSupportedException.
			throw new NotSupportedException();
		}
		internal static void polluxSearchGivenKnownKeyword(CPollux* c, sbyte* keyword, sbyte* cipher)
		{
			// Neither keyword nor cipher is dereferenced, so null or stale pointers passed here
			// cause no memory access.
			throw new NotSupportedException();
		}
		internal static void portaxSearchPeriod(CPortax* c, int period)
		{
			// No range check on period runs first: 0, negative and very large values all throw the
			// same exception.
			throw new NotSupportedException();
		}
		internal static void portaxSearchGivenKnownKeyword(CPortax* c, sbyte* cipher, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void portaxSearchProbableKeyword(CPortax* c, sbyte* cipher, int period)
		{
			throw new NotSupportedException();
		}
		internal static void _Sort(sbyte* _First, sbyte* _Last, int _Ideal, std.less _Pred)
		{
			// Even an empty range, with _First equal to _Last, throws; the bytes between the
			// pointers are never reordered and _Pred is never called.
			throw new NotSupportedException();
		}
		internal static void pop_heap(sbyte* _First, sbyte* _Last, std.less _Pred)
		{
			// The bytes between _First and _Last are left exactly as they were, since the throw
			// comes before any element moves.
			throw new NotSupportedException();
		}
		internal static void aelg(CRouteTrans* c, int source, int target, int width)
		{
			// source, target and width are neither checked nor used, so every combination of
			// values throws.
			throw new NotSupportedException();
		}
		internal static void aelh(CRouteTrans* c, int source, int target, int width)
		{
			throw new NotSupportedException();
		}
		internal static void afml(string language)
		{
			// Any language string, null or empty included, throws before anything is switched.
			throw new NotSupportedException();
		}
		internal static void setSearchMethodText(string searchMode)
		{
			// The exception comes before any change, so whatever search method text was shown
			// before stays on screen.
			throw new NotSupportedException();
		}
		internal static void agpd(int cipherLength)
		{
			// A cipherLength of zero or less gets no special case; it throws like any other value.
			throw new NotSupportedException();
		}
		internal static void slidefairSearchBruteforce(Module1.CSlidefair* c)
		{
			// The CSlidefair fields are never read here, so a struct with unset pointers is
			// accepted just as a filled one, and both throw.
			throw new NotSupportedException();
		}
		internal static void slidefairSearchGivenKnownKeyword(Module1.CSlidefair* c, sbyte* cipher, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void slidefairSearchProbableKeyword(Module1.CSlidefair* c, sbyte* cipher)
		{
			throw new NotSupportedException();
		}
		internal static void swagmanSearchGivenKnownKeyword(Module1.CSwagman* c, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void swagmanSearchBlockSize(Module1.CSwagman* c, int blockLength)
		{
			// blockLength is not validated; every value, including 0, throws.
			throw new NotSupportedException();
		}
		internal static void morbitSearchKnownKeyword(CMorbit* c, sbyte* key)
		{
			throw new NotSupportedException();
		}
		internal static void myszkowskiSearchGivenKnownKeyword(CMyszkowski* c, sbyte* cipher, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void myszkowskiSearchPeriod(CMyszkowski* c, int period)
		{
			throw new NotSupportedException();
		}
		internal static void myszkowskiSearchProbableKeyword(CMyszkowski* c, sbyte* cipher, int period)
		{
			throw new NotSupportedException();
		}
		internal static void nicodemusSearchCipherType(CNicodemus* c, sbyte* cipher, int cipherType)
		{
			// cipherType is not matched against anything, so an unknown type throws the same
			// NotSupportedException as a known one.
			throw new NotSupportedException();
		}
		internal static void nicodemusSearchGivenKnownKeyword(CNicodemus* c, sbyte* cipher, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void periodicSearchAllPorta(CPeriodic* c, int firstPeriod, int lastPeriod, int alphabetSize)
		{
			// firstPeriod may exceed lastPeriod and alphabetSize may be 0: no loop runs, so
			// neither case behaves differently from any other call.
			throw new NotSupportedException();
		}
		internal static void periodicSearchBruteforce(CPeriodic* c, int firstPeriod, int lastPeriod, int alphabetSize)
		{
			throw new NotSupportedException();
		}
		internal static void periodicSearchGivenKnownKeyword(CPeriodic* c, int cipherType, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void rgc(CHill* c, int keyLength)
		{
			throw new NotSupportedException();
		}
		internal static void rgg(CHill* c)
		{
			throw new NotSupportedException();
		}
		internal static void hillSearchGivenKnownKeyword(CHill* c, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void rgl(CHill* c)
		{
			throw new NotSupportedException();
		}
		internal static void incompleteColumnarSearchGivenKnownKeyword(CIncompleteCol* c, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void incompleteColumnarSearchBruteForce(CIncompleteCol* c, int* permutation, int start, int length)
		{
			// The permutation pointer is never read and start is not compared with length, so a
			// start greater than length throws the same way.
			throw new NotSupportedException();
		}
		internal static void incompleteColumnarSearchHillClimbing(CIncompleteCol* c, int tries)
		{
			// A tries of 0 does not return early; it throws like any positive count.
			throw new NotSupportedException();
		}
		internal static void interruptedKeyTryKeyword(CInterruptedKey* c, string word)
		{
			throw new NotSupportedException();
		}
		internal static bool keyphraseWordMatches(CKeyPhrase* c, string cipherWord, string dictionaryWord)
		{
			// Declared to return bool but never returns, so no caller gets true or false from it,
			// only NotSupportedException.
			throw new NotSupportedException();
		}
	}
}
