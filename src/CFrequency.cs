/*
 * Counts how often each character and each adjacent character pair occurs in a stored ciphertext.
 * It also sorts count arrays into descending order, moving a parallel label array in step.
 * setCiphertext must come before countLetters or countDigraphs, since both read the stored text.
 * The sort methods work on copies of the arrays passed in and leave their results in public
 * fields. The getters return those fields as the same array objects.
 */
using System;

internal class CFrequency : IDisposable
{
	public Array unsortedLetterCount;
	private string ciphertext;
	public Array unsortedLetters;
	public Array sortedLetterCount;
	public Array sortedLetters;
	private string alphabetChars;
	public Array unsortedDigraphCount;
	public Array unsortedDigraphs;
	public Array sortedDigraphCount;
	public Array sortedDigraphs;
	public void setCiphertext(string text)
	{
		ciphertext = text;
	}
	public void setAlphabetCharacters(string text)
	{
		alphabetChars = text;
	}
	public void countLetters(string validChars)
	{
		int ai = 0;
		// A scratch table indexed by character code, so every ciphertext character and every valid
		// character must have a code below 255.
		Array letterCount = Array.CreateInstance(typeof(int), 255);
		unsortedLetterCount = Array.CreateInstance(typeof(int), validChars.Length);
		unsortedLetters = Array.CreateInstance(typeof(char), validChars.Length);
		for (ai = 0; ai <= ciphertext.Length - 1; ai++)
			letterCount.SetValue((int)letterCount.GetValue((int)ciphertext[ai]) + 1, (int)ciphertext[ai]);
		// Counts are kept only for the valid characters, in their given order; e.g. validChars
		// "ZA" stores Z's count then A's, and other characters are dropped.
		for (ai = 0; ai <= validChars.Length - 1; ai++)
		{
			unsortedLetterCount.SetValue((int)letterCount.GetValue((int)validChars[ai]), ai);
			unsortedLetters.SetValue(validChars[ai], ai);
		}
	}
	public void countDigraphs(string validChars, int step)
	{
		int ai = 0;
		unsortedDigraphCount = Array.CreateInstance(typeof(int), 255 * 255);
		int endPos;
		// With a step other than 1 on an even-length text, pairs run to the last character.
		// Otherwise the end stops one short so ai + 1 stays in range; e.g. length 7 with step 2
		// reads pairs at 0, 2 and 4, leaving the last character unpaired.
		if (ciphertext.Length % 2 != 1 & step != 1)
			// even length
			endPos = ciphertext.Length;
		else
			endPos = ciphertext.Length - 1;
		for (ai = 0; ai <= endPos - 1; ai += step)
		{
			// Each pair is indexed as first code times 256 plus second code, e.g. "AB" lands at
			// 65*256+66 = 16706.
			int hexDigraph = ciphertext[ai] * 256;
			int iDigraph = ciphertext[ai + 1] + hexDigraph;
			unsortedDigraphCount.SetValue((int)unsortedDigraphCount.GetValue(iDigraph) + 1, iDigraph);
		}
	}
	public void sortLetterCount(Array alphabet, Array letterCount)
	{
		int ai = 0;
		int ic = 0;
		// Bubble sort on copies, largest count first. Items swap only on a strictly greater count,
		// so equal counts keep their input order; e.g. counts 2,5,5 with A,B,C become 5,5,2 with
		// B,C,A. alphabet needs at least as many elements as letterCount, since labels move at the
		// same indexes.
		sortedLetterCount = Array.CreateInstance(typeof(int), letterCount.Length);
		sortedLetters = Array.CreateInstance(typeof(char), alphabet.Length);
		Array.Copy(alphabet, sortedLetters, alphabet.GetLength(0));
		Array.Copy(letterCount, sortedLetterCount, letterCount.GetLength(0));
		for (ai = sortedLetterCount.GetLowerBound(0); ai < sortedLetterCount.GetUpperBound(0); ai++)
		{
			for (ic = sortedLetterCount.GetLowerBound(0); ic < sortedLetterCount.GetUpperBound(0) - ai; ic++)
			{
				if ((int)sortedLetterCount.GetValue(ic + 1) > (int)sortedLetterCount.GetValue(ic))
				{
					int swap = (int)sortedLetterCount.GetValue(ic + 1);
					sortedLetterCount.SetValue(sortedLetterCount.GetValue(ic), ic + 1);
					sortedLetterCount.SetValue(swap, ic);
					object swapLetter = sortedLetters.GetValue(ic + 1);
					sortedLetters.SetValue(sortedLetters.GetValue(ic), ic + 1);
					sortedLetters.SetValue(swapLetter, ic);
				}
			}
		}
	}
	public void sortDigraphCount(Array alphabet, Array letterCount)
	{
		int ai = 0;
		int ic = 0;
		// Same descending sort as sortLetterCount, but the labels are copied into a char array, so
		// alphabet must hold char values.
		sortedDigraphCount = Array.CreateInstance(typeof(int), letterCount.Length);
		sortedDigraphs = Array.CreateInstance(typeof(char), alphabet.Length);
		Array.Copy(alphabet, sortedDigraphs, alphabet.GetLength(0));
		Array.Copy(letterCount, sortedDigraphCount, letterCount.GetLength(0));
		for (ai = sortedDigraphCount.GetLowerBound(0); ai < sortedDigraphCount.GetUpperBound(0); ai++)
		{
			for (ic = sortedDigraphCount.GetLowerBound(0); ic < sortedDigraphCount.GetUpperBound(0) - ai; ic++)
			{
				if ((int)sortedDigraphCount.GetValue(ic + 1) > (int)sortedDigraphCount.GetValue(ic))
				{
					int swap = (int)sortedDigraphCount.GetValue(ic + 1);
					sortedDigraphCount.SetValue(sortedDigraphCount.GetValue(ic), ic + 1);
					sortedDigraphCount.SetValue(swap, ic);
					object swapLetter = sortedDigraphs.GetValue(ic + 1);
					sortedDigraphs.SetValue(sortedDigraphs.GetValue(ic), ic + 1);
					sortedDigraphs.SetValue(swapLetter, ic);
				}
			}
		}
	}
	public Array getUnsortedLetterCount()
	{
		return unsortedLetterCount;
	}
	public Array getUnsortedLetters()
	{
		return unsortedLetters;
	}
	public Array getSortedLetterCount()
	{
		return sortedLetterCount;
	}
	public Array getSortedLetters()
	{
		return sortedLetters;
	}
	public Array getUnsortedDigraphCount()
	{
		return unsortedDigraphCount;
	}
	public Array getUnsortedDigraphs()
	{
		return unsortedDigraphs;
	}
	public Array getSortedDigraphCount()
	{
		return sortedDigraphCount;
	}
	public Array getSortedDigraphs()
	{
		return sortedDigraphs;
	}

    private void releaseResources()
    {
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.releaseResources();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
