using System;

namespace CryptoCrack
{
	/// <summary>
	/// The word trie that Module1.afmq builds and Module1.afms scores with.
	/// </summary>
	internal static class Globals
	{
		internal static int[,] Trie;
	}
}
