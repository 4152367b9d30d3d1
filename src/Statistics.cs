using System;
using System.Collections.Generic;

/// <summary>
/// The statistics of a cipher text by which CTools.UnknownCipherID tells cipher types apart. The text
/// holds only the cipher's own characters; each character counts as it is.
/// </summary>
internal static class Statistics
{
	/// <summary>
	/// Index of coincidence of one column (1 is the first) of the text written in rows of period
	/// characters: the chance that two of its characters drawn at random are equal, 0.066 for English.
	/// This is the plain IC, so alphabetSize does not enter it.
	/// </summary>
	public static double calculateIOC(string text, int period, int column, int alphabetSize)
	{
		var letters = new List<string>();
		for (int i = column - 1; i < text.Length; i += period)
			letters.Add(text.Substring(i, 1));
		return coincidence(letters);
	}

	/// <summary>
	/// The share of the positions at which the text and the text moved on by shift characters agree.
	/// </summary>
	public static double calculateKappa(string text, int shift)
	{
		int matches = 0;
		for (int i = 0; i + shift < text.Length; i++)
			if (text[i] == text[i + shift])
				matches++;
		return text.Length > shift ? (double)matches / (text.Length - shift) : 0;
	}

	/// <summary>
	/// Index of coincidence of the digraphs of one column (as calculateIOC): with step 1 every
	/// overlapping pair, with step 2 the pairs that start at the even positions.
	/// </summary>
	public static double calculateDigraphicIOC(string text, int period, int column, int alphabetSize, int step)
	{
		string columnText = "";
		for (int i = column - 1; i < text.Length; i += period)
			columnText += text[i];
		var digraphs = new List<string>();
		for (int i = 0; i + 1 < columnText.Length; i += step)
			digraphs.Add(columnText.Substring(i, 2));
		return coincidence(digraphs);
	}

	/// <summary>
	/// The share of the text's n-grams of the given length that occur again later in the text.
	/// </summary>
	public static double calculateLongRepeats(string text, int length)
	{
		int repeats = 0;
		for (int i = 0; i + length <= text.Length; i++)
			if (text.IndexOf(text.Substring(i, length), i + 1, StringComparison.Ordinal) >= 0)
				repeats++;
		return text.Length >= length ? (double)repeats / (text.Length - length + 1) : 0;
	}

	/// <summary>
	/// Of all pairs of equal digraphs in the text, the share whose spacing is odd.
	/// </summary>
	public static double calculateOddSpacedRepeats(string text)
	{
		int odd = 0;
		int all = 0;
		for (int i = 0; i + 1 < text.Length; i++)
			for (int j = i + 1; j + 1 < text.Length; j++)
				if (text[i] == text[j] && text[i + 1] == text[j + 1])
				{
					all++;
					odd += (j - i) % 2;
				}
		return all > 0 ? (double)odd / all : 0;
	}

	/// <summary>
	/// The average of table[first, second] (letters A to Z as 0 to 25, either case) over the text's
	/// overlapping digraphs of two letters.
	/// </summary>
	public static double calculateDigraphScore(string text, Array table)
	{
		double sum = 0;
		int count = 0;
		string letters = text.ToUpperInvariant();
		for (int i = 0; i + 1 < letters.Length; i++)
			if (letters[i] >= 'A' && letters[i] <= 'Z' && letters[i + 1] >= 'A' && letters[i + 1] <= 'Z')
			{
				sum += Convert.ToDouble(table.GetValue(letters[i] - 'A', letters[i + 1] - 'A'));
				count++;
			}
		return count > 0 ? sum / count : 0;
	}

	// The chance that two items drawn at random are equal: sum of n(n - 1) over N(N - 1).
	private static double coincidence(List<string> items)
	{
		var counts = new Dictionary<string, int>();
		foreach (string item in items)
			counts[item] = counts.TryGetValue(item, out int n) ? n + 1 : 1;
		double pairs = 0;
		foreach (int n in counts.Values)
			pairs += (double)n * (n - 1);
		return items.Count > 1 ? pairs / ((double)items.Count * (items.Count - 1)) : 0;
	}
}
