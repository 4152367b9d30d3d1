/*
 * Drives the Parser, Sudoku and CreateDataFiles windows the way a user would: fields are set,
 * buttons are clicked with PerformClick, and the files or labels they produce are checked. Private
 * controls are reached through TestEnvironment.Field and private methods through reflection.
 * AnswerMessageBoxes captures message boxes, so a click that reports success or failure returns
 * its messages instead of blocking. Each window is shown before its buttons are clicked, because
 * PerformClick raises no click on a control that cannot be selected.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class ToolTests
	{
		// a folder of the test data, emptied of an earlier run's files
		private static string EmptyFolder(string name)
		{
			string folder = Path.Combine(TestEnvironment.Folder, name);
			// Without the delete, a file left by an earlier run could satisfy the file assertions
			// below even if the tool wrote nothing.
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
			Directory.CreateDirectory(folder);
			return folder;
		}

		[Fact]
		public void ParserSeparatesTheCipherFileIntoOneFilePerPuzzle()
		{
			TestEnvironment.Setup("THE");
			string source = Path.Combine(TestEnvironment.Folder, "source.txt");
			string target = EmptyFolder("parsed");
			// a line of spaces after the blank line is no title
			File.WriteAllText(source, "A-1. Quote\r\nABC DEF\r\nGHI\r\n\r\n   \r\nP-2. Other\r\nXYZ\r\n\r\n");
			using (var parser = new Parser())
			{
				// InitialiseSetup fills the path boxes from the settings, so the test paths must
				// be assigned after it or they would be overwritten.
				parser.InitialiseSetup();
				parser.sourceFileTextBox.Text = source;
				parser.targetFolderTextBox.Text = target;
				parser.Show();
				TestEnvironment.Field<Button>(parser, "SelectAllButton").PerformClick();
				var messages = TestEnvironment.AnswerMessageBoxes(() => TestEnvironment.Field<Button>(parser, "ParseButton").PerformClick());
				Assert.Equal(new[] { "2 cipher files were parsed successfully." }, messages);
			}
			// A puzzle's lines are joined with single spaces: the lines ABC DEF and GHI become ABC
			// DEF GHI, and the blank line ends the puzzle.
			Assert.Equal("ABC DEF GHI", File.ReadAllText(Path.Combine(target, "A-1. Quote.txt")));
			Assert.Equal("XYZ", File.ReadAllText(Path.Combine(target, "P-2. Other.txt")));
		}

		[Fact]
		public void ParserStartsInTheProgramsFolderWhenTheSavedPathsAreGone()
		{
			TestEnvironment.Setup("THE");
			try
			{
				// The source path is blanked and the target points at a folder that does not
				// exist. Reloading the settings then leaves Parser with the start-up folder for
				// both.
				File.WriteAllText(TestEnvironment.IniFile, File.ReadAllText(TestEnvironment.IniFile)
					.Replace("ParserSourceFile=" + TestEnvironment.Folder, "ParserSourceFile=")
					.Replace("ParserTargetPath=" + TestEnvironment.Folder, "ParserTargetPath=" + Path.Combine(TestEnvironment.Folder, "gone")));
				Options.setDefaultOptionSettings();
				using (var parser = new Parser())
				{
					parser.InitialiseSetup();
					Assert.Equal(Application.StartupPath, parser.sourceFileTextBox.Text);
					// The target folder carries a trailing backslash, while the source path does
					// not.
					Assert.Equal(Application.StartupPath + "\\", parser.targetFolderTextBox.Text);
				}
			}
			finally
			{
				TestEnvironment.Setup("THE");
			}
		}
	
		/// <summary>
		/// Eighty-one cells read row by row, with a dot for each empty cell.
		/// </summary>
		private const string Puzzle = "53..7....6..195....98....6.8...6...34..8.3..17...2...6.6....28....419..5....8..79";

		private static Sudoku ShowSudoku(string puzzle)
		{
			var sudoku = new Sudoku();
			sudoku.Show();
			TestEnvironment.Field<TextBox>(sudoku, "sudokuTextBox").Text = puzzle;
			return sudoku;
		}

		[Fact]
		public void SudokuSolvesAKnownPuzzleWithItsUniqueCount()
		{
			using (var sudoku = ShowSudoku(Puzzle))
			{
				TestEnvironment.Field<Button>(sudoku, "sudokuSolve").PerformClick();
				Assert.Equal("Unique solution found", TestEnvironment.Field<Label>(sudoku, "sudokuSolutionsFound").Text);
				// readBoard is private, so it is invoked by reflection. It returns the board as 81
				// digits in the same row order as Puzzle.
				string board = (string)typeof(Sudoku).GetMethod("readBoard", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sudoku, null);
				Assert.Equal("534678912672195348198342567859761423426853791713924856961537284287419635345286179", board);
			}
		}

		[Fact]
		public void ClosingSudokuDuringASolveEndsTheSolve()
		{
			// nine givens leave a great many solutions, so the solve is still running when the window closes
			var sudoku = ShowSudoku("123456789" + new string('.', 72));
			// The timer ticks on the UI thread, so it can fire only while the solve started by the
			// click below keeps messages flowing. Its tick closes the form from inside the running
			// solve.
			using (var timer = new Timer { Interval = 300 })
			{
				timer.Tick += (sender, e) => { timer.Stop(); sudoku.Close(); };
				timer.Start();
				TestEnvironment.Field<Button>(sudoku, "sudokuSolve").PerformClick();
			}
			// The form sits outside a using block because Close disposes a form shown with Show.
			// The asserts check that it closed and that the shared solve flag was cleared.
			Assert.True(sudoku.IsDisposed);
			Assert.False(Module1.gSolveSudoku);
		}

		[Fact]
		public void SolveDuringASolveLeavesTheSearchAlone()
		{
			using (var sudoku = ShowSudoku("123456789" + new string('.', 72)))
			using (var again = new Timer { Interval = 300 })
			using (var stop = new Timer { Interval = 1500 })
			{
				var solve = TestEnvironment.Field<Button>(sudoku, "sudokuSolve");
				// After 300 ms, Solve is clicked again while the search runs. After 1500 ms, Stop
				// is pressed so the outer click returns.
				again.Tick += (sender, e) => { again.Stop(); solve.PerformClick(); };
				stop.Tick += (sender, e) => { stop.Stop(); TestEnvironment.Field<Button>(sudoku, "sudokuStop").PerformClick(); };
				again.Start();
				stop.Start();
				solve.PerformClick();
				// a second solve would start from the solution shown and report it unique
				Assert.EndsWith(" solutions found", TestEnvironment.Field<Label>(sudoku, "sudokuSolutionsFound").Text);
			}
		}

		private static CreateDataFiles ShowCreateDataFiles(string source, string target)
		{
			var dialog = new CreateDataFiles();
			dialog.Show();
			TestEnvironment.Field<TextBox>(dialog, "sourceFileTextBox").Text = source;
			TestEnvironment.Field<TextBox>(dialog, "targetFolderTextBox").Text = target;
			return dialog;
		}

		[Fact]
		public void CreateDataFilesCountsTheLettersAndDigraphsOfAText()
		{
			TestEnvironment.Setup("THE");
			string source = Path.Combine(TestEnvironment.Folder, "sample.txt");
			string target = EmptyFolder("data");
			// letters ABCABD: singles A 2, B 2, C 1, D 1 of 6; digraphs AB 2, BC 1, CA 1, BD 1
			File.WriteAllText(source, "Abc, ab d.");
			using (var dialog = ShowCreateDataFiles(source, target))
			{
				TestEnvironment.Field<CheckBox>(dialog, "single").Checked = true;
				TestEnvironment.Field<CheckBox>(dialog, "Digraph").Checked = true;
				TestEnvironment.Field<CheckBox>(dialog, "standardAlphabet").Checked = true;
				var messages = TestEnvironment.AnswerMessageBoxes(() => TestEnvironment.Field<Button>(dialog, "createFilesButton").PerformClick());
				Assert.Equal(new[] { "The Data files were created successfully." }, messages);
			}
			string[] singles = File.ReadAllLines(Path.Combine(target, "Singles.txt"));
			// Singles.txt holds one percentage per line with three decimals. A is 2 of 6 letters,
			// giving 33.333, and E, which is absent, gives 0.000.
			Assert.Equal(new[] { 2 / 6.0, 2 / 6.0, 1 / 6.0, 1 / 6.0, 0 }.Select(f => string.Format("{0:N3}", f * 100)), singles.Take(5));
			byte[] digraph = File.ReadAllBytes(Path.Combine(target, "Digraph.dat"));
			// Digraph.dat is read as 29 by 29 four-byte counts, with the row for the first letter
			// and the column for the second, so AB sits at 0*29+1.
			int[] counts = Enumerable.Range(0, 29 * 29).Select(i => BitConverter.ToInt32(digraph, i * 4)).ToArray();
			Assert.Equal(2, counts[0 * 29 + 1]);
			Assert.Equal(1, counts[1 * 29 + 2]);
			Assert.Equal(1, counts[2 * 29 + 0]);
			Assert.Equal(1, counts[1 * 29 + 3]);
			// CA is counted although a comma and a space separate C from A. Non-letters are
			// therefore skipped rather than breaking pairs, and the six letters give five pairs.
			Assert.Equal(5, counts.Sum());
		}

		[Fact]
		public void CreateDataFilesSplitsEachAeLigatureInTheTwentySixLetterAlphabet()
		{
			TestEnvironment.Setup("THE");
			string source = Path.Combine(TestEnvironment.Folder, "ae.txt");
			string target = EmptyFolder("ae");
			// a hundred ae ligatures (Latin-1 230) give two hundred letters, A and E
			File.WriteAllBytes(source, Enumerable.Repeat((byte)230, 100).ToArray());
			using (var dialog = ShowCreateDataFiles(source, target))
			{
				TestEnvironment.Field<CheckBox>(dialog, "single").Checked = true;
				TestEnvironment.Field<CheckBox>(dialog, "standardAlphabet").Checked = true;
				dialog.languageDataFilesComboBox.SelectedIndex = 2;	// Danish
				var messages = TestEnvironment.AnswerMessageBoxes(() => TestEnvironment.Field<Button>(dialog, "createFilesButton").PerformClick());
				Assert.Equal(new[] { "The Data files were created successfully." }, messages);
			}
			// Index 4 is E. 100 of the 200 letters gives 50.000.
			Assert.Equal(string.Format("{0:N3}", 50.0), File.ReadAllLines(Path.Combine(target, "Singles.txt"))[4]);
		}

		[Fact]
		public void CreateDataFilesWithAMissingOrShortSourceLeavesTheDialogReady()
		{
			TestEnvironment.Setup("THE");
			// The source file does not exist here. After the failed click the button must be
			// enabled again so the user can retry.
			using (var dialog = ShowCreateDataFiles(Path.Combine(TestEnvironment.Folder, "missing.txt"), TestEnvironment.Folder))
			{
				TestEnvironment.Field<CheckBox>(dialog, "single").Checked = true;
				TestEnvironment.Field<Button>(dialog, "createFilesButton").PerformClick();
				Assert.True(TestEnvironment.Field<Button>(dialog, "createFilesButton").Enabled);
				dialog.sourceFileTextBox.Text = Path.Combine(TestEnvironment.Folder, "short.txt");
				// Ab. holds two letters, below the five that the tool asks for.
				File.WriteAllText(dialog.sourceFileTextBox.Text, "Ab.");
				var messages = TestEnvironment.AnswerMessageBoxes(() => TestEnvironment.Field<Button>(dialog, "createFilesButton").PerformClick());
				Assert.Equal(new[] { "The source file holds fewer than five letters." }, messages);
				Assert.True(TestEnvironment.Field<Button>(dialog, "createFilesButton").Enabled);
			}
		}
}
}
