using System;
using System.Globalization;
using System.IO;

using System.Runtime;
using System.Windows.Forms;
using CryptoCrack;

internal partial class CTools
{
	private static int maximumPeriods;
	private static int separator = 5;
	private static int firstTab;
	private static string outputText;
	private static string unknownCipherIDResult;
	private static Array freqCount;
	private static Array cipherName;
	private static Array average;
	private static Array standardDeviation;
	internal static Array avgLogDigraph;
	private static Array avgDigraphDiscrepancy;


	/// <summary>
	/// Word lengths run from 9 down to 2 over eight passes; endLen 21..28 also drives the progress
	/// bar as 0..7. Each repeat's spacing adds one to freqCount[f] for every candidate key length f
	/// from 3 to maximumPeriods that divides it.
	/// </summary>
	private static void getKasiskiRepeats(string cipher)
	{
		int factor = 0;
		int loc = 0;
		int search = 0;
		string findString;
		string lenStr;
		var firstLine = true;
		int lenGap = 0;
		int ia = 9;
		int endLen = 21;

		outputText = "";
		freqCount = Array.CreateInstance(typeof(int), maximumPeriods + 1);
		Module1.setProgressMaximum(8);
		do
		{
			// Once the report passes 100000 characters, the remaining passes do no searching.
			if (outputText.Length < 100000)
			{
				Module1.setProgressValue(endLen - 21);
				Module1.setStatusText("Searching word length " + Convert.ToString(ia));
				Application.DoEvents();
				// loop through ciphertext looking for repeats
				var loopTo = cipher.Length - ia - 1;
				for (loc = 0; loc <= loopTo; loc++)
				{
					findString = cipher.Substring(loc, ia);
					// Searching from loc + 1 finds only later copies, so every hit is above zero
					// and each pair is listed once from its first copy.
					search = cipher.IndexOf(findString, loc + 1);
					if (search > 0)
					{
						do
						{
							// The header is written only when the first repeat is found. Its first
							// column is at least separator wide so that short words still line up.
							if (firstLine)
							{
								firstTab = ia;
								if (firstTab < separator)
									firstTab = separator;
								outputText = "Rpts";
								outputText = outputText.PadRight(firstTab);
								outputText += "  1st  2nd Diff" + "\r\n";
								firstLine = false;
							}

							lenGap = search - loc;

							outputText += findString.PadRight(firstTab);
							lenStr = Convert.ToString(loc + 1);
							outputText += lenStr.PadLeft(separator);
							lenStr = Convert.ToString(search + 1);
							outputText += lenStr.PadLeft(separator);
							lenStr = Convert.ToString(lenGap);
							outputText += lenStr.PadLeft(separator);
							outputText.PadRight(endLen);
							factor = 3; // start with the first attempted key length
							if (factor <= maximumPeriods)
							{
								do
								{
									// A spacing of 12, for example, counts toward key lengths 3,
									// 4, 6 and 12.
									if (lenGap % factor == 0)
									{
											Array arrayTemp = freqCount;
											arrayTemp.SetValue((int)arrayTemp.GetValue(factor) + 1, factor);
											lenStr = Convert.ToString(factor);
											outputText += lenStr.PadLeft(5);
									}
									else
									{
										outputText += "     ";
									}
										factor += 1;
								}
								while (factor <= maximumPeriods);
							}
							outputText += "\r\n";
							search = cipher.IndexOf(findString, search + 1);
						}
						while (search > 0);
					}
					Application.DoEvents();
					if (!Module1.isSolverRunning())
						break;
				}
			}

			Application.DoEvents();
			ia -= 1;
			endLen += 1;
		}
		while (endLen < 29);
		Module1.setProgressValue(8);
		Module1.setStatusText("");
		Application.DoEvents();
	}

	/// <summary>
	/// Appends totals per key length under the repeat table. It relies on firstTab and freqCount
	/// being set by getKasiskiRepeats.
	/// </summary>
	private static void getKasiskiTotalRepeats(string cipher)
	{
		int factor = 0;
		string leadFill = "";
		string lenStr;


		outputText += leadFill.PadLeft(separator * maximumPeriods + 15, '-');
		outputText += "\r\nNumber of factors";
		outputText += leadFill.PadLeft(firstTab - 2);
		factor = 3;
		if (factor <= maximumPeriods)
		{
			do
			{
				lenStr = Convert.ToString(freqCount.GetValue(factor));
				outputText += lenStr.PadLeft(separator);
				factor += 1;
			}
			while (factor <= maximumPeriods);
		}

		leadFill = "";
		outputText += "\r\nWeighted factors ";
		outputText += leadFill.PadLeft(firstTab - 2);
		factor = 3;
		if (factor <= maximumPeriods)
		{
			do
			{
				// Weighting multiplies by the key length; for example, 4 repeats divisible by 6
				// give 24.
				lenStr = Convert.ToString((int)freqCount.GetValue(factor) * factor);
				outputText += lenStr.PadLeft(separator);
				factor += 1;
			}
			while (factor <= maximumPeriods);
		}
	}

