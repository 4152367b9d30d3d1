/*
 * Sorting and heap helpers over signed-byte arrays, setting resets for several solvers, a letter
 * trie that scores plaintext by the dictionary words it holds, and route-grid steps, flips and a
 * rotation. The solver state they share lives in static fields. Several reset methods write the
 * same counters, so whichever runs last decides their value. Each fixupMemory method must run
 * before its setBestScoreToInfinity partner, which only copies the current score into the best
 * score. loadWordTrie must fill Globals.Trie before scorePlaintext, longestWordAt or
 * bruteForceScore read it. solvingFlag, set by beginSolve or setSolving and cleared by stopSolving
 * or endSolve, is the flag polishKeywords polls to stop early.
 */
using System;
using System.Runtime.InteropServices;

namespace CryptoCrack
{
	internal unsafe partial class Module1
	{
		/// <summary>
		/// Sorts a median-of-three, or a median of three medians, into _Mid, comparing byte values
		/// with &lt;; _Last is the last element itself, and _Med3 dereferences it.
		/// </summary>
		internal static unsafe void _Median(sbyte* _First, sbyte* _Mid, sbyte* _Last, std.less _Pred)
		{
			int count = (int)(_Last - _First);
			// Above 40 bytes the pivot is taken from nine samples. For count 48, step is 6: the
			// three groups are at 0/6/12, mid-6/mid/mid+6 and 36/42/48, and their middles then go
			// through one more _Med3.
			if (count > 40)
			{
				int step = (count + 1) / 8;
				_Med3(_First, _First + step, _First + step * 2, _Pred);
				_Med3(_Mid - step, _Mid, _Mid + step, _Pred);
				sbyte* upper = _Last - step;
				_Med3(_Last - step * 2, upper, _Last, _Pred);
				_Med3(_First + step, _Mid, upper, _Pred);
			}
			else
			{
				_Med3(_First, _Mid, _Last, _Pred);
			}
		}
		/// <summary>
		/// Writes the first int of each source into the two 4-byte halves of the pair and returns
		/// the pair, so the call can be chained.
		/// </summary>
		internal static unsafe std.pair* pair(std.pair* c, sbyte** _Val1, sbyte** _Val2)
		{
			*(int*)c = *(int*)_Val1;
			*(int*)((byte*)c + 4) = *(int*)_Val2;
			return c;
		}
		internal static unsafe int* _Dist_type(sbyte* value)
		{
			return null;
		}
		internal static unsafe sbyte* _Val_type(sbyte* value)
		{
			return null;
		}
		/// <summary>
		/// Turns a heap on [_First, _Last) into ascending order. Each pop_heap moves the current
		/// top to the end of the shrinking range; n bytes take n-1 pops, so 5 bytes take 4.
		/// </summary>
		internal static unsafe void _Sort_heap(sbyte* _First, sbyte* _Last, std.less _Pred)
		{
			int count = (int)(_Last - _First);
			if (count > 1)
			{
				int remaining = count;
				do
				{
					pop_heap(_First, _Last, _Pred);
					_Last--;
					remaining--;
				}
				while (remaining > 1);
			}
		}
		/// <summary>
		/// Insertion sort on [_First, _Last) using &lt;. Each byte is inserted into the sorted
		/// prefix before it.
		/// </summary>
		internal static unsafe void _Insertion_sort1(sbyte* _First, sbyte* _Last, std.less _Pred, sbyte* valueType)
		{
			if (_First == _Last)
			{
				return;
			}
			for (sbyte* next = _First + 1; next != _Last; next++)
			{
				sbyte* hole = next;
				sbyte value = *next;
				// A byte smaller than the first is placed at the front, and the whole prefix
				// shifts up one place in a single block move of count bytes.
				if (value < *_First)
				{
					int count = (int)(next - _First);
					memmove((void*)(next - count + 1), (void*)_First, (uint)count);
					*_First = value;
				}
				else
				{
					sbyte* previous = next;
					// This walk has no bounds check. Here *_First is not greater than value, so
					// the walk stops at _First at the latest.
					while (true)
					{
						previous--;
						sbyte item = *previous;
						if (!(value < item))
						{
							break;
						}
						*hole = item;
						hole = previous;
					}
					*hole = value;
				}
			}
		}
		/// <summary>
		/// Sorts the three bytes in place into ascending order. For 3, 1, 2 the first swap gives 1,
		/// 3, 2, and the second branch gives 1, 2, 3.
		/// </summary>
		internal static unsafe void _Med3(sbyte* _First, sbyte* _Mid, sbyte* _Last, std.less _Pred)
		{
			sbyte middle = *_Mid;
			sbyte first = *_First;
			if (middle < first)
			{
				*_Mid = first;
				*_First = middle;
			}
			sbyte last = *_Last;
			if (last < *_Mid)
			{
				*_Last = *_Mid;
				*_Mid = last;
				first = *_First;
				if (last < first)
				{
					*_Mid = first;
					*_First = last;
				}
			}
		}
		/// <summary>
		/// Sifts down from _Hole to a leaf, always following the larger child, then floats *_Val
		/// back up no higher than the starting hole. The range is the first _Bottom bytes, ordered
		/// by &lt; so that larger bytes rise.
		/// </summary>
		internal static unsafe void _Adjust_heap(sbyte* _First, int _Hole, int _Bottom, sbyte* _Val, std.less _Pred)
		{
			int top = _Hole;
			int child = _Hole * 2 + 2;
			while (child < _Bottom)
			{
				if (_First[child] < _First[child - 1])
				{
					child--;
				}
				_First[_Hole] = _First[child];
				_Hole = child;
				child = child * 2 + 2;
			}
			// When child equals _Bottom, the node has only a left child, the last element, which
			// fills the hole.
			if (child == _Bottom)
			{
				_First[_Hole] = _First[_Bottom - 1];
				_Hole = _Bottom - 1;
			}
			int hole = _Hole;
			int parent = (_Hole - 1) / 2;
			while (top < hole)
			{
				sbyte item = _First[parent];
				if (!(item < *_Val))
				{
					break;
				}
				_First[hole] = item;
				hole = parent;
				parent = (parent - 1) / 2;
			}
			_First[hole] = *_Val;
		}
		/// <summary>
		/// Moves the count bytes of [_First, _Last) so that they end just before _Dest, and returns
		/// the start of the moved block.
		/// </summary>
		internal static unsafe sbyte* _Move_backward(sbyte* _First, sbyte* _Last, sbyte* _Dest)
		{
			int count = (int)(_Last - _First);
			sbyte* destination = _Dest - count;
			memmove((void*)destination, (void*)_First, (uint)count);
			return destination;
		}
		/// <summary>
		/// Floats *_Val up from _Hole toward _Top while the parent at (hole-1)/2 is smaller, then
		/// stores it in the final hole.
		/// </summary>
		internal static unsafe void _Push_heap(sbyte* _First, int _Hole, int _Top, sbyte* _Val, std.less _Pred)
		{
			int parent = (_Hole - 1) / 2;
			while (_Top < _Hole)
			{
				sbyte item = _First[parent];
				if (!(item < *_Val))
				{
					break;
				}
				_First[_Hole] = item;
				_Hole = parent;
				parent = (parent - 1) / 2;
			}
			_First[_Hole] = *_Val;
		}
		internal static unsafe std._Scalar_ptr_iterator_tag _Ptr_cat(sbyte* first, sbyte* last)
		{
			return default(std._Scalar_ptr_iterator_tag);
		}
		internal static unsafe sbyte* _Move_backward(sbyte* _First, sbyte* _Last, sbyte* _Dest, std._Scalar_ptr_iterator_tag tag)
		{
			int count = (int)(_Last - _First);
			sbyte* destination = _Dest - count;
			memmove((void*)destination, (void*)_First, (uint)count);
			return destination;
		}
		/// <summary>
		/// Stores the heap top at *_Dest, then rebuilds the heap over [_First, _Last) with *_Val
		/// filling the root's hole.
		/// </summary>
		internal static unsafe void _Pop_heap(sbyte* _First, sbyte* _Last, sbyte* _Dest, sbyte* _Val, std.less _Pred, int* distanceType)
		{
			*_Dest = *_First;
			_Adjust_heap(_First, 0, (int)(_Last - _First), _Val, _Pred);
		}

