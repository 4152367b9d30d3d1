using System;

namespace CryptoCrack
{
	/// <summary>
	/// The word trie that Module1.loadWordTrie builds and Module1.scorePlaintext scores with.
	/// </summary>
	internal static class Globals
	{
		internal static int[,] Trie;
	}
}
