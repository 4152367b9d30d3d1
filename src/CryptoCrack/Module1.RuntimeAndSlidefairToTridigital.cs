/*
 * Builds numbered grid routes, checks user keywords, scans text held both as .NET strings and as
 * zero-terminated byte buffers, and runs the Slidefair and Swagman solver entry points. Each route
 * row gives the position at which that route visits every cell, and most rows are derived from
 * rows built earlier in the same loop. The solver entry points copy the cipher into an ANSI buffer
 * and store its byte length in the first int of the context struct. They then run a keyword,
 * dictionary or brute-force search and free their buffers after endSolve. Many short methods reset
 * shared static fields, and each best-score setter copies its current-score field, so the matching
 * infinity setter must run first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.InteropServices;
using System.Data;
using System.DirectoryServices;
using System.Windows.Forms;
 
namespace CryptoCrack
{
internal partial class Module1 
{
/// <summary>
/// Fills each row r below numberOfRoutes so that routes[r, cell] is the position at which route r
/// visits that cell of a side-by-side grid. Rows 0, 1, 4, 6, 7 and 36 are generated directly. Every
/// other row from 0 to 47 is copied from another row, so it is only correct when that source row
/// was built earlier in the same call. Route numbers of 48 and above match no case and leave their
/// rows untouched.
/// </summary>
internal static Array buildRoutes(Array routes, int numberOfRoutes, int gridSize)
	{
		// The grid is treated as square: a gridSize of 25 gives side 5, and the cast truncates the
		// root.
		int side = (int)System.Math.Sqrt((double)gridSize);
		int position;
		int route = 0;
		if (0 < numberOfRoutes)
		{
			do
			{
				// This is reset for each route because the generated cases advance position as
				// they write. Case 36 overrides it to count down.
				position = 0;
				switch (route)
				{
                // Each case from here on hands a source row and a target row to flipRouteLeftToRight, rotateRouteClockwise or
                // flipRouteTopToBottom. Several sources have higher numbers than their targets (case 41 reads row
                // 4, but case 40 reads row 20 and case 22 reads row 6), so the loop order matters.
                // Renumbering a route means checking every case that reads it.
                case 11:
				flipRouteLeftToRight(routes,side,1,11);
                break;
                case 22:
				flipRouteLeftToRight(routes,side,6,22);
                break;
                case 41:
				flipRouteLeftToRight(routes,side,4,41);
                break;
                case 40:
				flipRouteLeftToRight(routes,side,20,40);
                break;
                case 42:
				flipRouteLeftToRight(routes,side,5,42);
                break;
                case 43:
				flipRouteLeftToRight(routes,side,21,43);
                break;
                case 46:
				flipRouteLeftToRight(routes,side,37,46);
                break;
                case 35:
				flipRouteLeftToRight(routes,side,34,35);
                break;
                case 17:
				flipRouteLeftToRight(routes,side,3,17);
                break;
                case 10:
				flipRouteLeftToRight(routes,side,9,10);
                break;
                case 16:
				flipRouteLeftToRight(routes,side,15,16);
                break;
                case 13:
				flipRouteLeftToRight(routes,side,12,13);
                break;
                case 24:
				flipRouteLeftToRight(routes,side,23,24);
                break;
                case 19:
				flipRouteLeftToRight(routes,side,18,19);
                break;
                case 33:
				flipRouteLeftToRight(routes,side,32,33);
                break;
                case 14:
				flipRouteLeftToRight(routes,side,2,14);
                break;
                case 45:
				flipRouteLeftToRight(routes,side,38,45);
                break;
                case 31:
				flipRouteLeftToRight(routes,side,30,31);
                break;
                case 25:
				flipRouteLeftToRight(routes,side,7,25);
                break;
                case 27:
				flipRouteLeftToRight(routes,side,26,27);
                break;
                case 29:
				flipRouteLeftToRight(routes,side,28,29);
                break;
                case 20:
				rotateRouteClockwise(routes,side,4,20);
                break;
                case 38:
				rotateRouteClockwise(routes,side,36,38);
                break;
                case 21:
				rotateRouteClockwise(routes,side,20,21);
                break;
                case 32:
				rotateRouteClockwise(routes,side,26,32);
                break;
                case 28:
				rotateRouteClockwise(routes,side,23,28);
                break;
                case 39:
				rotateRouteClockwise(routes,side,38,39);
                break;
                case 18:
				flipRouteTopToBottom(routes,side,3,18);
                break;
                case 34:
				flipRouteTopToBottom(routes,side,32,34);
                break;
                case 12:
				flipRouteTopToBottom(routes,side,1,12);
                break;
                case 30:
				flipRouteTopToBottom(routes,side,28,30);
                break;
                case 15:
				flipRouteTopToBottom(routes,side,2,15);
                break;
                case 36:
				{
					// This is the same clockwise inward spiral as case 4, but positions count down
					// from gridSize - 1, so the centre is visited first. With side 3, cell 4 gets
					// 0 and cell 0 gets 8.
					int index = -1;
					int runLength = side;
					int step = -side;
					int remaining;
					position = gridSize - 1;
					do
					{
						step = -(step / side);
						if (0 < runLength)
						{
							remaining = runLength;
							do
							{
								index = step + index;
								routes.SetValue(position, 36, index);
								position = position - 1;
								remaining--;
							}
							while (remaining > 0);
						}
						step *= side;
						runLength--;
						// The do-while below would write one cell even for a run of zero, so the
						// loop must stop here once the run is used up.
						if (0 >= runLength)
						{
							break;
						}
						remaining = runLength;
						do
						{
							index = step + index;
							routes.SetValue(position, 36, index);
							position = position - 1;
							remaining--;
						}
						while (remaining > 0);
					}
					while (runLength > 0);
					break;
				}
                case 7:
				{
					// Zigzag over anti-diagonals: diagonal d holds the cells whose row plus column
					// equals d, and low..high is the range of rows inside the grid. For d >= side,
					// the first rows are cut off. With side 3, the cells are visited as 0, 3, 1,
					// 2, 4, 6, 7, 5, 8.
					int diagonal = 0;
					int diagonalOffset = 1 - side;
					do
					{
						int low;
						int high;
						if (diagonal < side)
						{
							low = 0;
							high = diagonal;
						}
						else
						{
							low = diagonalOffset + diagonal;
							high = side - 1;
						}
						int rising = low;
						if (low <= high)
						{
							// rising + falling stays equal to d, so swapping which one is the row
							// reverses the direction on odd diagonals.
							int parity = diagonal % 2;
							int falling = high;
							do
							{
								int row;
								int column;
								if (parity == 1)
								{
									row = falling;
									column = rising;
								}
								else
								{
									row = rising;
									column = falling;
								}
								routes.SetValue(position, 7, row * side + column);
								position = position + 1;
								rising++;
								falling--;
							}
							while (rising <= high);
						}
						diagonal++;
					}
					while (position < gridSize);
					break;
				}
                case 6:
				{
					// Anti-diagonals in one direction only: each starts at row first, column last,
					// and steps side - 1 cells, one row down and one column left. With side 3, the
					// order is 0, 1, 3, 2, 4, 6, 5, 7, 8.
					int diagonal = 0;
					int diagonalOffset = 1 - side;
					do
					{
						int first;
						int last;
						if (diagonal < side)
						{
							first = 0;
							last = diagonal;
						}
						else
						{
							first = diagonalOffset + diagonal;
							last = side - 1;
						}
						if (first <= last)
						{
							int step = side - 1;
							int cell = first * side + last;
							int count = last - first + 1;
							do
							{
								routes.SetValue(position, 6, cell);
								position = position + 1;
								cell = step + cell;
								count--;
							}
							while (count > 0);
						}
						diagonal++;
					}
					while (position < gridSize);
					break;
				}
                case 5:
				{
					// Copies route 4 turned a quarter turn: the value at row column, column offset
					// of route 4 lands at row side - 1 - offset, column column of route 5. With
					// side 3, route 4's value for cell 2 goes to cell 0.
					int column = 0;
					if (0 < side)
					{
						int step = -side;
						int sourceStart = 0;
						int lastRowStart = (side - 1) * side;
						do
						{
							int offset = 0;
							int target = lastRowStart + column;
							do
							{
								routes.SetValue(routes.GetValue(4, sourceStart + offset), 5, target);
								offset = offset + 1;
								target = step + target;
							}
							while (offset < side);
							column = column + 1;
							sourceStart = side + sourceStart;
						}
						while (column < side);
					}
					break;
				}
                case 37:
				{
					// The same quarter turn is applied to route 36, so row 36 must already be
					// filled.
					int column = 0;
					if (0 < side)
					{
						int step = -side;
						int sourceStart = 0;
						int lastRowStart = (side - 1) * side;
						do
						{
							int offset = 0;
							int target = lastRowStart + column;
							do
							{
								routes.SetValue(routes.GetValue(36, sourceStart + offset), 37, target);
								offset = offset + 1;
								target = step + target;
							}
							while (offset < side);
							column = column + 1;
							sourceStart = side + sourceStart;
						}
						while (column < side);
					}
					break;
				}
                case 44:
				flipRouteTopToBottom(routes,side,36,44);
                break;
                case 9:
				{
					flipRouteTopToBottom(routes,side,0,9);
					break;
				}
                case 23:
				flipRouteTopToBottom(routes,side,6,23);
                break;
                case 47:
				flipRouteTopToBottom(routes,side,39,47);
                break;
                case 26:
				flipRouteTopToBottom(routes,side,7,26);
                break;
                case 8:
				{
					flipRouteLeftToRight(routes,side,0,8);
					break;
				}
                case 0:
				{
					// Identity route: cell k gets position k. Cases 2, 8 and 9 reshape this row.
					position = 0;
					if (0 < gridSize)
					{
						do
						{
							routes.SetValue(position, 0, position);
							position++;
						}
						while (position < gridSize);
					}
					break;
				}
                case 2:
				{
					// Transpose of route 0: target moves down a column by side while the source
					// moves along a row by one. Cell (offset, column) of route 2 therefore takes
					// the value of cell (column, offset) of route 0.
					int column = 0;
					if (0 < side)
					{
						int sourceStart = 0;
						do
						{
							int offset = 0;
							int target = column;
							do
							{
								routes.SetValue(routes.GetValue(0, sourceStart + offset), 2, target);
								offset = offset + 1;
								target = side + target;
							}
							while (offset < side);
							column = column + 1;
							sourceStart = side + sourceStart;
						}
						while (column < side);
					}
					break;
				}
                case 3:
				{
					// The same transpose, applied to route 1.
					int column = 0;
					if (0 < side)
					{
						int sourceStart = 0;
						do
						{
							int offset = 0;
							int target = column;
							do
							{
								routes.SetValue(routes.GetValue(1, sourceStart + offset), 3, target);
								offset = offset + 1;
								target = side + target;
							}
							while (offset < side);
							column = column + 1;
							sourceStart = side + sourceStart;
						}
						while (column < side);
					}
					break;
				}
                case 4:
				{
					// Clockwise inward spiral from the top-left corner. Dividing step by side and
					// negating turns side into -1 and -side into 1, while multiplying by side
					// gives the vertical step. Each horizontal and vertical pair of runs is one
					// cell shorter than the last. With side 3, the order is 0, 1, 2, 5, 8, 7, 6,
					// 3, 4.
					int index = -1;
					int runLength = side;
					int step = -side;
					int remaining;
					do
					{
						step = -(step / side);
						if (0 < runLength)
						{
							remaining = runLength;
							do
							{
								index = step + index;
								routes.SetValue(position, 4, index);
								position = position + 1;
								remaining--;
							}
							while (remaining > 0);
						}
						step *= side;
						runLength--;
						if (0 >= runLength)
						{
							break;
						}
						remaining = runLength;
						do
						{
							index = step + index;
							routes.SetValue(position, 4, index);
							position = position + 1;
							remaining--;
						}
						while (remaining > 0);
					}
					while (runLength > 0);
					break;
				}
                case 1:
				{
					// Rows alternate between left-to-right and right-to-left. With side 3, row 1
					// is visited as cells 5, 4, 3, which get positions 3, 4, 5.
					bool forward = true;
					int rowStart = 0;
					if (0 < gridSize)
					{
						do
						{
							int column;
							if (forward)
							{
								column = 0;
								if (0 < side)
								{
									do
									{
										routes.SetValue(position, 1, column + rowStart);
										position = position + 1;
										column++;
									}
									while (column < side);
								}
							}
							else
							{
								column = side - 1;
								if (column >= 0)
								{
									do
									{
										routes.SetValue(position, 1, column + rowStart);
										position = position + 1;
										column--;
									}
									while (column >= 0);
								}
							}
							forward = !forward;
							rowStart = side + rowStart;
						}
						while (rowStart < gridSize);
					}
					break;
				}
                }
				route = route + 1;
			}
			while (route < numberOfRoutes);
		}
		// The array passed in is filled in place and returned.
		return routes;
	}
    /// <summary>
    /// Recursive n! that returns 1 for any number of 1 or less, including zero and negatives. Only
    /// results up to 12! = 479001600 fit in an int.
    /// </summary>
    internal static int factorial(int number)
	{
		if (number <= 1)
		{
			return 1;
		}
		return Module1.factorial(number - 1) * number;
	}
    /// <summary>
    /// usedKeys holds gridRow keys of blockSize bytes each, back to back. The result is false when
    /// any of them has the same byte as key at the same index, and a gridRow of 0 gives true. With
    /// blockSize 3, a used key "abc" and the key "xbz" share index 1, giving false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool sharesNoPositionWithUsedKeys(sbyte* usedKeys, sbyte* key, int gridRow, int blockSize)
	{
		int index;
		sbyte* usedKey;
		int remaining;
		bool result = true;
		if (0 < gridRow)
		{
			usedKey = usedKeys;
			remaining = gridRow;
			do
			{
				index = 0;
				if (0 < blockSize)
				{
					do
					{
						if (usedKey[index] == key[index])
						{
							result = false;
							// This break leaves only the inner loop. The outer loop keeps
							// scanning, but result is never set back to true.
							break;
						}
						index = index + 1;
					}
					while (index < blockSize);
				}
				usedKey += blockSize;
				remaining--;
			}
			while (remaining > 0);
		}
		return result;
	}
    /// <summary>
    /// -33 clears bit 0x20 and 32 sets it, which turns 'a' (97) into 'A' (65) and back. Every byte
    /// before the terminator is changed, letter or not, and the first byte is changed before any
    /// terminator test.
    /// </summary>
    internal unsafe static void changeCase(sbyte* text, [MarshalAs(UnmanagedType.U1)] bool isUpper)
	{
		sbyte* cursor = text;
		if (isUpper)
		{
			do
			{
				*cursor &= -33;
				cursor++;
			}
			while (*cursor != 0);
		}
		else
		{
			do
			{
				*cursor |= 32;
				cursor++;
			}
			while (*cursor != 0);
		}
	}
    /// <summary>
    /// Returns the same answer as hasValidCharacters and adds a warning box only on failure.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	internal static bool checkValidCharacters(string keyword, int validChars)
	{
		bool isValid = Module1.hasValidCharacters(keyword, validChars);
		if (!isValid)
		{
			System.Windows.Forms.MessageBox.Show("Keyword '" + keyword + "' contains invalid characters\nfor this type of cipher.", "CryptoCrack", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
		}
		return isValid;
	}
    /// <summary>
    /// validChars is a bit mask: 1 allows letters, 2 numbers, 4 whitespace, 8 punctuation and 16
    /// '#'. Each character is tested only against the first class it falls in, and a character in
    /// none of them is accepted. The whole keyword is scanned even after a failure, and an empty
    /// keyword is valid. With mask 1, "AB1" fails on the digit.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	internal static bool hasValidCharacters(string keyword, int validChars)
	{
		bool result = true;
		int index = 0;
		if (0 < keyword.Length)
		{
			do
			{
				if (char.IsLetter(keyword, index))
				{
					if ((validChars & 1) == 0)
					{
						result = false;
					}
				}
				else if (char.IsNumber(keyword, index))
				{
					if ((validChars & 2) == 0)
					{
						result = false;
					}
				}
				else if (char.IsWhiteSpace(keyword, index))
				{
					if ((validChars & 4) == 0)
					{
						result = false;
					}
				}
				else if (char.IsPunctuation(keyword, index))
				{
					if ((validChars & 8) == 0)
					{
						result = false;
					}
				}
				else if (keyword[index] == '#' && (validChars & 16) == 0)
				{
					result = false;
				}
				index++;
			}
			while (index < keyword.Length);
		}
		return result;
	}
    /// <summary>
    /// Digits are first shifted up by 16, so '1' becomes 'A' and '2' becomes 'B'. A keyword
    /// containing both "1" and "A" therefore counts as repeated.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	internal static bool checkKeywordUnique(string keyword)
	{
		int searchStart = 1;
		bool isUnique = true;
		string converted = "";
		for (int i = 0; i < keyword.Length; i++)
		{
			if (char.IsDigit(keyword, i))
			{
				char letter = (char)((int)keyword[i] + 16);
				converted += Convert.ToString(letter);
			}
			else
			{
				converted += keyword[i];
			}
		}
		for (int j = 0; j < keyword.Length; j++)
		{
			// searchStart equals j + 1, so each character is searched for only after its own
			// position, and a hit means a later duplicate. For "ABA", j = 0 finds 'A' at 2.
			int found = converted.IndexOf(converted[j], searchStart);
			searchStart++;
			if (found > 0)
			{
				isUnique = false;
			}
		}
		if (!isUnique)
		{
			MessageBox.Show("Keyword '" + keyword + "' contains repeated characters." + "\n", "CryptoCrack", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
		return isUnique;
	}
    /// <summary>
    /// Checks that a keyword of length n contains every letter from 'A' to the n-th letter, after
    /// the same digit shift as checkKeywordUnique. "213" becomes "BAC" and is complete, while "124"
    /// becomes "ABD" and lacks 'C'.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	internal static bool checkKeywordComplete(string keyword)
	{
		bool isComplete = true;
		string converted = "";
		for (int i = 0; i < keyword.Length; i++)
		{
			if (char.IsDigit(keyword, i))
			{
				char letter = (char)((int)keyword[i] + 16);
				converted += Convert.ToString(letter);
			}
			else
			{
				converted += keyword[i];
			}
		}
		for (int j = 0; j < keyword.Length; j++)
		{
			isComplete = (converted.IndexOf((char)(j + 65)) != -1 && isComplete);
		}
		if (!isComplete)
		{
			MessageBox.Show("Keyword '" + keyword + "' incomplete." + "\n" + "Some positions are missing.", "CryptoCrack", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
		return isComplete;
	}
    /// <summary>
    /// Deletes one byte at the first match in place, shifting the rest of the string, terminator
    /// included, left by one, so "HELLO" with "L" becomes "HELO". Only one byte is removed, even
    /// when letterToRemove is longer.
    /// </summary>
    internal unsafe static void removeLetter(sbyte* originalString, string letterToRemove)
	{
		IntPtr letterHandle = Marshal.StringToHGlobalAnsi(letterToRemove);
		sbyte* letter = (sbyte*)letterHandle.ToPointer();
		// index is the byte offset of the first occurrence of the letter. When it is not found, the
		// result is null and the offset negative, so nothing is removed.
		long index = (long)strstr(originalString, letter) - (long)originalString;
		Marshal.FreeHGlobal(letterHandle);
		if (index >= 0)
		{
			sbyte* end = originalString;
			if (*originalString != 0)
			{
				do
				{
					end++;
				}
				while (*end != 0);
			}
			// The string length is passed as the destination size. The copy needs length - index
			// bytes, never more than that size.
			int length = (int)(end - originalString);
			sbyte* target = originalString + index;
			Module1.strcpy_s(target, (uint)length, target + 1);
		}
	}
    /// <summary>
    /// Uses integer arithmetic: a 10 percent increase on 250 gives 25 + 250 = 275, and 10 percent
    /// of 9 adds nothing because the fraction is dropped.
    /// </summary>
    internal static int increaseScoreByTipPercentage(int score)
	{
		return CryptoCrack.Options.getDefaultTipScoreIncrease() * score / 100 + score;
	}
    internal static unsafe int increaseScoreWhenTipFound(int score, sbyte* plainText)
	{
		// A non-negative offset means tipAnsi was found in the plaintext. When it is not found, the
		// result is taken to be null, the difference becomes negative, and no boost is applied.
		if ((long)strstr(plainText, Module1.tipAnsi) - (long)plainText >= 0)
		{
			score = CryptoCrack.Options.getDefaultTipScoreIncrease() * score / 100 + score;
		}
		return score;
	}
    /// <summary>
    /// tipPattern is expected in the letter form produced by getRepeatPattern. Each window of that
    /// length in plainText is converted the same way and compared, so "ABCCD" matches "HELLO". A
    /// plainText shorter than the pattern returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	internal static bool hasTipPattern(string plainText, string tipPattern)
	{
		int index = 0;
		if (0 <= plainText.Length - tipPattern.Length)
		{
			do
			{
				string pattern = Module1.getRepeatPattern(plainText.Substring(index, tipPattern.Length));
				if (tipPattern.Equals(pattern))
				{
					return true;
				}
				index++;
			}
			while (index <= plainText.Length - tipPattern.Length);
		}
		return false;
	}
	/// <summary>
	/// A character seen for the first time takes the next letter from 'A' on, and a repeat takes
	/// the letter given to its first occurrence. "HELLO" gives "ABCCD" and "ATTACK" gives "ABBACD".
	/// An empty input also gives "A".
	/// </summary>
	internal static string getRepeatPattern(string searchText)
	{
		int index;
		string pattern = "A";
		sbyte nextLetter = 66;
		index = 1;
		if (1 < searchText.Length)
		{
			do
			{
				// pattern has one letter per character read so far, so the index of the earlier
				// occurrence also points at the letter it was given.
				int previous = searchText.Substring(0, index).IndexOf(searchText[index]);
				if (previous == -1)
				{
					pattern += Convert.ToChar((int)nextLetter);
					nextLetter += 1;
				}
				else
				{
					pattern += pattern[previous];
				}
				index++;
			}
			while (index < searchText.Length);
		}
		return pattern;
	}
    /// <summary>
    /// Copies only the bytes that pass the C isalpha test and always writes a terminator, so "a-b
    /// c" gives "abc" and an empty plain gives an empty result. reducedPlain needs room for the
    /// letters plus one byte.
    /// </summary>
    internal unsafe static void copyLettersOnly(sbyte* reducedPlain, sbyte* plain)
	{
		sbyte* source = plain;
		sbyte* target = reducedPlain;
		if (*plain != 0)
		{
			do
			{
				if (Module1.isalpha((int)(*source)) != 0)
				{
					*target = *source;
					target++;
				}
				source++;
			}
			while (*source != 0);
		}
		*target = 0;
	}
    /// <summary>
    /// A size of 5 gives a 25-letter alphabet by dropping missingLetter. Any other size gives the
    /// 36 letters and digits and ignores missingLetter. An empty missingLetter makes string.Replace
    /// throw.
    /// </summary>
    internal static string getGridAlphabet(int gridSize, string missingLetter)
	{
		string alphabet;
		if (gridSize == 5)
		{
			alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			alphabet = alphabet.Replace(missingLetter, "");
		}
		else
		{
			alphabet = "A1B2C3D4E5F6G7H8I9J0KLMNOPQRSTUVWXYZ";
		}
		return alphabet;
	}
    /// <summary>
    /// Returns each keyword position's rank in sorted order, with equal characters ranked left to
    /// right, so "CAB" gives [2, 0, 1]. The first character picks whether digits or letters A to Z
    /// are ranked. Characters outside that set keep the 0 from Array.Clear, and an empty keyword
    /// throws on userKeyword[0].
    /// </summary>
    internal static Array getKeywordOrder(string userKeyword)
	{
		userKeyword = userKeyword.ToUpper();
		Array order = Array.CreateInstance(typeof(int), userKeyword.Length);
		Array.Clear(order, 0, order.Length);
		int rank = -1;
		if (char.IsDigit(userKeyword[0]))
		{
			for (int code = 48; code <= 57; code++)
			{
				char symbol = (char)code;
				int found = userKeyword.IndexOf(symbol);
				if (found > -1)
				{
					do
					{
						rank++;
						// SetValue takes the value first, so this stores order[found] = rank.
						order.SetValue(rank, found);
						found = userKeyword.IndexOf(symbol, found + 1);
					}
					while (found > -1);
				}
			}
		}
		else
		{
			for (int code = 65; code <= 90; code++)
			{
				char symbol = (char)code;
				int found = userKeyword.IndexOf(symbol);
				if (found > -1)
				{
					do
					{
						rank++;
						order.SetValue(rank, found);
						found = userKeyword.IndexOf(symbol, found + 1);
					}
					while (found > -1);
				}
			}
		}
		return order;
	}
    /// <summary>
    /// Only upper-case forms are replaced, so a lower-case 'ä' stays as it is. Æ and Å both map to
    /// A.
    /// </summary>
    internal static string foldAccents(string keyword)
	{
		if (keyword.Contains("Ä"))
		{
			keyword = keyword.Replace("Ä", "A");
		}
		if (keyword.Contains("Ö"))
		{
			keyword = keyword.Replace("Ö", "O");
		}
		if (keyword.Contains("Ü"))
		{
			keyword = keyword.Replace("Ü", "U");
		}
		if (keyword.Contains("Æ"))
		{
			keyword = keyword.Replace("Æ", "A");
		}
		if (keyword.Contains("Ø"))
		{
			keyword = keyword.Replace("Ø", "O");
		}
		if (keyword.Contains("Å"))
		{
			keyword = keyword.Replace("Å", "A");
		}
		if (keyword.Contains("Ñ"))
		{
			keyword = keyword.Replace("Ñ", "N");
		}
		return keyword;
	}
    /// <summary>
    /// Passes the fixed buffer's 21000-byte size as the destination limit.
    /// </summary>
    internal unsafe static int strcpy_s(FixedCharArrays.Chars21000* _Dest, sbyte* _Source)
	{
		return Module1.strcpy_s((sbyte*)_Dest, 21000u, _Source);
	}
    /// <summary>
    /// setBestScoreToInfinitySlidefair copies this field, so it yields infinity only after this
    /// call.
    /// </summary>
    internal static void fixupMemorySlidefair()
	{
		Module1.thisScoreSlidefair = double.PositiveInfinity;
	}
    internal static void setBestScoreToInfinitySlidefair()
	{
		Module1.bestScoreSlidefair = Module1.thisScoreSlidefair;
	}
    internal static void resetSlidefairDefaults()
	{
	}
    internal static void restoreSlidefairIni()
	{
	}
    internal static void setSlidefairUseWalls()
	{
		Module1.useWhiteSpaceBoundariesSlidefair = false;
	}
    internal static void setSlidefairKeywordLength()
	{
		Module1.useKeyWordSearchSlidefair = false;
	}
    internal static void setSlidefairKeywordIterations()
	{
		Module1.keyWordIterationsSlidefair = -1;
	}
    internal static void setSlidefairKeywordCryptographicAlpha()
	{
		Module1.letterIterationsSlidefair = 26;
	}
    internal unsafe static Module1.CSlidefair* initCSlidefair(Module1.CSlidefair* c)
	{
		return c;
	}
    internal unsafe static void freeCSlidefair(Module1.CSlidefair* c)
	{
	}
    /// <summary>
    /// An odd-length cipher loses its last character, so the text splits evenly into pairs. The
    /// plaintext buffer is the ANSI length plus one terminator byte, and the key buffer is 100
    /// bytes. agxf stays 0 unless a supplied keyword passes the letters-only check.
    /// </summary>
    internal unsafe static void slidefairSolver(Module1.CSlidefair* c, string originalCipher, int cipherType, string userKeyword)
	{
		if (originalCipher.Length % 2 == 1)
		{
			originalCipher = originalCipher.Remove(originalCipher.Length - 1, 1);
		}
		IntPtr cipherHandle = Marshal.StringToHGlobalAnsi(originalCipher);
		sbyte* cipher = (sbyte*)cipherHandle.ToPointer();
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
		*(int*)c = length;
		sbyte* plainBuffer = (sbyte*)Module1.allocateMemory((uint)(length + 1));
		sbyte* keyBuffer = (sbyte*)Module1.allocateMemory(100u);
		Module1.beginSolve();
		c->slidefairLowerCasePlaintext = CryptoCrack.Options.getDefaultLowerCasePlaintext();
		c->slidefairCipher = cipher;
		c->slidefairCipherType = cipherType;
		c->slidefairPlaintext = plainBuffer;
		c->slidefairKey = keyBuffer;
		c->agxf = 0;
		// With no keyword, one of two search paths runs, chosen by isDictionarySearch. A keyword must contain
		// only letters, and a rejected keyword skips solving silently after the message box.
		if (userKeyword.Length == 0)
		{
			if (Module1.isDictionarySearch())
			{
				Module1.slidefairSearchProbableKeyword(c, cipher);
			}
			else
			{
				Module1.slidefairSearchBruteforce(c);
			}
		}
		else if (Module1.checkValidCharacters(userKeyword, 1))
		{
			Module1.slidefairSearchGivenKnownKeyword(c, cipher, userKeyword);
			c->agxf = 1;
			Module1.setProgressValue(1);
		}
		// endSolve runs before the buffers are freed, because c still points at them.
		Module1.endSolve();
		// The cipher came from StringToHGlobalAnsi and goes back through FreeHGlobal. The other
		// two buffers came from allocateMemory and go to freeMemory.
		IntPtr cipherPointer = new IntPtr((void*)cipher);
		Marshal.FreeHGlobal(cipherPointer);
		Module1.freeMemory((void*)plainBuffer);
		Module1.freeMemory((void*)keyBuffer);
	}
    /// <summary>
    /// Letters are numbers from 0 to 25. Normally the result is chr2 - key and chr1 + key, mod 26.
    /// When chr2 - chr1 equals the key, each cipher letter is moved back one instead. Adding 97
    /// writes lower-case ASCII. With key 3, chr1 0 and chr2 10 give 'h', 'd'; chr1 2 and chr2 5
    /// give 'b', 'e'.
    /// </summary>
    internal unsafe static void slidefairVigenerePair(Module1.CSlidefair* c, sbyte chr1, sbyte chr2, sbyte* pln1, sbyte* pln2, sbyte keyLtr)
	{
		checked
		{
			// chr2 - chr1 can be as low as -25, so adding 26 keeps the dividend non-negative
			// before the modulus.
			if ((int)(unchecked((long)(chr2 - chr1) + 26L) % 26L) == (int)keyLtr)
			{
				*pln1 = (sbyte)((int)chr1 - 1);
				if ((int)(*pln1) < 0)
				{
					*pln1 = (sbyte)((int)(*pln1) + 26);
				}
				*pln2 = (sbyte)((int)chr2 - 1);
				if ((int)(*pln2) < 0)
				{
					*pln2 = (sbyte)((int)(*pln2) + 26);
				}
			}
			else
			{
				*pln1 = (sbyte)((int)chr2 - (int)keyLtr);
				if ((int)(*pln1) < 0)
				{
					*pln1 = (sbyte)((int)(*pln1) + 26);
				}
				*pln2 = (sbyte)(unchecked((long)((int)chr1 + (int)keyLtr)) % 26L);
			}
			*pln1 = (sbyte)((int)(*pln1) + 97);
			*pln2 = (sbyte)((int)(*pln2) + 97);
		}
	}
    /// <summary>
    /// pln1 is keyLtr - chr2 mod 26. If that equals chr1, pln1 becomes chr1 - 1 and pln2 becomes
    /// chr2 + 1; otherwise pln2 is keyLtr - chr1. With key 5, chr1 2 and chr2 1 give 'e', 'd',
    /// while chr1 4 and chr2 1 give 'd', 'c'.
    /// </summary>
    internal unsafe static void slidefairBeaufortPair(Module1.CSlidefair* c, sbyte chr1, sbyte chr2, sbyte* pln1, sbyte* pln2, sbyte keyLtr)
	{
		checked
		{
			*pln1 = (sbyte)((int)keyLtr - (int)chr2);
			if ((int)(*pln1) < 0)
			{
				*pln1 = (sbyte)((int)(*pln1) + 26);
			}
			if (chr1 == *pln1)
			{
				*pln1 = (sbyte)((int)chr1 - 1);
				if ((int)(*pln1) < 0)
				{
					*pln1 = (sbyte)((int)(*pln1) + 26);
				}
				*pln2 = (sbyte)((int)chr2 + 1);
				if ((int)(*pln2) > 25)
				{
					*pln2 = (sbyte)((int)(*pln2) - 26);
				}
			}
			else
			{
				*pln2 = (sbyte)((int)keyLtr - (int)chr1);
				if ((int)(*pln2) < 0)
				{
					*pln2 = (sbyte)((int)(*pln2) + 26);
				}
			}
			*pln1 = (sbyte)((int)(*pln1) + 97);
			*pln2 = (sbyte)((int)(*pln2) + 97);
		}
	}
    /// <summary>
    /// With key 3, chr1 10 and chr2 0, the normal branch gives pln2 = 7 and pln1 = 3, written as
    /// 'd', 'h'.
    /// </summary>
    internal unsafe static void slidefairVariantPair(Module1.CSlidefair* c, sbyte chr1, sbyte chr2, sbyte* pln1, sbyte* pln2, sbyte keyLtr)
	{
		checked
		{
			// The mirror of slidefairVigenerePair with the roles of chr1 and chr2 swapped.
			if ((int)(unchecked((long)(chr1 - chr2) + 26L) % 26L) == (int)keyLtr)
			{
				*pln1 = (sbyte)((int)chr1 - 1);
				if ((int)(*pln1) < 0)
				{
					*pln1 = (sbyte)((int)(*pln1) + 26);
				}
				*pln2 = (sbyte)((int)chr2 - 1);
				if ((int)(*pln2) < 0)
				{
					*pln2 = (sbyte)((int)(*pln2) + 26);
				}
			}
			else
			{
				*pln2 = (sbyte)((int)chr1 - (int)keyLtr);
				if ((int)(*pln2) < 0)
				{
					*pln2 = (sbyte)((int)(*pln2) + 26);
				}
				*pln1 = (sbyte)(unchecked((long)((int)chr2 + (int)keyLtr)) % 26L);
			}
			*pln1 = (sbyte)((int)(*pln1) + 97);
			*pln2 = (sbyte)((int)(*pln2) + 97);
		}
	}
    // run/stop flag of the Sudoku solver
    internal static bool gSolveSudoku;
    /// <summary>
    /// beo, bem and bek are also cleared by initGlobalsSwagman, initGlobalsTest and their sibling
    /// methods, so each of these resets clears fields shared by several solvers.
    /// </summary>
    internal unsafe static void agro()
	{
		Module1.beo = 0;
	}
    internal unsafe static void agrp()
	{
		Module1.bem = 0;
	}
    internal unsafe static void agrq()
	{
		Module1.bek = 0;
	}
    /// <summary>
    /// bjw, bjs, bjo and bjk are also cleared by aifb, aifd, aiff and aifh.
    /// </summary>
    internal unsafe static void agrr()
	{
		Module1.bjw = 0;
	}
    internal unsafe static void agrt()
	{
		Module1.bjs = 0;
	}
    internal unsafe static void agrv()
	{
		Module1.bjo = 0;
	}
    internal unsafe static void agrx()
	{
		Module1.bjk = 0;
	}
    internal static void ahed()
	{
		Module1.daq = false;
	}
    internal static void ahee()
	{
		Module1.dao = false;
	}
    /// <summary>
    /// aheg copies dam into dak, so dak is infinity only after this call.
    /// </summary>
    internal static void ahef()
	{
		Module1.dam = double.PositiveInfinity;
	}
    internal static void aheg()
	{
		Module1.dak = Module1.dam;
	}
    internal static void aheh()
	{
	}
    internal static void ahei()
	{
	}
    internal unsafe static void initGlobalsSwagman()
	{
		Module1.beo = 0;
	}
    internal unsafe static void initGlobalsSwagmanToBestKeyFound()
	{
		Module1.bem = 0;
	}
    internal unsafe static void initGlobalsSwagmanOnThisRun()
	{
		Module1.bek = 0;
	}
    internal static void ahqq()
	{
		Module1.dav = false;
	}
    internal static void ahqr()
	{
		Module1.dat = false;
	}
    /// <summary>
    /// setBestScoreToInfinitySwagman copies this field, so it gives infinity only after this call.
    /// </summary>
    internal static void fixupMemorySwagman()
	{
		Module1.thisScoreSwagman = double.PositiveInfinity;
	}
    internal static void setBestScoreToInfinitySwagman()
	{
		Module1.bestScoreSwagman = Module1.thisScoreSwagman;
	}
    internal static void resetSwagmanDefaults()
	{
	}
    internal static void restoreSwagmanIni()
	{
	}
    internal static void setSwagmanUseWalls()
	{
		Module1.useWhiteSpaceBoundariesSwagman = false;
	}
    internal static void setSwagmanKeywordLength()
	{
		Module1.useKeyWordSearchSwagman = false;
	}
    internal static void setSwagmanKeywordIterations()
	{
		Module1.keyWordIterationsSwagman = -1;
	}
    internal static void setSwagmanKeywordCryptographicAlpha()
	{
		Module1.letterIterationsSwagman = 26;
	}
    internal static void setSwagmanNumberAssumptions()
	{
		Module1.numberAssumptionsSwagman = 32;
	}
    internal unsafe static Module1.CSwagman* initCSwagman(Module1.CSwagman* c)
	{
		return c;
	}
    internal unsafe static void freeCSwagman(Module1.CSwagman* c)
	{
	}
    /// <summary>
    /// A blockSize of 0 tries every length from the configured minimum to 9, and any other value
    /// fixes the length. The progress maximum is the key count for that range. The cipher is
    /// lower-cased first. A supplied keyword must pass mask 14, which allows numbers, whitespace
    /// and punctuation but not letters.
    /// </summary>
    internal unsafe static void swagmanSolver(Module1.CSwagman* c, string originalCipher, int blockSize, string userKeyword)
	{
		c->agvz = 0;
		c->agvx = 0;
		int minLength;
		int maxLength;
		if (blockSize == 0)
		{
			minLength = CryptoCrack.Options.getDefaultMinKeywordLength();
			maxLength = 9;
		}
		else
		{
			minLength = blockSize;
			maxLength = blockSize;
		}
		int keyCount = Module1.swagmanCountKeys(c, minLength, maxLength);
		c->swagmanTotalKeys = keyCount;
		Module1.setProgressMaximum(keyCount);
		IntPtr cipherHandle = Marshal.StringToHGlobalAnsi(originalCipher.ToLower());
		sbyte* cipher = (sbyte*)cipherHandle.ToPointer();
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
		*(int*)c = length;
		c->swagmanCipher = cipher;
		// The buffer size is the length divided by the smallest block length, plus one: 60
		// characters with a minimum of 3 give 21 bytes.
		sbyte* buffer = (sbyte*)Module1.allocateMemory((uint)(length / minLength + 1));
		c->agwb = buffer;
		Module1.beginSolve();
		if (userKeyword.Length == 0)
		{
			int blockLength = minLength;
			while (blockLength <= maxLength)
			{
				// Only lengths that divide the cipher length are searched: with 60 characters and
				// a range of 3 to 9, lengths 3, 4, 5 and 6 are tried.
				if (*(int*)c % blockLength == 0)
				{
					Module1.swagmanSearchBlockSize(c, blockLength);
				}
				blockLength++;
			}
			Module1.agpd(*(int*)c);
		}
		else if (Module1.checkValidCharacters(userKeyword, 14))
		{
			Module1.swagmanSearchGivenKnownKeyword(c, userKeyword);
			c->agvz = 1;
			Module1.setProgressValue(1);
		}
		Module1.endSolve();
		Module1.freeMemory((void*)buffer);
		IntPtr cipherPointer = new IntPtr((void*)cipher);
		Marshal.FreeHGlobal(cipherPointer);
	}
    /// <summary>
    /// Any length other than blockSize, longer or shorter, is rejected with a message. Otherwise
    /// the result is that of checkKeywordUnique, which shows its own message.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool swagmanCheckRowKey(Module1.CSwagman* c, int blockSize, string key)
	{
		if (key.Length != blockSize)
		{
			MessageBox.Show("Row '" + key + "' key is too short for the block size.", "Swagman Solver", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return false;
		}
		int result;
		if (Module1.checkKeywordUnique(key))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}
    /// <summary>
    /// Sums n! for each length n from 3 to 10 inside minBlock..maxBlock, and lengths below 3 add
    /// nothing. minBlock 4 and maxBlock 6 give 24 + 120 + 720 = 864, and 3 to 9 gives 409110. The
    /// largest sum, for 3 to 10, is 4037910.
    /// </summary>
    internal unsafe static int swagmanCountKeys(Module1.CSwagman* c, int minBlock, int maxBlock)
	{
		checked
		{
			int count = 0;
			// count is still 0 here, so length 3 adds 6 only when maxBlock reaches 3.
			if (minBlock <= 3)
			{
				int smallest;
				if (maxBlock < 3)
				{
					smallest = count;
				}
				else
				{
					smallest = 6;
				}
				count = smallest;
			}
			if (minBlock <= 4 && maxBlock >= 4)
			{
				count += 24;
			}
			if (minBlock <= 5 && maxBlock >= 5)
			{
				count += 120;
			}
			if (minBlock <= 6 && maxBlock >= 6)
			{
				count += 720;
			}
			if (minBlock <= 7 && maxBlock >= 7)
			{
				count += 5040;
			}
			if (minBlock <= 8 && maxBlock >= 8)
			{
				count += 40320;
			}
			if (minBlock <= 9 && maxBlock >= 9)
			{
				count += 362880;
			}
			if (minBlock <= 10 && maxBlock >= 10)
			{
				count += 3628800;
			}
			return count;
		}
	}
    internal unsafe static void initGlobalsTest()
	{
		Module1.beo = 0;
	}
    internal unsafe static void initGlobalsTestToBestKeyFound()
	{
		Module1.bem = 0;
	}
    internal unsafe static void initGlobalsTestOnThisRun()
	{
		Module1.bek = 0;
	}
    internal static void fixupMemoryTest()
	{
		Module1.thisScoreTest = double.PositiveInfinity;
	}
    internal static void setBestScoreToInfinityTest()
	{
		Module1.bestScoreTest = Module1.thisScoreTest;
	}
    internal static void resetTestDefaults()
	{
	}
    internal static void restoreTestIni()
	{
	}
    internal static void setTestUseWalls()
	{
		Module1.useWhiteSpaceBoundariesTest = false;
	}
    internal static void setTestKeywordLength()
	{
		Module1.useKeyWordSearchTest = false;
	}
    internal static void setTestKeywordIterations()
	{
		Module1.keyWordIterationsTest = -1;
	}
    internal static void setTestKeywordCryptographicAlpha()
	{
		Module1.letterIterationsTest = 26;
	}
    internal unsafe static Module1.CTest* initCTest(Module1.CTest* c)
	{
		return c;
	}
    internal unsafe static void freeCTest(Module1.CTest* c)
	{
	}
    internal unsafe static void aiey()
	{
		Module1.beo = 0;
	}
    internal unsafe static void aiez()
	{
		Module1.bem = 0;
	}
    internal unsafe static void aifa()
	{
		Module1.bek = 0;
	}
    internal unsafe static void aifb()
	{
		Module1.bjw = 0;
	}
    internal unsafe static void aifd()
	{
		Module1.bjs = 0;
	}
    internal unsafe static void aiff()
	{
		Module1.bjo = 0;
	}
    internal unsafe static void aifh()
	{
		Module1.bjk = 0;
	}
    internal static void airn()
	{
		Module1.dee = false;
	}
    internal static void airo()
	{
		Module1.dec = false;
	}
    internal static void airp()
	{
		Module1.dea = double.PositiveInfinity;
	}
    /// <summary>
    /// Computes _X times 2 to the power _Y through the double ldexp and rounds back to float, so
    /// ldexpf(1.5f, 3) gives 12.
    /// </summary>
    internal static float ldexpf(float _X, int _Y)
	{
		return (float)Module1.ldexp((double)_X, _Y);
	}
    internal static double ldexpl(double _X, int _Y)
	{
		return Module1.ldexp(_X, _Y);
	}
    /// <summary>
    /// ddy takes dea's value, so it is infinity only after airp has run.
    /// </summary>
    internal static void airq()
	{
		Module1.ddy = Module1.dea;
	}
    internal static void airr()
	{
	}
    internal static void airs()
	{
	}
    /// <summary>
    /// Reads the int at byte offset 12 of the ios_base object and returns true only when both bits
    /// of mask 6, the values 2 and 4, are clear. The result is the opposite of fail.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool airz(std.ios_base* c)
	{
		int failed;
		if ((*(int*)((byte*)c + 12) & 6) == 0)
		{
			failed = 0;
		}
		else
		{
			failed = 1;
		}
		return (byte)failed == 0;
	}
    /// <summary>
    /// Uses the same test as airz with the result inverted: true when either bit of mask 6 is set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fail(std.ios_base* c)
	{
		int result;
		if ((*(int*)((byte*)c + 12) & 6) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}
}
}
