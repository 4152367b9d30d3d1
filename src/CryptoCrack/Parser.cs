/*
 * A Windows Forms dialog that splits one text file of many puzzles into one text file per puzzle
 * in a chosen folder. The user picks the source file and target folder through dialogs, and the
 * last choices are kept in static fields shared by every instance of the form. InitialiseSetup
 * seeds those fields from saved options and walks a missing path up to an existing folder. Parse
 * reads blank-line-separated blocks and writes only those whose title prefix has its checkbox
 * ticked, naming each file after its title. It ends by reporting how many files were written.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CryptoCrack
{
	/// <summary>
	/// Parses a file containing hundreds of puzzles into a folder containing hundreds of files, one puzzle per file.  Includes spaces between letters.  Characters not valid in Windows filenames are replaced with underscores.
	/// </summary>
	public class Parser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button SourceFileButton;
		public System.Windows.Forms.TextBox sourceFileTextBox;
		public System.Windows.Forms.TextBox targetFolderTextBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox AristocratCheckBox;
		private System.Windows.Forms.CheckBox AnalystCornerCheckBox;
		private System.Windows.Forms.CheckBox CipherExchangeCheckBox;
		private System.Windows.Forms.CheckBox XenocryptCheckBox;
		private System.Windows.Forms.CheckBox PatristocratCheckBox;
		private System.Windows.Forms.CheckBox SpecialsCheckBox;
		private System.Windows.Forms.CheckBox CryptarithmCheckBox;
		private System.Windows.Forms.Button SelectAllButton;
		private System.Windows.Forms.Button SelectNoneButton;
		private System.Windows.Forms.Button ParseButton;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.Button TargetFolderButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		public System.Windows.Forms.ToolTip toolTip1;
		
		/// <summary>
		/// Null means no choice yet; InitialiseSetup, the two browse buttons and Close are the only
		/// code here that changes these.
		/// </summary>
		public static String defaultSourceFile = null;
		public static String defaultTargetPath = null;
		
		public Parser()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Forms Designer generated code
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SourceFileButton = new System.Windows.Forms.Button();
			this.sourceFileTextBox = new System.Windows.Forms.TextBox();
			this.targetFolderTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SpecialsCheckBox = new System.Windows.Forms.CheckBox();
			this.CryptarithmCheckBox = new System.Windows.Forms.CheckBox();
			this.AnalystCornerCheckBox = new System.Windows.Forms.CheckBox();
			this.CipherExchangeCheckBox = new System.Windows.Forms.CheckBox();
			this.XenocryptCheckBox = new System.Windows.Forms.CheckBox();
			this.PatristocratCheckBox = new System.Windows.Forms.CheckBox();
			this.AristocratCheckBox = new System.Windows.Forms.CheckBox();
			this.SelectAllButton = new System.Windows.Forms.Button();
			this.SelectNoneButton = new System.Windows.Forms.Button();
			this.ParseButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.TargetFolderButton = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// SourceFileButton
			// 
			this.SourceFileButton.Location = new System.Drawing.Point(13, 17);
			this.SourceFileButton.Name = "SourceFileButton";
			this.SourceFileButton.Size = new System.Drawing.Size(90, 23);
			this.SourceFileButton.TabIndex = 0;
			this.SourceFileButton.Text = "Source File...";
			this.SourceFileButton.UseVisualStyleBackColor = true;
			this.SourceFileButton.Click += new System.EventHandler(this.SourceFileButton_Click);
			// 
			// sourceFileTextBox
			// 
			this.sourceFileTextBox.Location = new System.Drawing.Point(13, 46);
			this.sourceFileTextBox.Name = "sourceFileTextBox";
			this.sourceFileTextBox.Size = new System.Drawing.Size(269, 20);
			this.sourceFileTextBox.TabIndex = 1;
			// 
			// targetFolderTextBox
			// 
			this.targetFolderTextBox.Location = new System.Drawing.Point(13, 110);
			this.targetFolderTextBox.Name = "targetFolderTextBox";
			this.targetFolderTextBox.Size = new System.Drawing.Size(269, 20);
			this.targetFolderTextBox.TabIndex = 3;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.SpecialsCheckBox);
			this.groupBox1.Controls.Add(this.CryptarithmCheckBox);
			this.groupBox1.Controls.Add(this.AnalystCornerCheckBox);
			this.groupBox1.Controls.Add(this.CipherExchangeCheckBox);
			this.groupBox1.Controls.Add(this.XenocryptCheckBox);
			this.groupBox1.Controls.Add(this.PatristocratCheckBox);
			this.groupBox1.Controls.Add(this.AristocratCheckBox);
			this.groupBox1.Location = new System.Drawing.Point(13, 145);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(269, 130);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Cipher types";
			// 
			// SpecialsCheckBox
			// 
			this.SpecialsCheckBox.AutoSize = true;
			this.SpecialsCheckBox.Location = new System.Drawing.Point(152, 77);
			this.SpecialsCheckBox.Name = "SpecialsCheckBox";
			this.SpecialsCheckBox.Size = new System.Drawing.Size(66, 17);
			this.SpecialsCheckBox.TabIndex = 6;
			this.SpecialsCheckBox.Text = "Specials";
			this.SpecialsCheckBox.UseVisualStyleBackColor = true;
			// 
			// CryptarithmCheckBox
			// 
			this.CryptarithmCheckBox.AutoSize = true;
			this.CryptarithmCheckBox.Location = new System.Drawing.Point(152, 53);
			this.CryptarithmCheckBox.Name = "CryptarithmCheckBox";
			this.CryptarithmCheckBox.Size = new System.Drawing.Size(78, 17);
			this.CryptarithmCheckBox.TabIndex = 5;
			this.CryptarithmCheckBox.Text = "Cryptarithm";
			this.CryptarithmCheckBox.UseVisualStyleBackColor = true;
			// 
			// AnalystCornerCheckBox
			// 
			this.AnalystCornerCheckBox.AutoSize = true;
			this.AnalystCornerCheckBox.Location = new System.Drawing.Point(152, 29);
			this.AnalystCornerCheckBox.Name = "AnalystCornerCheckBox";
			this.AnalystCornerCheckBox.Size = new System.Drawing.Size(94, 17);
			this.AnalystCornerCheckBox.TabIndex = 4;
			this.AnalystCornerCheckBox.Text = "Analyst Corner";
			this.AnalystCornerCheckBox.UseVisualStyleBackColor = true;
			// 
			// CipherExchangeCheckBox
			// 
			this.CipherExchangeCheckBox.AutoSize = true;
			this.CipherExchangeCheckBox.Location = new System.Drawing.Point(19, 101);
			this.CipherExchangeCheckBox.Name = "CipherExchangeCheckBox";
			this.CipherExchangeCheckBox.Size = new System.Drawing.Size(107, 17);
			this.CipherExchangeCheckBox.TabIndex = 3;
			this.CipherExchangeCheckBox.Text = "Cipher Exchange";
			this.CipherExchangeCheckBox.UseVisualStyleBackColor = true;
			// 
			// XenocryptCheckBox
			// 
			this.XenocryptCheckBox.AutoSize = true;
			this.XenocryptCheckBox.Location = new System.Drawing.Point(19, 77);
			this.XenocryptCheckBox.Name = "XenocryptCheckBox";
			this.XenocryptCheckBox.Size = new System.Drawing.Size(74, 17);
			this.XenocryptCheckBox.TabIndex = 2;
			this.XenocryptCheckBox.Text = "Xenocrypt";
			this.XenocryptCheckBox.UseVisualStyleBackColor = true;
			// 
			// PatristocratCheckBox
			// 
			this.PatristocratCheckBox.AutoSize = true;
			this.PatristocratCheckBox.Location = new System.Drawing.Point(19, 53);
			this.PatristocratCheckBox.Name = "PatristocratCheckBox";
			this.PatristocratCheckBox.Size = new System.Drawing.Size(79, 17);
			this.PatristocratCheckBox.TabIndex = 1;
			this.PatristocratCheckBox.Text = "Patristocrat";
			this.PatristocratCheckBox.UseVisualStyleBackColor = true;
			// 
			// AristocratCheckBox
			// 
			this.AristocratCheckBox.AutoSize = true;
			this.AristocratCheckBox.Location = new System.Drawing.Point(19, 29);
			this.AristocratCheckBox.Name = "AristocratCheckBox";
			this.AristocratCheckBox.Size = new System.Drawing.Size(70, 17);
			this.AristocratCheckBox.TabIndex = 0;
			this.AristocratCheckBox.Text = "Aristocrat";
			this.AristocratCheckBox.UseVisualStyleBackColor = true;
			// 
			// SelectAllButton
			// 
			this.SelectAllButton.Location = new System.Drawing.Point(64, 290);
			this.SelectAllButton.Name = "SelectAllButton";
			this.SelectAllButton.Size = new System.Drawing.Size(75, 30);
			this.SelectAllButton.TabIndex = 5;
			this.SelectAllButton.Text = "Select All";
			this.SelectAllButton.UseVisualStyleBackColor = true;
			this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
			// 
			// SelectNoneButton
			// 
			this.SelectNoneButton.Location = new System.Drawing.Point(168, 290);
			this.SelectNoneButton.Name = "SelectNoneButton";
			this.SelectNoneButton.Size = new System.Drawing.Size(75, 30);
			this.SelectNoneButton.TabIndex = 6;
			this.SelectNoneButton.Text = "Select None";
			this.SelectNoneButton.UseVisualStyleBackColor = true;
			this.SelectNoneButton.Click += new System.EventHandler(this.SelectNoneButton_Click);
			// 
			// ParseButton
			// 
			this.ParseButton.Location = new System.Drawing.Point(64, 335);
			this.ParseButton.Name = "ParseButton";
			this.ParseButton.Size = new System.Drawing.Size(75, 30);
			this.ParseButton.TabIndex = 7;
			this.ParseButton.Text = "Parse";
			this.ParseButton.UseVisualStyleBackColor = true;
			this.ParseButton.Click += new System.EventHandler(this.ParseButton_Click);
			// 
			// CancelButton
			// 
			this.CancelButton.Location = new System.Drawing.Point(168, 335);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(75, 30);
			this.CancelButton.TabIndex = 8;
			this.CancelButton.Text = "Close";
			this.CancelButton.UseVisualStyleBackColor = true;
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// TargetFolderButton
			// 
			this.TargetFolderButton.Location = new System.Drawing.Point(13, 81);
			this.TargetFolderButton.Name = "TargetFolderButton";
			this.TargetFolderButton.Size = new System.Drawing.Size(90, 23);
			this.TargetFolderButton.TabIndex = 9;
			this.TargetFolderButton.Text = "Target Folder...";
			this.TargetFolderButton.UseVisualStyleBackColor = true;
			this.TargetFolderButton.Click += new System.EventHandler(this.TargetFolderButton_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// Parser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(306, 377);
			this.Controls.Add(this.TargetFolderButton);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.ParseButton);
			this.Controls.Add(this.SelectNoneButton);
			this.Controls.Add(this.SelectAllButton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.targetFolderTextBox);
			this.Controls.Add(this.sourceFileTextBox);
			this.Controls.Add(this.SourceFileButton);
			this.Name = "Parser";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Separate Cipher File";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		void SourceFileButton_Click(object sender, System.EventArgs e)
		{
			// the last choice may be a file or a folder; the dialog opens in its folder
			if(defaultSourceFile !=null)
				this.openFileDialog1.InitialDirectory = System.IO.File.Exists(defaultSourceFile) ? System.IO.Path.GetDirectoryName(defaultSourceFile) : defaultSourceFile;
			this.openFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
			this.openFileDialog1.Title = "Source file";
			// Clearing the name stops the dialog from prefilling the placeholder text that
			// InitializeComponent sets.
			this.openFileDialog1.FileName = "";
			if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				if(this.openFileDialog1.FileName != "")
				{
					this.sourceFileTextBox.Text = Convert.ToString(this.openFileDialog1.FileName);
					// The file itself is remembered, so the next browse opens in that file's
					// folder.
					defaultSourceFile = sourceFileTextBox.Text;
					toolTip1.SetToolTip(this.sourceFileTextBox, this.sourceFileTextBox.Text);
				}
			}
		}
		void TargetFolderButton_Click(object sender, System.EventArgs e)
		{
			if (defaultTargetPath != null) {
				this.folderBrowserDialog1.SelectedPath = defaultTargetPath; 
			} else {
				// With no earlier choice, the browser starts at the program's own folder.
				this.folderBrowserDialog1.SelectedPath = Application.StartupPath;
			}
			this.folderBrowserDialog1.Description = "Select the directory that you want to use as the destination.";
			
			if (this.folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Display the selected folder if the user clicked on the OK button.
				this.targetFolderTextBox.Text = this.folderBrowserDialog1.SelectedPath;
				// Remembered so that reopening the browser starts at the last chosen folder.
				defaultTargetPath=this.folderBrowserDialog1.SelectedPath;
				toolTip1.SetToolTip(this.targetFolderTextBox, this.folderBrowserDialog1.SelectedPath);
			}
		}
		
		/// <summary>
		/// Ticking all seven boxes means every block is written, since Specials takes any title
		/// that matches no other prefix.
		/// </summary>
		void SelectAllButton_Click(object sender, System.EventArgs e)
		{
			AristocratCheckBox.Checked = true;
			PatristocratCheckBox.Checked = true;
			XenocryptCheckBox.Checked = true;
			CipherExchangeCheckBox.Checked = true;
			AnalystCornerCheckBox.Checked = true;
			CryptarithmCheckBox.Checked = true;
			SpecialsCheckBox.Checked = true;
		}
		void SelectNoneButton_Click(object sender, System.EventArgs e)
		{
			AristocratCheckBox.Checked = false;
			PatristocratCheckBox.Checked = false;
			XenocryptCheckBox.Checked = false;
			CipherExchangeCheckBox.Checked = false;
			AnalystCornerCheckBox.Checked = false;
			CryptarithmCheckBox.Checked = false;
			SpecialsCheckBox.Checked = false;
		}
		
		void CancelButton_Click(object sender, System.EventArgs e)
		{
			// With both cleared, a new form starts with no defaults until InitialiseSetup or a
			// browse sets them again.
			defaultSourceFile = null;
			defaultTargetPath = null;
			this.Close();
		}
		
		void ParseButton_Click(object sender, System.EventArgs e)
		{
			// Each branch below compares a checkbox with this value, so an unticked box skips its
			// blocks.
			var on = true;
			var sourceFile = this.sourceFileTextBox.Text;
			var targetPath = this.targetFolderTextBox.Text;
			var targetFile = "";
			var this_cipher="";
			var n="";
			string Line;
			var p = "";
			bool OkToWrite = false;
			var invalid = System.IO.Path.GetInvalidFileNameChars();
			var cnt = 0;
			int i;
			bool returnvalue = true;
			if(System.IO.File.Exists(sourceFile))
			{
				if(System.IO.Directory.Exists(targetPath))
				{
					// Blocks are separated by blank lines: a line not all spaces is a title, and the
					// lines after it up to the next all-space line are the puzzle body, joined
					// with single spaces.
					var fileStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);
					// Disposing the reader also closes the file stream it wraps.
					using (var sr = new StreamReader(fileStream, System.Text.Encoding.Default))
					{
						while (sr.Peek() >= 0)
						{
							Line = sr.ReadLine();
							// A line that is not all spaces starts a block; blank lines between
							// blocks fall through and are skipped.
							if(Line.Replace(" ","") != "")
							{
								this_cipher="";
								// Trailing dots and spaces are cut so the title can serve as a
								// file name, e.g. "A-1. " gives "A-1".
								p = Line.TrimEnd('.', ' ');
								do {
									// ReadLine gives null at end of file; the empty string ends
									// the loop. Because the test comes after the append, a last
									// block with no blank line after it still keeps its final
									// line.
									Line = sr.ReadLine() ?? "";
									Line = Line.Trim();
									this_cipher = this_cipher + Line + " ";
									
								} while(Line.Replace(" ","") !="" && sr.Peek() >= 0);
								
								// The blank line that ends a block adds an extra trailing space,
								// which this removes.
								this_cipher = this_cipher.Trim(); //final space
								this_cipher = this_cipher.Replace("Ø","0");
								this_cipher = this_cipher.Replace("’","'");
								
								// The first two characters pick the type, e.g. "AC-5" gives "AC"
								// and "A-12" gives "A-". A one-character title is used whole and
								// so falls to Specials.
								n = p.Length >= 2 ? p.Substring(0, 2) : p;
								
								//n can be A-, P-, C-, AC, E-, X-,
								OkToWrite=false;
								if(n=="A-")
								{
									if (AristocratCheckBox.Checked != on) {
										// The block's body is already consumed at this point, so
										// skipping moves straight to the next block with no file
										// written and no count added.
										continue;
									} else {
									 	OkToWrite=true;
									}
								}
								else if(n=="P-")
								{
									if (PatristocratCheckBox.Checked != on) {
										continue;
									} else {
									 	OkToWrite=true;
									}
								}
								else if(n=="X-")
								{
									if (XenocryptCheckBox.Checked != on) {
										continue;
									} else {
									 	OkToWrite=true;
									}
								}
								else if(n=="E-")
								{
									if (CipherExchangeCheckBox.Checked != on) {
										continue;
									} else {
									 	OkToWrite=true;
									}
								}
								else if(n=="AC")
								{
									if (AnalystCornerCheckBox.Checked != on) {
										continue;
									} else {
									 	OkToWrite=true;
									}
								}
								else if(n=="C-")
								{
									if (CryptarithmCheckBox.Checked != on) {
										continue;
									} else {
									 	OkToWrite=true;
									}
								}
								else 
								{
									if (SpecialsCheckBox.Checked != on) {
										continue;
									} else {
									 	OkToWrite=true;
									}
								}
								
								// The replacement runs after the type is chosen, so the prefix
								// test sees the raw title. For example, "A-1: x?" is written as
								// "A-1_ x_".
								for(i=0;i<invalid.Length;i++)
								{
									p=p.Replace(invalid[i],'_');
								}
								
								// Avoids a doubled backslash. The path is never empty here,
								// because Directory.Exists already returned true for it.
								if(targetPath.Substring(targetPath.Length-1)=="\\")
								{
									targetFile = targetPath + p + ".txt";
								} else {
									targetFile = targetPath + "\\" + p + ".txt";
								}
								// WriteAllText replaces an existing file. Two titles that become
								// identical after replacement leave only the later body, yet both
								// are counted.
								System.IO.File.WriteAllText(targetFile,this_cipher, System.Text.Encoding.Default);
								cnt++;
							}
						}
					}
				} else {
					MessageBox.Show("Target directory not found.","Invalid Target Directory",MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// A false value suppresses the success message, so only the warning is shown.
					returnvalue = false;
				}
			} else {
				MessageBox.Show("Source file not found.", "Invalid Source File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				returnvalue = false;
			}
			if (returnvalue == true) {
				// The count is the number of files written and can be zero if no ticked type
				// matched.
				MessageBox.Show(Convert.ToString(cnt) + " cipher files were parsed successfully.", "Separate Cipher Files", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		public void InitialiseSetup()
		{
			// The saved value may be a file or a folder. Both are accepted as they are, because
			// the source browser handles either.
			defaultSourceFile = Options.getDefaultParserSourceFile();
			// A saved default that is neither a file nor a folder is cut back one backslash level
			// at a time until an existing folder remains; with no backslash left, the program's
			// folder is taken.
			if((System.IO.File.Exists(defaultSourceFile) == false) && (System.IO.Directory.Exists(defaultSourceFile) == false))
			{
				do {
					defaultSourceFile = FileUpOneLevel(defaultSourceFile);
				} while(System.IO.Directory.Exists(defaultSourceFile) == false);
			}
			this.sourceFileTextBox.Text = defaultSourceFile;
			
			// Unlike the source, the target must be a folder, so a saved file path is cut back to
			// its containing folder.
			defaultTargetPath = Options.getDefaultParserTargetPath();
			if(System.IO.Directory.Exists(defaultTargetPath) == false)
			{
				do {
					defaultTargetPath = FileUpOneLevel(defaultTargetPath);
				} while(System.IO.Directory.Exists(defaultTargetPath) == false);
			}
			this.targetFolderTextBox.Text= defaultTargetPath + "\\"; //need trailing slash			
		}
		//gets the previous folder level or file name with backslash
		string FileUpOneLevel(string filepath)
		{
			// Everything from the last backslash on is dropped, e.g. "C:\a\b.txt" gives "C:\a"; an
			// empty path, or one without a backslash, gives the program's folder.
			var x = (filepath ?? "").LastIndexOf('\\');
			// Each call either shortens the path or returns the program's startup folder. Because
			// of this, the loops in InitialiseSetup end once an existing folder is reached.
			return (x < 0) ? Application.StartupPath : filepath.Substring(0,x);
			
		}
	}
}