		internal static unsafe void fixupMemoryRouteTransposition()
		{
			// The current score starts at positive infinity.
			// setBestScoreToInfinityRouteTransposition only copies it, so this must run first.
			thisScoreRouteTransposition = double.PositiveInfinity;
		}
		internal static unsafe void setBestScoreToInfinityRouteTransposition()
		{
			bestScoreRouteTransposition = thisScoreRouteTransposition;
		}
		internal static unsafe void resetRouteTranspositionDefaults()
		{
		}
		internal static unsafe void restoreRouteTranspositionIni()
		{
		}
		internal static unsafe void setRouteTranspositionUseWalls()
		{
			useWhiteSpaceBoundariesRouteTransposition = false;
		}
		internal static unsafe void setRouteTranspositionKeywordLength()
		{
			useKeyWordSearchRouteTransposition = false;
		}
		internal static unsafe void setRouteTranspositionKeywordIterations()
		{
			keyWordIterationsRouteTransposition = -1;
		}
		internal static unsafe void setRouteTranspositionKeywordCryptographicAlpha()
		{
			letterIterationsRouteTransposition = 26;
		}

		/// <summary>
		/// Does no set-up of its own and returns its argument unchanged.
		/// </summary>
		internal static unsafe CRouteTrans* initCRouteTrans(CRouteTrans* c)
		{
			return c;
		}
		internal static unsafe void freeCRouteTrans(CRouteTrans* c)
		{
		}

		/// <summary>
		/// Writes eight int pairs at byte offsets 8 to 68. In each pair one value is 0 and the
		/// other is 1 or -1.
		/// </summary>
		internal static unsafe void setRouteStepOffsets(CRouteTrans* c)
		{
			*(int*)((byte*)c + 8) = 0;
			*(int*)((byte*)c + 12) = 1;
			*(int*)((byte*)c + 16) = 1;
			*(int*)((byte*)c + 20) = 0;
			*(int*)((byte*)c + 24) = 0;
			*(int*)((byte*)c + 28) = -1;
			*(int*)((byte*)c + 32) = -1;
			*(int*)((byte*)c + 36) = 0;
			*(int*)((byte*)c + 40) = 1;
			*(int*)((byte*)c + 44) = 0;
			*(int*)((byte*)c + 48) = 0;
			*(int*)((byte*)c + 52) = 1;
			*(int*)((byte*)c + 56) = -1;
			*(int*)((byte*)c + 60) = 0;
			*(int*)((byte*)c + 64) = 0;
			*(int*)((byte*)c + 68) = -1;
		}
		/// <summary>
		/// Advances (row, col) one cell along a down-left diagonal. When a diagonal leaves the
		/// grid, it restarts at the next start column, and after the last column it restarts at the
		/// next start row. Byte 374 marks a pending edge step, taken only while byte 373 is also
		/// set.
		/// </summary>
		internal static unsafe void routeDiagonalStepDownLeft(CRouteTrans* c, int* startRow, int* startCol, int* row, int* col, int* width, int* height)
		{
			// The pending step moves one column right, or down one row when the right edge is
			// reached, and clears the pending mark.
			if (*(sbyte*)((byte*)c + 373) != 0 && *(sbyte*)((byte*)c + 374) != 0)
			{
				*col = *col + 1;
				if (*col >= *width)
				{
					*row = *row + 1;
					*col = *col - 1;
				}
				*(sbyte*)((byte*)c + 374) = 0;
			}
			else
			{
				*row = *row + 1;
				*col = *col - 1;
				// An off-grid diagonal restarts from the start row at the next start column.
				if (*col == -1 || *row >= *height)
				{
					*row = *startRow;
					*startCol = *startCol + 1;
					*col = *startCol;
				}
				// Once the start column passes the last column, starting points move down the last
				// column instead.
				if (*startCol >= *width)
				{
					*startRow = *startRow + 1;
					*row = *startRow;
					int lastCol = *width - 1;
					*startCol = lastCol;
					*col = lastCol;
				}
				// Landing on the left column or the bottom row flips byte 372 and marks a pending
				// edge step for the next call. In a 3-wide grid, a diagonal from row 0, col 2 goes
				// to (1,1), then to (2,0), which sets both flags.
				if (*col == 0 || *row == *height - 1)
				{
					int toggled = 0;
					if (*(sbyte*)((byte*)c + 372) == 0)
					{
						toggled = 1;
					}
					*(sbyte*)((byte*)c + 372) = (sbyte)toggled;
					*(sbyte*)((byte*)c + 374) = 1;
				}
			}
		}

