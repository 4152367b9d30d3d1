using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
	/// <summary>
	/// Writes the settings file next to the runner and a dictionary of the given words, then loads them
	/// as the program does on start.
	/// </summary>
	internal static class TestEnvironment
	{
		internal static readonly string Folder = Path.Combine(Application.StartupPath, "TestData");
		internal static string IniFile => Path.Combine(Application.StartupPath, "Cryptocrack.ini");

		internal static void Setup(params string[] words)
		{
			string dictionary = Path.Combine(Folder, "Dictionary");
			string english = Path.Combine(dictionary, "English");
			if (Directory.Exists(english))
				Directory.Delete(english, true);
			Directory.CreateDirectory(english);
			foreach (var group in words.Select(w => w.ToUpperInvariant()).Distinct().OrderBy(w => w, StringComparer.Ordinal)
				.GroupBy(w => (w.Distinct().Count() == w.Length ? "NonPat" : "Patt") + w.Length))
				File.WriteAllText(Path.Combine(english, group.Key + ".txt"), string.Concat(group.Select(w => w + "\r\n")));
			// the shipped English reference data, in the LanguagePath folder that the settings name
			Directory.CreateDirectory(Path.Combine(Folder, "English"));
			foreach (string file in new[] { "Statistics.txt", "WordFrequency.txt", "WordPairs.txt" })
				File.Copy(Path.Combine(Application.StartupPath, "Language", "English", file), Path.Combine(Folder, "English", file), true);
			File.WriteAllText(IniFile, string.Join("\r\n", new[] {
				"[Cipher]", "Title=Test Title", "INIVersion=0.3.1", "MaxTests=100000000", "CipherPath=" + Folder,
				"MaxMRU=4", "MRUactive=True", "PlainLowerCase=True", "DefaultCipher=Unknown",
				"[Language]", "LanguagePath=" + Folder, "DictionaryPath=" + dictionary,
				"DefaultPlainLang=English", "DefaultKeywordLang=English",
				"[Statistics]", "MaxKeywordTest=20", "ResultsPerColumn=10",
				"[Keyword]", "MinKeywordLength=4", "MaxKeywordLength=15", "MinDictKeyLen=4", "MaxDictKeyLen=30",
				"MaxBruteForceKeyLen=10",
				"[Parser]", "ParserSourceFile=" + Folder, "ParserTargetPath=" + Folder,
				"[Misc]", "PairedGridLetter=I", "MissingGridLetter=J", "TipScoreIncrease=10", "" }));
			Options.setDefaultOptionSettings();
		}

		/// <summary>
		/// A field of a form, public or not.
		/// </summary>
		internal static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Runs an action and closes each message box it shows, as a user pressing its default button
		/// would; returns the texts of the message boxes.
		/// </summary>
		internal static System.Collections.Generic.List<string> AnswerMessageBoxes(Action action)
		{
			var texts = new System.Collections.Generic.List<string>();
			using (var timer = new Timer { Interval = 50 })
			{
				timer.Tick += (sender, e) =>
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						texts.Add(Field<string>(box, "msgbox_text"));
						box.Close();
					}
				};
				timer.Start();
				action();
			}
			return texts;
		}
	}
}
