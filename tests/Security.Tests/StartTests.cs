/*
 * Exercises start-up and the settings file. Each test first resets the shared environment with
 * TestEnvironment.Setup, then builds a MainForm or Options form and checks what it reads from or
 * writes to TestEnvironment.IniFile. The settings live in static state on Options and Module1 and
 * in one shared file. Tests that rewrite that file therefore restore it in a finally block, so
 * later tests start from the same setup.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowComesUpWithTheSettingsAndTheRuntime()
		{
			TestEnvironment.Setup("THE");
			using (var window = new MainForm())
			{
				Assert.Equal("Test Title", window.Text);
				Assert.Equal("English", Module1.getKeywordLanguage());
				Assert.Equal("English", Module1.getPlaintextLanguage());
				Assert.Equal(48, Module1.getRouteCount());
				Assert.True(Module1.isDictionarySearch());
				Assert.True(window.mnuDictionarySearch.Checked);
			}
		}

		[Fact]
		public void OptionsSavesAChangedSettingThatIsReadAgain()
		{
			TestEnvironment.Setup("THE");
			using (var options = new Options())
			{
				// The change goes into the static tempDefaultSettings table that the dialog saves.
				// The entry is found by its key rather than its position, so reordering the table
				// leaves the test intact.
				int entry = Array.FindIndex(Options.tempDefaultSettings, s => s.key == "MaxMRU");
				Options.tempDefaultSettings[entry].value = "7";
				var ok = TestEnvironment.Field<Button>(options, "btnOK");
				options.Show();
				ok.PerformClick();
			}
			// Reloading from the file, rather than reading the table, shows that the value made a
			// round trip through disk.
			Options.setDefaultOptionSettings();
			Assert.Equal(7, Options.getDefaultMaxMRU());
			Assert.Contains("MaxMRU=7", System.IO.File.ReadAllText(TestEnvironment.IniFile));
		}

		[Fact]
		public void AShortOrOlderSettingsFileGivesWayToTheDefaults()
		{
			try
			{
				// one entry: no version line
				System.IO.File.WriteAllText(TestEnvironment.IniFile, "[Cipher]\r\nTitle=Old\r\n");
				// AnswerMessageBoxes wraps the load so any message box raised for the rejected
				// file is answered, and the test does not block.
				TestEnvironment.AnswerMessageBoxes(Options.setDefaultOptionSettings);
				Assert.Equal("CryptoCrack", Options.getDefaultTitle());
				// an older version that lacks the language and parser paths keeps its cipher folder
				System.IO.File.WriteAllText(TestEnvironment.IniFile, "[Cipher]\r\nTitle=Old\r\nINIVersion=0.2\r\nCipherPath=" + TestEnvironment.Folder + "\r\n");
				TestEnvironment.AnswerMessageBoxes(Options.setDefaultOptionSettings);
				Assert.Equal(TestEnvironment.Folder, Options.getDefaultCipherPath());
				Assert.Contains("INIVersion=0.3.1", System.IO.File.ReadAllText(TestEnvironment.IniFile));
			}
			finally
			{
				TestEnvironment.Setup("THE");
			}
		}

		[Fact]
		public void OpenedCipherFilesAreListedAsRecentFiles()
		{
			TestEnvironment.Setup("THE");
			string file = System.IO.Path.Combine(TestEnvironment.Folder, "cipher.txt");
			System.IO.File.WriteAllText(file, "ABCDE FGHIJ");
			using (var window = new MainForm())
			{
				window.openCipherFile(file);
				Assert.Equal("ABCDE FGHIJ", window.txtCipher.Text);
				Assert.Contains(window.mnuFile.DropDownItems.Cast<ToolStripItem>(), i => i.Text.EndsWith(file));
			}
		}
	}
}
