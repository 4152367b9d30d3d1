// Declarations for the cipher sections of Module1 that nothing in the program reaches (see the README):
// their engine types, per-cipher globals and missing core routines. They are built, not offered.
using System;

namespace CryptoCrack
{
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

	internal static class a
	{
		internal struct ge { }
		internal struct jv { }
	}

	internal unsafe partial class Module1
	{
		internal struct CSlidefair
		{
			internal int agxf;
			internal sbyte* agxg;
			internal int agxh;
			internal sbyte* agxi;
			internal bool agxj;
			internal sbyte* agxk;
		}

		internal struct CSwagman
		{
			internal int agvx;
			internal int agvy;
			internal int agvz;
			internal sbyte* agwa;
			internal sbyte* agwb;
		}

		internal struct CTest { }

		// per-cipher globals (int)
		internal static int bek, bem, beo, bestKeyA, bestKeyAGlobalSave, bestKeyN, bjk, bjo, bjs, bjw;
		internal static int cct, ccv, cdj, cdl, cdz, ceb, ceh, ces, ceu, cfi;
		internal static int cfx, cfz, cgv, chh, chj, chq, cor, cot, cph, cpj;
		internal static int cpx, cpz, cqr, cqt, crh, crj, cry, csa, csp, csr;
		internal static int ctg, cti, ctx, ctz, cub, cvc, cve, cvt, cvv, cxn;
		internal static int cxp, czq, czs, dax, daz, dbb, dbp, dbr, keyWordA, keyWordCount;
		internal static int keyWordGlobalSave, keyWordIterations, keyWordIterationsMyszkowski, keyWordIterationsNicodemus, keyWordIterationsNihilistSubstitution, keyWordIterationsNihilistTransposition, keyWordIterationsNull, keyWordIterationsPatristocratSubs, keyWordIterationsPeriodic, keyWordIterationsPeriodicGromark;
		internal static int keyWordN, letterIterations, letterIterationsMyszkowski, letterIterationsNicodemus, letterIterationsNihilistSubstitution, letterIterationsNihilistTransposition, letterIterationsNull, letterIterationsPatristocratSubs, letterIterationsPeriodic, letterIterationsPeriodicGromark;
		internal static int numberAssumptionsNihilistTransposition;
		// per-cipher globals (double)
		internal static double bestScore, bestScoreMorseCode, bestScoreMyszkowski, bestScoreNicodemus, bestScoreNihilistSubstitution, bestScoreNihilistTransposition, bestScoreNull, bestScorePatristocratSubs, bestScorePeriodic, bestScorePeriodicGromark;
		internal static double cdf, cdh, cdv, cdx, cen, cep, cfe, cfg, cfo, cfq;
		internal static double cgj, cgl, chb, chd, chx, chz, cpd, cpf, cpt, cpv;
		internal static double cqj, cql, crd, crf, crt, crv, csk, csm, ctb, ctd;
		internal static double cts, ctu, cul, cun, cvo, cvq, cwf, cwh, cxf, cxh;
		internal static double cxz, cyb, dac, dae, dak, dam, dbl, dbn, dcb, dcd;
		internal static double ddy, dea, thisScore, thisScoreMorseCode, thisScoreMyszkowski, thisScoreNicodemus, thisScoreNihilistSubstitution, thisScoreNihilistTransposition, thisScoreNull, thisScorePatristocratSubs;
		internal static double thisScorePeriodic, thisScorePeriodicGromark;
		// per-cipher globals (bool)
		internal static bool ccx, ccz, cdn, cdp, ced, cef, cew, cey, cfs, cfu;
		internal static bool cgb, cgd, cgn, cgp, cgr, cgt, chl, chn, chp, cov;
		internal static bool cox, cpl, cpn, cqb, cqd, cqv, cqx, crl, crn, csc;
		internal static bool cse, cst, csv, ctk, ctm, cud, cuf, cvg, cvi, cvx;
		internal static bool cvz, cwx, cwz, cxr, cxt, czu, czw, dao, daq, dat;
		internal static bool dav, dbd, dbf, dbt, dbv, dec, dee, useKeyWordSearch, useKeyWordSearchMyszkowski, useKeyWordSearchNicodemus;
		internal static bool useKeyWordSearchNihilistSubstitution, useKeyWordSearchNihilistTransposition, useKeyWordSearchNull, useKeyWordSearchPatristocratSubs, useKeyWordSearchPeriodic, useKeyWordSearchPeriodicGromark, useWhiteSpaceBoundaries, useWhiteSpaceBoundariesMyszkowski, useWhiteSpaceBoundariesNicodemus, useWhiteSpaceBoundariesNihilistSubstitution;
		internal static bool useWhiteSpaceBoundariesNihilistTransposition, useWhiteSpaceBoundariesNull, useWhiteSpaceBoundariesPatristocratSubs, useWhiteSpaceBoundariesPeriodic, useWhiteSpaceBoundariesPeriodicGromark;