	/// <summary>
	/// Keeps only the characters found in validCipherChars, in their original order.
	/// </summary>
	public static string setValidChars(string cipher, string validCipherChars)
	{
		int ai = 0;
		string lc = "";
		var loopTo = cipher.Length - 1;
		for (ai = 0; ai <= loopTo; ai++)
		{
			string tempChar = Convert.ToString(cipher[ai]);
			if (validCipherChars.Contains(tempChar))
				lc += tempChar;
		}

		return lc;
	}
	public static void Kasiski(string cipher, string validCipherChars)
	{
		maximumPeriods = CryptoCrack.Options.getDefaultMaxDictKeyLen();
		string lowerChars;
		lowerChars = setValidChars(cipher, validCipherChars);
		getKasiskiRepeats(lowerChars);
		// Totals are added only when at least one repeat produced the table header.
		if (outputText.Length > 0)
		{
			getKasiskiTotalRepeats(lowerChars);
		}
	}


	public static string getOutputText()
	{
		return outputText;
	}


	/// <summary>
	/// Builds nine statistics, in score slots 0 to 8, and lists cipher types by deviation from the
	/// language reference data. The output is left empty if the data cannot be read.
	/// </summary>
	public static void UnknownCipherID(string cipher, string validCipherChars, string plaintextLanguage)
	{
		Array scores;
		string lowerChars;
		int i;
		int j = 0;
		int dev;
		Array deviations;
		int temp = 0;
		scores = Array.CreateInstance(typeof(int), 9);

		outputText = "";
		if (readStatisticsData(plaintextLanguage))
		{
			deviations = Array.CreateInstance(typeof(int), average.GetUpperBound(1) + 1);
			lowerChars = setValidChars(cipher, validCipherChars);
			// Statistics are scaled to integers; for example, an IC of 0.066 becomes 66.
			i = Convert.ToInt32(Statistics.calculateIOC(lowerChars, 1, 1, validCipherChars.Length) * 1000d);
			scores.SetValue(i, 0);
			outputText = "IC: " + Convert.ToString(i);
			dev = 0;
			i = 1;
			// For each period from 1 to 20, the column ICs are averaged with integer division. For
			// example, period 3 sums three column ICs and divides by 3. The highest average is
			// kept.
			do
			{
				temp = 0;
				var loopTo = i;
				for (j = 1; j <= loopTo; j++)
					temp += Convert.ToInt32(Statistics.calculateIOC(lowerChars, i, j, validCipherChars.Length) * 1000d);
				temp = temp / i;
				if (temp > dev)
					dev = temp;
				i += 1;
			}
			while (i <= 20);
			scores.SetValue(dev, 1);
			outputText += ",  Max IC: " + Convert.ToString(dev);
			dev = 0;
			i = 1;
			do
			{
				temp = Convert.ToInt32(Statistics.calculateKappa(lowerChars, i) * 1000d);
				if (temp > dev)
					dev = temp;
				i += 1;
			}
			while (i <= 20);
			scores.SetValue(dev, 2);
			outputText += ",  Max Kappa: " + Convert.ToString(dev);
			i = Convert.ToInt32(Statistics.calculateDigraphicIOC(lowerChars, 1, 1, validCipherChars.Length, 1) * 10000d);
			scores.SetValue(i, 3);
			outputText += "\r\nDigraphic IC: " + Convert.ToString(i);
			i = Convert.ToInt32(Statistics.calculateDigraphicIOC(lowerChars, 1, 1, validCipherChars.Length, 2) * 10000d);
			scores.SetValue(i, 4);
			outputText += ",  Even Digraphic IC: " + Convert.ToString(i);
			i = Convert.ToInt32(Statistics.calculateLongRepeats(lowerChars, 3) * 1000d);
			scores.SetValue(i, 5);
			outputText += "\r\n3-char repeats: " + Convert.ToString(i);
			i = Convert.ToInt32(Statistics.calculateOddSpacedRepeats(lowerChars) * 100d);
			scores.SetValue(i, 6);
			outputText += ",  Odd spaced repeats: " + Convert.ToString(i);
			i = Convert.ToInt32(Statistics.calculateDigraphScore(lowerChars, avgLogDigraph));
			scores.SetValue(i, 7);
			outputText += "\r\nAvg digraph: " + Convert.ToString(i);
			i = Convert.ToInt32(Statistics.calculateDigraphScore(lowerChars, avgDigraphDiscrepancy));
			scores.SetValue(i, 8);
			outputText += ",  Avg digraph discrep.: " + Convert.ToString(i);
			outputText += "\r\nMost likely cipher type has the lowest score.";
			outputText += "\r\n\r\n";
			getDeviations(scores, deviations);
			// Sorting deviations carries cipherName along, so names stay paired with their scores
			// and the lowest score comes first.
			Array.Sort(deviations, cipherName);
			var loopTo1 = deviations.GetUpperBound(0);
			for (i = 0; i <= loopTo1; i++)
			{
				// Dots pad each name so that name plus number spans 25 characters.
				temp = 25 - Convert.ToString(deviations.GetValue(i)).Length;
				string si = Convert.ToString(cipherName.GetValue(i));
				outputText += string.Concat(si.PadRight(temp, '.'), deviations.GetValue(i)) + "\r\n";
			}
		}
	}

