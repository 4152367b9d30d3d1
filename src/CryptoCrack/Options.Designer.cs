using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CryptoCrack
{
    public class Options : Form
	{
		private Button btnOK;
		private Button btnCancel;
		internal CheckBox chkPlainLowerCase2;
		public NumericUpDown txtMaxMRU;
		public CheckBox chkMRUactive2;
		public TextBox txtCiphPath;
		public Button cmdCipherBrowse2;
		public ComboBox cboDefaultCipher2;
		public Label lblDefaultPath2;
		public Label lblDefaultCipher2;
		private TreeView treeView1;
		private FolderBrowserDialog folderBrowserDialog1;
		private ToolTip toolTip1;
		private Button btnApply;
		private OpenFileDialog openFileDialog1;
		private ComboBox comboBox1;
		private Panel panel1;
		
		private static string defaultParserSourceFile;
		private static string defaultParserTargetPath;
		private static string defaultCipherName;
		private static string defaultCipherPath;
		private static string defaultLanguagePath;
		private static string defaultDictionaryPath;
		private static string defaultPlainLang;
		private static string defaultKeywordLang;
		private static string defaultTitle;
		private static string defaultINIVersion = "0.0.0";
		private static string defaultGridPaired;
		private static string defaultGridMissing;
		
		private static int defaultMaxMRU;
		private static bool defaultMRUactive;
		private static bool defaultLowerCasePlaintext;
		private static int defaultMinKeywordLength;
		private static int defaultMaxKeywordLength;
		private static int defaultMinDictKeyLen;
		private static int defaultMaxDictKeyLen;
		private static int defaultMaxBruteForceKeyLen;
		private static int defaultTipScoreIncrease;


		//
		// The Designer requires these to be fields.
		//
		TextBox txtCipherPath;
		TextBox txtLanguagePath;
		TextBox txtDictionaryPath;
		NumericUpDown nudMaximumMRU;
		CheckBox chkMRUactive;
		CheckBox chkPlainLowerCase;
		ComboBox cboDefaultCipher;
		ComboBox cboDefaultPlainLanguage;
		ComboBox cboDefaultKeywordLanguage;
		ComboBox cboDefaultMiscGridPair1;
		ComboBox cboDefaultMiscGridPair2;
		TextBox txtResultsPerColumn;
		TextBox txtMaximumKeywordTest;
		NumericUpDown nudMinimumKeywordLength;
		NumericUpDown nudMaximumKeywordLength;
		NumericUpDown nudMinimumDictionaryKeywordLength;
		NumericUpDown nudMaximumDictionaryKeywordLength;
		NumericUpDown nudBruteForceLimitLength;
		NumericUpDown nudTipScoreIncrease;
		TextBox txtParserSourceFile;
		TextBox txtParserTargetPath;

		private System.ComponentModel.IContainer components;

		
		public struct Settings
		{
			public string section;
			public string key;
			public string value;
		}


		public static Settings[] defaultSettings;

		public static Settings[] tempDefaultSettings;

		public static string[] cipherTypes = new string[60]
			{
				"Affine",
				"Amsco",
				"Aristocrat",
				"Autokey",
				"Bacon",
				"Bazeries",
				"Beaufort",
				"Bifid",
				"Cadenus",
				"Checkerboard",
				"CM Bifid",
				"Complete Columnar",
				"Condi",
				"Digrafid",
				"Four Square",
				"Fractionated Morse",
				"Grandpre",
				"Grille",
				"Gromark",
				"Gronsfeld",
				"Headline",
				"Hill",
				"Homophonic",
				"Incomplete Columnar",
				"Interrupted Key",
				"Keyphrase",
				"Monome Dinome",
				"Morbit",
				"Myszkowski",
				"Nicodemus",
				"Nihilist Substitution",
				"Nihilist Transposition",
				"Null",
				"Patristocrat",
				"Periodic Gromark",
				"Phillips",
				"Playfair",
				"Pollux",
				"Porta",
				"Portax",
				"Progressive Key",
				"Quagmire 1",
				"Quagmire 2",
				"Quagmire 3",
				"Quagmire 4",
				"Ragbaby",
				"Railfence",
				"Redefence",
				"Route Transposition",
				"Running Key",
				"Seriated Playfair",
				"Slidefair",
				"Swagman",
				"Tridigital",
				"Trifid",
				"Tri-Square",
				"Two Square",
				"Unknown",
				"Variant",
				"Vigenere"
			};

		public static string[] languageTypes = new string[16]
			{
				"Afrikaans",
				"Catalan",
				"Danish",
				"Dutch",
				"English",
				"EnglishSml",
				"Esperanto",
				"French",
				"German",
				"Italian",
				"Latin",
				"Norwegian",
				"Polish",
				"Portuguese",
				"Spanish",
				"Swedish"
			};


        public Options()
		{
			this.InitializeComponent();
		}


		public static void setDefaultOptionSettings()
		{
			if (Options.readINIFileEntries())
			{
				Options.setDefaultVariables();
			}
		}
		
		
		public static string getDefaultParserSourceFile()
		{
			return Options.defaultParserSourceFile;
		}


		public static string getDefaultParserTargetPath()
		{
			return Options.defaultParserTargetPath;
		}
		
		
		public static string getDefaultCipher()
		{
			return Options.defaultCipherName;
		}
		
		
		public static string getDefaultPairedGridLetter()
		{
			return Options.defaultGridPaired;
		}
		
		
		public static string getDefaultMissingGridLetter()
		{
			return Options.defaultGridMissing;
		}
		
		
        private static bool readINIFileEntries()
        {
			string iniSection = null;

		    string iniLine;
			
			string iniFilePath;
			int iEntry;
			int equalsPosn;
			
			iEntry = 0;
			
			defaultSettings = new Options.Settings[100];
			
			iniFilePath = Application.StartupPath;
			
			string strFilename = "Cryptocrack.ini";
			
			iniFilePath += "\\" + strFilename;
			
			string bracket = "[]";
			
            if (File.Exists(iniFilePath))
            {
				
                using (FileStream fsSource = new FileStream(iniFilePath, FileMode.Open, FileAccess.Read))
                {
						// Try to open the file.
						using ( StreamReader reader = new StreamReader(fsSource, Encoding.Default))
						{
							while (reader.Peek() >= 0)
							{
								// read all the lines
								iniLine = reader.ReadLine();
								
								if (iniLine.Length > 0)
								{
									// [xyz]
									if (iniLine.StartsWith("[")) 
									{
										iniSection = iniLine.Trim(bracket.ToCharArray());
										
									}
									else
									{
										//[ xyz = abc ]
										equalsPosn = iniLine.IndexOf("=");
										// xyz
										
										
										defaultSettings[iEntry].section = iniSection;
										defaultSettings[iEntry].key = iniLine.Substring(0, equalsPosn);

										// abc
										
										defaultSettings[iEntry].value = iniLine.Substring(equalsPosn + 1);
										
										iEntry += 1;
									}
								}
							}
							reader.Close();
						}
					fsSource.Close();
					
				}
				
                Array.Resize<Settings>(ref defaultSettings, iEntry);
				tempDefaultSettings = new Settings[iEntry];
				Array.Copy(defaultSettings, tempDefaultSettings, iEntry);
				
				// check if INI file version is the same as CryptoCrack top level
				// if it is an older version overwrite it from the hard coded values of this program

				// a file of fewer than two entries has no version line, so it is taken as older too
				if (iEntry < 2 || defaultSettings[1].key != "INIVersion" || (defaultSettings[1].key == "INIVersion" && defaultSettings[1].value != "0.3.1"))
				{
					// older file version
					
            	    MessageBox.Show("The Settings file 'Cryptocrack.ini' is an earlier version.\n" +
					                "The default settings of the latest version will be restored.\n\n" +
				                    "Check your personal settings are correct in Tools - Options.",
								    "Settings File",
								     System.Windows.Forms.MessageBoxButtons.OK, 
									 System.Windows.Forms.MessageBoxIcon.Exclamation, 
									 System.Windows.Forms.MessageBoxDefaultButton.Button1
									);
									
					// Create a new Array
					
                    Array.Resize<Options.Settings>(ref Options.defaultSettings, 100);

					// save current directory and file values

                    string languagePath = getDefaultValue("LanguagePath");
                    string dictionaryPath = getDefaultValue("DictionaryPath");
                    string cipherPath = getDefaultValue("CipherPath"); 
                    string parserSourceFile = getDefaultValue("ParserSourceFile");
                    string parserTargetPath = getDefaultValue("ParserTargetPath");

					// restore initial default values
					
					iEntry = resetDefaultINIFileEntries();
					
					// Create a new Array
					
                    Array.Resize<Options.Settings>(ref Options.defaultSettings, iEntry);
					tempDefaultSettings = new Settings[iEntry];
					Array.Copy(defaultSettings, tempDefaultSettings, iEntry);

					// restore saved personal directory and file values
					
                    updateDefaultValue("Language", "LanguagePath", languagePath);
                    updateDefaultValue("Language", "DictionaryPath", dictionaryPath);
                    updateDefaultValue("Cipher", "CipherPath", cipherPath);
                    updateDefaultValue("Parser", "ParserSourceFile", parserSourceFile);
                    updateDefaultValue("Parser", "ParserTargetPath", parserTargetPath);
					
					// recopy array into main default array
                    Array.Copy(tempDefaultSettings, defaultSettings, iEntry);
					
					// update file in CryptoCrack directory
                    saveINIFileEntries();

				}
                
            }
            else
            {
			// settings file Cryptocrack.ini does not exist
			
                    MessageBox.Show("'Cryptocrack.ini' file not found.\nThe default settings will be restored.", "Settings File Not Found", 
									 System.Windows.Forms.MessageBoxButtons.OK, 
									 System.Windows.Forms.MessageBoxIcon.Exclamation, 
									 System.Windows.Forms.MessageBoxDefaultButton.Button1
						);

					
					// restore initial default values
					
					iEntry = resetDefaultINIFileEntries();

					
					Array.Resize<Options.Settings>(ref Options.defaultSettings, iEntry);
					tempDefaultSettings = new Settings[iEntry];
					Array.Copy(defaultSettings, tempDefaultSettings, iEntry);
					
					// now update "Cryptocrack.ini"
					// update file in CryptoCrack directory
                    saveINIFileEntries();

            }

			return true;
        }
		
		
        private static void saveINIFileEntries()
        {
			string iniSection = tempDefaultSettings[0].section;
			int iEntry;
			string buffer;
			int nextEntry;
			
			string iniFilePath = Application.StartupPath;
			string strFilename = "Cryptocrack.ini";
			
			iniFilePath += "\\" + strFilename;
			
			using (FileStream fsSource = new FileStream(iniFilePath, FileMode.Create, FileAccess.Write))
			{
				
				// Try to open the file.
				using ( StreamWriter sw = new StreamWriter(fsSource, Encoding.Default))
				{
				

					// Write the contents to the file.  
					
					
					// Write the section name

					sw.Write("[");
					sw.Write(iniSection);
					sw.WriteLine("]");

					// Write "key=value" to file
				
					for (iEntry = 0; iEntry <= tempDefaultSettings.GetUpperBound(0); iEntry++)
					{
						buffer = tempDefaultSettings[iEntry].key + "=" + tempDefaultSettings[iEntry].value;
						
						sw.WriteLine(buffer);
								
						if (iEntry < tempDefaultSettings.GetUpperBound(0))
						{
							nextEntry = iEntry + 1;
							if (string.Compare(iniSection, tempDefaultSettings[nextEntry].section) != 0)
							{
								//  no more "id=" ?  if more write the new section
								iniSection = tempDefaultSettings[nextEntry].section;

								sw.WriteLine("");
								sw.Write("[");
								sw.Write(iniSection);
								sw.WriteLine("]");
							}
						}
					}

					sw.Close();
					
				}
			}
        }
		
		
		private static int resetDefaultINIFileEntries()
        {
			//	Default options are saved in CryptoCrack.ini file
			//	If you make any changes to the structure of this file - add / remove sections or keys
			//	you will need to update this routine.
			
			string strSection = "Cipher";

			//
			// Cipher section
			//

			defaultSettings[0].section = strSection;
			defaultSettings[0].key = "Title";
			defaultSettings[0].value = "CryptoCrack";
			
			defaultSettings[1].section = strSection;
			defaultSettings[1].key = "INIVersion";
			defaultSettings[1].value = "0.3.1";
			
			defaultSettings[2].section = strSection;
			defaultSettings[2].key = "MaxTests";
			defaultSettings[2].value = "100000000";
			
			defaultSettings[3].section = strSection;
			defaultSettings[3].key = "CipherPath";
			defaultSettings[3].value = Application.StartupPath;       // override with ".ini"
			
			// place maximum MRU files display value here when options opened
			defaultSettings[4].section = strSection;
			defaultSettings[4].key = "MaxMRU";
			defaultSettings[4].value = "4";              // override with ".ini"

			// place maximum MRU file display on or off here when options opened
			defaultSettings[5].section = strSection;
			defaultSettings[5].key = "MRUactive";
			defaultSettings[5].value = "True";              // override with ".ini"
			
			defaultSettings[6].section = strSection;
			defaultSettings[6].key = "PlainLowerCase";
			defaultSettings[6].value = "True";              // override with ".ini"

			defaultSettings[7].section = strSection;
			defaultSettings[7].key = "DefaultCipher";
			defaultSettings[7].value = "Unknown";           // override with ".ini"

			
			strSection = "Language";

			//
			// Language section
			//
			
			defaultSettings[8].section = strSection;
			defaultSettings[8].key = "LanguagePath";
			defaultSettings[8].value = Application.StartupPath + "\\Language";     // override with ".ini"
			
			defaultSettings[9].section = strSection;
			defaultSettings[9].key = "DictionaryPath";
			defaultSettings[9].value = Application.StartupPath + "\\Dictionary";   // override with ".ini"
			
			defaultSettings[10].section = strSection;
			defaultSettings[10].key = "DefaultPlainLang";
			defaultSettings[10].value = "English";   // override with ".ini"

			
			defaultSettings[11].section = strSection;
			defaultSettings[11].key = "DefaultKeywordLang";
			defaultSettings[11].value = "English";   // override with ".ini"


			strSection = "Statistics";
			
			//
			// Statistics section
			//
						
			defaultSettings[12].section = strSection;
			defaultSettings[12].key = "MaxKeywordTest";
			defaultSettings[12].value = "20";   // override with ".ini"


			defaultSettings[13].section = strSection;
			defaultSettings[13].key = "ResultsPerColumn";
			defaultSettings[13].value = "10";   // override with ".ini"

			strSection = "Keyword";
			
			//
			// Keyword section
			//
						
			defaultSettings[14].section = strSection;
			defaultSettings[14].key = "MinKeywordLength";
			defaultSettings[14].value = "4";   // override with ".ini"
						
			defaultSettings[15].section = strSection;
			defaultSettings[15].key = "MaxKeywordLength";
			defaultSettings[15].value = "15";   // override with ".ini"
			
			defaultSettings[16].section = strSection;
			defaultSettings[16].key = "MinDictKeyLen";
			defaultSettings[16].value = "4";   // override with ".ini"
			
			defaultSettings[17].section = strSection;
			defaultSettings[17].key = "MaxDictKeyLen";
			defaultSettings[17].value = "30";   // override with ".ini"
			
			defaultSettings[18].section = strSection;
			defaultSettings[18].key = "MaxBruteForceKeyLen";
			defaultSettings[18].value = "10";   // override with ".ini"
			
			strSection = "Parser";
			
			//
			// Parser section
			//
						

			defaultSettings[19].section = strSection;
			defaultSettings[19].key = "ParserSourceFile";
			defaultSettings[19].value = Application.StartupPath;  // override with ".ini"
			
			defaultSettings[20].section = strSection;
			defaultSettings[20].key = "ParserTargetPath";
			defaultSettings[20].value = Application.StartupPath;  // override with ".ini"

			strSection = "Misc";
			
			//
			// Misc section
			//
						
			defaultSettings[21].section = strSection;
			defaultSettings[21].key = "PairedGridLetter";
			defaultSettings[21].value = "I";   // override with ".ini"


			defaultSettings[22].section = strSection;
			defaultSettings[22].key = "MissingGridLetter";
			defaultSettings[22].value = "J";   // override with ".ini"
			
			defaultSettings[23].section = strSection;
			defaultSettings[23].key = "TipScoreIncrease";
			defaultSettings[23].value = "10";   // override with ".ini"
			

            return 24;

        }

		
        private static void updateDefaultValue(string section, string key, string value)
        {
			int i = 0;
			
			if (string.Compare(tempDefaultSettings[0].key, key) != 0)
			{
				do
				{
					i += 1;
					
				} while (string.Compare(tempDefaultSettings[i].key, key) != 0);
			}

			// null: the older settings file lacked the key, so its default stays
			if (value != null)
				tempDefaultSettings[i].value = value;
        }
		
		
		private static void setDefaultVariables()
		{
			defaultCipherPath = getDefaultValue("CipherPath");
			defaultLanguagePath = getDefaultValue("LanguagePath");
			
			if (!Directory.Exists(defaultLanguagePath))
			{
				defaultLanguagePath = Directory.GetParent(Directory.GetCurrentDirectory()).FullName;
			}
			
			defaultDictionaryPath = getDefaultValue("DictionaryPath");
			if (!Directory.Exists(defaultDictionaryPath))
			{
				defaultDictionaryPath = Directory.GetParent(Directory.GetCurrentDirectory()).FullName;
			}
			
            defaultParserSourceFile = getDefaultValue("ParserSourceFile");
            defaultParserTargetPath = getDefaultValue("ParserTargetPath");
            defaultTitle = getDefaultValue("Title");
            defaultINIVersion = getDefaultValue("INIVersion");
			defaultMaxMRU = Convert.ToInt32(getDefaultValue("MaxMRU"));
			defaultMRUactive = Convert.ToBoolean(getDefaultValue("MRUactive"));
			
			// defaults for cipher analyse mode
			
			defaultCipherName = getDefaultValue("DefaultCipher");
			defaultPlainLang = getDefaultValue("DefaultPlainLang");
			defaultKeywordLang = getDefaultValue("DefaultKeywordLang");
			defaultMinKeywordLength = Convert.ToInt32(getDefaultValue("MinKeywordLength"));
			defaultMaxKeywordLength = Convert.ToInt32(getDefaultValue("MaxKeywordLength"));
			defaultMinDictKeyLen = Convert.ToInt32(getDefaultValue("MinDictKeyLen"));
			defaultMaxDictKeyLen = Convert.ToInt32(getDefaultValue("MaxDictKeyLen"));
			defaultMaxBruteForceKeyLen = Convert.ToInt32(getDefaultValue("MaxBruteForceKeyLen"));
			defaultLowerCasePlaintext = Convert.ToBoolean(getDefaultValue("PlainLowerCase"));
			defaultGridPaired = getDefaultValue("PairedGridLetter");
			defaultGridMissing = getDefaultValue("MissingGridLetter");
			
			defaultTipScoreIncrease = Convert.ToInt32(getDefaultValue("TipScoreIncrease"));
		}
		
		
        private static string getDefaultValue(string key)
        {
            int i = 0;

			if (string.Compare(defaultSettings[0].key, key) != 0)
			{
				do
				{
					i += 1;
					
				} while (i < defaultSettings.Length && string.Compare(defaultSettings[i].key, key) != 0);
			}

            // a key that the file lacks has no value (null)
            return (i < defaultSettings.Length) ? defaultSettings[i].value : null;
        }

		
		public static string getDefaultCipherPath()
		{
			return defaultCipherPath;
		}
		
		
		public static string getDefaultLanguagePath()
		{
			return defaultLanguagePath;
		}
		
		
		public static string getDefaultDictionaryPath()
		{
			return defaultDictionaryPath;
		}


		public static string getDefaultPlainLang()
		{
			return defaultPlainLang;
		}

		public static string getDefaultKeywordLang()
		{
			return defaultKeywordLang;
		}


		public static string getDefaultTitle()
		{
			return defaultTitle;
		}

		
		public static string getDefaultINIVersion()
		{
			return defaultINIVersion;
		}

		
		public static int getDefaultMaxMRU()
		{
			return defaultMaxMRU;
		}
		
		
		public static bool getDefaultMRUactive()
		{
			return defaultMRUactive;
		}
		
		
		public static bool getDefaultLowerCasePlaintext()
		{
			return defaultLowerCasePlaintext;
		}
		
		
		public static int getDefaultMinKeywordLength()
		{
			return defaultMinKeywordLength;
		}
		
		
		public static int getDefaultMaxKeywordLength()
		{
			return defaultMaxKeywordLength;
		}
		
		
		public static int getDefaultMinDictKeyLen()
		{
			return defaultMinDictKeyLen;
		}
		
		
		public static int getDefaultMaxDictKeyLen()
		{
			return defaultMaxDictKeyLen;
		}
		

		public static int getDefaultMaxBruteForceKeyLen()
		{
			return defaultMaxBruteForceKeyLen;
		}


		public static int getDefaultTipScoreIncrease()
		{
			return defaultTipScoreIncrease;
		}


		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Cipher");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Language");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Statistics");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Keyword");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Parser");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Miscellaneous");
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkPlainLowerCase2 = new System.Windows.Forms.CheckBox();
            this.txtMaxMRU = new System.Windows.Forms.NumericUpDown();
            this.chkMRUactive2 = new System.Windows.Forms.CheckBox();
            this.txtCiphPath = new System.Windows.Forms.TextBox();
            this.cmdCipherBrowse2 = new System.Windows.Forms.Button();
            this.cboDefaultCipher2 = new System.Windows.Forms.ComboBox();
            this.lblDefaultPath2 = new System.Windows.Forms.Label();
            this.lblDefaultCipher2 = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnApply = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxMRU)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(386, 261);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(470, 261);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkPlainLowerCase2
            // 
            this.chkPlainLowerCase2.AutoSize = true;
            this.chkPlainLowerCase2.Checked = true;
            this.chkPlainLowerCase2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPlainLowerCase2.Location = new System.Drawing.Point(12, 105);
            this.chkPlainLowerCase2.Name = "chkPlainLowerCase2";
            this.chkPlainLowerCase2.Size = new System.Drawing.Size(157, 17);
            this.chkPlainLowerCase2.TabIndex = 41;
            this.chkPlainLowerCase2.Text = "Show plaintext in lowercase";
            this.chkPlainLowerCase2.UseVisualStyleBackColor = true;
            // 
            // txtMaxMRU
            // 
            this.txtMaxMRU.Location = new System.Drawing.Point(138, 77);
            this.txtMaxMRU.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.txtMaxMRU.Name = "txtMaxMRU";
            this.txtMaxMRU.Size = new System.Drawing.Size(43, 20);
            this.txtMaxMRU.TabIndex = 40;
            this.txtMaxMRU.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtMaxMRU.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // chkMRUactive2
            // 
            this.chkMRUactive2.BackColor = System.Drawing.SystemColors.Control;
            this.chkMRUactive2.Checked = true;
            this.chkMRUactive2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMRUactive2.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkMRUactive2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkMRUactive2.Location = new System.Drawing.Point(12, 77);
            this.chkMRUactive2.Name = "chkMRUactive2";
            this.chkMRUactive2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkMRUactive2.Size = new System.Drawing.Size(129, 17);
            this.chkMRUactive2.TabIndex = 39;
            this.chkMRUactive2.Text = "Recently used file list:";
            this.chkMRUactive2.UseVisualStyleBackColor = false;
            // 
            // txtCiphPath
            // 
            this.txtCiphPath.AcceptsReturn = true;
            this.txtCiphPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtCiphPath.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtCiphPath.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtCiphPath.Location = new System.Drawing.Point(89, 51);
            this.txtCiphPath.MaxLength = 0;
            this.txtCiphPath.Name = "txtCiphPath";
            this.txtCiphPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtCiphPath.Size = new System.Drawing.Size(201, 20);
            this.txtCiphPath.TabIndex = 33;
            // 
            // cmdCipherBrowse2
            // 
            this.cmdCipherBrowse2.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCipherBrowse2.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCipherBrowse2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCipherBrowse2.Location = new System.Drawing.Point(305, 51);
            this.cmdCipherBrowse2.Name = "cmdCipherBrowse2";
            this.cmdCipherBrowse2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCipherBrowse2.Size = new System.Drawing.Size(20, 20);
            this.cmdCipherBrowse2.TabIndex = 31;
            this.cmdCipherBrowse2.TabStop = false;
            this.cmdCipherBrowse2.Text = "...";
            this.cmdCipherBrowse2.UseVisualStyleBackColor = false;
            // 
            // cboDefaultCipher2
            // 
            this.cboDefaultCipher2.BackColor = System.Drawing.SystemColors.Window;
            this.cboDefaultCipher2.Cursor = System.Windows.Forms.Cursors.Default;
            this.cboDefaultCipher2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDefaultCipher2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cboDefaultCipher2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cboDefaultCipher2.Location = new System.Drawing.Point(89, 20);
            this.cboDefaultCipher2.Name = "cboDefaultCipher2";
            this.cboDefaultCipher2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cboDefaultCipher2.Size = new System.Drawing.Size(169, 21);
            this.cboDefaultCipher2.TabIndex = 30;
            // 
            // lblDefaultPath2
            // 
            this.lblDefaultPath2.BackColor = System.Drawing.SystemColors.Control;
            this.lblDefaultPath2.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDefaultPath2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDefaultPath2.Location = new System.Drawing.Point(9, 52);
            this.lblDefaultPath2.Name = "lblDefaultPath2";
            this.lblDefaultPath2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDefaultPath2.Size = new System.Drawing.Size(73, 17);
            this.lblDefaultPath2.TabIndex = 32;
            this.lblDefaultPath2.Text = "Default path";
            // 
            // lblDefaultCipher2
            // 
            this.lblDefaultCipher2.AutoSize = true;
            this.lblDefaultCipher2.BackColor = System.Drawing.SystemColors.Control;
            this.lblDefaultCipher2.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblDefaultCipher2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDefaultCipher2.Location = new System.Drawing.Point(9, 24);
            this.lblDefaultCipher2.Name = "lblDefaultCipher2";
            this.lblDefaultCipher2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDefaultCipher2.Size = new System.Drawing.Size(73, 13);
            this.lblDefaultCipher2.TabIndex = 29;
            this.lblDefaultCipher2.Text = "Default cipher";
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(12, 12);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "nodeCipher";
            treeNode1.Text = "Cipher";
            treeNode2.Name = "nodeLanguage";
            treeNode2.Text = "Language";
            treeNode3.Name = "nodeStatistics";
            treeNode3.Text = "Statistics";
            treeNode4.Name = "nodeKeyword";
            treeNode4.Text = "Keyword";
            treeNode5.Name = "nodeParser";
            treeNode5.Text = "Parser";
            treeNode6.Name = "nodeMisc";
            treeNode6.Text = "Miscellaneous";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6});
            this.treeView1.Size = new System.Drawing.Size(230, 230);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.chkPlainLowerCase2);
            this.panel1.Controls.Add(this.txtMaxMRU);
            this.panel1.Controls.Add(this.cboDefaultCipher2);
            this.panel1.Controls.Add(this.chkMRUactive2);
            this.panel1.Controls.Add(this.lblDefaultCipher2);
            this.panel1.Controls.Add(this.txtCiphPath);
            this.panel1.Controls.Add(this.lblDefaultPath2);
            this.panel1.Controls.Add(this.cmdCipherBrowse2);
            this.panel1.Location = new System.Drawing.Point(257, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(373, 230);
            this.panel1.TabIndex = 30;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(554, 261);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 31;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(111, 149);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 21);
            this.comboBox1.TabIndex = 42;
            // 
            // Options
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(647, 307);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Options";
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxMRU)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

		}

		
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// the last page's controls are released, not only removed
			for (int index = panel1.Controls.Count - 1; index >= 0; index--)
				panel1.Controls[index].Dispose();
			panel1.Controls.Clear();

			switch (e.Node.Index)
			{
				case 0:
					//   Cipher
					
					System.Windows.Forms.Label lblDefaultCipher = new Label();
					lblDefaultCipher.AutoSize = true;
					lblDefaultCipher.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultCipher.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultCipher.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultCipher.Location = new System.Drawing.Point(3, 24);
					lblDefaultCipher.Name = "lblDefaultCipher";
					lblDefaultCipher.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultCipher.Size = new System.Drawing.Size(73, 13);
					lblDefaultCipher.TabStop = false;
					lblDefaultCipher.Text = "Default cipher";
					panel1.Controls.Add(lblDefaultCipher);

					//  ComboBox cboDefaultCipher
					
					cboDefaultCipher = new ComboBox();
					cboDefaultCipher.BackColor = System.Drawing.SystemColors.Window;
					cboDefaultCipher.Cursor = System.Windows.Forms.Cursors.Default;
					cboDefaultCipher.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
					cboDefaultCipher.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
					cboDefaultCipher.ForeColor = System.Drawing.SystemColors.WindowText;
					cboDefaultCipher.Location = new System.Drawing.Point(89, 20);
					cboDefaultCipher.Name = "cboDefaultCipher";
					cboDefaultCipher.RightToLeft = System.Windows.Forms.RightToLeft.No;
					cboDefaultCipher.Size = new System.Drawing.Size(169, 21);
					panel1.Controls.Add(cboDefaultCipher);
					cboDefaultCipher.Leave += new EventHandler(cboDefaultCipher_Leave);


					//  location path

					System.Windows.Forms.Label lblDefaultPath = new Label();
					lblDefaultPath.AutoSize = true;
					lblDefaultPath.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultPath.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultPath.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultPath.Location = new System.Drawing.Point(3, 52);
					lblDefaultPath.Name = "lblDefaultPath";
					lblDefaultPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
					//  for some reason .Net won't resize the label value ("Locations of ciphers") 
					//  unless the Size is under certain larger values?
					lblDefaultPath.Size = new System.Drawing.Size(73, 17);
					lblDefaultPath.TabStop = false;
					lblDefaultPath.Text = "Location of ciphers";
					panel1.Controls.Add(lblDefaultPath);

					//  TextBox 
					
					txtCipherPath = new TextBox();
					txtCipherPath.AcceptsReturn = true;
					txtCipherPath.BackColor = System.Drawing.SystemColors.Window;
					txtCipherPath.Cursor = System.Windows.Forms.Cursors.IBeam;
					txtCipherPath.ForeColor = System.Drawing.SystemColors.WindowText;
					txtCipherPath.Location = new System.Drawing.Point(3, 70);
					txtCipherPath.Name = "txtCipherPath";
					txtCipherPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
					txtCipherPath.Size = new System.Drawing.Size(290, 20);
					panel1.Controls.Add(txtCipherPath);
					txtCipherPath.Leave += new EventHandler(txtCipherPath_Leave);
					txtCipherPath.MaxLength = 0;
					
					//  Button 
					
					System.Windows.Forms.Button btnCipherBrowse = new Button();
					
					btnCipherBrowse.BackColor = System.Drawing.SystemColors.Control;
					btnCipherBrowse.Cursor = System.Windows.Forms.Cursors.Default;
					btnCipherBrowse.ForeColor = System.Drawing.SystemColors.ControlText;
					btnCipherBrowse.Location = new System.Drawing.Point(305, 68);
					btnCipherBrowse.Name = "btnCipherBrowse";
					btnCipherBrowse.RightToLeft = System.Windows.Forms.RightToLeft.No;
					btnCipherBrowse.Size = new System.Drawing.Size(26, 23);
					btnCipherBrowse.Text = "...";
					btnCipherBrowse.UseVisualStyleBackColor = false;
					panel1.Controls.Add(btnCipherBrowse);
					btnCipherBrowse.Click += new EventHandler(this.btnCipherBrowse_Click);


					//  MRU active

					chkMRUactive = new CheckBox();
					chkMRUactive.BackColor = System.Drawing.SystemColors.Control;
					chkMRUactive.Checked = true;
					chkMRUactive.CheckState = System.Windows.Forms.CheckState.Checked;
					chkMRUactive.Cursor = System.Windows.Forms.Cursors.Default;
					chkMRUactive.ForeColor = System.Drawing.SystemColors.ControlText;
					chkMRUactive.Location = new System.Drawing.Point(3, 110);
					chkMRUactive.Name = "chkMRUactive";
					chkMRUactive.RightToLeft = System.Windows.Forms.RightToLeft.No;
					chkMRUactive.Size = new System.Drawing.Size(129, 17);
					chkMRUactive.Text = "Recently used file list:";
					chkMRUactive.UseVisualStyleBackColor = false;
					panel1.Controls.Add(chkMRUactive);
					chkMRUactive.Leave += new EventHandler(chkMRUactive_Leave);

					// Numeric Up/Down

					nudMaximumMRU = new NumericUpDown();
					nudMaximumMRU.Location = new System.Drawing.Point(130, 110);
					nudMaximumMRU.Name = "nudMaximumMRU";
					nudMaximumMRU.Size = new System.Drawing.Size(43, 20);
					nudMaximumMRU.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					nudMaximumMRU.Maximum = new decimal(new int[] {
						50,
						0,
						0,
						0});
					nudMaximumMRU.Value = new decimal(new int[] {
						5,
						0,
						0,
						0});
					panel1.Controls.Add(nudMaximumMRU);
					nudMaximumMRU.Leave += new EventHandler(nudMaximumMRU_Leave);


					//  Lowercase plaintext

					chkPlainLowerCase = new CheckBox();
					chkPlainLowerCase.AutoSize = true;
					chkPlainLowerCase.Checked = true;
					chkPlainLowerCase.CheckState = System.Windows.Forms.CheckState.Checked;
					chkPlainLowerCase.Location = new System.Drawing.Point(3, 150);
					chkPlainLowerCase.Name = "chkPlainLowerCase";
					chkPlainLowerCase.Size = new System.Drawing.Size(157, 17);
					chkPlainLowerCase.Text = "Show plaintext in lowercase";
					chkPlainLowerCase.UseVisualStyleBackColor = true;
					panel1.Controls.Add(chkPlainLowerCase);
					chkPlainLowerCase.Leave += new EventHandler(chkPlainLowerCase_Leave);


					
					foreach (string nextCipher in cipherTypes)
					{
						cboDefaultCipher.Items.Add(nextCipher);
					}

					
					for (int index = 0; index <= tempDefaultSettings.GetUpperBound(0); index++)
					{
						if (string.Compare(tempDefaultSettings[index].section, "Cipher") == 0)
						{
							if (string.Compare(tempDefaultSettings[index].key, "CipherPath") == 0)
							{
								txtCipherPath.Text = tempDefaultSettings[index].value;
							}
							else if (string.Compare(tempDefaultSettings[index].key, "MaxMRU") == 0)
							{
								nudMaximumMRU.Value = Convert.ToInt32(tempDefaultSettings[index].value);
							}
							else if (string.Compare(tempDefaultSettings[index].key, "MRUactive") == 0)
							{
								chkMRUactive.Checked = Convert.ToBoolean(tempDefaultSettings[index].value);
							}
							else if (string.Compare(tempDefaultSettings[index].key, "PlainLowerCase") == 0)
							{
								chkPlainLowerCase.Checked = Convert.ToBoolean(tempDefaultSettings[index].value);
							}
							else if (string.Compare(tempDefaultSettings[index].key, "DefaultCipher") == 0)
							{
								cboDefaultCipher.Text = tempDefaultSettings[index].value;
							}
						}
					}
					break;
					
				case 1:
					//   Language
					
					//   Languages

					//  ComboBox cboDefaultPlainLanguage
					
					cboDefaultPlainLanguage = new ComboBox();
					cboDefaultPlainLanguage.BackColor = System.Drawing.SystemColors.Window;
					cboDefaultPlainLanguage.Cursor = System.Windows.Forms.Cursors.Default;
					cboDefaultPlainLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
					cboDefaultPlainLanguage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
					cboDefaultPlainLanguage.ForeColor = System.Drawing.SystemColors.WindowText;
					cboDefaultPlainLanguage.Location = new System.Drawing.Point(24, 40);
					cboDefaultPlainLanguage.Name = "cboDefaultPlainLanguage";
					cboDefaultPlainLanguage.RightToLeft = System.Windows.Forms.RightToLeft.No;
					cboDefaultPlainLanguage.Size = new System.Drawing.Size(90, 21);
					panel1.Controls.Add(cboDefaultPlainLanguage);
					cboDefaultPlainLanguage.Leave += new EventHandler(cboDefaultPlainLanguage_Leave);
					
					//  ComboBox cboDefaultKeywordLanguage
					
					cboDefaultKeywordLanguage = new ComboBox();
					cboDefaultKeywordLanguage.BackColor = System.Drawing.SystemColors.Window;
					cboDefaultKeywordLanguage.Cursor = System.Windows.Forms.Cursors.Default;
					cboDefaultKeywordLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
					cboDefaultKeywordLanguage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
					cboDefaultKeywordLanguage.ForeColor = System.Drawing.SystemColors.WindowText;
					cboDefaultKeywordLanguage.Location = new System.Drawing.Point(24, 96);
					cboDefaultKeywordLanguage.Name = "cboDefaultKeywordLanguage";
					cboDefaultKeywordLanguage.RightToLeft = System.Windows.Forms.RightToLeft.No;
					cboDefaultKeywordLanguage.Size = new System.Drawing.Size(90, 21);
					panel1.Controls.Add(cboDefaultKeywordLanguage);
					cboDefaultKeywordLanguage.Leave += new EventHandler(cboDefaultKeywordLanguage_Leave);
					
					//  Label    "Plaintext"

					System.Windows.Forms.Label lblPlaintext = new Label();
					lblPlaintext.BackColor = System.Drawing.SystemColors.Control;
					lblPlaintext.Cursor = System.Windows.Forms.Cursors.Default;
					lblPlaintext.ForeColor = System.Drawing.SystemColors.ControlText;
					lblPlaintext.Location = new System.Drawing.Point(24, 24);
					lblPlaintext.Name = "lblPlaintext";
					lblPlaintext.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblPlaintext.Size = new System.Drawing.Size(88, 13);
					lblPlaintext.TabStop = false;
					lblPlaintext.Text = "Plaintext";
					panel1.Controls.Add(lblPlaintext);
					
					//  Label    "Keyword"

					System.Windows.Forms.Label lblKeyword = new Label();
					lblKeyword.BackColor = System.Drawing.SystemColors.Control;
					lblKeyword.Cursor = System.Windows.Forms.Cursors.Default;
					lblKeyword.ForeColor = System.Drawing.SystemColors.ControlText;
					lblKeyword.Location = new System.Drawing.Point(24, 80);
					lblKeyword.Name = "lblKeyword";
					lblKeyword.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblKeyword.Size = new System.Drawing.Size(88, 13);
					lblKeyword.TabStop = false;
					lblKeyword.Text = "Keyword";
					panel1.Controls.Add(lblKeyword);

					//  GroupBox    "Default Languages"

					System.Windows.Forms.GroupBox fraLanguages = new GroupBox();
					fraLanguages.Controls.Add(cboDefaultPlainLanguage);
					fraLanguages.Controls.Add(cboDefaultKeywordLanguage);
					fraLanguages.Controls.Add(lblPlaintext);
					fraLanguages.Controls.Add(lblKeyword);
					fraLanguages.BackColor = System.Drawing.SystemColors.Control;
					fraLanguages.ForeColor = System.Drawing.SystemColors.ControlText;
					fraLanguages.Location = new System.Drawing.Point(3, 3);
					fraLanguages.Name = "fraLanguages";
					fraLanguages.RightToLeft = System.Windows.Forms.RightToLeft.No;
					fraLanguages.Size = new System.Drawing.Size(350, 125);
					fraLanguages.TabStop = false;
					fraLanguages.Text = "Default languages";
					panel1.Controls.Add(fraLanguages);

					
					//   Dictionaries
					
					
					//  Label    "Language Path"

					Label lblDefaultLanguagePath = new Label();
					lblDefaultLanguagePath.AutoSize = true;
					lblDefaultLanguagePath.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultLanguagePath.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultLanguagePath.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultLanguagePath.Location = new System.Drawing.Point(3, 137);
					lblDefaultLanguagePath.Name = "lblDefaultLanguagePath";
					lblDefaultLanguagePath.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultLanguagePath.Size = new System.Drawing.Size(65, 13);
					lblDefaultLanguagePath.TabStop = false;
					lblDefaultLanguagePath.Text = "Language files path";
					panel1.Controls.Add(lblDefaultLanguagePath);

					//  TextBox 
					
					txtLanguagePath = new TextBox();
					txtLanguagePath.AcceptsReturn = true;
					txtLanguagePath.BackColor = System.Drawing.SystemColors.Window;
					txtLanguagePath.Cursor = System.Windows.Forms.Cursors.IBeam;
					txtLanguagePath.ForeColor = System.Drawing.SystemColors.WindowText;
					txtLanguagePath.Location = new System.Drawing.Point(3, 154);
					txtLanguagePath.MaxLength = 0;
					txtLanguagePath.Name = "txtLanguagePath";
					txtLanguagePath.RightToLeft = System.Windows.Forms.RightToLeft.No;
					txtLanguagePath.Size = new System.Drawing.Size(290, 20);
					panel1.Controls.Add(txtLanguagePath);
					txtLanguagePath.Leave += new EventHandler(txtLanguagePath_Leave);
					
					//  Button 
					
					System.Windows.Forms.Button btnLanguageBrowse = new Button();
					
					btnLanguageBrowse.BackColor = System.Drawing.SystemColors.Control;
					btnLanguageBrowse.Cursor = System.Windows.Forms.Cursors.Default;
					btnLanguageBrowse.ForeColor = System.Drawing.SystemColors.ControlText;
					btnLanguageBrowse.Location = new System.Drawing.Point(315, 152);
					btnLanguageBrowse.Name = "btnLanguageBrowse";
					btnLanguageBrowse.RightToLeft = System.Windows.Forms.RightToLeft.No;
					btnLanguageBrowse.Size = new System.Drawing.Size(26, 23);
					btnLanguageBrowse.Text = "...";
					btnLanguageBrowse.UseVisualStyleBackColor = false;
					panel1.Controls.Add(btnLanguageBrowse);
					btnLanguageBrowse.Click += new EventHandler(this.btnLanguageBrowse_Click);


					//  Label    "Dictionary Path"

					Label lblDefaultDictionaryPath = new Label();
					lblDefaultDictionaryPath.AutoSize = true;
					lblDefaultDictionaryPath.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultDictionaryPath.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultDictionaryPath.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultDictionaryPath.Location = new System.Drawing.Point(3, 187);
					lblDefaultDictionaryPath.Name = "lblDefaultDictionaryPath";
					lblDefaultDictionaryPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultDictionaryPath.Size = new System.Drawing.Size(65, 13);
					lblDefaultDictionaryPath.TabStop = false;
					lblDefaultDictionaryPath.Text = "Dictionary files path";
					panel1.Controls.Add(lblDefaultDictionaryPath);

					//  TextBox 
					
					txtDictionaryPath = new TextBox();
					txtDictionaryPath.AcceptsReturn = true;
					txtDictionaryPath.BackColor = System.Drawing.SystemColors.Window;
					txtDictionaryPath.Cursor = System.Windows.Forms.Cursors.IBeam;
					txtDictionaryPath.ForeColor = System.Drawing.SystemColors.WindowText;
					txtDictionaryPath.Location = new System.Drawing.Point(3, 204);
					txtDictionaryPath.MaxLength = 0;
					txtDictionaryPath.Name = "txtDictionaryPath";
					txtDictionaryPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
					txtDictionaryPath.Size = new System.Drawing.Size(290, 20);
					panel1.Controls.Add(txtDictionaryPath);
					txtDictionaryPath.Leave += new EventHandler(txtDictionaryPath_Leave);
					
					//  Button 
					
					System.Windows.Forms.Button btnDictionaryBrowse = new Button();
					
					btnDictionaryBrowse.BackColor = System.Drawing.SystemColors.Control;
					btnDictionaryBrowse.Cursor = System.Windows.Forms.Cursors.Default;
					btnDictionaryBrowse.ForeColor = System.Drawing.SystemColors.ControlText;
					btnDictionaryBrowse.Location = new System.Drawing.Point(315, 202);
					btnDictionaryBrowse.Name = "btnDictionaryBrowse";
					btnDictionaryBrowse.RightToLeft = System.Windows.Forms.RightToLeft.No;
					btnDictionaryBrowse.Size = new System.Drawing.Size(26, 23);
					btnDictionaryBrowse.Text = "...";
					btnDictionaryBrowse.UseVisualStyleBackColor = false;
					panel1.Controls.Add(btnDictionaryBrowse);
					btnDictionaryBrowse.Click += new EventHandler(this.btnDictionaryBrowse_Click);


					
					foreach (string language in languageTypes)
					{
						cboDefaultPlainLanguage.Items.Add(language);
						cboDefaultKeywordLanguage.Items.Add(language);
					}

					
					for (int index = 0; index <= tempDefaultSettings.GetUpperBound(0); index++)
					{
						if (string.Compare(tempDefaultSettings[index].section, "Language") == 0)
						{
							if (string.Compare(tempDefaultSettings[index].key, "LanguagePath") == 0)
							{
								txtLanguagePath.Text = tempDefaultSettings[index].value;
							}
							else if (string.Compare(tempDefaultSettings[index].key, "DictionaryPath") == 0)
							{
								txtDictionaryPath.Text = tempDefaultSettings[index].value;
							}
							else if (string.Compare(tempDefaultSettings[index].key, "DefaultPlainLang") == 0)
							{
								cboDefaultPlainLanguage.Text = tempDefaultSettings[index].value;
							}
							else if (string.Compare(tempDefaultSettings[index].key, "DefaultKeywordLang") == 0)
							{
								cboDefaultKeywordLanguage.Text = tempDefaultSettings[index].value;
							}
						}
					}

					break;
					
				case 2:
					//   Statistics

					//  TextBox 
					
					txtResultsPerColumn = new TextBox();
					txtResultsPerColumn.Location = new System.Drawing.Point(151, 58);
					txtResultsPerColumn.Name = "txtResultsPerColumn";
					txtResultsPerColumn.Size = new System.Drawing.Size(40, 20);
					txtResultsPerColumn.Enabled = false;
					panel1.Controls.Add(txtResultsPerColumn);
					txtResultsPerColumn.Leave += new EventHandler(txtResultsPerColumn_Leave);

					//  TextBox 
					
					txtMaximumKeywordTest = new TextBox();
					txtMaximumKeywordTest.Location = new System.Drawing.Point(151, 20);
					txtMaximumKeywordTest.Name = "txtMaximumKeywordTest";
					txtMaximumKeywordTest.Size = new System.Drawing.Size(40, 20);
					txtMaximumKeywordTest.Enabled = false;
					panel1.Controls.Add(txtMaximumKeywordTest);
					txtMaximumKeywordTest.Leave += new EventHandler(txtMaximumKeywordTest_Leave);
					
					//  Label    "Results per column"

					System.Windows.Forms.Label lblResultsPerColumn = new Label();
					lblResultsPerColumn.BackColor = System.Drawing.SystemColors.Control;
					lblResultsPerColumn.Cursor = System.Windows.Forms.Cursors.Default;
					lblResultsPerColumn.ForeColor = System.Drawing.SystemColors.ControlText;
					lblResultsPerColumn.Location = new System.Drawing.Point(9, 58);
					lblResultsPerColumn.Name = "lblResultsPerColumn";
					lblResultsPerColumn.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblResultsPerColumn.Size = new System.Drawing.Size(121, 17);
					lblResultsPerColumn.TabStop = false;
					lblResultsPerColumn.Text = "Results per column";
					panel1.Controls.Add(lblResultsPerColumn);

					//  Label    "Number of results to display"

					System.Windows.Forms.Label lblNumberOfResultsDisplayed = new Label();
					lblNumberOfResultsDisplayed.AutoSize = true;
					lblNumberOfResultsDisplayed.BackColor = System.Drawing.SystemColors.Control;
					lblNumberOfResultsDisplayed.Cursor = System.Windows.Forms.Cursors.Default;
					lblNumberOfResultsDisplayed.ForeColor = System.Drawing.SystemColors.ControlText;
					lblNumberOfResultsDisplayed.Location = new System.Drawing.Point(9, 20);
					lblNumberOfResultsDisplayed.Name = "lblNumberOfResultsDisplayed";
					lblNumberOfResultsDisplayed.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblNumberOfResultsDisplayed.Size = new System.Drawing.Size(136, 13);
					lblNumberOfResultsDisplayed.TabStop = false;
					lblNumberOfResultsDisplayed.Text = "Number of results to display";
					panel1.Controls.Add(lblNumberOfResultsDisplayed);

					
					for (int index = 0; index <= tempDefaultSettings.GetUpperBound(0); index++)
					{
						if (string.Compare(tempDefaultSettings[index].section, "Statistics") == 0)
						{
							if (string.Compare(tempDefaultSettings[index].key, "MaxKeywordTest") == 0)
							{
								txtMaximumKeywordTest.Text = tempDefaultSettings[index].value;
							}
							else if (string.Compare(tempDefaultSettings[index].key, "ResultsPerColumn") == 0)
							{
								txtResultsPerColumn.Text = tempDefaultSettings[index].value;
							}
						}
					}
					break;
					
				case 3:
					//   Keyword

					//  Numeric   minimum keyword length

					nudMinimumKeywordLength = new NumericUpDown();
					nudMinimumKeywordLength.Location = new System.Drawing.Point(169, 27);
					nudMinimumKeywordLength.Maximum = new decimal(new int[] {
						99,
						0,
						0,
						0});
					nudMinimumKeywordLength.Minimum = new decimal(new int[] {
						2,
						0,
						0,
						0});
					nudMinimumKeywordLength.Name = "nudMinimumKeywordLength";
					nudMinimumKeywordLength.Size = new System.Drawing.Size(43, 20);
					nudMinimumKeywordLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					nudMinimumKeywordLength.Value = new decimal(new int[] {
						11,
						0,
						0,
						0});
					panel1.Controls.Add(nudMinimumKeywordLength);
					nudMinimumKeywordLength.Leave += new EventHandler(nudMinimumKeywordLength_Leave);
					
					//  Numeric   Maximum Keyword Length

					nudMaximumKeywordLength = new NumericUpDown();
					nudMaximumKeywordLength.Location = new System.Drawing.Point(169, 55);
					nudMaximumKeywordLength.Maximum = new decimal(new int[] {
						99,
						0,
						0,
						0});
					nudMaximumKeywordLength.Minimum = new decimal(new int[] {
						2,
						0,
						0,
						0});
					nudMaximumKeywordLength.Name = "nudMaximumKeywordLength";
					nudMaximumKeywordLength.Size = new System.Drawing.Size(43, 20);
					nudMaximumKeywordLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					nudMaximumKeywordLength.Value = new decimal(new int[] {
						11,
						0,
						0,
						0});
					panel1.Controls.Add(nudMaximumKeywordLength);
					nudMaximumKeywordLength.Leave += new EventHandler(nudMaximumKeywordLength_Leave);


					// Label    "Minimum keyword length"

					System.Windows.Forms.Label lblMinimumKeywordLength = new Label();
					lblMinimumKeywordLength.AutoSize = true;
					lblMinimumKeywordLength.BackColor = System.Drawing.SystemColors.Control;
					lblMinimumKeywordLength.Cursor = System.Windows.Forms.Cursors.Default;
					lblMinimumKeywordLength.ForeColor = System.Drawing.SystemColors.ControlText;
					lblMinimumKeywordLength.Location = new System.Drawing.Point(24, 30);
					lblMinimumKeywordLength.Name = "lblMinimumKeywordLength";
					lblMinimumKeywordLength.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblMinimumKeywordLength.Size = new System.Drawing.Size(123, 13);
					lblMinimumKeywordLength.TabStop = false;
					lblMinimumKeywordLength.Text = "Minimum keyword length";
					panel1.Controls.Add(lblMinimumKeywordLength);

					// Label    "Maximum keyword length"

					System.Windows.Forms.Label lblMaximumKeywordLength = new Label();
					lblMaximumKeywordLength.AutoSize = true;
					lblMaximumKeywordLength.BackColor = System.Drawing.SystemColors.Control;
					lblMaximumKeywordLength.Cursor = System.Windows.Forms.Cursors.Default;
					lblMaximumKeywordLength.ForeColor = System.Drawing.SystemColors.ControlText;
					lblMaximumKeywordLength.Location = new System.Drawing.Point(24, 58);
					lblMaximumKeywordLength.Name = "lblMaximumKeywordLength";
					lblMaximumKeywordLength.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblMaximumKeywordLength.Size = new System.Drawing.Size(126, 13);
					lblMaximumKeywordLength.TabStop = false;
					lblMaximumKeywordLength.Text = "Maximum keyword length";
					panel1.Controls.Add(lblMaximumKeywordLength);

					//  GroupBox    "Limits on keyword range"

					System.Windows.Forms.GroupBox fraKeywordTest = new GroupBox();
					fraKeywordTest.Controls.Add(nudMinimumKeywordLength);
					fraKeywordTest.Controls.Add(nudMaximumKeywordLength);
					fraKeywordTest.Controls.Add(lblMinimumKeywordLength);
					fraKeywordTest.Controls.Add(lblMaximumKeywordLength);
					fraKeywordTest.BackColor = System.Drawing.SystemColors.Control;
					fraKeywordTest.ForeColor = System.Drawing.SystemColors.ControlText;
					fraKeywordTest.Location = new System.Drawing.Point(3, 3);
					fraKeywordTest.Name = "fraKeywordTest";
					fraKeywordTest.RightToLeft = System.Windows.Forms.RightToLeft.No;
					fraKeywordTest.Size = new System.Drawing.Size(345, 85);
					fraKeywordTest.TabStop = false;
					fraKeywordTest.Text = "Limits on keyword range";
					panel1.Controls.Add(fraKeywordTest);


					//  Numeric Minimum Dictionary Keyword Length

					nudMinimumDictionaryKeywordLength = new NumericUpDown();
					nudMinimumDictionaryKeywordLength.Location = new System.Drawing.Point(169, 27);
					nudMinimumDictionaryKeywordLength.Maximum = new decimal(new int[] {
						99,
						0,
						0,
						0});
					nudMinimumDictionaryKeywordLength.Minimum = new decimal(new int[] {
						2,
						0,
						0,
						0});
					nudMinimumDictionaryKeywordLength.Name = "nudMinimumDictionaryKeywordLength";
					nudMinimumDictionaryKeywordLength.Size = new System.Drawing.Size(43, 20);
					nudMinimumDictionaryKeywordLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					nudMinimumDictionaryKeywordLength.Value = new decimal(new int[] {
						11,
						0,
						0,
						0});
					panel1.Controls.Add(nudMinimumDictionaryKeywordLength);
					nudMinimumDictionaryKeywordLength.Leave += new EventHandler(nudMinimumDictionaryKeywordLength_Leave);

					
					//  Numeric Maximum Dictionary Keyword Length

					nudMaximumDictionaryKeywordLength = new NumericUpDown();
					nudMaximumDictionaryKeywordLength.Location = new System.Drawing.Point(169, 55);
					nudMaximumDictionaryKeywordLength.Maximum = new decimal(new int[] {
						99,
						0,
						0,
						0});
					nudMaximumDictionaryKeywordLength.Minimum = new decimal(new int[] {
						2,
						0,
						0,
						0});
					nudMaximumDictionaryKeywordLength.Name = "nudMaximumDictionaryKeywordLength";
					nudMaximumDictionaryKeywordLength.Size = new System.Drawing.Size(43, 20);
					nudMaximumDictionaryKeywordLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					nudMaximumDictionaryKeywordLength.Value = new decimal(new int[] {
						11,
						0,
						0,
						0});
					panel1.Controls.Add(nudMaximumDictionaryKeywordLength);
					nudMaximumDictionaryKeywordLength.Leave += new EventHandler(nudMaximumDictionaryKeywordLength_Leave);

					
					// Label    "Minimum dictionary keyword length"

					System.Windows.Forms.Label lblMinimumDictionaryKeywordLength = new Label();
					lblMinimumDictionaryKeywordLength.AutoSize = true;
					lblMinimumDictionaryKeywordLength.BackColor = System.Drawing.SystemColors.Control;
					lblMinimumDictionaryKeywordLength.Cursor = System.Windows.Forms.Cursors.Default;
					lblMinimumDictionaryKeywordLength.ForeColor = System.Drawing.SystemColors.ControlText;
					lblMinimumDictionaryKeywordLength.Location = new System.Drawing.Point(24, 30);
					lblMinimumDictionaryKeywordLength.Name = "lblMinimumDictionaryKeywordLength";
					lblMinimumDictionaryKeywordLength.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblMinimumDictionaryKeywordLength.Size = new System.Drawing.Size(123, 13);
					lblMinimumDictionaryKeywordLength.TabStop = false;
					lblMinimumDictionaryKeywordLength.Text = "Minimum keyword length";
					panel1.Controls.Add(lblMinimumDictionaryKeywordLength);

					// Label    "Maximum dictionary keyword length"

					System.Windows.Forms.Label lblMaximumDictionaryKeywordLength = new Label();
					lblMaximumDictionaryKeywordLength.AutoSize = true;
					lblMaximumDictionaryKeywordLength.BackColor = System.Drawing.SystemColors.Control;
					lblMaximumDictionaryKeywordLength.Cursor = System.Windows.Forms.Cursors.Default;
					lblMaximumDictionaryKeywordLength.ForeColor = System.Drawing.SystemColors.ControlText;
					lblMaximumDictionaryKeywordLength.Location = new System.Drawing.Point(24, 58);
					lblMaximumDictionaryKeywordLength.Name = "lblMaximumDictionaryKeywordLength";
					lblMaximumDictionaryKeywordLength.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblMaximumDictionaryKeywordLength.Size = new System.Drawing.Size(126, 13);
					lblMaximumDictionaryKeywordLength.TabStop = false;
					lblMaximumDictionaryKeywordLength.Text = "Maximum keyword length";
					panel1.Controls.Add(lblMaximumDictionaryKeywordLength);

					//  GroupBox    "Limits on dictionary keyword range"

					System.Windows.Forms.GroupBox fraDictKeywordSearch = new GroupBox();
					fraDictKeywordSearch.Controls.Add(nudMinimumDictionaryKeywordLength);
					fraDictKeywordSearch.Controls.Add(nudMaximumDictionaryKeywordLength);
					fraDictKeywordSearch.Controls.Add(lblMinimumDictionaryKeywordLength);
					fraDictKeywordSearch.Controls.Add(lblMaximumDictionaryKeywordLength);
					fraDictKeywordSearch.BackColor = System.Drawing.SystemColors.Control;
					fraDictKeywordSearch.ForeColor = System.Drawing.SystemColors.ControlText;
					fraDictKeywordSearch.Location = new System.Drawing.Point(3, 103);
					fraDictKeywordSearch.Name = "fraDictKeywordSearch";
					fraDictKeywordSearch.RightToLeft = System.Windows.Forms.RightToLeft.No;
					fraDictKeywordSearch.Size = new System.Drawing.Size(345, 85);
					fraDictKeywordSearch.TabStop = false;
					fraDictKeywordSearch.Text = "Limits on dictionary keyword range";
					panel1.Controls.Add(fraDictKeywordSearch);
					

					//  Label    "Keylength limit for brute force searches"

					System.Windows.Forms.Label lblBruteForceLimitLength = new Label();
					lblBruteForceLimitLength.AutoSize = true;
					lblBruteForceLimitLength.BackColor = System.Drawing.SystemColors.Control;
					lblBruteForceLimitLength.Cursor = System.Windows.Forms.Cursors.Default;
					lblBruteForceLimitLength.ForeColor = System.Drawing.SystemColors.ControlText;
					lblBruteForceLimitLength.Location = new System.Drawing.Point(3, 204);
					lblBruteForceLimitLength.Name = "lblBruteForceLimitLength";
					lblBruteForceLimitLength.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblBruteForceLimitLength.Size = new System.Drawing.Size(200, 13);
					lblBruteForceLimitLength.TabStop = false;
					lblBruteForceLimitLength.Text = "Keylength limit for brute force searches";
					panel1.Controls.Add(lblBruteForceLimitLength);


					// Numeric Up/Down
					
					nudBruteForceLimitLength = new NumericUpDown();
					nudBruteForceLimitLength.Location = new System.Drawing.Point(200, 204);
					nudBruteForceLimitLength.Maximum = new decimal(new int[] {
						99,
						0,
						0,
						0});
					nudBruteForceLimitLength.Minimum = new decimal(new int[] {
						4,
						0,
						0,
						0});
					nudBruteForceLimitLength.Name = "nudBruteForceLimitLength";
					nudBruteForceLimitLength.Size = new System.Drawing.Size(43, 20);
					nudBruteForceLimitLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					toolTip1.SetToolTip(nudBruteForceLimitLength, "Increase for faster computers, decrease for slower ones");
					nudBruteForceLimitLength.Value = new decimal(new int[] {
						11,
						0,
						0,
						0});
					panel1.Controls.Add(nudBruteForceLimitLength);
					nudBruteForceLimitLength.Leave += new EventHandler(nudBruteForceLimitLength_Leave);

					
					for (int index = 0; index <= tempDefaultSettings.GetUpperBound(0); index++)
					{
						if (string.Compare(tempDefaultSettings[index].section, "Keyword") == 0)
						{
							if (string.Compare(tempDefaultSettings[index].key, "MinKeywordLength") == 0)
							{
								nudMinimumKeywordLength.Value = Convert.ToInt32(tempDefaultSettings[index].value);
							}
							else if (string.Compare(tempDefaultSettings[index].key, "MaxKeywordLength") == 0)
							{
								nudMaximumKeywordLength.Value = Convert.ToInt32(tempDefaultSettings[index].value);
							}
							else if (string.Compare(tempDefaultSettings[index].key, "MinDictKeyLen") == 0)
							{
								nudMinimumDictionaryKeywordLength.Value = Convert.ToInt32(tempDefaultSettings[index].value);
							}
							else if (string.Compare(tempDefaultSettings[index].key, "MaxDictKeyLen") == 0)
							{
								nudMaximumDictionaryKeywordLength.Value = Convert.ToInt32(tempDefaultSettings[index].value);
							}
							else if (string.Compare(tempDefaultSettings[index].key, "MaxBruteForceKeyLen") == 0)
							{
								nudBruteForceLimitLength.Value = Convert.ToInt32(tempDefaultSettings[index].value);
							}
						}
					}
					break;
				
				case 4:
					//   Parser
					
					
					//  Label    "Source File"
					
					System.Windows.Forms.Label lblDefaultParserSource = new Label();
					lblDefaultParserSource.AutoSize = true;
					lblDefaultParserSource.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultParserSource.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultParserSource.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultParserSource.Location = new System.Drawing.Point(3, 3);
					lblDefaultParserSource.Name = "lblDefaultParserSource";
					lblDefaultParserSource.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultParserSource.Size = new System.Drawing.Size(65, 13);
					lblDefaultParserSource.TabStop = false;
					lblDefaultParserSource.Text = "Source file";
					panel1.Controls.Add(lblDefaultParserSource);

					//  TextBox 
					
					txtParserSourceFile = new TextBox();
					txtParserSourceFile.AcceptsReturn = true;
					txtParserSourceFile.BackColor = System.Drawing.SystemColors.Window;
					txtParserSourceFile.Cursor = System.Windows.Forms.Cursors.IBeam;
					txtParserSourceFile.ForeColor = System.Drawing.SystemColors.WindowText;
					txtParserSourceFile.Location = new System.Drawing.Point(3, 20);
					txtParserSourceFile.MaxLength = 0;
					txtParserSourceFile.Name = "txtParserSourceFile";
					txtParserSourceFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
					txtParserSourceFile.Size = new System.Drawing.Size(290, 20);
					panel1.Controls.Add(txtParserSourceFile);
					txtParserSourceFile.Leave += new EventHandler(txtParserSourceFile_Leave);
					
					//  Button 
					
					System.Windows.Forms.Button btnParserSourceBrowse = new Button();
					
					btnParserSourceBrowse.BackColor = System.Drawing.SystemColors.Control;
					btnParserSourceBrowse.Cursor = System.Windows.Forms.Cursors.Default;
					btnParserSourceBrowse.ForeColor = System.Drawing.SystemColors.ControlText;
					btnParserSourceBrowse.Location = new System.Drawing.Point(315, 18);
					btnParserSourceBrowse.Name = "btnParserSourceBrowse";
					btnParserSourceBrowse.RightToLeft = System.Windows.Forms.RightToLeft.No;
					btnParserSourceBrowse.Size = new System.Drawing.Size(26, 23);
					btnParserSourceBrowse.Text = "...";
					btnParserSourceBrowse.UseVisualStyleBackColor = false;
					panel1.Controls.Add(btnParserSourceBrowse);
					btnParserSourceBrowse.Click += new EventHandler(this.btnParserSourceBrowse_Click);


					//  Label    "Target File"

					System.Windows.Forms.Label lblDefaultParserTarget = new Label();
					lblDefaultParserTarget.AutoSize = true;
					lblDefaultParserTarget.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultParserTarget.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultParserTarget.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultParserTarget.Location = new System.Drawing.Point(3, 60);
					lblDefaultParserTarget.Name = "lblDefaultParserTarget";
					lblDefaultParserTarget.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultParserTarget.Size = new System.Drawing.Size(65, 13);
					lblDefaultParserTarget.TabStop = false;
					lblDefaultParserTarget.Text = "Target file path";
					panel1.Controls.Add(lblDefaultParserTarget);

					//  TextBox 
					
					txtParserTargetPath = new TextBox();
					txtParserTargetPath.AcceptsReturn = true;
					txtParserTargetPath.BackColor = System.Drawing.SystemColors.Window;
					txtParserTargetPath.Cursor = System.Windows.Forms.Cursors.IBeam;
					txtParserTargetPath.ForeColor = System.Drawing.SystemColors.WindowText;
					txtParserTargetPath.Location = new System.Drawing.Point(3, 77);
					txtParserTargetPath.MaxLength = 0;
					txtParserTargetPath.Name = "txtParserTargetPath";
					txtParserTargetPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
					txtParserTargetPath.Size = new System.Drawing.Size(290, 20);
					panel1.Controls.Add(txtParserTargetPath);
					txtParserTargetPath.Leave += new EventHandler(txtParserTargetPath_Leave);
					
					//  Button 
					
					System.Windows.Forms.Button btnParserTargetBrowse = new Button();
					
					btnParserTargetBrowse.BackColor = System.Drawing.SystemColors.Control;
					btnParserTargetBrowse.Cursor = System.Windows.Forms.Cursors.Default;
					btnParserTargetBrowse.ForeColor = System.Drawing.SystemColors.ControlText;
					btnParserTargetBrowse.Location = new System.Drawing.Point(315, 75);
					btnParserTargetBrowse.Name = "btnParserTargetBrowse";
					btnParserTargetBrowse.RightToLeft = System.Windows.Forms.RightToLeft.No;
					btnParserTargetBrowse.Size = new System.Drawing.Size(26, 23);
					btnParserTargetBrowse.Text = "...";
					btnParserTargetBrowse.UseVisualStyleBackColor = false;
					panel1.Controls.Add(btnParserTargetBrowse);
					btnParserTargetBrowse.Click += new EventHandler(this.btnParserTargetBrowse_Click);

					
					
					for (int index = 0; index <= tempDefaultSettings.GetUpperBound(0); index++)
					{
						if (string.Compare(tempDefaultSettings[index].section, "Parser") == 0)
						{
							if (string.Compare(tempDefaultSettings[index].key, "ParserSourceFile") == 0)
							{
								txtParserSourceFile.Text = tempDefaultSettings[index].value;
							}
							else if (string.Compare(tempDefaultSettings[index].key, "ParserTargetPath") == 0)
							{
								txtParserTargetPath.Text = tempDefaultSettings[index].value;
							}
						}
					}
					break;
					
				case 5:
					//   Miscellaneous

					// Label    "5x5 Grid Letter Pairing"

					System.Windows.Forms.Label lblDefaultMiscGridPairing = new Label();
					lblDefaultMiscGridPairing.AutoSize = true;
					lblDefaultMiscGridPairing.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultMiscGridPairing.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultMiscGridPairing.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultMiscGridPairing.Location = new System.Drawing.Point(3, 24);
					lblDefaultMiscGridPairing.Name = "lblDefaultMiscGridPairing";
					lblDefaultMiscGridPairing.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultMiscGridPairing.Size = new System.Drawing.Size(120, 13);
					lblDefaultMiscGridPairing.TabStop = false;
					lblDefaultMiscGridPairing.Text = "5x5 Grid Letter Pairing";
					panel1.Controls.Add(lblDefaultMiscGridPairing);

					// Label    "Use letter:"

					System.Windows.Forms.Label lblDefaultMiscGridPair1 = new Label();
					lblDefaultMiscGridPair1.AutoSize = false;
					lblDefaultMiscGridPair1.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultMiscGridPair1.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultMiscGridPair1.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultMiscGridPair1.Location = new System.Drawing.Point(12, 48);
					lblDefaultMiscGridPair1.Name = "lblDefaultMiscGridPair1";
					lblDefaultMiscGridPair1.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultMiscGridPair1.Size = new System.Drawing.Size(55, 13);
					lblDefaultMiscGridPair1.TabStop = false;
					lblDefaultMiscGridPair1.Text = "Use letter:";
					panel1.Controls.Add(lblDefaultMiscGridPair1);
					
					//  ComboBox cboDefaultMiscGridPair1
					
					cboDefaultMiscGridPair1 = new ComboBox();
					cboDefaultMiscGridPair1.BackColor = System.Drawing.SystemColors.Window;
					cboDefaultMiscGridPair1.Cursor = System.Windows.Forms.Cursors.Default;
					cboDefaultMiscGridPair1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
					cboDefaultMiscGridPair1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
					cboDefaultMiscGridPair1.ForeColor = System.Drawing.SystemColors.WindowText;
					cboDefaultMiscGridPair1.Items.AddRange(new Object[] {
						"A",
						"B",
						"C",
						"D",
						"E",
						"F",
						"G",
						"H",
						"I",
						"J",
						"K",
						"L",
						"M",
						"N",
						"O",
						"P",
						"Q",
						"R",
						"S",
						"T",
						"U",
						"V",
						"W",
						"X",
						"Y",
						"Z"});
					cboDefaultMiscGridPair1.Location = new System.Drawing.Point(73, 44);
					cboDefaultMiscGridPair1.Name = "cboDefaultMiscGridPair1";
					cboDefaultMiscGridPair1.RightToLeft = System.Windows.Forms.RightToLeft.No;
					cboDefaultMiscGridPair1.Size = new System.Drawing.Size(40, 21);
					panel1.Controls.Add(cboDefaultMiscGridPair1);
					cboDefaultMiscGridPair1.Leave += new EventHandler(cboDefaultMiscGridPair1_Leave);
					
					// Label    "in place of:"

					System.Windows.Forms.Label lblDefaultMiscGridPair2 = new Label();
					lblDefaultMiscGridPair2.AutoSize = false;
					lblDefaultMiscGridPair2.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultMiscGridPair2.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultMiscGridPair2.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultMiscGridPair2.Location = new System.Drawing.Point(120, 48);
					lblDefaultMiscGridPair2.Name = "lblDefaultMiscGridPair2";
					lblDefaultMiscGridPair2.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultMiscGridPair2.Size = new System.Drawing.Size(59, 13);
					lblDefaultMiscGridPair2.TabStop = false;
					lblDefaultMiscGridPair2.Text = "in place of:";
					panel1.Controls.Add(lblDefaultMiscGridPair2);
					
					//  ComboBox cboDefaultMiscGridPair2
					
					cboDefaultMiscGridPair2 = new ComboBox();
					cboDefaultMiscGridPair2.BackColor = System.Drawing.SystemColors.Window;
					cboDefaultMiscGridPair2.Cursor = System.Windows.Forms.Cursors.Default;
					cboDefaultMiscGridPair2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
					cboDefaultMiscGridPair2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
					cboDefaultMiscGridPair2.ForeColor = System.Drawing.SystemColors.WindowText;
					cboDefaultMiscGridPair2.Items.AddRange(new Object[] {
						"A",
						"B",
						"C",
						"D",
						"E",
						"F",
						"G",
						"H",
						"I",
						"J",
						"K",
						"L",
						"M",
						"N",
						"O",
						"P",
						"Q",
						"R",
						"S",
						"T",
						"U",
						"V",
						"W",
						"X",
						"Y",
						"Z"});
					cboDefaultMiscGridPair2.Location = new System.Drawing.Point(186, 44);
					cboDefaultMiscGridPair2.Name = "cboDefaultMiscGridPair2";
					cboDefaultMiscGridPair2.RightToLeft = System.Windows.Forms.RightToLeft.No;
					cboDefaultMiscGridPair2.Size = new System.Drawing.Size(40, 21);
					panel1.Controls.Add(cboDefaultMiscGridPair2);
					cboDefaultMiscGridPair2.Leave += new EventHandler(cboDefaultMiscGridPair2_Leave);



					
					// Label    "Tip Scoring"

					System.Windows.Forms.Label lblDefaultMiscGridTipScore = new Label();
					lblDefaultMiscGridTipScore.AutoSize = true;
					lblDefaultMiscGridTipScore.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultMiscGridTipScore.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultMiscGridTipScore.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultMiscGridTipScore.Location = new System.Drawing.Point(3, 86);
					lblDefaultMiscGridTipScore.Name = "lblDefaultMiscGridTipScore";
					lblDefaultMiscGridTipScore.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultMiscGridTipScore.Size = new System.Drawing.Size(65, 13);
					lblDefaultMiscGridTipScore.TabStop = false;
					lblDefaultMiscGridTipScore.Text = "Tip Scoring";
					panel1.Controls.Add(lblDefaultMiscGridTipScore);

					// Label    "If tip found increase score by:"

					System.Windows.Forms.Label lblDefaultMiscGridTipScoreText = new Label();
					lblDefaultMiscGridTipScoreText.AutoSize = false;
					lblDefaultMiscGridTipScoreText.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultMiscGridTipScoreText.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultMiscGridTipScoreText.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultMiscGridTipScoreText.Location = new System.Drawing.Point(12, 110);
					lblDefaultMiscGridTipScoreText.Name = "lblDefaultMiscGridTipScoreText";
					lblDefaultMiscGridTipScoreText.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultMiscGridTipScoreText.Size = new System.Drawing.Size(150, 13);
					lblDefaultMiscGridTipScoreText.TabStop = false;
					lblDefaultMiscGridTipScoreText.Text = "If tip found increase score by:";
					panel1.Controls.Add(lblDefaultMiscGridTipScoreText);

					//  Numeric   Tip score increase percentage

					nudTipScoreIncrease = new NumericUpDown();
					nudTipScoreIncrease.Location = new System.Drawing.Point(160, 107);
					nudTipScoreIncrease.Maximum = new decimal(new int[] {
						100,
						0,
						0,
						0});
					nudTipScoreIncrease.Minimum = new decimal(new int[] {
						5,
						0,
						0,
						0});
					nudTipScoreIncrease.Increment = new decimal(new int[] {
						5,
						0,
						0,
						0});
					nudTipScoreIncrease.Name = "nudTipScoreIncrease";
					nudTipScoreIncrease.Size = new System.Drawing.Size(43, 20);
					nudTipScoreIncrease.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					nudTipScoreIncrease.Value = new decimal(new int[] {
						10,
						0,
						0,
						0});
					panel1.Controls.Add(nudTipScoreIncrease);
					nudTipScoreIncrease.Leave += new EventHandler(nudTipScoreIncrease_Leave);

					// Label    "%"

					System.Windows.Forms.Label lblDefaultMiscGridTipPercentText = new Label();
					lblDefaultMiscGridTipPercentText.AutoSize = false;
					lblDefaultMiscGridTipPercentText.BackColor = System.Drawing.SystemColors.Control;
					lblDefaultMiscGridTipPercentText.Cursor = System.Windows.Forms.Cursors.Default;
					lblDefaultMiscGridTipPercentText.ForeColor = System.Drawing.SystemColors.ControlText;
					lblDefaultMiscGridTipPercentText.Location = new System.Drawing.Point(205, 110);
					lblDefaultMiscGridTipPercentText.Name = "lblDefaultMiscGridTipPercentText";
					lblDefaultMiscGridTipPercentText.RightToLeft = System.Windows.Forms.RightToLeft.No;
					lblDefaultMiscGridTipPercentText.Size = new System.Drawing.Size(13, 13);
					lblDefaultMiscGridTipPercentText.TabStop = false;
					lblDefaultMiscGridTipPercentText.Text = "%";
					panel1.Controls.Add(lblDefaultMiscGridTipPercentText);

					
					for (int index = 0; index <= tempDefaultSettings.GetUpperBound(0); index++)
					{
						if (string.Compare(tempDefaultSettings[index].section, "Misc") == 0)
						{
							if (string.Compare(tempDefaultSettings[index].key, "PairedGridLetter") == 0)
							{
								cboDefaultMiscGridPair1.Text = tempDefaultSettings[index].value;
							}
							else if (string.Compare(tempDefaultSettings[index].key, "MissingGridLetter") == 0)
							{
								cboDefaultMiscGridPair2.Text = tempDefaultSettings[index].value;
							}
							else if (string.Compare(tempDefaultSettings[index].key, "TipScoreIncrease") == 0)
							{
								nudTipScoreIncrease.Value = Convert.ToInt32(tempDefaultSettings[index].value);
							}
						}
					}

					break;
			}
		}
		
		
		private void btnCipherBrowse_Click(object sender, System.EventArgs e)
		{
			folderBrowserDialog1.SelectedPath = txtCipherPath.Text;
			
			if (txtCipherPath.Text != null)
			{
				folderBrowserDialog1.SelectedPath = txtCipherPath.Text;
			}
			else
			{
				folderBrowserDialog1.SelectedPath = Application.StartupPath;
			}
			
			folderBrowserDialog1.Description = "Select the default directory of the ciphers.";
			
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				//  original selected file
				
				txtCipherPath.Text = folderBrowserDialog1.SelectedPath;
				toolTip1.SetToolTip(txtCipherPath, folderBrowserDialog1.SelectedPath);
				updateDefaultValue("Cipher", "CipherPath", txtCipherPath.Text);

			}
		}


		private void btnLanguageBrowse_Click(object sender, System.EventArgs e)
		{
			// Displays a FolderBrowserDialog so the user can select a directory.
			
			folderBrowserDialog1.SelectedPath = txtLanguagePath.Text;
			
			if (txtLanguagePath.Text != null)
			{
				folderBrowserDialog1.SelectedPath = txtLanguagePath.Text;
			}
			else
			{
				folderBrowserDialog1.SelectedPath = Application.StartupPath;
			}
			
			folderBrowserDialog1.Description = "Select the default directory of the language files.";
			
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				//  original selected file
				
				txtLanguagePath.Text = folderBrowserDialog1.SelectedPath;
				toolTip1.SetToolTip(txtLanguagePath, folderBrowserDialog1.SelectedPath);
				updateDefaultValue("Language", "LanguagePath", txtLanguagePath.Text);

			}
		}
		
		
		private void btnDictionaryBrowse_Click(object sender, System.EventArgs e)
		{
			// Displays a FolderBrowserDialog so the user can select a directory.
			
			folderBrowserDialog1.SelectedPath = txtDictionaryPath.Text;
			
			if (txtDictionaryPath.Text != null)
			{
				folderBrowserDialog1.SelectedPath = txtDictionaryPath.Text;
			}
			else
			{
				folderBrowserDialog1.SelectedPath = Application.StartupPath;
			}
			
			folderBrowserDialog1.Description = "Select the default directory of the dictionary files.";
			
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				//  original selected file
				
				txtDictionaryPath.Text = folderBrowserDialog1.SelectedPath;
				toolTip1.SetToolTip(txtDictionaryPath, folderBrowserDialog1.SelectedPath);
				updateDefaultValue("Language", "DictionaryPath", txtDictionaryPath.Text);

			}
		}
		
		
		//  Parser source and target directory and file dialog box routines
		
		private void btnParserSourceBrowse_Click(object sender, System.EventArgs e)
		{
			// Displays an OpenFileDialog so the user can select a file.
			openFileDialog1.InitialDirectory = txtParserSourceFile.Text;
			
			if (txtParserSourceFile.Text != null)
			{
				openFileDialog1.InitialDirectory = txtParserSourceFile.Text;
			}
			else
			{
				openFileDialog1.InitialDirectory = Application.StartupPath;
			}
			
			openFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
			openFileDialog1.Title = "Parser source file";
			openFileDialog1.FileName = "";
			
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				if (openFileDialog1.FileName != "")
				{
					//  original selected file
					
					txtParserSourceFile.Text = Convert.ToString(openFileDialog1.FileName);
					toolTip1.SetToolTip(txtParserSourceFile, txtParserSourceFile.Text);
					updateDefaultValue("Parser", "ParserSourceFile", txtParserSourceFile.Text);

				}
			}
		}
		
		
		private void btnParserTargetBrowse_Click(object sender, System.EventArgs e)
		{
			// Displays a FolderBrowserDialog so the user can select a directory.
			
			folderBrowserDialog1.SelectedPath = txtParserTargetPath.Text;
			
			if (txtParserTargetPath.Text != null)
			{
				folderBrowserDialog1.SelectedPath = txtParserTargetPath.Text;
			}
			else
			{
				folderBrowserDialog1.SelectedPath = Application.StartupPath;
			}
			
			folderBrowserDialog1.Description = "Select the default directory of the language files.";
			
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				//  original selected file
				
				txtParserTargetPath.Text = folderBrowserDialog1.SelectedPath;
				toolTip1.SetToolTip(txtParserTargetPath, folderBrowserDialog1.SelectedPath);
				updateDefaultValue("Parser", "ParserTargetPath", txtParserTargetPath.Text);

			}
		}
		
		
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (isGridPairingValid())
			{
				saveINIFileEntries();
				Array.Copy(tempDefaultSettings, defaultSettings, tempDefaultSettings.GetUpperBound(0) + 1);
				setDefaultVariables();
				this.Close();
			}
		}

		
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			if (isGridPairingValid())
			{
				saveINIFileEntries();
				
				

				Array.Copy(tempDefaultSettings, defaultSettings, tempDefaultSettings.GetUpperBound( 0) + 1);
				setDefaultVariables();
			}
		}

		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			//  restore defaultSettings, may have been changed in Miscellaneous
			//  but then user changed his mind again
			

			Array.Copy( defaultSettings, tempDefaultSettings, defaultSettings.GetUpperBound(0) + 1);

			this.Close();
		}
		
		
		private bool isGridPairingValid()
		{
			int i;
			string paired;
			string missing;
			paired = null;
			missing = null;
			
			for (i = 0; i <= tempDefaultSettings.GetUpperBound(0); i++)
			{
				if (string.Compare(tempDefaultSettings[i].section, "Misc") == 0)
				{
					if (string.Compare(tempDefaultSettings[i].key, "PairedGridLetter") == 0)
					{
						paired = tempDefaultSettings[i].value;
					}
					else if (string.Compare(tempDefaultSettings[i].key, "MissingGridLetter") == 0)
					{
						missing = tempDefaultSettings[i].value;
					}
				}
			}

			if (string.Compare(paired, missing) != 0)
			{
				return true;
			}
			else
			{
				MessageBox.Show("In the Miscellaneous section the letter selected as missing\n from a 5x5 grid must be different from its replacement.\n" + "\n\n" + "Please change one of the letters and try again.", "Options", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
		}


		private void txtCipherPath_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Cipher", "CipherPath", txtCipherPath.Text);
		}


		private void chkMRUactive_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Cipher", "MRUactive", Convert.ToString(chkMRUactive.Checked));
		}


		private void nudMaximumMRU_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Cipher", "MaxMRU", Convert.ToString(nudMaximumMRU.Value));
		}
		

		private void chkPlainLowerCase_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Cipher", "PlainLowerCase", Convert.ToString(chkPlainLowerCase.Checked));
		}
		
		
		private void cboDefaultCipher_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Cipher", "DefaultCipher", cboDefaultCipher.Text);
		}


		private void cboDefaultPlainLanguage_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Language", "DefaultPlainLang", cboDefaultPlainLanguage.Text);
		}


		private void cboDefaultKeywordLanguage_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Language", "DefaultKeywordLang", cboDefaultKeywordLanguage.Text);
		}
		
		
		private void txtLanguagePath_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Language", "LanguagePath", txtLanguagePath.Text);
		}
		
		
		private void txtDictionaryPath_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Language", "DictionaryPath", txtDictionaryPath.Text);
		}


		private void txtResultsPerColumn_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Statistics", "ResultsPerColumn", txtResultsPerColumn.Text);
		}


		private void txtMaximumKeywordTest_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Statistics", "MaxKeywordTest", txtMaximumKeywordTest.Text);
		}


		private void nudMinimumKeywordLength_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Keyword", "MinKeywordLength", nudMinimumKeywordLength.Text);
		}


		private void nudMaximumKeywordLength_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Keyword", "MaxKeywordLength", nudMaximumKeywordLength.Text);
		}


		private void nudMinimumDictionaryKeywordLength_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Keyword", "MinDictKeyLen", nudMinimumDictionaryKeywordLength.Text);
		}


		private void nudMaximumDictionaryKeywordLength_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Keyword", "MaxDictKeyLen", nudMaximumDictionaryKeywordLength.Text);
		}


		private void nudBruteForceLimitLength_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Keyword", "MaxBruteForceKeyLen", nudBruteForceLimitLength.Text);
		}


		private void txtParserSourceFile_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Parser", "ParserSourceFile", txtParserSourceFile.Text);
		}
		
		
		private void txtParserTargetPath_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Parser", "ParserTargetPath", txtParserTargetPath.Text);
		}


		private void cboDefaultMiscGridPair1_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Misc", "PairedGridLetter", cboDefaultMiscGridPair1.Text);
		}


		private void cboDefaultMiscGridPair2_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Misc", "MissingGridLetter", cboDefaultMiscGridPair2.Text);
		}


		private void nudTipScoreIncrease_Leave(object sender, System.EventArgs e)
		{
			updateDefaultValue("Misc", "TipScoreIncrease", nudTipScoreIncrease.Text);
		}


		//  Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

	}
}
