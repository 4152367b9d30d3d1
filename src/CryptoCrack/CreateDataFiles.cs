/*
 * Builds language statistics files from a sample text. The form collects a source file, a target
 * folder, a language and which letter-sequence tables to produce. createLanguageDataFiles then
 * reads the text byte by byte and keeps only letters of the chosen alphabet in an unmanaged
 * buffer. It counts single letters and runs of two to five letters, then rescales and writes each
 * selected table. All counting state lives in static fields (the alphabet strings, the frequency
 * arrays, the progress counters and isCreating), which every helper shares. The work runs on the
 * UI thread, and Application.DoEvents every 1000 bytes lets the 500 ms timer refresh the progress
 * bar and lets Cancel clear isCreating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace CryptoCrack
{
	/// <summary>
	/// The statistics state is static, so two runs at once would share the same arrays, alphabet
	/// and flags.
	/// </summary>
	public class CreateDataFiles : System.Windows.Forms.Form
	{
		
		public CreateDataFiles()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Static, so the last chosen source file and target folder outlive the form and set where
		/// the dialogs open next time; null means nothing was chosen yet and
		/// Options.getDefaultLanguagePath() is used instead.
		/// </summary>
		public static String defaultSourceFile = null;
		public static String defaultTargetPath = null;

		/// <summary>
		/// Set by preCreateFiles and cleared by Cancel and by postCreateFiles; the reading loop
		/// polls it every 1000 bytes, and the save step runs only while it is still true.
		/// </summary>
		private static bool isCreating = false;


		//*************** CONVERT CHARACTERS ***************

		private static sbyte convertCharacter(byte chr)
		{
			// Folds a letter of the language alphabet onto A to Z for 26-letter mode. Plain A to Z
			// pass through, the listed Latin-1 capitals lose their marks (Å, 197, becomes A), and
			// any other byte raises a warning box and becomes '?'. Æ never reaches this method,
			// because the caller splits it into A and E first.
			if (defaultAlphabet.IndexOf((char)chr) >= 0) {
				return (sbyte)chr;			// default alphabetic characters
			}
			else {
				// strip diacriticals
				switch (chr) {
					case 196:	// Adiaeresis
					case 197:	// Aring
						chr = (byte)'A';
						break;
					case 209:	// Ntilde
						chr = (byte)'N';
						break;
					case 214:	// Odiaeresis
					case 216:	// Oslash
						chr = (byte)'O';
						break;
					case 220:	// Udiaeresis
						chr = (byte)'U';
						break;
					default:
                        System.Windows.Forms.MessageBox.Show("Invalid character found '" + Convert.ToChar(chr) + "'", "Converting Characters", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						chr = (byte)('?');
						break;
				}
			}
			return (sbyte)chr;
		}

		//*************** CREATE LANGUAGE DATA FILES ***************

        private static unsafe void createLanguageDataFiles(string source, string target, int selection, Int16 flags)
		{
			// The flags word carries bit 1 singles, 2 digraphs, 4 trigraphs, 8 tetragraphs, 16
			// pentagraphs and 32 the 26-letter alphabet, as built by createFilesButton_Click. idx
			// counts the letters kept in sourceBuffer and later serves as the total for the
			// single-letter percentages.
			byte	chr;
			int		idx = 0;

            // Must be set before getLanguageDetails, which starts languageAlphabet from it, and
            // before convertCharacter, which tests against it.
            defaultAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

			// get language details
			getLanguageDetails(selection);

			// determine alphabet to use
			if ((flags & 32) > 0) {		// 26 chars
				// Selects folding to A to Z and the file names without the X suffix; the save
				// methods read this flag as well.
				isMinimumAlphabet = true;
			}
			else {						// all language chars
				isMinimumAlphabet = false;
			}

			// create source file buffer
            var srcFile = new FileStream(source, FileMode.Open, FileAccess.Read);
            // The buffer holds two kept bytes per source byte plus the 0 terminator, as each Æ
            // becomes the two bytes AE in 26-letter mode.
            sbyte* sourceBuffer = (sbyte*)Module1.allocateMemory(2 * (uint)srcFile.Length + 1);

			// init arrays
            singleFreq = Array.CreateInstance(typeof(Double), 29);
            // Every dimension has 29 slots, enough for A to Z plus the three extra letters at most
            // that getLanguageDetails appends, and is indexed by a letter's position in
            // languageAlphabet. The arrays are recreated on each run, so the counts start at zero.
            digraphFreq = Array.CreateInstance(typeof(Int32), 29, 29);
            trigraphFreq = Array.CreateInstance(typeof(Int32), 29, 29, 29);
            tetragraphFreq = Array.CreateInstance(typeof(Int32), new int[] {29, 29, 29, 29});
            pentagraphFreq = Array.CreateInstance(typeof(Int32), new int[] {29, 29, 29, 29, 29});

            // Singles keep percentages as Double, and the tetragraph and pentagraph results hold
            // Int16 log values. Digraph and trigraph counts are rescaled in place and need no
            // result array.
            singleResultFreq = Array.CreateInstance(typeof(Double), 29);
            tetragraphResultFreq = Array.CreateInstance(typeof(Int16), new int[] {29, 29, 29, 29});
            pentagraphResultFreq = Array.CreateInstance(typeof(Int16), new int[] {29, 29, 29, 29, 29});

			// fill source file buffer
			setProgressBarLimit((int)srcFile.Length);

            var srcFileSize = srcFile.Length;
			// i counts bytes read, not letters kept, so the progress bar tracks the position in
			// the file.
			int i = 0;
			while (i < srcFileSize) {
				chr = (byte)srcFile.ReadByte();
				chr = (byte)Module1.toupper(chr);

				// Only bytes above 127 are remapped; an ASCII byte outside the alphabet, such as a
				// space or digit, fails the next test and is dropped. Example: a byte 228 reaching
				// here becomes 196, which is kept in German, where Ä is in the alphabet, and
				// dropped in English, where it is not.
				if (chr > 127 && languageAlphabet.IndexOf((char)chr) < 0) {
					// replace lower case diacriticals; the capitals of the alphabet stay
					chr = (byte)getRealChar(chr);
				}

				// single separating letters
				if (languageAlphabet.IndexOf((char)chr) >= 0) {
					// In 26-letter mode only letters of the chosen language are folded, so Ä is
					// kept as A for German but dropped entirely for English.
					if (isMinimumAlphabet) {
						// Æ is written as the two letters A then E; this is the only case that
						// stores two bytes for one.
						if (chr == 198) {
							// Aelig
							sourceBuffer[idx] = (sbyte)'A';
							idx++;
							chr = (byte)'E';
						}
						else {
							chr = (byte)convertCharacter(chr);
						}
					}
					sourceBuffer[idx] = (sbyte)chr;
					idx++;
				}
				// This is i % 1000 == 0, so the progress value, message pumping and cancel check
				// happen at bytes 0, 1000, 2000 and so on.
				if ((i - (i / 1000) * 1000) == 0) {
					setNumberOfChars(i);						// update progressbar
					Application.DoEvents();
                    // Cancelling jumps i to the file length so the loop ends. The letters read so
                    // far are still counted below, but the isCreating check keeps them from being
                    // saved.
                    if (!isCreating)							// user cancelled
                        i = (int)srcFile.Length;
                }
                i++;
			}
            srcFile.Close();
			// calculateFrequency stops on this 0, and no alphabet letter has the value 0.
			sourceBuffer[idx] = 0;						// mark end of file

			// calculateFrequency starts from the first five letters, so a shorter text is refused
			if (idx < 5) {
				// The buffer is freed on this early return too, and the caller's postCreateFiles
				// still resets the form afterwards.
				Module1.freeMemory(sourceBuffer);
				System.Windows.Forms.MessageBox.Show("The source file holds fewer than five letters.", "Create Data Files", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// calculate frequency
			calculateFrequency(sourceBuffer, flags);

			// free source file buffer memory
            Module1.freeMemory(sourceBuffer);
            // Each save overwrites result, so the closing message reports only the last selected
            // table. With no table bit set, result stays false and "Save aborted." is shown.
            var result = false;

			// False here when the user cancelled during reading or counting.
			if (isCreating) {
				if ((flags & 1) > 0) {						// singles
					// convertSingles must run before saveSingles, because the save writes
					// singleResultFreq and not the raw counts.
					convertSingles(idx);
                    result = saveSingles(target);
				}
				if ((flags & 2) > 0) {						// digraphs
					convertDigraphs();
                    result = saveDigraphs(target);
				}
				if ((flags & 4) > 0) {						// trigraphs
					convertTrigraphs();
                    result = saveTrigraphs(target);
				}
				if ((flags & 8) > 0) {						// tetragraphs
					convertTetragraphs();
                    // The log conversion fills tetragraphResultFreq, which is what saveTetragraphs
                    // writes; the same holds for pentagraphs below.
                    result = saveTetragraphs(target);
				}
				if ((flags & 16) > 0) {						// pentagraphs
					convertPentagraphs();
                    result = savePentagraphs(target);
				}
				if (result) {
                    System.Windows.Forms.MessageBox.Show("The Data files were created successfully.", "Create Data Files", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else {
                    System.Windows.Forms.MessageBox.Show("Save aborted.", "Create Data Files", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		//*************** CALCULATE FREQUENCY ***************

        private static unsafe void calculateFrequency(sbyte* sourceBuffer, Int16 flags)
		{
			// initialize first 5 chars
			byte firstChar = (byte)sourceBuffer[0];
			// The five bytes form a window over the text. Each pass counts the letter in the third
			// slot, the pair ending at it, and the runs of three, four and five letters starting
			// at the first slot, then slides by one. Example for ABCDEF: singles A to F (6),
			// digraphs AB to EF (5), 4 trigraphs, 3 four-letter runs and 2 five-letter runs, each
			// counted once.
			byte secondChar = (byte)sourceBuffer[1];
			byte thirdChar = (byte)sourceBuffer[2];
			byte fourthChar = (byte)sourceBuffer[3];
			byte fifthChar = (byte)sourceBuffer[4];

            // The first two letters are counted before the loop, because the loop only counts the
            // third slot. They are counted even when the singles bit is off.
            countSingleLetters(firstChar);
            countSingleLetters(secondChar);

			// count letters
			countDoubleLetters(firstChar, secondChar);
            // pos indexes the next byte to shift in, because bytes 0 to 4 are already in the
            // window.
            var pos = 5;
			while (true) {
				if ((flags & 1) > 0) {
					countSingleLetters(thirdChar);
				}
                // Any set bit, including the alphabet bit 32 alone, turns on counting of pairs
                // through fives; the per-table bits matter only when saving.
                if (flags > 0) {
					countDoubleLetters(secondChar, thirdChar);
					countTripleLetters(firstChar, secondChar, thirdChar);
					// A 0 in the fourth or fifth slot means the run would cross the end of the
					// text, so that run is skipped.
					if (fourthChar != 0) {
						countQuadLetters(firstChar, secondChar, thirdChar, fourthChar);
					}
					if (fifthChar != 0) {
						countFiveLetters(firstChar, secondChar, thirdChar, fourthChar, fifthChar);
					}
                }
				firstChar = secondChar;
				secondChar = thirdChar;
				thirdChar = fourthChar;
				fourthChar = fifthChar;
				// Near the end the window fills with the terminator 0, and no byte past it is read;
				// the n-grams that would reach past the end are not counted.
				fifthChar = (fifthChar == 0) ? (byte)0 : (byte)sourceBuffer[pos];

				pos++;                                         // next char in source file

				// Pumps messages every 1000 positions so the timer and Cancel stay responsive; a
				// cancel here is acted on after counting, when isCreating is checked.
				if ((pos - (pos / 1000) * 1000) == 0) {
					System.Windows.Forms.Application.DoEvents();                       // update progressbar
                }

				// The loop stops once the last letter has been counted as a single.
				if (thirdChar == 0) {
					break;
				}
			}
		}
		
		/// <summary>
		/// languageSelection is the combo box index, so cases 2 to 14 follow the item order Danish
		/// to Swedish. Afrikaans (0), Catalan (1), no choice (-1) and the cases that append nothing
		/// keep plain A to Z. The order of the appended letters sets their indices 26 to 28, so
		/// Danish and Swedish put different letters in the same slots.
		/// </summary>
		private static void getLanguageDetails(int languageSelection)
		{
			languageAlphabet = defaultAlphabet;
			switch(languageSelection) {
				case 2:
					// Danish
					languageAlphabet += "ÆØÅ";
					break;
				case 3:
					// Dutch
					break;
				case 4:
					// English
					break;
				case 5:
					// Esperanto
					break;
				case 6:
					// French
					break;
				case 7:
					// German
					languageAlphabet += "ÄÖÜ";
					break;
				case 8:
					// Italian
					break;
				case 9:
					// Latin
					break;
				case 10:
					// Norwegian
					languageAlphabet += "ÆØÅ";
					break;
				case 11:
					// Polish
					break;
				case 12:
					// Portuguese
					break;
				case 13:
					// Spanish
					languageAlphabet += "Ñ";
					break;
				case 14:
					// Swedish
					languageAlphabet += "ÅÄÖ";
					break;
			}
		}

		/// <summary>
		/// Turns counts into percentages of all kept letters: 120 counts of E in 1000 letters give
		/// 12.0. Slots beyond the alphabet stay 0. totalNumberChars is idx, which the caller has
		/// checked is at least 5.
		/// </summary>
		private static void convertSingles(int totalNumberChars)
		{
			for (int i1 = singleFreq.GetLowerBound(0); i1 <= singleFreq.GetUpperBound(0); i1++) {
				double singleFraction = (double)singleFreq.GetValue(i1) / totalNumberChars * 100;
				singleResultFreq.SetValue(singleFraction, i1);
			}
		}

		/// <summary>
		/// Rescales in place only when the largest count exceeds 65535. The largest value then
		/// becomes 65535, and the rest shrink in proportion and are truncated. Example: a maximum
		/// of 131070 gives a scale of 0.5, turning a count of 3 into 1. The values stay Int32 and
		/// are saved that way.
		/// </summary>
		private static void convertDigraphs()
		{
			int highestValue = 0;
			for (int i1 = digraphFreq.GetLowerBound(0); i1 <= digraphFreq.GetUpperBound(0); i1++) {
				for (int i2 = digraphFreq.GetLowerBound(1); i2 <= digraphFreq.GetUpperBound(1); i2++) {
					int count = (int)digraphFreq.GetValue(i1, i2);
					highestValue = (count > highestValue) ? count : highestValue;
				}
			}

			if (highestValue > 65535) {
				double scale = (double)65535 / highestValue;
				int v;
				for (int i1 = digraphFreq.GetLowerBound(0); i1 <= digraphFreq.GetUpperBound(0); i1++) {
					for (int i2 = digraphFreq.GetLowerBound(1); i2 <= digraphFreq.GetUpperBound(1); i2++) {
						v = (int)digraphFreq.GetValue(i1, i2);
						v = (int)(v * scale);
						digraphFreq.SetValue(v, i1, i2);
					}
				}
			}
		}
		
		/// <summary>
		/// Same rule as convertDigraphs, applied over the three-dimensional counts.
		/// </summary>
		private static void convertTrigraphs()
		{
			int highestValue = 0;

			for (int i1 = trigraphFreq.GetLowerBound(0); i1 <= trigraphFreq.GetUpperBound(0); i1++) {
				for (int i2 = trigraphFreq.GetLowerBound(1); i2 <= trigraphFreq.GetUpperBound(1); i2++) {
					for (int i3 = trigraphFreq.GetLowerBound(2); i3 <= trigraphFreq.GetUpperBound(2); i3++) {
						Int32 count = (int)trigraphFreq.GetValue(i1, i2, i3);
						highestValue = (count > highestValue) ? count : highestValue;
					}
				}
			}

			if (highestValue > 65535) {
				double scale = (double)65535 / highestValue;
				int v;
				for (int i1 = trigraphFreq.GetLowerBound(0); i1 <= trigraphFreq.GetUpperBound(0); i1++) {
					for (int i2 = trigraphFreq.GetLowerBound(1); i2 <= trigraphFreq.GetUpperBound(1); i2++) {
						for (int i3 = trigraphFreq.GetLowerBound(2); i3 <= trigraphFreq.GetUpperBound(2); i3++) {
							v = (int)trigraphFreq.GetValue(i1, i2, i3);
							v = (int)(v * scale);
							trigraphFreq.SetValue(v, i1, i2, i3);
						}
					}
				}
			}
		}

		/// <summary>
		/// Stores the truncated base-2 log of the count times 1.3 into tetragraphResultFreq and
		/// leaves the raw counts unchanged. Example: a count of 100 gives log2(130) ≈ 7.02, stored
		/// as 7; a count of 1 gives log2(1.3) ≈ 0.38, stored as 0.
		/// </summary>
		private static void convertTetragraphs()
		{
            int[] indices;

			for (int i1 = tetragraphFreq.GetLowerBound(0); i1 <= tetragraphFreq.GetUpperBound(0); i1++) {
				for (int i2 = tetragraphFreq.GetLowerBound(1); i2 <= tetragraphFreq.GetUpperBound(1); i2++) {
					for (int i3 = tetragraphFreq.GetLowerBound(2); i3 <= tetragraphFreq.GetUpperBound(2); i3++) {
						for (int i4 = tetragraphFreq.GetLowerBound(3); i4 <= tetragraphFreq.GetUpperBound(3); i4++) {
							// get log 2 of result
							double ln2 = Math.Log(2);
                            indices = new int[4] { i1, i2, i3, i4};
                            double log2Value = Math.Log(((int)tetragraphFreq.GetValue(indices)) * 1.3) / ln2;
                            var storedValue = (short)(int)log2Value;
                            indices = new int[4] {i1, i2, i3, i4};
                            tetragraphResultFreq.SetValue(storedValue, indices);
						}
					}
				}
			}
		}

		/// <summary>
		/// Same log conversion as convertTetragraphs, written into pentagraphResultFreq.
		/// </summary>
		private static void convertPentagraphs()
		{
            int[] indices;

			for (int i1 = pentagraphFreq.GetLowerBound(0); i1 <= pentagraphFreq.GetUpperBound(0); i1++) {
				for (int i2 = pentagraphFreq.GetLowerBound(1); i2 <= pentagraphFreq.GetUpperBound(1); i2++) {
					for (int i3 = pentagraphFreq.GetLowerBound(2); i3 <= pentagraphFreq.GetUpperBound(2); i3++) {
						for (int i4 = pentagraphFreq.GetLowerBound(3); i4 <= pentagraphFreq.GetUpperBound(3); i4++) {
							for (int i5 = pentagraphFreq.GetLowerBound(4); i5 <= pentagraphFreq.GetUpperBound(4); i5++) {
								// get log 2 of result
								double ln2 = Math.Log(2);
                                indices = new int[5] {i1, i2, i3, i4, i5 };
                                double log2Value = Math.Log(((int)pentagraphFreq.GetValue(indices)) * 1.3) / ln2;
                                var storedValue = (short)(int)log2Value;
                                indices = new int[5] {i1, i2, i3, i4, i5};
                                pentagraphResultFreq.SetValue(storedValue, indices);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes one line per slot, 29 lines, with three decimals in the N format of the current
		/// culture. The X suffix marks tables built on the full language alphabet. Returns false
		/// when the user declines to overwrite or a write fails.
		/// </summary>
		private static bool saveSingles(String target)
		{
			String filename;
			if (isMinimumAlphabet) {
				filename = "Singles.txt";
			}
			else {
				filename = "SinglesX.txt";
			}
            var targetFile = target + filename;
			
			if (File.Exists(targetFile)) {
				// Cancel is the default button, so pressing Enter keeps the existing file.
				if (MessageBox.Show("File '" + filename + "' already exists. Overwrite?", 
                    "File Save", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Cancel) {
					// exit
					return false;
				}
			}

			StreamWriter singleFile = new StreamWriter(targetFile);
			try {
				for (int i1 = singleResultFreq.GetLowerBound(0); i1 <= singleResultFreq.GetUpperBound(0); i1++) {
					singleFile.WriteLine(string.Format("{0:N3}", singleResultFreq.GetValue(i1)));
				}
			}
			catch (System.Exception) {
				singleFile.Close();
				MessageBox.Show("Singles data could not be saved", "Creating Single Data File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			singleFile.Close();

			return true;
		}

		/// <summary>
		/// Writes 841 (29 × 29) little-endian Int32 values with the second index varying fastest,
		/// 3364 bytes in all; FileMode.Create replaces any existing file.
		/// </summary>
		private static bool saveDigraphs(String target)
		{
			String filename;
			if (isMinimumAlphabet) {
				filename = "Digraph.dat";
			}
			else {
				filename = "DigraphX.dat";
			}
            var targetFile = target + filename;

			if (File.Exists(targetFile)) {
				if (MessageBox.Show("File '" + filename + "' already exists. Overwrite?", 
                    "File Save", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Cancel) {
					// exit
					return false;
				}
			}

            var fileStream = new FileStream(targetFile, FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fileStream);
			try {
				for (int i1 = digraphFreq.GetLowerBound(0); i1 <= digraphFreq.GetUpperBound(0); i1++) {
					for (int i2 = digraphFreq.GetLowerBound(1); i2 <= digraphFreq.GetUpperBound(1); i2++) {
						writer.Write((Int32)digraphFreq.GetValue(i1, i2));
					}
				}
			}
			catch (System.Exception) {
				fileStream.Close();
				writer.Close();
				MessageBox.Show("Digraph data could not be saved", "Creating Digraph Data File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			fileStream.Close();
			writer.Close();

			return true;
		}

		/// <summary>
		/// Writes 24389 Int32 values in the same order, 97556 bytes in all.
		/// </summary>
		private static bool saveTrigraphs(String target)
		{
			String filename;
			if (isMinimumAlphabet) {
				filename = "Trigraph.dat";
			}
			else {
				filename = "TrigraphX.dat";
			}
            var targetFile = target + filename;

			if (File.Exists(targetFile)) {
				if (MessageBox.Show("File '" + filename + "' already exists. Overwrite?", 
                    "File Save", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Cancel) {
					// exit
					return false;
				}
			}

			FileStream fileStream = new FileStream(targetFile, FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);
			try {
				for (int i1 = trigraphFreq.GetLowerBound(0); i1 <= trigraphFreq.GetUpperBound(0); i1++) {
					for (int i2 = trigraphFreq.GetLowerBound(1); i2 <= trigraphFreq.GetUpperBound(1); i2++) {
						for (int i3 = trigraphFreq.GetLowerBound(2); i3 <= trigraphFreq.GetUpperBound(2); i3++) {
							writer.Write((Int32)trigraphFreq.GetValue(i1, i2, i3));
						}
					}
				}
			}
			catch (System.Exception) {
				fileStream.Close();
				writer.Close();
				MessageBox.Show("Trigraph data could not be saved", "Creating Trigraph Data File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			fileStream.Close();
			writer.Close();

			return true;
		}

		/// <summary>
		/// Writes the 707281 Int16 log values with the last index varying fastest, 1414562 bytes in
		/// all.
		/// </summary>
		private static bool saveTetragraphs(String target)
		{
			String filename;
			if (isMinimumAlphabet) {
				filename = "Tetragraph.dat";
			}
			else {
				filename = "TetragraphX.dat";
			}
            var targetFile = target + filename;

			if (File.Exists(targetFile)) {
				if (MessageBox.Show("File '" + filename + "' already exists. Overwrite?", 
                    "File Save", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Cancel) {
					// exit
					return false;
				}
			}

			FileStream fileStream = new FileStream(targetFile, FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);
			try {
                int[] indices;
				for (int i1 = tetragraphResultFreq.GetLowerBound(0); i1 <= tetragraphResultFreq.GetUpperBound(0); i1++) {
					for (int i2 = tetragraphResultFreq.GetLowerBound(1); i2 <= tetragraphResultFreq.GetUpperBound(1); i2++) {
						for (int i3 = tetragraphResultFreq.GetLowerBound(2); i3 <= tetragraphResultFreq.GetUpperBound(2); i3++) {
							for (int i4 = tetragraphResultFreq.GetLowerBound(3); i4 <= tetragraphResultFreq.GetUpperBound(3); i4++) {
                                indices = new int[4] {i1, i2, i3, i4};
                                writer.Write((Int16)tetragraphResultFreq.GetValue(indices));
							}
						}
					}
				}
			}
			catch (System.Exception) {
				fileStream.Close();
				writer.Close();
				MessageBox.Show("Tetragraph data could not be saved", "Creating Tetragraph Data File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			fileStream.Close();
			writer.Close();

			return true;
		}

		/// <summary>
		/// Writes 20511149 Int16 values in the same order, 41022298 bytes in all.
		/// </summary>
		private static bool savePentagraphs(String target)
		{
			String filename;
			if (isMinimumAlphabet) {
				filename = "Pentagraph.dat";
			}
			else {
				filename = "PentagraphX.dat";
			}
            var targetFile = target + filename;

			if (File.Exists(targetFile)) {
				if (MessageBox.Show("File '" + filename + "' already exists. Overwrite?", 
                    "File Save", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Cancel) {
					// exit
					return false;
				}
			}

			FileStream fileStream = new FileStream(targetFile, FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);
			try {
                int[] indices;
                for (int i1 = pentagraphResultFreq.GetLowerBound(0); i1 <= pentagraphResultFreq.GetUpperBound(0); i1++) {
					for (int i2 = pentagraphResultFreq.GetLowerBound(1); i2 <= pentagraphResultFreq.GetUpperBound(1); i2++) {
						for (int i3 = pentagraphResultFreq.GetLowerBound(2); i3 <= pentagraphResultFreq.GetUpperBound(2); i3++) {
							for (int i4 = pentagraphResultFreq.GetLowerBound(3); i4 <= pentagraphResultFreq.GetUpperBound(3); i4++) {
								for (int i5 = pentagraphResultFreq.GetLowerBound(4); i5 <= pentagraphResultFreq.GetUpperBound(4); i5++) {
                                    indices = new int[5] {i1, i2, i3, i4, i5};
                                    writer.Write((Int16)pentagraphResultFreq.GetValue(indices));
								}
							}
						}
					}
				}
			}
			catch (System.Exception) {
				fileStream.Close();
				writer.Close();
				MessageBox.Show("Pentagraph data could not be saved", "Creating Pentagraph Data File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			fileStream.Close();
			writer.Close();

			return true;
		}

		/// <summary>
		/// Every byte passed must be in languageAlphabet, and its position there is the array
		/// index; the same holds for the helpers below.
		/// </summary>
		private static void countSingleLetters(byte chr)
		{
            var letter = languageAlphabet.IndexOf((char)chr);
            var frequency = (double)singleFreq.GetValue(letter);
            singleFreq.SetValue(frequency + 1, letter);
        }

		/// <summary>
		/// Increments the cell [first][second], so AB and BA are counted separately.
		/// </summary>
		private static void countDoubleLetters(byte chr1, byte chr2)
		{
			var letter = languageAlphabet.IndexOf((char)chr1);				// get index
			var letter2 = languageAlphabet.IndexOf((char)chr2);
			var frequency = (int)digraphFreq.GetValue(letter, letter2);		// get current freq
			digraphFreq.SetValue(frequency + 1, letter, letter2);			// update freq
		}
	
		private static void countTripleLetters(byte chr1, byte chr2, byte chr3)
		{
            var letter = languageAlphabet.IndexOf((char)chr1);		// get index
            var letter2 = languageAlphabet.IndexOf((char)chr2);
			var letter3 = languageAlphabet.IndexOf((char)chr3);
			var frequency = (int)trigraphFreq.GetValue(letter, letter2, letter3);		// get current freq
			trigraphFreq.SetValue(frequency + 1, letter, letter2, letter3);				// update freq
		}

		private static void countQuadLetters(byte chr1, byte chr2, byte chr3, byte chr4)
		{
            int[] indices;

			int letter = languageAlphabet.IndexOf((char)chr1);		// get index
            int letter2 = languageAlphabet.IndexOf((char)chr2);
			int letter3 = languageAlphabet.IndexOf((char)chr3);
			int letter4 = languageAlphabet.IndexOf((char)chr4);
            indices = new int[4] {letter, letter2, letter3, letter4};
            var frequency = (int)tetragraphFreq.GetValue(indices);
            indices = new int[4] {letter, letter2, letter3, letter4};
            tetragraphFreq.SetValue(frequency + 1, indices);
		}

		private static void countFiveLetters(byte chr1, byte chr2, byte chr3, byte chr4, byte chr5)
		{
            int[] indices;

			int letter = languageAlphabet.IndexOf((char)chr1);		// get index
			int letter2 = languageAlphabet.IndexOf((char)chr2);
			int letter3 = languageAlphabet.IndexOf((char)chr3);
			int letter4 = languageAlphabet.IndexOf((char)chr4);
			int letter5 = languageAlphabet.IndexOf((char)chr5);
            indices = new int[5] {letter, letter2, letter3, letter4, letter5};
            var frequency = (int)pentagraphFreq.GetValue(indices);
            indices = new int[5] {letter, letter2, letter3, letter4, letter5};
            pentagraphFreq.SetValue(frequency + 1, indices);
		}

		/// <summary>
		/// The progress values are written by the reading loop and read by timer1_Tick; the maximum
		/// is the source file length in bytes.
		/// </summary>
		private static void setProgressBarLimit(int maxFileLength)
		{
			maximumFileLength = maxFileLength;
		}

		private static int getProgressBarLimit()
		{
			return maximumFileLength;
		}
		
		private static int getNumberOfChars()
		{
			return numberOfChars;
		}

		private static void setNumberOfChars(int chars)
		{
			numberOfChars = chars;
		}

		private static void toggleRunning()
		{
            isCreating = !isCreating;
		}

		private static bool isRunning()
		{
			return isCreating;
		}

		// convert lower case diacritical characters to their upper case equivalents
		private static sbyte getRealChar(byte chr)
		{
			// Maps the seven listed lower-case Latin-1 letters to their capitals by code (228 ä to
			// 196 Ä). Any other byte becomes '?', which no alphabet holds, so the caller drops it.
			switch (chr) {
				case 228:		// adiaeresis
					chr = 196;
					break;
				case 229:		// aring
					chr = 197;
					break;
				case 230:		// aelig
					chr = 198;
					break;
				case 241:		// ntilde
					chr = 209;
					break;
				case 246:		// odiaeresis
					chr = 214;
					break;
				case 248:		// oslash
					chr = 216;
					break;
				case 252:		// udiaeresis
					chr = 220;
					break;
				default:
					chr = (byte)'?';                              // not recognized
                    break;
			}
			return (sbyte)chr;
		}

		/// <summary>
		/// defaultAlphabet is reset to A to Z at the start of each run. languageAlphabet is that
		/// string plus the language's extra capitals, and a letter's position in it is its index in
		/// every frequency array.
		/// </summary>
		private static String defaultAlphabet;
		private static String languageAlphabet;
		public ToolTip toolTip1;


		/// <summary>
		/// Singles through tetragraphs and the 26-letter option start checked and pentagraphs start
		/// unchecked, so the default flags are 1 + 2 + 4 + 8 + 32 = 47. The language list order
		/// must match the cases in getLanguageDetails, and the progress bar stays hidden until
		/// preCreateFiles.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            sourceFileButton = new System.Windows.Forms.Button();
            sourceFileTextBox = new System.Windows.Forms.TextBox();
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            targetFolderButton = new System.Windows.Forms.Button();
            targetFolderTextBox = new System.Windows.Forms.TextBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            Pentagraph = new System.Windows.Forms.CheckBox();
            Tetragraph = new System.Windows.Forms.CheckBox();
            Trigraph = new System.Windows.Forms.CheckBox();
            Digraph = new System.Windows.Forms.CheckBox();
            single = new System.Windows.Forms.CheckBox();
            createFilesButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            standardAlphabet = new System.Windows.Forms.CheckBox();
            languageDataFilesComboBox = new System.Windows.Forms.ComboBox();
            label1 = new System.Windows.Forms.Label();
            toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            progressBar1 = new System.Windows.Forms.ProgressBar();
            timer1 = new System.Windows.Forms.Timer(this.components);
            groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sourceFileButton
            // 
            sourceFileButton.Location = new System.Drawing.Point(13, 13);
            sourceFileButton.Name = "sourceFileButton";
            sourceFileButton.Size = new System.Drawing.Size(90, 23);
            sourceFileButton.TabIndex = 0;
            sourceFileButton.Text = "Source File...";
            sourceFileButton.UseVisualStyleBackColor = true;
            sourceFileButton.Click += new System.EventHandler(this.sourceFileButton_Click);
            // 
            // sourceFileTextBox
            // 
            sourceFileTextBox.Location = new System.Drawing.Point(13, 41);
            sourceFileTextBox.Name = "sourceFileTextBox";
            sourceFileTextBox.Size = new System.Drawing.Size(258, 20);
            sourceFileTextBox.TabIndex = 1;
            sourceFileTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // openFileDialog1
            // 
            openFileDialog1.FileName = "openFileDialog1";
            // 
            // targetFolderButton
            // 
            targetFolderButton.Location = new System.Drawing.Point(13, 69);
            targetFolderButton.Name = "targetFolderButton";
            targetFolderButton.Size = new System.Drawing.Size(90, 23);
            targetFolderButton.TabIndex = 2;
            targetFolderButton.Text = "Target Folder...";
            targetFolderButton.UseVisualStyleBackColor = true;
            targetFolderButton.Click += new System.EventHandler(this.targetFolderButton_Click);
            // 
            // targetFolderTextBox
            // 
            targetFolderTextBox.Location = new System.Drawing.Point(13, 98);
            targetFolderTextBox.Name = "targetFolderTextBox";
            targetFolderTextBox.Size = new System.Drawing.Size(258, 20);
            targetFolderTextBox.TabIndex = 3;
            targetFolderTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(Pentagraph);
            groupBox1.Controls.Add(Tetragraph);
            groupBox1.Controls.Add(Trigraph);
            groupBox1.Controls.Add(Digraph);
            groupBox1.Controls.Add(single);
            groupBox1.Location = new System.Drawing.Point(13, 137);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(123, 136);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            groupBox1.Text = "Data files";
            // 
            // Pentagraph
            // 
            Pentagraph.AutoSize = true;
            Pentagraph.Location = new System.Drawing.Point(26, 112);
            Pentagraph.Name = "Pentagraph";
            Pentagraph.Size = new System.Drawing.Size(81, 17);
            Pentagraph.TabIndex = 4;
            Pentagraph.Text = "Pentagraph";
            Pentagraph.UseVisualStyleBackColor = true;
            // 
            // Tetragraph
            // 
            Tetragraph.AutoSize = true;
            Tetragraph.Checked = true;
            Tetragraph.CheckState = System.Windows.Forms.CheckState.Checked;
            Tetragraph.Location = new System.Drawing.Point(26, 88);
            Tetragraph.Name = "Tetragraph";
            Tetragraph.Size = new System.Drawing.Size(78, 17);
            Tetragraph.TabIndex = 3;
            Tetragraph.Text = "Tetragraph";
            Tetragraph.UseVisualStyleBackColor = true;
            // 
            // Trigraph
            // 
            Trigraph.AutoSize = true;
            Trigraph.Checked = true;
            Trigraph.CheckState = System.Windows.Forms.CheckState.Checked;
            Trigraph.Location = new System.Drawing.Point(26, 65);
            Trigraph.Name = "Trigraph";
            Trigraph.Size = new System.Drawing.Size(65, 17);
            Trigraph.TabIndex = 2;
            Trigraph.Text = "Trigraph";
            Trigraph.UseVisualStyleBackColor = true;
            // 
            // Digraph
            // 
            Digraph.AutoSize = true;
            Digraph.Checked = true;
            Digraph.CheckState = System.Windows.Forms.CheckState.Checked;
            Digraph.Location = new System.Drawing.Point(26, 42);
            Digraph.Name = "Digraph";
            Digraph.Size = new System.Drawing.Size(63, 17);
            Digraph.TabIndex = 1;
            Digraph.Text = "Digraph";
            Digraph.UseVisualStyleBackColor = true;
            // 
            // single
            // 
            single.AutoSize = true;
            single.Checked = true;
            single.CheckState = System.Windows.Forms.CheckState.Checked;
            single.Location = new System.Drawing.Point(26, 19);
            single.Name = "single";
            single.Size = new System.Drawing.Size(55, 17);
            single.TabIndex = 0;
            single.Text = "Single";
            single.UseVisualStyleBackColor = true;
            // 
            // createFilesButton
            // 
            createFilesButton.Location = new System.Drawing.Point(39, 323);
            createFilesButton.Name = "createFilesButton";
            createFilesButton.Size = new System.Drawing.Size(75, 23);
            createFilesButton.TabIndex = 5;
            createFilesButton.Text = "Create files";
            createFilesButton.UseVisualStyleBackColor = true;
            createFilesButton.Click += new System.EventHandler(this.createFilesButton_Click);
            // 
            // cancelButton
            // 
            cancelButton.Location = new System.Drawing.Point(163, 323);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 6;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // standardAlphabet
            // 
            standardAlphabet.AutoSize = true;
            standardAlphabet.Checked = true;
            standardAlphabet.CheckState = System.Windows.Forms.CheckState.Checked;
            standardAlphabet.Location = new System.Drawing.Point(39, 279);
            standardAlphabet.Name = "standardAlphabet";
            standardAlphabet.Size = new System.Drawing.Size(162, 17);
            standardAlphabet.TabIndex = 7;
            standardAlphabet.Text = "Use 26 letter alphabet (A - Z)";
            standardAlphabet.UseVisualStyleBackColor = true;
            // 
            // languageDataFilesComboBox
            // 
            languageDataFilesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            languageDataFilesComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            languageDataFilesComboBox.FormattingEnabled = true;
            languageDataFilesComboBox.Items.AddRange(new object[] {
            "Afrikaans",
            "Catalan",
            "Danish",
            "Dutch",
            "English",
            "Esperanto",
            "French",
            "German",
            "Italian",
            "Latin",
            "Norwegian",
            "Polish",
            "Portuguese",
            "Spanish",
            "Swedish"});
            languageDataFilesComboBox.Location = new System.Drawing.Point(151, 156);
            languageDataFilesComboBox.Name = "languageDataFilesComboBox";
            languageDataFilesComboBox.Size = new System.Drawing.Size(121, 21);
            languageDataFilesComboBox.TabIndex = 8;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(151, 137);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(93, 13);
            label1.TabIndex = 9;
            label1.Text = "Data file language";
            // 
            // progressBar1
            // 
            progressBar1.Location = new System.Drawing.Point(12, 356);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(259, 15);
            progressBar1.TabIndex = 10;
            progressBar1.Visible = false;
            // 
            // timer1
            // 
            timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // CreateDataFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 396);
            this.Controls.Add(progressBar1);
            this.Controls.Add(label1);
            this.Controls.Add(languageDataFilesComboBox);
            this.Controls.Add(standardAlphabet);
            this.Controls.Add(cancelButton);
            this.Controls.Add(createFilesButton);
            this.Controls.Add(groupBox1);
            this.Controls.Add(targetFolderTextBox);
            this.Controls.Add(targetFolderButton);
            this.Controls.Add(sourceFileTextBox);
            this.Controls.Add(sourceFileButton);
            this.Name = "CreateDataFiles";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Create Data Files";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		/// <summary>
		/// Clearing isCreating stops the reading loop at its next check and skips saving; the form
		/// is closed at once.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			isCreating = false;		// cancel creation
			Close();
		}

		/// <summary>
		/// Opens in the folder of the last chosen file, otherwise in the default language path.
		/// FileName is cleared so the placeholder name set in InitializeComponent is not offered.
		/// The tooltip shows the full path, as the box is narrow and right-aligned.
		/// </summary>
		private void sourceFileButton_Click(object sender, EventArgs e)
		{
			//initialize dialog box
			if (defaultSourceFile != null) {
				openFileDialog1.InitialDirectory = Path.GetDirectoryName(defaultSourceFile);
			}
			else {
				openFileDialog1.InitialDirectory = Options.getDefaultLanguagePath();
			}

			openFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
			openFileDialog1.Title = "Source file";
            openFileDialog1.FileName = "";

			//open the dialog and make sure that a file was selected
			if (openFileDialog1.ShowDialog() == DialogResult.OK && openFileDialog1.FileName != "") {
				sourceFileTextBox.Text = 
                    Convert.ToString(openFileDialog1.FileName);
				defaultSourceFile = sourceFileTextBox.Text;

				toolTip1.SetToolTip(sourceFileTextBox, sourceFileTextBox.Text);
			}
		}

		/// <summary>
		/// Same pattern for the destination folder, which is remembered in defaultTargetPath.
		/// </summary>
		private void targetFolderButton_Click(object sender, EventArgs e)
		{
			if (defaultTargetPath != null) {
				folderBrowserDialog1.SelectedPath = defaultTargetPath;
			}
			else {
				folderBrowserDialog1.SelectedPath = Options.getDefaultLanguagePath();
			}


			folderBrowserDialog1.Description = "Select the directory that you want to use as the destination.";
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK) {
				targetFolderTextBox.Text = folderBrowserDialog1.SelectedPath;
				defaultTargetPath = folderBrowserDialog1.SelectedPath;

				toolTip1.SetToolTip(targetFolderTextBox, folderBrowserDialog1.SelectedPath);
			}
		}

		/// <summary>
		/// Builds the flags word for createLanguageDataFiles, which is 47 with the default checks.
		/// If the source file or folder does not exist, nothing happens and no message is shown.
		/// </summary>
		private void createFilesButton_Click(object sender, EventArgs e)
		{

			int options = 0;

			String sourceFile = sourceFileTextBox.Text;
			String targetFolder = targetFolderTextBox.Text;
			// Appending the separator lets the save methods join folder and file name directly; an
			// empty folder leaves only the separator.
			targetFolder += @"\";			// complete path of destination directory

			int selectedLanguage = languageDataFilesComboBox.SelectedIndex;

			// calculate flags
			options += (single.Checked) ? 1 : 0;
			if (Digraph.Checked) {options += 2;}
			if (Trigraph.Checked) {options += 4;}
			if (Tetragraph.Checked) {options += 8;}
			if (Pentagraph.Checked) {options += 16;}
			if (standardAlphabet.Checked) {options += 32;}

			// Only the source and target are checked, and they must exist; with no language chosen
			// SelectedIndex is -1 and the plain 26 letters are used.
			if (File.Exists(sourceFile) && Directory.Exists(targetFolderTextBox.Text)) {
				// preCreateFiles and postCreateFiles bracket the synchronous run, which returns
				// only after the files are saved, or after the run is cancelled or refused.
				preCreateFiles();
				createLanguageDataFiles(sourceFile, targetFolder, selectedLanguage, (short)options);
				postCreateFiles();
			}
		}

		/// <summary>
		/// Maximum is set before Value so the new value lies within range; numberOfChars stays
		/// below the file length, because it is only set while i is less than the length.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (progressBar1.Visible) {
				
				progressBar1.Maximum = getProgressBarLimit();
				progressBar1.Value = getNumberOfChars();
			}
		}

		/// <summary>
		/// Disables the controls that could start a second run or change the paths, while Cancel
		/// stays enabled so it can clear isCreating. Then shows the progress bar, starts the 500 ms
		/// timer and sets the flag last.
		/// </summary>
		private void preCreateFiles()
		{
			createFilesButton.Enabled = false;
			sourceFileButton.Enabled = false;
            targetFolderButton.Enabled = false;
			progressBar1.Value = 0;
			progressBar1.Visible = true;
			timer1.Interval = 500;
			timer1.Enabled = true;

			isCreating = true;
		}

		/// <summary>
		/// Undoes preCreateFiles after every run, including the early return for short texts and
		/// cancelled runs.
		/// </summary>
		private void postCreateFiles()
		{
			timer1.Enabled = false;
			createFilesButton.Enabled = true;
			sourceFileButton.Enabled = true;
			targetFolderButton.Enabled = true;
			progressBar1.Visible = false;
			progressBar1.Value = 0;

			isCreating = false;
        }

        /// <summary>
        /// Disposes the components container, which holds the tooltip and timer, before the base
        /// form; base.Dispose still runs if that throws.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.disposeComponents();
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

        private void disposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        private System.Windows.Forms.Button sourceFileButton;

        public System.Windows.Forms.TextBox sourceFileTextBox;
        public System.Windows.Forms.ComboBox languageDataFilesComboBox;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Raw counts indexed by alphabet position, 29 per dimension. Singles are Double and longer
        /// runs Int32, and the digraph and trigraph arrays also hold their rescaled values after
        /// conversion.
        /// </summary>
        private static System.Array singleFreq;
        private static System.Array digraphFreq;
        private static System.Array trigraphFreq;
        private static System.Array tetragraphFreq;
        private static System.Array pentagraphFreq;
        /// <summary>
        /// Converted tables that the save methods write: percentages for singles and truncated log2
        /// values for tetragraphs and pentagraphs.
        /// </summary>
        private static System.Array singleResultFreq;
        private static System.Array tetragraphResultFreq;
        private static System.Array pentagraphResultFreq;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button targetFolderButton;
        public System.Windows.Forms.TextBox targetFolderTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox Pentagraph;
        private System.Windows.Forms.CheckBox Tetragraph;
        private System.Windows.Forms.CheckBox Trigraph;
        private System.Windows.Forms.CheckBox Digraph;
        private System.Windows.Forms.CheckBox single;
        private System.Windows.Forms.Button createFilesButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.CheckBox standardAlphabet;

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;
        private static String languageName;
        /// <summary>
        /// Progress values shared between the reading loop and timer1_Tick, followed by the
        /// 26-letter switch set from flag 32.
        /// </summary>
        private static int maximumFileLength;
        private static int numberOfChars;
        private static bool isMinimumAlphabet;

        private System.ComponentModel.IContainer components;
    }

}