	/// <summary>
	/// Reads &lt;LanguagePath&gt;\&lt;language&gt;\Statistics.txt, false when it is missing. Lines starting
	/// with '#' are comments; the others are tab-separated and named by their first field: "Type", the
	/// cipher name, then the average and standard deviation of each of the nine statistics in score
	/// order; "LogDigraph" and "DigraphDiscrepancy", a first letter A to Z and the 26 values of the
	/// digraphs it begins, second letter A to Z.
	/// </summary>
	internal static bool readStatisticsData(string language)
	{
		string fileName = CryptoCrack.Options.getDefaultLanguagePath() + "\\" + language + "\\Statistics.txt";
		if (!File.Exists(fileName))
			return false;
		var types = new System.Collections.Generic.List<string[]>();
		avgLogDigraph = Array.CreateInstance(typeof(double), 26, 26);
		avgDigraphDiscrepancy = Array.CreateInstance(typeof(double), 26, 26);
		foreach (string line in File.ReadAllLines(fileName))
		{
			string[] fields = line.Split('\t');
			if (fields[0] == "Type")
				types.Add(fields);
			else if (fields[0] == "LogDigraph" || fields[0] == "DigraphDiscrepancy")
			{
				Array table = fields[0] == "LogDigraph" ? avgLogDigraph : avgDigraphDiscrepancy;
				for (int second = 0; second < 26; second++)
					table.SetValue(double.Parse(fields[second + 2], CultureInfo.InvariantCulture), fields[1][0] - 'A', second);
			}
		}
		cipherName = Array.CreateInstance(typeof(string), types.Count);
		average = Array.CreateInstance(typeof(double), 9, types.Count);
		standardDeviation = Array.CreateInstance(typeof(double), 9, types.Count);
		for (int type = 0; type < types.Count; type++)
		{
			cipherName.SetValue(types[type][1], type);
			for (int statistic = 0; statistic < 9; statistic++)
			{
				average.SetValue(double.Parse(types[type][2 * statistic + 2], CultureInfo.InvariantCulture), statistic, type);
				standardDeviation.SetValue(double.Parse(types[type][2 * statistic + 3], CultureInfo.InvariantCulture), statistic, type);
			}
		}
		return true;
	}

	/// <summary>
	/// For each cipher type, how far the scores lie from its averages: the mean over the statistics of
	/// |score - average| / standard deviation, times 100 (100 = one standard deviation on average).
	/// </summary>
	private static void getDeviations(Array scores, Array deviations)
	{
		for (int type = 0; type <= deviations.GetUpperBound(0); type++)
		{
			double sum = 0;
			for (int statistic = 0; statistic <= scores.GetUpperBound(0); statistic++)
				sum += Math.Abs((int)scores.GetValue(statistic) - (double)average.GetValue(statistic, type)) / (double)standardDeviation.GetValue(statistic, type);
			deviations.SetValue(Convert.ToInt32(sum * 100 / scores.Length), type);
		}
	}
}