		/// <summary>
		/// The mirror of routeDiagonalStepDownLeft, moving up and right. A pending mark in byte 374
		/// is taken here without checking byte 373: the step moves down one row, or right one
		/// column at the bottom.
		/// </summary>
		internal static unsafe void routeDiagonalStepUpRight(CRouteTrans* c, int* startRow, int* startCol, int* row, int* col, int* width, int* height)
		{
			if (*(sbyte*)((byte*)c + 374) != 0)
			{
				*row = *row + 1;
				int nextRow = *row;
				if (nextRow >= *height)
				{
					*row = nextRow - 1;
					*col = *col + 1;
				}
				*(sbyte*)((byte*)c + 374) = 0;
			}
			else
			{
				*row = *row - 1;
				*col = *col + 1;
				int nextCol = *col;
				// Leaving through the top row or the right column restarts at the next start row,
				// in the start column.
				if (*row == -1 || nextCol >= *width)
				{
					*startRow = *startRow + 1;
					*row = *startRow;
					*col = *startCol;
				}
				int gridHeight = *height;
				// Once the start row passes the bottom, the start stays on the last row and moves
				// one column right.
				if (*startRow >= gridHeight)
				{
					*startRow = gridHeight - 1;
					*row = gridHeight - 1;
					*startCol = *startCol + 1;
					*col = *startCol;
				}
				// Landing on the top row or the last column flips byte 372 and marks the next step
				// as an edge step.
				if (*row == 0 || *col == *width - 1)
				{
					int toggled = 0;
					if (*(sbyte*)((byte*)c + 372) == 0)
					{
						toggled = 1;
					}
					*(sbyte*)((byte*)c + 372) = (sbyte)toggled;
					*(sbyte*)((byte*)c + 374) = 1;
				}
			}
		}

		/// <summary>
		/// Works on four consecutive grid indexes from baseGrid. The last call starts from baseGrid
		/// + 2, which the second call was given, so the three calls must keep this order.
		/// </summary>
		internal static unsafe void buildRouteGridVariants(CRouteTrans* c, int baseGrid, int width)
		{
			aelg(c, baseGrid, baseGrid + 1, width);
			int secondGrid = baseGrid + 2;
			aelh(c, baseGrid, secondGrid, width);
			aelg(c, secondGrid, baseGrid + 3, width);
		}

		internal static unsafe void initGlobalsRunningKey()
		{
			beo = 0;
		}
		internal static unsafe void initGlobalsRunningKeyToBestKeyFound()
		{
			bem = 0;
		}
		internal static unsafe void initGlobalsRunningKeyOnThisRun()
		{
			bek = 0;
		}

		/// <summary>
		/// Sets the running-key current score to positive infinity. It must run before
		/// setBestScoreToInfinityRunningKey copies that score.
		/// </summary>
		internal static unsafe void fixupMemoryRunningKey()
		{
			thisScoreRunningKey = double.PositiveInfinity;
		}
		internal static unsafe void setBestScoreToInfinityRunningKey()
		{
			bestScoreRunningKey = thisScoreRunningKey;
		}
		internal static unsafe void resetRunningKeyDefaults()
		{
		}
		internal static unsafe void restoreRunningKeyIni()
		{
		}
		internal static unsafe void setRunningKeyUseWalls()
		{
			useWhiteSpaceBoundariesRunningKey = false;
		}
		internal static unsafe void setRunningKeyKeywordLength()
		{
			useKeyWordSearchRunningKey = false;
		}
		internal static unsafe void setRunningKeyKeywordIterations()
		{
			keyWordIterationsRunningKey = -1;
		}
		internal static unsafe void setRunningKeyKeywordCryptographicAlpha()
		{
			letterIterationsRunningKey = 26;
		}

		internal static unsafe CRunningKey* initCRunningKey(CRunningKey* c)
		{
			return c;
		}
		internal static unsafe void freeCRunningKey(CRunningKey* c)
		{
		}

		/// <summary>
		/// The int at byte offset 20 chooses the letter rule: 0 to 3 map to the four periodic
		/// letter functions, and any other value yields 0.
		/// </summary>
		internal static unsafe sbyte runningKeyDecodeLetter(CRunningKey* c, sbyte cipher, sbyte key)
		{
			sbyte result = 0;
			switch (*(int*)((byte*)c + 20))
			{
			case 0:
				result = periodicVigenereLetter(cipher, key);
				break;
			case 1:
				result = periodicBeaufortLetter(cipher, key);
				break;
			case 2:
				result = periodicVariantLetter(cipher, key);
				break;
			case 3:
				result = periodicPortaLetter(cipher, key);
				break;
			}
			return result;
		}