		// core search routines of these sections: missing from the first commit
		internal static void NihilistSubCheckwhiteSpaceSpread(CNihilistSubs* c, Array bestMatch)
		{
			throw new NotSupportedException();
		}
		internal static void NihilistSubPrintBestAttempt(CNihilistSubs* c, Array bestMatch)
		{
			throw new NotSupportedException();
		}
		internal static void NihilistSubSearchGivenProbableCipher(CNihilistSubs* c, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void aaut(CPollux* c, sbyte* keyword, sbyte* cipher)
		{
			throw new NotSupportedException();
		}
		internal static void abhn(CPortax* c, int period)
		{
			throw new NotSupportedException();
		}
		internal static void abhs(CPortax* c, sbyte* cipher, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void abht(CPortax* c, sbyte* cipher, int period)
		{
			throw new NotSupportedException();
		}
		internal static void adyb(sbyte* _First, sbyte* _Last, int _Ideal, std.less _Pred)
		{
			throw new NotSupportedException();
		}
		internal static void adyp(sbyte* _First, sbyte* _Last, std.less _Pred)
		{
			throw new NotSupportedException();
		}
		internal static void aelg(CRouteTrans* c, int source, int target, int width)
		{
			throw new NotSupportedException();
		}
		internal static void aelh(CRouteTrans* c, int source, int target, int width)
		{
			throw new NotSupportedException();
		}
		internal static void afml(string language)
		{
			throw new NotSupportedException();
		}
		internal static void agog(string searchMode)
		{
			throw new NotSupportedException();
		}
		internal static void agpd(int cipherLength)
		{
			throw new NotSupportedException();
		}
		internal static void agqu(Module1.CSlidefair* c)
		{
			throw new NotSupportedException();
		}
		internal static void agqz(Module1.CSlidefair* c, sbyte* cipher, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void agra(Module1.CSlidefair* c, sbyte* cipher)
		{
			throw new NotSupportedException();
		}
		internal static void ahrs(Module1.CSwagman* c, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void ahru(Module1.CSwagman* c, int blockLength)
		{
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
			throw new NotSupportedException();
		}
		internal static void nicodemusSearchGivenKnownKeyword(CNicodemus* c, sbyte* cipher, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void periodicSearchAllPorta(CPeriodic* c, int firstPeriod, int lastPeriod, int alphabetSize)
		{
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
		internal static void rgh(CHill* c, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void rgl(CHill* c)
		{
			throw new NotSupportedException();
		}
		internal static void sgj(CIncompleteCol* c, string userKeyword)
		{
			throw new NotSupportedException();
		}
		internal static void sgl(CIncompleteCol* c, int* permutation, int start, int length)
		{
			throw new NotSupportedException();
		}
		internal static void sgm(CIncompleteCol* c, int tries)
		{
			throw new NotSupportedException();
		}
		internal static void suq(CInterruptedKey* c, string word)
		{
			throw new NotSupportedException();
		}
		internal static bool tka(CKeyPhrase* c, string cipherWord, string dictionaryWord)
		{
			throw new NotSupportedException();
		}
	}
}
