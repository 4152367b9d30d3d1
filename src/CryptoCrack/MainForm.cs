/*
 * Runs the main window: it holds the cipher, keyword and plaintext boxes and starts every solver
 * dialog and tool from its menus. Each solver follows the same path: a modal dialog is offered 30
 * pixels below and right of the window and filled from the cleaned cipher text. On OK, a solveX
 * method reads the dialog's choices and the keyword box, calls the dialog's solver, and shows the
 * plaintext published in Module1.solutionText. Tools that produce tables wrap their work in
 * Module1.beginSolve and endSolve and then open a Form2. A 200 ms timer copies the runtime's
 * status text and progress into the status bar throughout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CryptoCrack
{
	/// <summary>
	/// The main window: the cipher, the user's keywords and the solved plaintext, the menus that start
	/// every solver and tool, and the status bar and progress bar that show a running solve.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The controls are internal so that other classes in the assembly can read or fill the
		/// cipher, keyword and plaintext boxes and the status bar.
		/// </summary>
		internal System.Windows.Forms.TextBox txtCipher;
		internal System.Windows.Forms.TextBox txtKeyword;
		internal System.Windows.Forms.TextBox txtPlaintext;
		internal System.Windows.Forms.ToolStripStatusLabel lblStatus;
		internal System.Windows.Forms.ToolStripProgressBar progressBar;
		internal System.Windows.Forms.ToolStripMenuItem mnuFile;
		internal System.Windows.Forms.ToolStripMenuItem mnuOpen;
		internal System.Windows.Forms.ToolStripSeparator mnuRecentSeparator;
		internal System.Windows.Forms.ToolStripMenuItem mnuExit;
		internal System.Windows.Forms.ToolStripMenuItem mnuSolve;
		internal System.Windows.Forms.ToolStripMenuItem mnuStop;
		internal System.Windows.Forms.ToolStripMenuItem mnuDictionarySearch;
		internal System.Windows.Forms.ToolStripMenuItem mnuTools;
		internal System.Windows.Forms.ToolStripMenuItem mnuDigraphFrequency;
		internal System.Windows.Forms.ToolStripMenuItem mnuVarietyOfContacts;
		internal System.Windows.Forms.ToolStripMenuItem mnuOptions;
		internal System.Windows.Forms.ToolStripMenuItem mnuTwoSquare;
		internal System.Windows.Forms.ToolStripMenuItem mnuTwoSquare5x5;
		internal System.Windows.Forms.ToolStripMenuItem mnuTwoSquare6x6;
		internal System.Windows.Forms.ToolStripMenuItem mnuCMBifid;
		internal System.Windows.Forms.ToolStripMenuItem mnuTriSquare;
		internal System.Windows.Forms.ToolStripMenuItem mnuDigrafid;
		internal System.Windows.Forms.ToolStripMenuItem mnuGrandpre;
		internal System.Windows.Forms.ToolStripMenuItem mnuQuagmire;
		internal System.Windows.Forms.ToolStripMenuItem mnuQuagmire1;
		internal System.Windows.Forms.ToolStripMenuItem mnuQuagmire2;
		internal System.Windows.Forms.ToolStripMenuItem mnuQuagmire3;
		internal System.Windows.Forms.ToolStripMenuItem mnuQuagmire4;
		internal System.Windows.Forms.ToolStripMenuItem mnuUnknown;
		internal System.Windows.Forms.ToolStripMenuItem mnuKasiski;
		internal System.Windows.Forms.ToolStripMenuItem mnuKeywordFinder;
		internal System.Windows.Forms.ToolStripMenuItem mnuKeyedAlphFinder;
		internal System.Windows.Forms.ToolStripMenuItem mnuKeySquareFinder;
		internal System.Windows.Forms.ToolStripMenuItem mnuWordSearch;
		internal System.Windows.Forms.ToolStripMenuItem mnuWordSearchWildcard;
		internal System.Windows.Forms.ToolStripMenuItem mnuWordSearchPattern;
		internal System.Windows.Forms.ToolStripMenuItem mnuWordSearchAnagram;
		internal System.Windows.Forms.ToolStripMenuItem mnuWordSearchLetterOrder;
		internal System.Windows.Forms.ToolStripMenuItem mnuWordSearchNGram;
		internal System.Windows.Forms.ToolStripMenuItem mnuWordBreaks;
		internal System.Windows.Forms.ToolStripMenuItem mnuSudoku;
		internal System.Windows.Forms.ToolStripMenuItem mnuParser;
		internal System.Windows.Forms.ToolStripMenuItem mnuCreateDataFiles;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.Label lblCipher;
		private System.Windows.Forms.Label lblKeyword;
		private System.Windows.Forms.Label lblPlaintext;
		/// <summary>
		/// Polls the runtime for status and progress, so solver code never touches the status bar
		/// controls directly.
		/// </summary>
		private System.Windows.Forms.Timer statusTimer;
		private System.ComponentModel.IContainer components;

		// The files opened most recently, newest first; the File menu lists them while MRUactive is set.
		internal List<string> recentFiles = new List<string>();

		public MainForm()
		{
			InitializeComponent();
			// Checked must be true before applySettings runs, because applySettings passes this
			// flag on through setDictionarySearch.
			mnuDictionarySearch.Checked = true;
			applySettings();
		}

		protected override void Dispose(bool disposing)
		{
			// The container owns statusTimer, so disposing it also stops the polling.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the menus, status bar and the three text boxes. All four Quagmire items share one
		/// handler, which works out the type from the clicked item's position. KeyPreview lets the
		/// form see Escape before the focused box does.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem("&File");
			this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem("&Open...", null, new System.EventHandler(this.mnuOpen_Click), Keys.Control | Keys.O);
			this.mnuRecentSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem("E&xit", null, new System.EventHandler(this.mnuExit_Click));
			this.mnuSolve = new System.Windows.Forms.ToolStripMenuItem("&Solve");
			this.mnuStop = new System.Windows.Forms.ToolStripMenuItem("St&op", null, new System.EventHandler(this.mnuStop_Click));
			this.mnuDictionarySearch = new System.Windows.Forms.ToolStripMenuItem("&Dictionary search", null, new System.EventHandler(this.mnuDictionarySearch_Click));
			this.mnuTools = new System.Windows.Forms.ToolStripMenuItem("&Tools");
			this.mnuDigraphFrequency = new System.Windows.Forms.ToolStripMenuItem("&Digraph Frequency Count", null, new System.EventHandler(this.mnuDigraphFrequency_Click));
			this.mnuVarietyOfContacts = new System.Windows.Forms.ToolStripMenuItem("&Variety of Contacts", null, new System.EventHandler(this.mnuVarietyOfContacts_Click));
			this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem("&Options", null, new System.EventHandler(this.mnuOptions_Click));
			this.mnuTwoSquare = new System.Windows.Forms.ToolStripMenuItem("&Two Square");
			this.mnuTwoSquare5x5 = new System.Windows.Forms.ToolStripMenuItem("&5x5");
			this.mnuTwoSquare6x6 = new System.Windows.Forms.ToolStripMenuItem("&6x6");
			this.mnuCMBifid = new System.Windows.Forms.ToolStripMenuItem("&CM Bifid");
			this.mnuTriSquare = new System.Windows.Forms.ToolStripMenuItem("T&ri-Square");
			this.mnuDigrafid = new System.Windows.Forms.ToolStripMenuItem("Di&grafid");
			this.mnuGrandpre = new System.Windows.Forms.ToolStripMenuItem("Gr&andpre");
			this.mnuQuagmire = new System.Windows.Forms.ToolStripMenuItem("&Quagmire");
			this.mnuQuagmire1 = new System.Windows.Forms.ToolStripMenuItem("Quagmire &1");
			this.mnuQuagmire2 = new System.Windows.Forms.ToolStripMenuItem("Quagmire &2");
			this.mnuQuagmire3 = new System.Windows.Forms.ToolStripMenuItem("Quagmire &3");
			this.mnuQuagmire4 = new System.Windows.Forms.ToolStripMenuItem("Quagmire &4");
			this.mnuUnknown = new System.Windows.Forms.ToolStripMenuItem("&Unknown");
			this.mnuKasiski = new System.Windows.Forms.ToolStripMenuItem("&Kasiski");
			this.mnuKeywordFinder = new System.Windows.Forms.ToolStripMenuItem("Key&word Finder");
			this.mnuKeyedAlphFinder = new System.Windows.Forms.ToolStripMenuItem("Keyed &Alphabet Finder");
			this.mnuKeySquareFinder = new System.Windows.Forms.ToolStripMenuItem("Key S&quare Finder");
			this.mnuWordSearch = new System.Windows.Forms.ToolStripMenuItem("Word &Search");
			this.mnuWordSearchWildcard = new System.Windows.Forms.ToolStripMenuItem("&Wildcard");
			this.mnuWordSearchPattern = new System.Windows.Forms.ToolStripMenuItem("&Pattern");
			this.mnuWordSearchAnagram = new System.Windows.Forms.ToolStripMenuItem("&Anagram");
			this.mnuWordSearchLetterOrder = new System.Windows.Forms.ToolStripMenuItem("&Letter Order");
			this.mnuWordSearchNGram = new System.Windows.Forms.ToolStripMenuItem("&n-Gram");
			this.mnuWordBreaks = new System.Windows.Forms.ToolStripMenuItem("Word &Breaks");
			this.mnuSudoku = new System.Windows.Forms.ToolStripMenuItem("S&udoku");
			this.mnuParser = new System.Windows.Forms.ToolStripMenuItem("Se&parate Cipher File");
			this.mnuCreateDataFiles = new System.Windows.Forms.ToolStripMenuItem("&Create Data Files");
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.lblCipher = new System.Windows.Forms.Label();
			this.txtCipher = new System.Windows.Forms.TextBox();
			this.lblKeyword = new System.Windows.Forms.Label();
			this.txtKeyword = new System.Windows.Forms.TextBox();
			this.lblPlaintext = new System.Windows.Forms.Label();
			this.txtPlaintext = new System.Windows.Forms.TextBox();
			this.statusTimer = new System.Windows.Forms.Timer(this.components);
			this.menuStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			//
			// menuStrip
			//
			this.mnuFile.DropDownItems.Add(this.mnuOpen);
			this.mnuFile.DropDownItems.Add(this.mnuRecentSeparator);
			this.mnuFile.DropDownItems.Add(this.mnuExit);
			this.mnuTwoSquare.DropDownItems.Add(this.mnuTwoSquare5x5);
			this.mnuTwoSquare.DropDownItems.Add(this.mnuTwoSquare6x6);
			this.mnuQuagmire.DropDownItems.Add(this.mnuQuagmire1);
			this.mnuQuagmire.DropDownItems.Add(this.mnuQuagmire2);
			this.mnuQuagmire.DropDownItems.Add(this.mnuQuagmire3);
			this.mnuQuagmire.DropDownItems.Add(this.mnuQuagmire4);
			this.mnuSolve.DropDownItems.Add(this.mnuCMBifid);
			this.mnuSolve.DropDownItems.Add(this.mnuDigrafid);
			this.mnuSolve.DropDownItems.Add(this.mnuGrandpre);
			this.mnuSolve.DropDownItems.Add(this.mnuQuagmire);
			this.mnuSolve.DropDownItems.Add(this.mnuTriSquare);
			this.mnuSolve.DropDownItems.Add(this.mnuTwoSquare);
			this.mnuSolve.DropDownItems.Add(this.mnuUnknown);
			this.mnuSolve.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
			this.mnuSolve.DropDownItems.Add(this.mnuDictionarySearch);
			this.mnuSolve.DropDownItems.Add(this.mnuStop);
			this.mnuTools.DropDownItems.Add(this.mnuDigraphFrequency);
			this.mnuTools.DropDownItems.Add(this.mnuVarietyOfContacts);
			this.mnuTools.DropDownItems.Add(this.mnuKasiski);
			this.mnuTools.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
			this.mnuTools.DropDownItems.Add(this.mnuKeywordFinder);
			this.mnuTools.DropDownItems.Add(this.mnuKeyedAlphFinder);
			this.mnuTools.DropDownItems.Add(this.mnuKeySquareFinder);
			this.mnuWordSearch.DropDownItems.Add(this.mnuWordSearchWildcard);
			this.mnuWordSearch.DropDownItems.Add(this.mnuWordSearchPattern);
			this.mnuWordSearch.DropDownItems.Add(this.mnuWordSearchAnagram);
			this.mnuWordSearch.DropDownItems.Add(this.mnuWordSearchLetterOrder);
			this.mnuWordSearch.DropDownItems.Add(this.mnuWordSearchNGram);
			this.mnuTools.DropDownItems.Add(this.mnuWordSearch);
			this.mnuTools.DropDownItems.Add(this.mnuWordBreaks);
			this.mnuTools.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
			this.mnuTools.DropDownItems.Add(this.mnuSudoku);
			this.mnuTools.DropDownItems.Add(this.mnuParser);
			this.mnuTools.DropDownItems.Add(this.mnuCreateDataFiles);
			//
			// menu commands
			//
			this.mnuWordSearchWildcard.Click += new System.EventHandler(this.mnuWordSearchWildcard_Click);
			this.mnuWordSearchPattern.Click += new System.EventHandler(this.mnuWordSearchPattern_Click);
			this.mnuWordSearchAnagram.Click += new System.EventHandler(this.mnuWordSearchAnagram_Click);
			this.mnuWordSearchLetterOrder.Click += new System.EventHandler(this.mnuWordSearchLetterOrder_Click);
			this.mnuWordSearchNGram.Click += new System.EventHandler(this.mnuWordSearchNGram_Click);
			this.mnuWordBreaks.Click += new System.EventHandler(this.mnuWordBreaks_Click);
			this.mnuSudoku.Click += new System.EventHandler(this.mnuSudoku_Click);
			this.mnuParser.Click += new System.EventHandler(this.mnuParser_Click);
			this.mnuCreateDataFiles.Click += new System.EventHandler(this.mnuCreateDataFiles_Click);
			this.mnuKasiski.Click += new System.EventHandler(this.mnuKasiski_Click);
			this.mnuUnknown.Click += new System.EventHandler(this.mnuUnknown_Click);
			this.mnuGrandpre.Click += new System.EventHandler(this.mnuGrandpre_Click);
			this.mnuCMBifid.Click += new System.EventHandler(this.mnuCMBifid_Click);
			this.mnuKeywordFinder.Click += new System.EventHandler(this.mnuKeywordFinder_Click);
			this.mnuKeyedAlphFinder.Click += new System.EventHandler(this.mnuKeyedAlphFinder_Click);
			this.mnuKeySquareFinder.Click += new System.EventHandler(this.mnuKeySquareFinder_Click);
			this.mnuTriSquare.Click += new System.EventHandler(this.mnuTriSquare_Click);
			this.mnuQuagmire1.Click += new System.EventHandler(this.mnuQuagmire_Click);
			this.mnuQuagmire2.Click += new System.EventHandler(this.mnuQuagmire_Click);
			this.mnuQuagmire3.Click += new System.EventHandler(this.mnuQuagmire_Click);
			this.mnuQuagmire4.Click += new System.EventHandler(this.mnuQuagmire_Click);
			this.mnuTwoSquare5x5.Click += new System.EventHandler(this.mnuTwoSquare5x5_Click);
			this.mnuTwoSquare6x6.Click += new System.EventHandler(this.mnuTwoSquare6x6_Click);
			this.mnuDigrafid.Click += new System.EventHandler(this.mnuDigrafid_Click);
			this.menuStrip.Items.Add(this.mnuFile);
			this.menuStrip.Items.Add(this.mnuSolve);
			this.menuStrip.Items.Add(this.mnuTools);
			this.menuStrip.Items.Add(this.mnuOptions);
			this.mnuRecentSeparator.Visible = false;
			this.mnuDictionarySearch.Checked = true;
			//
			// statusStrip
			//
			this.lblStatus.Spring = true;
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.progressBar.Size = new System.Drawing.Size(200, 16);
			this.statusStrip.Items.Add(this.lblStatus);
			this.statusStrip.Items.Add(this.progressBar);
			//
			// cipher, keyword and plaintext
			//
			this.lblCipher.AutoSize = true;
			this.lblCipher.Location = new System.Drawing.Point(8, 30);
			this.lblCipher.Text = "Cipher text";
			this.txtCipher.Location = new System.Drawing.Point(8, 48);
			this.txtCipher.Size = new System.Drawing.Size(624, 150);
			this.txtCipher.Multiline = true;
			this.txtCipher.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtCipher.Font = new System.Drawing.Font(FontFamily.GenericMonospace, 10F);
			this.txtCipher.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblKeyword.AutoSize = true;
			this.lblKeyword.Location = new System.Drawing.Point(8, 206);
			this.lblKeyword.Text = "Keywords";
			this.txtKeyword.Location = new System.Drawing.Point(8, 224);
			this.txtKeyword.Size = new System.Drawing.Size(624, 20);
			this.txtKeyword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblPlaintext.AutoSize = true;
			this.lblPlaintext.Location = new System.Drawing.Point(8, 252);
			this.lblPlaintext.Text = "Plaintext";
			this.txtPlaintext.Location = new System.Drawing.Point(8, 270);
			this.txtPlaintext.Size = new System.Drawing.Size(624, 170);
			this.txtPlaintext.Multiline = true;
			this.txtPlaintext.ReadOnly = true;
			this.txtPlaintext.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtPlaintext.WordWrap = false;
			this.txtPlaintext.Font = new System.Drawing.Font(FontFamily.GenericMonospace, 10F);
			this.txtPlaintext.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			//
			// statusTimer: shows the runtime's status text and progress while a solve runs
			//
			this.statusTimer.Interval = 200;
			this.statusTimer.Tick += new System.EventHandler(this.statusTimer_Tick);
			this.statusTimer.Enabled = true;
			//
			// MainForm
			//
			this.ClientSize = new System.Drawing.Size(640, 472);
			this.Controls.Add(this.txtPlaintext);
			this.Controls.Add(this.lblPlaintext);
			this.Controls.Add(this.txtKeyword);
			this.Controls.Add(this.lblKeyword);
			this.Controls.Add(this.txtCipher);
			this.Controls.Add(this.lblCipher);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.menuStrip);
			this.MainMenuStrip = this.menuStrip;
			this.KeyPreview = true;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.Name = "MainForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.menuStrip.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Takes the settings into the window and the solver runtime; called on start and after Options.
		/// </summary>
		internal void applySettings()
		{
			// Every value is read again from Options here, so the same method serves both at
			// startup and after the Options dialog closes.
			this.Text = Options.getDefaultTitle();
			Module1.setKeywordLanguage(Options.getDefaultKeywordLang());
			Module1.setPlaintextLanguage(Options.getDefaultPlainLang());
			Module1.setRouteCount(48);
			Module1.setDictionarySearch(mnuDictionarySearch.Checked);
			// The MRU settings may have changed, so the File menu is rebuilt from the current
			// list.
			updateRecentFiles();
		}

		/// <summary>
		/// The distinct characters of a cipher, white space left out, in sorted order.
		/// </summary>
		internal static string getValidChars(string cipher)
		{
			// The comparison is ordinal char order, so "BA B\nC" gives "ABC"; an empty cipher
			// gives an empty string.
			return new string(cipher.Where(c => !char.IsWhiteSpace(c)).Distinct().OrderBy(c => c).ToArray());
		}

		/// <summary>
		/// The cipher box's text in upper case without its white space: the line breaks and the spaces between groups.
		/// </summary>
		internal string cipherText()
		{
			// For example, "ab cd\r\nef" becomes "ABCDEF"; the solvers and tools all take this
			// form rather than the raw box text.
			return new string(txtCipher.Text.ToUpper().Where(c => !char.IsWhiteSpace(c)).ToArray());
		}

		/// <summary>
		/// Shows the best plaintext and keys that the last solve published.
		/// </summary>
		internal void showSolution()
		{
			// The text replaces whatever the plaintext box held, including the key lines of an
			// earlier solve.
			txtPlaintext.Text = Module1.solutionText;
			// Clearing the text means a later call shows only what a newer solve has published,
			// and an empty box if no solve has.
			Module1.solutionText = "";
		}

		private void statusTimer_Tick(object sender, EventArgs e)
		{
			lblStatus.Text = Module1.statusText;
			// The value is clamped into 0..maximum after Maximum is set, because ProgressBar
			// throws on an out-of-range Value. For example, maximum 100 with value 150 shows 100,
			// and a negative maximum becomes 0.
			int maximum = Math.Max(Module1.getProgressMaximum(), 0);
			progressBar.Maximum = maximum;
			progressBar.Value = Math.Min(Math.Max(Module1.getProgressValue(), 0), maximum);
		}

		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape reaches this handler even while a text box has focus, because KeyPreview is
			// set.
			if (e.KeyCode == Keys.Escape)
			{
				Module1.stopSolving();
			}
		}

		private void mnuStop_Click(object sender, EventArgs e)
		{
			Module1.stopSolving();
		}

		private void mnuDictionarySearch_Click(object sender, EventArgs e)
		{
			// The menu check mark and the runtime flag are toggled together, so they never
			// disagree.
			mnuDictionarySearch.Checked = !mnuDictionarySearch.Checked;
			Module1.setDictionarySearch(mnuDictionarySearch.Checked);
		}

		private void mnuOpen_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				// Any dialog result other than OK leaves the cipher box and the recent list
				// unchanged.
				dialog.InitialDirectory = Options.getDefaultCipherPath();
				dialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					openCipherFile(dialog.FileName);
				}
			}
		}

		/// <summary>
		/// Loads a cipher file into the cipher box and puts it first in the recent files.
		/// </summary>
		internal void openCipherFile(string fileName)
		{
			// Only existence is checked here. Recent menu entries can point to files that have
			// since been removed, and this message box covers that case.
			if (!File.Exists(fileName))
			{
				MessageBox.Show("File not found:\n" + fileName, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			txtCipher.Text = File.ReadAllText(fileName);
			// Removing the path before inserting it moves a reopened file to the front without
			// duplicating it: opening b with [a,b,c] gives [b,a,c].
			recentFiles.Remove(fileName);
			recentFiles.Insert(0, fileName);
			updateRecentFiles();
		}

		private void updateRecentFiles()
		{
			// The recent items always sit between mnuRecentSeparator and mnuExit. The loop removes
			// everything in that gap, and the code relies on mnuExit following the separator.
			int separator = mnuFile.DropDownItems.IndexOf(mnuRecentSeparator);
			while (mnuFile.DropDownItems[separator + 1] != mnuExit)
			{
				mnuFile.DropDownItems.RemoveAt(separator + 1);
			}
			// With MRU turned off, the count is 0 and the separator hides. With MaxMRU 4 and six
			// files listed, the first four are shown.
			int count = Options.getDefaultMRUactive() ? Math.Min(recentFiles.Count, Options.getDefaultMaxMRU()) : 0;
			for (int i = 0; i < count; i++)
			{
				// fileName is declared inside the loop, so each item's lambda captures its own
				// path rather than the last one.
				string fileName = recentFiles[i];
				// The "&1", "&2" prefixes make the item numbers keyboard mnemonics.
				ToolStripMenuItem item = new ToolStripMenuItem("&" + (i + 1) + " " + fileName, null, (sender, e) => openCipherFile(fileName));
				mnuFile.DropDownItems.Insert(separator + 1 + i, item);
			}
			mnuRecentSeparator.Visible = count > 0;
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void mnuDigraphFrequency_Click(object sender, EventArgs e)
		{
			// Variety of Contacts uses the same showDigraphs call with 1 instead of 2 as the third
			// argument, and both pass the main window's position.
			new DigraphFreq().showDigraphs(cipherText(), getValidChars(cipherText()), 2, Left, Top);
		}

		private void mnuVarietyOfContacts_Click(object sender, EventArgs e)
		{
			new DigraphFreq().showDigraphs(cipherText(), getValidChars(cipherText()), 1, Left, Top);
		}

		private void mnuOptions_Click(object sender, EventArgs e)
		{
			// The dialog result is ignored; the settings are reloaded and applied in every case
			// once the dialog closes.
			using (Options options = new Options())
			{
				options.Left = Left + 30;
				options.Top = Top + 30;
				options.ShowDialog(this);
			}
			// The defaults are reloaded before applySettings reads them, so the title, the
			// languages and the recent menu pick up any change.
			Options.setDefaultOptionSettings();
			applySettings();
		}

		private void mnuSudoku_Click(object sender, EventArgs e)
		{
			// The Sudoku window is non-modal and stays open, so it is not disposed here.
			Sudoku sudoku = new Sudoku();
			sudoku.Left = Left + 30;
			sudoku.Top = Top + 30;
			sudoku.Show();
		}

		private void mnuParser_Click(object sender, EventArgs e)
		{
			using (Parser parser = new Parser())
			{
				parser.Left = Left + 30;
				parser.Top = Top + 30;
				// InitialiseSetup runs before ShowDialog, so the dialog is prepared before it
				// appears.
				parser.InitialiseSetup();
				parser.ShowDialog(this);
			}
		}

		private void mnuCreateDataFiles_Click(object sender, EventArgs e)
		{
			using (CreateDataFiles createDataFiles = new CreateDataFiles())
			{
				createDataFiles.Left = Left + 30;
				createDataFiles.Top = Top + 30;
				createDataFiles.ShowDialog(this);
			}
		}

		/// <summary>
		/// Opens the word search dialog; the caption's first word picks the mode and the part in
		/// brackets the dictionary language.
		/// </summary>
		internal WordSearch showWordSearch(string mode, string example)
		{
			WordSearch wordSearch = new WordSearch();
			wordSearch.Left = Left + 30;
			wordSearch.Top = Top + 30;
			// For example, mode "Anagram Search" gives the caption "Anagram Search... [" followed
			// by the plaintext language and "]".
			wordSearch.Text = mode + "... [" + Module1.getPlaintextLanguage() + "]";
			wordSearch.searchExample.Text = example;
			// The window is shown non-modal and returned, so callers can still reach it while it
			// stays open.
			wordSearch.Show();
			return wordSearch;
		}

		private void mnuWordSearchWildcard_Click(object sender, EventArgs e)
		{
			showWordSearch("Word Search", "Example: C?T or TH* (? or - one letter, * any letters)");
		}

		private void mnuWordSearchPattern_Click(object sender, EventArgs e)
		{
			showWordSearch("Pattern Word Search", "Example: THAT");
		}

		private void mnuWordSearchAnagram_Click(object sender, EventArgs e)
		{
			showWordSearch("Anagram Search", "Example: TSAR");
		}

		private void mnuWordSearchLetterOrder_Click(object sender, EventArgs e)
		{
			showWordSearch("Letter Order Search", "Example: CAT");
		}

		private void mnuWordSearchNGram_Click(object sender, EventArgs e)
		{
			showWordSearch("n-Gram Search", "Example: QU");
		}

		private void mnuWordBreaks_Click(object sender, EventArgs e)
		{
			Module1.beginSolve();
			// only the plaintext before the first blank line: the key lines of a solve follow it
			string[] parts = txtPlaintext.Text.Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None);
			parts[0] = WordSearch.getWordBreaks(parts[0]);
			txtPlaintext.Text = string.Join("\r\n\r\n", parts);
			Module1.endSolve();
		}

		private void mnuKasiski_Click(object sender, EventArgs e)
		{
			showResults("Kasiski Examination", kasiski());
		}

		/// <summary>
		/// The repeats of the cipher with their spacing factors; Esc or Stop ends the search early.
		/// </summary>
		internal string kasiski()
		{
			Module1.beginSolve();
			// The search runs on the cleaned cipher and its distinct letters; its table is read
			// back after endSolve.
			CTools.Kasiski(cipherText(), getValidChars(cipherText()));
			Module1.endSolve();
			return CTools.getOutputText();
		}

		private void mnuUnknown_Click(object sender, EventArgs e)
		{
			string result = identifyCipher();
			// An empty result opens no window; only the status text changes.
			if (result.Length == 0)
			{
				Module1.setStatusText("No statistics data for " + Module1.getPlaintextLanguage());
				return;
			}
			showResults("Cipher Type Identification", result);
		}

		/// <summary>
		/// The cipher's statistics and the cipher types, most likely first, from the plaintext language's
		/// reference data; empty when there is none.
		/// </summary>
		internal string identifyCipher()
		{
			CTools.UnknownCipherID(cipherText(), getValidChars(cipherText()), Module1.getPlaintextLanguage());
			return CTools.getOutputText();
		}

		private void mnuGrandpre_Click(object sender, EventArgs e)
		{
			using (Grandpre dialog = new Grandpre())
			{
				dialog.Left = Left + 30;
				dialog.Top = Top + 30;
				// Only the cipher's digits are passed on; letters and punctuation are dropped both
				// here and in solveGrandpre.
				dialog.initialiseSetup(new string(cipherText().Where(char.IsDigit).ToArray()));
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					solveGrandpre(dialog);
				}
			}
		}

		/// <summary>
		/// Solves the cipher's digits from the tip location picked in the dialog (its list holds 1-based
		/// cipher positions) or from the keywords typed in; no location picked, no solve.
		/// </summary>
		internal void solveGrandpre(Grandpre dialog)
		{
			if (dialog.cmbGrandpreTipLocation.SelectedIndex < 0)
			{
				return;
			}
			// The list holds 1-based positions, so the item "12" becomes position 11.
			int tipLocation = Convert.ToInt32(dialog.cmbGrandpreTipLocation.SelectedItem) - 1;
			dialog.solveGrandpre(new string(cipherText().Where(char.IsDigit).ToArray()), tipLocation, txtKeyword.Text, Left, Top);
			showSolution();
		}

		private void mnuCMBifid_Click(object sender, EventArgs e)
		{
			using (CMBifid dialog = new CMBifid())
			{
				dialog.Left = Left + 30;
				dialog.Top = Top + 30;
				// Periods 3 to 15 are listed as strings, so item index i holds period i + 3.
				for (int period = 3; period <= 15; period++)
				{
					dialog.cmbCMBifidPeriod.Items.Add(Convert.ToString(period));
				}
				// If the last used period is not in the list, IndexOf gives -1 and the Max selects
				// the first item, period 3. A last period of 7 selects index 4.
				dialog.cmbCMBifidPeriod.SelectedIndex = Math.Max(dialog.cmbCMBifidPeriod.Items.IndexOf(Convert.ToString(CMBifid.getLastUsedPeriod())), 0);
				dialog.initialiseSetup(cipherText());
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					solveCMBifid(dialog);
				}
			}
		}

		/// <summary>
		/// Solves the cipher with the period and tip location chosen in the tip locator and the keywords
		/// in the keyword box ("cipher key,plain key"), then shows the best plaintext and keys.
		/// </summary>
		internal void solveCMBifid(CMBifid dialog)
		{
			int period = Convert.ToInt32(dialog.cmbCMBifidPeriod.Text);
			// Both combos hold decimal strings; the tip location is 1-based in the list and
			// 0-based for the solver.
			int tipLocation = Convert.ToInt32(dialog.cmbCMBifidTipLocation.Text) - 1;
			dialog.solveCMBifid(cipherText(), period, tipLocation, txtKeyword.Text, Left, Top);
			showSolution();
		}

		private void mnuKeywordFinder_Click(object sender, EventArgs e)
		{
			using (KeywordFinder dialog = new KeywordFinder())
			{
				dialog.Left = Left + 30;
				dialog.Top = Top + 30;
				dialog.setCipherText(cipherText());
				// the plaintext box holds the plaintext, a blank line and the keys; its letters stand
				// against the cipher's letter by letter, white space left out of both
				dialog.setbestMatchText(new string(txtPlaintext.Text.Split(new[] { "\r\n\r\n" }, StringSplitOptions.None)[0].Where(c => !char.IsWhiteSpace(c)).ToArray()));
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					findKeyword(dialog);
				}
			}
		}

		/// <summary>
		/// Searches for the keyword of the keyed alphabet the Keyword Finder shows, K1 and K2 through the
		/// dictionary, K3 by permuting its unknown letters, and shows the candidates in a text window.
		/// </summary>
		internal Form2 findKeyword(KeywordFinder dialog)
		{
			Module1.beginSolve();
			// Only K3 passes the extra argument 3. K1 and K2 share the two-argument call, and the
			// option buttons pick between them.
			if (dialog.optK3.Checked)
			{
				// The alphabet comes from KeywordFinder's static state rather than from the dialog
				// instance.
				KeywordFinder.keywordSearch(KeywordFinder.getAlphabet(), dialog.txtVariableText.Text, 3);
			}
			else
			{
				KeywordFinder.keywordSearch(KeywordFinder.getAlphabet(), dialog.txtVariableText.Text);
			}
			Module1.endSolve();
			// The results window opens even when no candidate was found, showing whatever
			// getAllSolutions returns.
			return showResults("Keyword Finder", KeywordFinder.getAllSolutions());
		}

		private void mnuKeyedAlphFinder_Click(object sender, EventArgs e)
		{
			using (KeyedAlphFinder dialog = new KeyedAlphFinder())
			{
				dialog.Left = Left + 30;
				dialog.Top = Top + 30;
				// Unlike the other finders, this dialog takes no action on return; any result is
				// handled inside it.
				dialog.setbestMatchText(txtKeyword.Text.Trim());
				dialog.ShowDialog(this);
			}
		}

		private void mnuKeySquareFinder_Click(object sender, EventArgs e)
		{
			using (KeySquareFinder dialog = new KeySquareFinder())
			{
				dialog.Left = Left + 30;
				dialog.Top = Top + 30;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					findKeySquares(dialog);
				}
			}
		}

		/// <summary>
		/// Lists the dictionary keywords whose key square holds the Key Square Finder's row and column
		/// groups, in a text window.
		/// </summary>
		internal Form2 findKeySquares(KeySquareFinder dialog)
		{
			// gridType is 1 for optGrid6, 2 for optGrid7, and 0 otherwise; if both are checked,
			// optGrid6 wins.
			int gridType = dialog.optGrid6.Checked ? 1 : dialog.optGrid7.Checked ? 2 : 0;
			Module1.beginSolve();
			KeySquareFinder.keyWordSearch(dialog.txtRow.Text, dialog.txtColumn.Text, gridType);
			Module1.endSolve();
			return showResults("Key Square Finder", KeySquareFinder.getAllSolutions());
		}

		private Form2 showResults(string title, string text)
		{
			Form2 results = new Form2();
			results.Text = title;
			// Manual placement is needed, otherwise the form's default start position would
			// override the Left and Top set below.
			results.StartPosition = FormStartPosition.Manual;
			results.Left = Left + 30;
			results.Top = Top + 30;
			results.Form2TextBox.Text = text;
			results.Show();
			// Clears any selection the box receives when the window first shows, so the whole
			// table does not appear highlighted.
			results.Form2TextBox.DeselectAll();
			return results;
		}

		private void mnuTriSquare_Click(object sender, EventArgs e)
		{
			using (TriSquare dialog = new TriSquare())
			{
				dialog.Left = Left + 30;
				dialog.Top = Top + 30;
				dialog.initialiseSetup(cipherText());
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					solveTriSquare(dialog);
				}
			}
		}

		/// <summary>
		/// Solves the cipher with the tip location chosen in the dialog (the list shows 1-based cipher
		/// positions) and the keywords "left,top,base" of the keyword box, then shows the result.
		/// </summary>
		internal void solveTriSquare(TriSquare dialog)
		{
			// SelectedItem holds the 1-based position chosen in the list; subtracting 1 gives the
			// 0-based location the solver takes.
			int tipLocation = Convert.ToInt32(dialog.cmbTriSquareTipLocation.SelectedItem) - 1;
			dialog.solveTriSquare(cipherText(), tipLocation, txtKeyword.Text, Left, Top);
			showSolution();
		}

		private void mnuQuagmire_Click(object sender, EventArgs e)
		{
			using (Quagmire dialog = new Quagmire())
			{
				dialog.Left = Left + 30;
				dialog.Top = Top + 30;
				// Periods 2 to 20 are listed, so index i holds period i + 2, and a last used index
				// of 0 selects period 2.
				for (int period = 2; period <= 20; period++)
				{
					dialog.cmbQuagmirePeriod.Items.Add(period.ToString());
				}
				dialog.cmbQuagmirePeriod.SelectedIndex = Math.Max(Quagmire.getLastUsedPeriod(), 0);
				// Only A to Z reaches the Quagmire dialog and solver; digits and other symbols are
				// dropped.
				dialog.initialiseSetup(new string(cipherText().Where(c => c >= 'A' && c <= 'Z').ToArray()));
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// The Quagmire type is the clicked item's position plus one: Quagmire 3 sits
					// at index 2 and gives type 3.
					solveQuagmire(dialog, mnuQuagmire.DropDownItems.IndexOf((ToolStripItem)sender) + 1);
				}
			}
		}

		/// <summary>
		/// Solves the Quagmire of the given type (1 to 4) with the period and tip location chosen in the dialog.
		/// </summary>
		internal void solveQuagmire(Quagmire dialog, int type)
		{
			// Period and tip location are read from the combos' items at Quagmire's last used
			// indices, not from the combos' current selection. Unlike the other solvers, the tip
			// location is passed on without subtracting 1.
			int period = Convert.ToInt32(dialog.cmbQuagmirePeriod.Items[Quagmire.getLastUsedPeriod()]);
			int tipLocation = Convert.ToInt32(dialog.cmbQuagmireTipLocation.Items[Quagmire.getLastUsedTipLocation()]);
			dialog.solveQuagmire(new string(cipherText().Where(c => c >= 'A' && c <= 'Z').ToArray()), type, period, tipLocation, txtKeyword.Text, Left, Top);
			showSolution();
		}

		private void mnuTwoSquare5x5_Click(object sender, EventArgs e)
		{
			showTwoSquare(5);
		}

		private void mnuTwoSquare6x6_Click(object sender, EventArgs e)
		{
			showTwoSquare(6);
		}

		private void showTwoSquare(int gridWidth)
		{
			using (TwoSquare dialog = new TwoSquare())
			{
				dialog.Left = Left + 30;
				dialog.Top = Top + 30;
				// The grid width chosen from the menu reaches the dialog here; solveTwoSquare then
				// reads it back through getLastUsedGridWidth.
				dialog.initialiseSetup(cipherText(), gridWidth);
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					solveTwoSquare(dialog);
				}
			}
		}

		/// <summary>
		/// Solves with the tip location chosen in the dialog (its combo lists 1-based cipher positions)
		/// and the keywords "LEFT,RIGHT" of the keyword box, then shows the best plaintext and keys.
		/// </summary>
		internal void solveTwoSquare(TwoSquare dialog)
		{
			// The tip is taken from the combo item at TwoSquare's last used index, then converted
			// from 1-based to 0-based.
			int tipLocation = Convert.ToInt32(dialog.cmbTwoSquareTipLocation.Items[TwoSquare.getLastUsedTipLocation()]) - 1;
			dialog.solveTwoSquare(cipherText(), TwoSquare.getLastUsedGridWidth(), tipLocation, txtKeyword.Text, Left, Top);
			showSolution();
		}

		private void mnuDigrafid_Click(object sender, EventArgs e)
		{
			using (Digrafid dialog = new Digrafid())
			{
				dialog.Left = Left + 30;
				dialog.Top = Top + 30;
				// periods are counted in letters and are even: each row of a block holds half a period
				for (int period = 2; period <= 40; period += 2)
				{
					dialog.cmbDigrafidPeriod.Items.Add(period.ToString());
				}
				// The last used period is applied as a list index: index i is period 2i + 2, so
				// index 3 selects period 8.
				dialog.cmbDigrafidPeriod.SelectedIndex = Digrafid.getLastUsedPeriod();
				dialog.initialiseSetup(cipherText());
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					solveDigrafid(dialog);
				}
			}
		}

		/// <summary>
		/// Solves the cipher with the period and tip location chosen in the Digrafid dialog and the keys in
		/// the keyword box ("HKEY,VKEY"), and shows the best plaintext and keys.
		/// </summary>
		internal void solveDigrafid(Digrafid dialog)
		{
			// The period is parsed from the combo's text, which holds an even number from 2 to 40;
			// the tip location is converted from 1-based to 0-based.
			int period = Convert.ToInt32(dialog.cmbDigrafidPeriod.Text);
			int tipLocation = Convert.ToInt32(dialog.cmbDigrafidTipLocation.SelectedItem) - 1;
			dialog.solveDigrafid(cipherText(), period, tipLocation, txtKeyword.Text, Left, Top);
			showSolution();
		}
	}
}