		internal static unsafe void initGlobalsScoring()
		{
			beo = 0;
		}
		internal static unsafe void initGlobalsScoringToBestKeyFound()
		{
			bem = 0;
		}
		internal static unsafe void initGlobalsScoringOnThisRun()
		{
			bek = 0;
		}
		internal static unsafe void initGlobalsScoringKeyWordSave()
		{
			bjw = 0;
		}
		internal static unsafe void initGlobalsScoringKeyWordA()
		{
			bjs = 0;
		}
		internal static unsafe void initGlobalsScoringKeyWordN()
		{
			bjo = 0;
		}
		internal static unsafe void initGlobalsScoringKeyWordCount()
		{
			bjk = 0;
		}

		/// <summary>
		/// Sets the scoring current score to positive infinity. It must run before
		/// setBestScoreToInfinityScoring copies that score.
		/// </summary>
		internal static unsafe void fixupMemoryScoring()
		{
			thisScoreScoring = double.PositiveInfinity;
		}
		internal static unsafe void setBestScoreToInfinityScoring()
		{
			bestScoreScoring = thisScoreScoring;
		}
		internal static unsafe void resetScoringDefaults()
		{
		}
		internal static unsafe void restoreScoringIni()
		{
		}
		internal static unsafe void setScoringUseWalls()
		{
			useWhiteSpaceBoundariesScoring = false;
		}
		internal static unsafe void setScoringKeywordLength()
		{
			useKeyWordSearchScoring = false;
		}
		internal static unsafe void initTrieNoChild()
		{
			trieNoChild = -1;
		}
		internal static unsafe void initTrieWordEnd()
		{
			trieWordEnd = 26;
		}
		internal static unsafe CScoring* initCScoring(CScoring* c)
		{
			return c;
		}
		internal static unsafe void freeCScoring(CScoring* c)
		{
		}

		/// <summary>
		/// Builds Globals.Trie from the dictionary files of the given language, for word lengths 3
		/// to 30. For each length, the NonPat file is read first, then the Patt file, and missing
		/// files are skipped.
		/// </summary>
		internal static unsafe void loadWordTrie(string language)
		{
			bool isPattern = false;
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			// The trie has 1,000,000 nodes of 27 ints. Columns 0-25 hold child node indexes and
			// start as trieNoChild, meaning no child. Column trieWordEnd is the end-of-word flag and starts at 0.
			Globals.Trie = new int[1000000, 27];
			for (int i = Globals.Trie.GetLowerBound(0); i <= Globals.Trie.GetUpperBound(0); i++)
			{
				for (int j = Globals.Trie.GetLowerBound(1); j <= Globals.Trie.GetUpperBound(1); j++)
				{
					Globals.Trie.SetValue(trieNoChild, i, j);
				}
				Globals.Trie.SetValue(0, i, trieWordEnd);
			}
			// Rows 0 to 25 are the roots, one for each first letter, so the first free node is row
			// 26.
			trieNextFreeNode = 26;
			for (int k = 3; k <= 30; k++)
			{
				for (int i = 0; i < 2; i++)
				{
					string fileName;
					if (isPattern)
					{
						fileName = string.Concat(new string[]
						{
							defaultDictionaryPath,
							"\\",
							language,
							"\\Patt",
							Convert.ToString(k),
							".txt"
						});
					}
					else
					{
						fileName = string.Concat(new string[]
						{
							defaultDictionaryPath,
							"\\",
							language,
							"\\NonPat",
							Convert.ToString(k),
							".txt"
						});
					}
					if (System.IO.File.Exists(fileName))
					{
						using (System.IO.FileStream fileStream = System.IO.File.OpenRead(fileName))
						{
							string[] lines = System.IO.File.ReadAllLines(fileName);
							for (int line = lines.GetLowerBound(0); line <= lines.GetUpperBound(0); line++)
							{
								// An empty line holds no word; a word takes at most one new node a letter, so it is added
								// only while that many nodes are free.
								if (lines[line].Length > 0 && trieNextFreeNode + lines[line].Length < Globals.Trie.GetUpperBound(0))
								{
									addWordToTrie(lines[line].ToLower());
								}
							}
						}
					}
					// isPattern flips after each pass, so for every k the inner loop reads NonPat
					// k, then Patt k.
					isPattern = !isPattern;
				}
			}
		}

		/// <summary>
		/// The first letter selects a root row directly. Each later letter either follows an
		/// existing child or takes the next free node from trieNextFreeNode. Letters outside a-z are skipped, so
		/// "don't" is stored as "dont". A word whose first character is not a-z is not added at
		/// all.
		/// </summary>
		internal static unsafe void addWordToTrie(string wrd)
		{
			// Only lowercase a to z are found; loadWordTrie lowercases each line before calling.
			// wrd must not be empty, since Substring(0, 1) needs one character.
			string alphabet = "abcdefghijklmnopqrstuvwxyz";
			string letter = wrd.Substring(0, 1);
			int index = alphabet.IndexOf(letter);
			if (index != -1)
			{
				int node = index;
				// A one-letter word marks its own root row as a word end.
				if (wrd.Length == 1)
				{
					Globals.Trie.SetValue(1, index, trieWordEnd);
				}
				else
				{
					for (int i = 1; i < wrd.Length; i++)
					{
						letter = wrd.Substring(i, 1);
						index = alphabet.IndexOf(letter);
						if (index != -1)
						{
							if ((int)Globals.Trie.GetValue(node, index) == trieNoChild)
							{
								Globals.Trie.SetValue(trieNextFreeNode, node, index);
								trieNextFreeNode = trieNextFreeNode + 1;
							}
							node = (int)Globals.Trie.GetValue(node, index);
						}
					}
					// If every later letter is outside a to z, node is still the root row, so that
					// row is marked as a word end.
					Globals.Trie.SetValue(1, node, trieWordEnd);
				}
			}
		}

		/// <summary>
		/// Scores text held as a NUL-terminated string. At each position it takes the longest trie
		/// word that starts there. A word of more than two letters adds the square of its length,
		/// less the misses counted since the last word. Positions that start no word at all count
		/// as misses, and any misses left at the end are subtracted.
		/// </summary>
		internal static unsafe int scorePlaintext(sbyte* plain)
		{
			sbyte* end = plain;
			if (*plain != 0)
			{
				do
				{
					end++;
				}
				while (*end != 0);
			}
			int length = (int)(end - plain);
			int position = 0;
			int misses = 0;
			int score = 0;
			// With "the" and "cat" in the trie, "thecat" scores 9 + 9 = 18. "qthe", where q starts
			// no word, counts one miss, then scores 9 - 1 = 8.
			while (position < length)
			{
				int wordLength = longestWordAt(length, position, plain);
				if (wordLength > 2)
				{
					score = wordLength * wordLength - misses + score;
					misses = 0;
					position = wordLength + position;
				}
				else
				{
					// A match of one or two letters advances one place without counting a miss.
					// Only a position that starts no word counts as a miss.
					position++;
					if (wordLength == 0)
					{
						misses++;
					}
				}
			}
			return score - misses;
		}

		/// <summary>
		/// Returns the length of the longest trie word starting at plain[n], reading no further
		/// than buf_len. It returns 0 when the byte there is not a to z, or when no prefix ends a
		/// word.
		/// </summary>
		internal static unsafe int longestWordAt(int buf_len, int n, sbyte* plain)
		{
			int node = plain[n] - 97;
			if ((uint)node <= 25u)
			{
				// A single letter counts as length 1 only when its root row is marked as a word
				// end; otherwise longest starts at 0.
				int longest = Globals.Trie[node, trieWordEnd];
				int length = 1;
				n++;
				while (n < buf_len)
				{
					int letter = plain[n] - 97;
					// The match stops at the first non-letter or at a letter with no child node.
					// longest keeps the last length that ended a word.
					if ((uint)letter > 25u || Globals.Trie[node, letter] == trieNoChild)
					{
						break;
					}
					length++;
					node = Globals.Trie[node, letter];
					if (Globals.Trie[node, trieWordEnd] == 1)
					{
						longest = length;
					}
					n++;
				}
				return longest;
			}
			return 0;
		}

		internal static unsafe void initGlobalsSeriatedPlayfair()
		{
			beo = 0;
		}
		internal static unsafe void initGlobalsSeriatedPlayfairToBestKeyFound()
		{
			bem = 0;
		}
		internal static unsafe void initGlobalsSeriatedPlayfairOnThisRun()
		{
			bek = 0;
		}
		internal static unsafe long timeSeriatedPlayfair(long* _Time)
		{
			return _time64(_Time);
		}

		/// <summary>
		/// Sets the seriated Playfair current score to positive infinity. It must run before
		/// setBestScoreToInfinitySeriatedPlayfair copies that score.
		/// </summary>
		internal static unsafe void fixupMemorySeriatedPlayfair()
		{
			thisScoreSeriatedPlayfair = double.PositiveInfinity;
		}
		internal static unsafe void setBestScoreToInfinitySeriatedPlayfair()
		{
			bestScoreSeriatedPlayfair = thisScoreSeriatedPlayfair;
		}
		internal static unsafe void resetSeriatedPlayfairDefaults()
		{
		}
		internal static unsafe void restoreSeriatedPlayfairIni()
		{
		}
		internal static unsafe void setSeriatedPlayfairUseWalls()
		{
			useWhiteSpaceBoundariesSeriatedPlayfair = false;
		}
		internal static unsafe void setSeriatedPlayfairKeywordLength()
		{
			useKeyWordSearchSeriatedPlayfair = false;
		}
		internal static unsafe void setSeriatedPlayfairKeywordIterations()
		{
			keyWordIterationsSeriatedPlayfair = -1;
		}
		internal static unsafe void setSeriatedPlayfairKeywordCryptographicAlpha()
		{
			letterIterationsSeriatedPlayfair = 26;
		}
		internal static unsafe CSeriatedPlayfair* initCSeriatedPlayfair(CSeriatedPlayfair* c)
		{
			return c;
		}
		internal static unsafe void freeCSeriatedPlayfair(CSeriatedPlayfair* c)
		{
		}

		/// <summary>
		/// Returns false when any pair of letters across a block holds two equal letters, and true
		/// otherwise, including for empty text. Each block of 2*period letters pairs its first
		/// half, letter by letter, with its second half.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool isSeriatedPlayfairCipher(sbyte* cipher, int period)
		{
			sbyte* current = cipher;
			sbyte* end = cipher;
			if (*cipher != 0)
			{
				do
				{
					end++;
				}
				while (*end != 0);
			}
			int length = (int)(end - cipher);
			int position = 0;
			if (length > 0)
			{
				// Blocks starting at or before this position are complete.
				int fullBlockLimit = length - period * 2;
				do
				{
					int half;
					if (position <= fullBlockLimit)
					{
						half = period;
					}
					else
					{
						// A short last block uses half its remaining letters on each side. For
						// length 10 and period 3, the first block compares 0-2 with 3-5, and the
						// last compares 6-7 with 8-9. With an odd remainder, the final letter is
						// left unpaired.
						half = length % (period * 2) / 2;
					}
					for (int i = 0; i < half; i++)
					{
						if (*current == *(current + half))
						{
							return false;
						}
						current++;
					}
					// After the half letters of the first half, skipping period letters moves
					// current to the start of the next block.
					current += period;
					position += period * 2;
				}
				while (position < length);
			}
			return true;
		}
		/// <summary>
		/// Copies the letters, as isalpha judges them, from the first n bytes of plain into the
		/// buffer at byte offset 56, then NUL-terminates it; n is the int at offset 4. The buffer
		/// needs room for up to n + 1 bytes.
		/// </summary>
		internal static unsafe void seriatedPlayfairFilterPlaintext(CSeriatedPlayfair* c, sbyte* plain)
		{
			sbyte* input = plain;
			sbyte* output = *(sbyte**)((byte*)c + 56);
			int i = 0;
			if (*(int*)((byte*)c + 4) > 0)
			{
				do
				{
					if (isalpha(*input) != 0)
					{
						*output = *input;
						output++;
					}
					i++;
					input++;
				}
				while (i < *(int*)((byte*)c + 4));
			}
			*output = 0;
		}

		internal static unsafe void agae()
		{
			beo = 0;
		}
		internal static unsafe void agaf()
		{
			bem = 0;
		}
		internal static unsafe void agag()
		{
			bek = 0;
		}
		internal static unsafe void agah()
		{
			bjw = 0;
		}
		internal static unsafe void agaj()
		{
			bjs = 0;
		}
		internal static unsafe void agal()
		{
			bjo = 0;
		}
		internal static unsafe void agan()
		{
			bjk = 0;
		}

		internal static unsafe void stopSolving()
		{
			solvingFlag = false;
		}
		internal static unsafe void clearDictionarySearch()
		{
			dictionarySearchFlag = false;
		}
		internal static unsafe CSharedLibrary* initCSharedLibrary(CSharedLibrary* c)
		{
			return c;
		}

		internal static int agnd()
		{
			return czp;
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal static bool agne()
		{
			return cyx;
		}
		internal static void setProgressValue(int trials)
		{
			progressValue = trials;
		}
		internal static int getProgressValue()
		{
			return progressValue;
		}
		internal static void agnh([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
		{
			cyr = value;
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal static bool agni()
		{
			return cyr;
		}
		/// <summary>
		/// Frees the previous unmanaged ANSI copy before making the new one. Every setter of this
		/// kind uses the same pattern, so each field owns one HGlobal block at a time.
		/// </summary>
		internal static unsafe void setPlaintextLanguage(string language)
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)plaintextLanguageAnsi);
			plaintextLanguageAnsi = (sbyte*)(void*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(language);
		}
		internal static unsafe string getPlaintextLanguage()
		{
			return new string(plaintextLanguageAnsi);
		}
		internal static unsafe void setKeywordLanguage(string language)
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)keywordLanguageAnsi);
			keywordLanguageAnsi = (sbyte*)(void*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(language);
		}
		internal static unsafe string getKeywordLanguage()
		{
			return new string(keywordLanguageAnsi);
		}
		internal static void setRouteCount(int routes)
		{
			routeCount = routes;
		}
		internal static int getRouteCount()
		{
			return routeCount;
		}
		internal static void agnp([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool routes)
		{
			cyy = routes;
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal static bool agnq()
		{
			return cyy;
		}
		internal static unsafe void agnr(string searchedPath)
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)cyq);
			cyq = (sbyte*)(void*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(searchedPath);
		}
		internal static unsafe string agns()
		{
			return new string(cyq);
		}
		internal static unsafe void agnt(string searchedPath)
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)cyp);
			cyp = (sbyte*)(void*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(searchedPath);
		}
		internal static unsafe string agnu()
		{
			return new string(cyp);
		}
		internal static unsafe void agnv(string searchedPath)
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)cyo);
			cyo = (sbyte*)(void*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(searchedPath);
		}
		internal static unsafe string agnw()
		{
			return new string(cyo);
		}
		/// <summary>
		/// Keeps only the characters that char.IsLetter accepts, in order, then stores them as an
		/// unmanaged ANSI string that replaces and frees the previous one.
		/// </summary>
		internal static unsafe void setTip(string tip)
		{
			string text = "";
			if (tip.Length > 0)
			{
				for (int i = 0; i < tip.Length; i++)
				{
					if (char.IsLetter(tip, i))
					{
						text += tip.Substring(i, 1);
					}
				}
			}
			System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)tipAnsi);
			tipAnsi = (sbyte*)(void*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(text);
		}
		internal static unsafe sbyte* getTip()
		{
			return tipAnsi;
		}
		internal static void setProgressMaximum(int maximumValue)
		{
			progressMaximum = maximumValue;
		}
		internal static int getProgressMaximum()
		{
			return progressMaximum;
		}
		internal static int agod()
		{
			return czl;
		}
		internal static void setSolving([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSolving)
		{
			solvingFlag = isSolving;
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal static bool isSolverRunning()
		{
			return solvingFlag;
		}
		internal static void setDictionarySearch([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDictionary)
		{
			dictionarySearchFlag = isDictionary;
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal static bool isDictionarySearch()
		{
			return dictionarySearchFlag;
		}
		internal static void agos([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
		{
			cys = value;
		}
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal static bool agot()
		{
			return cys;
		}

		// Shared solver state; trieWordEnd is the end-of-word column of the word trie, trieNoChild its "no child"
		// value; the languages and the tip are unmanaged ANSI copies.
		internal static bool solvingFlag, dictionarySearchFlag, cys, cyr, cyx, cyy;
		/// <summary>
		/// trieNextFreeNode is the next unused trie row. The field values of trieWordEnd and
		/// trieNoChild match the values set by initTrieWordEnd and initTrieNoChild.
		/// </summary>
		internal static int progressMaximum, routeCount, progressValue, czl, czp, trieWordEnd = 26, trieNoChild = -1, trieNextFreeNode;
		internal static unsafe sbyte* plaintextLanguageAnsi, keywordLanguageAnsi, cyq, cyp, cyo, tipAnsi;
		// What the main window shows: the status text while a solve runs, and the best plaintext
		// with its keys once the solve returns.
		internal static string statusText = "";
		internal static string solutionText = "";

		internal static void setStatusText(string text)
		{
			statusText = text;
		}
		/// <summary>
		/// Marks a solve as running and clears progress. endSolve clears the flag, the status text
		/// and progress again.
		/// </summary>
		internal static void beginSolve()
		{
			solvingFlag = true;
			progressValue = 0;
		}
		internal static void endSolve()
		{
			solvingFlag = false;
			statusText = "";
			progressValue = 0;
		}
		/// <summary>
		/// Allocates size bytes from the unmanaged heap and zeroes them one by one, because
		/// AllocHGlobal leaves memory uninitialised. The block must be released with freeMemory.
		/// </summary>
		internal static unsafe void* allocateMemory(uint size)
		{
			byte* buffer = (byte*)Marshal.AllocHGlobal((IntPtr)(long)size).ToPointer();
			for (uint i = 0; i < size; i++)
			{
				buffer[i] = 0;
			}
			return buffer;
		}
		internal static unsafe void freeMemory(void* buffer)
		{
			Marshal.FreeHGlobal((IntPtr)buffer);
		}
		internal static void publishSolution(string plaintext, string keys)
		{
			// The plaintext and the keys are separated by one blank line.
			solutionText = plaintext + "\r\n\r\n" + keys;
		}
		// Puts the items in their next order of the lexicographic sequence: the last item smaller than
		// its successor is swapped with the last item greater than it and the items after it are
		// reversed. False, with nothing changed, when they are already in their last order.
		internal static unsafe bool nextPermutation<T>(T* items, int count) where T : unmanaged, IComparable<T>
		{
			int i, j;
			T swap;
			// For 1,3,2, i stops at 0 because 1 < 3, and j stops at 2 because 2 > 1. The swap
			// gives 2,3,1, and reversing after i gives 2,1,3. With count below 2, i starts below 0
			// and the result is false.
			for (i = count - 2; i >= 0 && items[i].CompareTo(items[i + 1]) >= 0; i--)
			{
			}
			if (i < 0)
			{
				return false;
			}
			// Comparisons with <= and >= pass over equal items, so with duplicates each distinct
			// order comes up once.
			for (j = count - 1; items[j].CompareTo(items[i]) <= 0; j--)
			{
			}
			swap = items[i];
			items[i] = items[j];
			items[j] = swap;
			for (i = i + 1, j = count - 1; i < j; i++, j--)
			{
				swap = items[i];
				items[i] = items[j];
				items[j] = swap;
			}
			return true;
		}

		// The English digraph reference (LogDigraph of Statistics.txt) as bruteForceScore reads it; null when the
		// reference can't be read.
		internal static int[,] bruteForceDigraphs;

		internal static void loadBruteForceDigraphs()
		{
			// The field is cleared first, so a failed read leaves bruteForceDigraphs null and
			// bruteForceScore adds no digraph part.
			bruteForceDigraphs = null;
			if (CTools.readStatisticsData(getPlaintextLanguage()))
			{
				bruteForceDigraphs = new int[26, 26];
				for (int first = 0; first < 26; first++)
				{
					for (int second = 0; second < 26; second++)
					{
						bruteForceDigraphs[first, second] = Convert.ToInt32(CTools.avgLogDigraph.GetValue(first, second));
					}
				}
			}
		}

		// Scores a step of a brute force search: the word score (scorePlaintext), and a twentieth of the digraph reference's
		// value of each pair of neighbouring letters, which leads the search while the plaintext holds too few
		// words to be scored by them.
		internal static unsafe int bruteForceScore(sbyte* plain)
		{
			int digraphs = 0;
			if (bruteForceDigraphs != null)
			{
				// Only pairs in which both bytes are a to z are counted. The digraph total is
				// divided as an int, so a total of 250 adds 12.
				for (sbyte* letter = plain; letter[0] != 0 && letter[1] != 0; letter++)
				{
					if ((uint)(letter[0] - 97) < 26u && (uint)(letter[1] - 97) < 26u)
					{
						digraphs += bruteForceDigraphs[letter[0] - 97, letter[1] - 97];
					}
				}
			}
			return scorePlaintext(plain) + digraphs / 20;
		}

		// Ends a brute force search: from its best keywords, every change of one keyword, then every two changes
		// of one keyword, is scored with scoreKeys, and the first better one is kept, until none is better or the
		// search is stopped. A change puts a letter in place of another (a letter already in the keyword changes
		// places with it), adds one or removes one; with hash, a keyword that ends in '#' loses it or one that
		// does not gains it. Returns the best keywords.
		internal static string[] polishKeywords(string[] keywords, string letters, int maxKeyLength, bool hash, Func<string[], int> scoreKeys)
		{
			// The caller's array is cloned, so it is never modified. Each candidate is scored on
			// its own copy.
			string[] best = (string[])keywords.Clone();
			int bestScore = scoreKeys(best);
			bool improved = true;
			while (improved && isSolverRunning())
			{
				improved = false;
				// Double changes are tried only when no single change improves. Any improvement
				// ends the passes, and the next round starts again from single changes.
				for (int depth = 1; depth <= 2 && !improved; depth++)
				{
					for (int side = 0; side < best.Length && !improved && isSolverRunning(); side++)
					{
						foreach (string first in keywordChanges(best[side], letters, maxKeyLength, hash))
						{
							foreach (string keyword in depth == 1 ? new string[] { first } : keywordChanges(first, letters, maxKeyLength, hash))
							{
								string[] keys = (string[])best.Clone();
								keys[side] = keyword;
								int score = scoreKeys(keys);
								if (score > bestScore)
								{
									bestScore = score;
									best = keys;
									improved = true;
									break;
								}
							}
							// Processes window messages between candidates, so the form stays
							// responsive and a stop request can clear solvingFlag mid-search.
							System.Windows.Forms.Application.DoEvents();
							if (improved || !isSolverRunning())
							{
								break;
							}
						}
					}
				}
			}
			return best;
		}

		/// <summary>
		/// Yields the candidate changes of one keyword, lazily and possibly with repeats. Every
		/// trailing '#' is split off into end and put back after each change.
		/// </summary>
		private static System.Collections.Generic.IEnumerable<string> keywordChanges(string keyword, string letters, int maxKeyLength, bool hash)
		{
			string word = keyword.TrimEnd('#');
			string end = keyword.Substring(word.Length);
			if (hash)
			{
				yield return end.Length == 0 ? word + "#" : word;
			}
			for (int posn = 0; posn <= word.Length; posn++)
			{
				// A deletion is offered only when at least one letter would remain.
				if (posn < word.Length && word.Length > 1)
				{
					yield return word.Remove(posn, 1) + end;
				}
				foreach (char letter in letters)
				{
					string newLetter = letter.ToString();
					if (posn < word.Length && word[posn] != letter)
					{
						// Swaps when the new letter occurs elsewhere in the word. For "abc" at
						// position 0 with 'c', Replace gives "aba", Remove gives "ba" and Insert
						// gives "cba".
						yield return word.Replace(newLetter, word.Substring(posn, 1)).Remove(posn, 1).Insert(posn, newLetter) + end;
					}
					// An insertion is offered only while the word is shorter than maxKeyLength and
					// lacks the letter. posn may equal the word length, which appends the letter
					// at the end.
					if (word.Length < maxKeyLength && !word.Contains(newLetter))
					{
						yield return word.Insert(posn, newLetter) + end;
					}
				}
			}
		}

		/// <summary>
		/// Estimates the number of keyword-language dictionary words of each length from the file
		/// sizes, counting each line as i letters plus two line-end characters. A 7000-byte NonPat5
		/// file counts as 1000 words.
		/// </summary>
		internal static unsafe int countDictionaryWords(int minKeyLength, int maxKeyLength, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool countNonPatt, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool countPatt)
		{
			string defaultDictionaryPath = Options.getDefaultDictionaryPath();
			string language = new string(keywordLanguageAnsi);
			int total = 0;
			for (int i = minKeyLength; i <= maxKeyLength; i++)
			{
				string text;
				if (countNonPatt)
				{
					text = string.Concat(new string[]
					{
						defaultDictionaryPath,
						"\\",
						language,
						"\\NonPat",
						Convert.ToString(i),
						".txt"
					});
					if (System.IO.File.Exists(text))
					{
						total = (int)new System.IO.FileInfo(text).Length / (i + 2) + total;
					}
				}
				if (countPatt)
				{
					text = string.Concat(new string[]
					{
						defaultDictionaryPath,
						"\\",
						language,
						"\\Patt",
						Convert.ToString(i),
						".txt"
					});
					if (System.IO.File.Exists(text))
					{
						total = (int)new System.IO.FileInfo(text).Length / (i + 2) + total;
					}
				}
			}
			return total;
		}

		internal static Array getRoutes(int gridSize)
		{
			// Creates a routeCount by gridSize int array, one row per route with one column per
			// cell, and passes it to buildRoutes.
			return buildRoutes(Array.CreateInstance(typeof(int), routeCount, gridSize), routeCount, gridSize);
		}

		/// <summary>
		/// Writes into route row target the square grid of route row source, upside down. A cell at
		/// row r, col c is at index r*width + c. Row r swaps with row width-1-r, and an odd width
		/// copies the middle row as it is. source and target must differ, since each pair of copies
		/// reads the source after writing the target.
		/// </summary>
		internal static void flipRouteTopToBottom(Array routes, int width, int source, int target)
		{
			int half = width / 2;
			if (0 < half)
			{
				int topStart = 0;
				int step = -width;
				int bottomStart = (width - 1) * width;
				uint rowsLeft = (uint)half;
				do
				{
					if (0 < width)
					{
						int top = topStart;
						int bottom = bottomStart;
						int remaining = width;
						do
						{
							routes.SetValue(routes.GetValue(source, bottom), target, top);
							routes.SetValue(routes.GetValue(source, top), target, bottom);
							bottom++;
							top++;
							remaining--;
						}
						while (remaining > 0);
					}
					topStart = width + topStart;
					bottomStart = step + bottomStart;
					rowsLeft -= 1u;
				}
				while (rowsLeft != 0u);
			}
			if (width % 2 == 1)
			{
				// For width 3, rows 0 (cells 0-2) and 2 (cells 6-8) have swapped, and cells 3-5
				// are copied here.
				int cell = half * width;
				if (0 < width)
				{
					int remaining = width;
					do
					{
						routes.SetValue(routes.GetValue(source, cell), target, cell);
						cell++;
						remaining--;
					}
					while (remaining > 0);
				}
			}
		}

		/// <summary>
		/// Writes each row of the source grid reversed into the target. For width 3, cells 0, 1 and
		/// 2 come from 2, 1 and 0. source and target must differ.
		/// </summary>
		internal static void flipRouteLeftToRight(Array routes, int width, int source, int target)
		{
			if (0 < width)
			{
				int rowStart = 0;
				int lastCol = width - 1;
				int rowsLeft = width;
				do
				{
					int col = 0;
					int sourceCell = lastCol + rowStart;
					do
					{
						routes.SetValue(routes.GetValue(source, sourceCell), target, rowStart + col);
						col++;
						sourceCell--;
					}
					while (col < width);
					rowStart = width + rowStart;
					rowsLeft--;
				}
				while (rowsLeft > 0);
			}
		}

		/// <summary>
		/// Writes the source grid turned a quarter clockwise: target cell (r, c) takes source cell
		/// (gridSize-1-c, r). For gridSize 3, target cells 0, 1 and 2 come from source cells 6, 3
		/// and 0.
		/// </summary>
		internal static void rotateRouteClockwise(Array routes, int gridSize, int source, int target)
		{
			int column = 0;
			if (0 < gridSize)
			{
				int step = -gridSize;
				int rowStart = 0;
				int lastRowStart = (gridSize - 1) * gridSize;
				do
				{
					int offset = 0;
					int sourceCell = lastRowStart + column;
					do
					{
						routes.SetValue(routes.GetValue(source, sourceCell), target, rowStart + offset);
						offset++;
						sourceCell = step + sourceCell;
					}
					while (offset < gridSize);
					column++;
					rowStart = gridSize + rowStart;
				}
				while (column < gridSize);
			}
		}
	}
}
