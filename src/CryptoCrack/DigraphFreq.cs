/*
 * Shows how often each ordered pair of cipher characters occurs, as a square grid of labels with
 * row and column totals and cells shaded by count. A caller runs showDigraphs, which counts the
 * ciphertext through CFrequency and stores the counts, the highest count and the frequency object
 * in static fields. It then sizes, places and titles a new window and shows it. Showing it fires
 * Load, whose drawBoard reads those statics to build the labels, and Paint draws a heavy line
 * every fourth row and column behind them. Because the data is static, each showDigraphs call
 * replaces what the next window will draw.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace CryptoCrack
{
	public class DigraphFreq : System.Windows.Forms.Form
	{
		/// <summary>
		/// Never assigned in this class, so Dispose finds it null and only the base dispose runs.
		/// </summary>
		private System.ComponentModel.Container components;

		public DigraphFreq()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			else
			{
				base.Dispose(false);
			}
		}
		#endregion
	

        private void InitializeComponent()
        {
            //
            // DigraphFreq
            //
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(554, 534);
            this.Name = "DigraphFreq";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Digraph Frequency Count";
            this.Load += new System.EventHandler(this.DigraphFreq_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DigraphFreq_Paint);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Highest pair count over the valid characters, set by showDigraphs; drawBoard divides 256
        /// by it to get the shading step.
        /// </summary>
        private static int maxFreq;
        // each window keeps its own size, which its Paint draws by
        private int gridSize;
        /// <summary>
        /// Each cell is 19 px with a 1 px gap, so cells sit 20 px apart after a 10 px margin; Paint
        /// uses the same pitch to place its lines.
        /// </summary>
        static int cellWidth = 19;
        static int cellHeight = 19;
        static int gridXOffset = 10;
        static int gridYOffset = 10;

        /// <summary>
        /// Replaced on every showDigraphs call; drawBoard takes its sortedLetters for the order of
        /// the headers.
        /// </summary>
        private static CFrequency cipherFrequency;
        // the two fonts of all the cells, made once (the window's font is the default one)
        private static readonly Font cellFont = new Font("Microsoft Sans Serif", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        private static readonly Font headerFont = new Font(Control.DefaultFont, FontStyle.Bold);

        /// <summary>
        /// Pair counts indexed by the first character's code times 256 plus the second character's
        /// code, filled from getUnsortedDigraphCount.
        /// </summary>
        private static System.Array unsortedDigraphCount = Array.CreateInstance(typeof(int), 65025);
        /// <summary>
        /// Reused by each drawBoard: index c (1 to gridSize) sums column c, index gridSize + 1
        /// collects the grand total shown in the bottom-right cell, and index 0 is unused.
        /// </summary>
        private static System.Array columnTotals = Array.CreateInstance(typeof(int), 255);   //for digraph frequencies

        /// <summary>
        /// Builds and shows a separate window; the instance it is called on only keeps the grid
        /// size. step goes on to countDigraphs, and a step of 1 gives the window the contacts
        /// title. The new window opens 40 px right of and below the given parent position.
        /// </summary>
        public void showDigraphs(string cipher, string validCipherCharacters, int step, int parentLeft, int parentTop)
        {
            // Counts digraphs and looks for max count used for shading
            //declarations and calculations
            DigraphFreq DigraphFreqInstance = new DigraphFreq();
            cipherFrequency = new CFrequency();

            validCipherCharacters = validCipherCharacters.Replace(" ", "");  //should already be blank

            // Spaces are removed first so the grid has exactly one row and one column per valid
            // character.
            DigraphFreqInstance.gridSize = gridSize = validCipherCharacters.Length;

            //declarations/calculations
            cipherFrequency.setCiphertext(cipher.Replace(" ", ""));
            cipherFrequency.countLetters(validCipherCharacters);
            // Letters must be counted and sorted before the window shows, because drawBoard reads
            // sortedLetters for its headers.
            cipherFrequency.sortLetterCount(cipherFrequency.unsortedLetters, cipherFrequency.unsortedLetterCount);
            cipherFrequency.countDigraphs(validCipherCharacters, step);
            unsortedDigraphCount = cipherFrequency.getUnsortedDigraphCount();

            //determine highest digraph frequency for gradient shading
            maxFreq = 0;
            int count;
            int counter;

            for (counter = 0; counter < gridSize; counter++)
            {
                for (count = 0; count < gridSize; count++)
                {
            
                    // The pair index is first code * 256 + second code: 'A' (65) followed by 'B'
                    // (66) gives 65 * 256 + 66 = 16706.
                    int innerCount = (System.Convert.ToChar(validCipherCharacters[counter]) * (char)System.Math.Pow(16, 2));
                    int digraphLocation = System.Convert.ToChar(validCipherCharacters[count]) + innerCount;
                    int currentDigraphFreq = System.Convert.ToInt32(unsortedDigraphCount.GetValue(digraphLocation));                    

                    //if max
                    if (currentDigraphFreq > maxFreq)
                    {
                        maxFreq = currentDigraphFreq;
                    }
                }
            }

            //scale down size of form
            if (gridSize <= 26)
            {
                // Up to 26 characters the window is sized to fit gridSize + 2 cells at 20 px each
                // plus margins and frame, with no scrolling; for 26 that is 595 by 615. Larger
                // grids get a fixed window and keep the AutoScroll set in InitializeComponent.
                DigraphFreqInstance.Width = gridSize * 20 + 75;
                DigraphFreqInstance.Height = gridSize * 20 + 95;
                DigraphFreqInstance.AutoScroll = false;
            }
            else
            {
                DigraphFreqInstance.Width = 552;
                DigraphFreqInstance.Height = 612;
                //show scroll bars
            }

            DigraphFreqInstance.Left = parentLeft + 40;
            DigraphFreqInstance.Top = parentTop + 40;

            if (step == 1)
            {
                DigraphFreqInstance.Text = "Variety of Contacts";
            }
            else
            {
                DigraphFreqInstance.Text = "Digraph Frequency Count";
            }

            // Show raises Load, which runs drawBoard, so every static above must be set before
            // this call.
            DigraphFreqInstance.Show();
            DigraphFreqInstance.BringToFront();

        }

        private void digraphFreqClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Adds (gridSize + 2) squared labels: row 0 and column 0 hold the headers, inner cells the
        /// pair counts with the row character first, the last column each row's total and the last
        /// row the column totals. Rows are built top to bottom and each row left to right, so a
        /// row's total is complete when its last column is reached, and column totals are complete
        /// by the last row.
        /// </summary>
        private void drawBoard()
        {
            //display grid
            int col;
            int row;
            int dispTotal;
            int cellValue;
            int xLocation;
            int yLocation;
            short shadeStep;


            Label gridLabel;

            Point p = new Point(gridXOffset, gridYOffset);

            // The array is static, so totals from an earlier window are cleared here.
            Array.Clear(columnTotals, 0, 255);

            dispTotal = 0;

            for (row = 0; row <= gridSize + 1; row++)
            {
                dispTotal = 0;
                // Row 3, for example, sits at 3 * 20 + 10 = 70 px; each column's x is worked out
                // the same way.
                yLocation = row * (cellWidth + 1) + gridXOffset;

                for (col = 0; col <= gridSize + 1; col++)
                {
                    xLocation = col * (cellWidth + 1) + gridYOffset;
                    p.X = xLocation;
                    p.Y = yLocation;
                    gridLabel = new Label();
                    gridLabel.Name = col.ToString() + row.ToString();
                    gridLabel.AutoSize = false;  //column width 19, height 19
                    gridLabel.BackColor = Color.White;
                    gridLabel.BorderStyle = BorderStyle.FixedSingle;
                    gridLabel.Font = cellFont;
                    gridLabel.Location = new Point(p.X, p.Y);
                    gridLabel.TextAlign = ContentAlignment.MiddleCenter;
                    gridLabel.Size = new Size(cellWidth, cellHeight);
                    gridLabel.Tag = "1";

                    //get index of matrix for digraph count - combine the characters of the row and column headers

                    if (row == gridSize + 1 && col > 0)
                    {
                        //column subTotals row
                        gridLabel.Text = System.Convert.ToString(columnTotals.GetValue(col));
                        gridLabel.BackColor = Color.LightSalmon;
                    }
                    else if (row > 0 && col == gridSize + 1)
                    {
                        //row subtotals
                        gridLabel.Text = System.Convert.ToString(dispTotal);
                        gridLabel.BackColor = Color.LightSalmon;
                    }
                    else if (row > 0 && col > 0)
                    {
                        // Row character first, column character second, matching how showDigraphs
                        // indexed the counts.
                        int innerCount = (System.Convert.ToChar(cipherFrequency.sortedLetters.GetValue(row - 1)) * (char)System.Math.Pow(16, 2));
                        int digraphLocation = System.Convert.ToChar(cipherFrequency.sortedLetters.GetValue(col - 1)) + innerCount;
                        cellValue = System.Convert.ToInt32(unsortedDigraphCount.GetValue(digraphLocation));

                        // Zero counts stay white and add nothing to the totals.
                        if (cellValue > 0)
                        {
                            //value in actual grid
                            dispTotal = cellValue + dispTotal;
                            columnTotals.SetValue((int)columnTotals.GetValue(col) + cellValue, col);
                            columnTotals.SetValue((int)columnTotals.GetValue(gridSize + 1) + cellValue, gridSize + 1);
                            gridLabel.Text = System.Convert.ToString(cellValue);
                            if (!(row == col))
                            {
                                //not a diagonal from upper left to lower right
                                shadeStep = (short)(256 / maxFreq);
                                // The packed ARGB value keeps alpha, red and blue at 255 and sets
                                // green to (maxFreq - count) * shadeStep. With a maximum of 4, a
                                // count of 4 gives -65281 (0xFFFF00FF, full magenta) and a count
                                // of 1 gives -16129 (0xFFFFC0FF), paler.
                                gridLabel.BackColor = Color.FromArgb((maxFreq - cellValue) * shadeStep * 256 - 65281);
                            }
                            else
                            {
                                //displaying diagonal with its own shading
                                short diagonalShadeStep = (short)(256 / maxFreq);
                                // Diagonal cells, a character followed by itself, use a second
                                // scale with red 255, blue 0 and the same green: count 4 of 4
                                // gives -65536 (0xFFFF0000, red), and count 1 gives (192 - 256) *
                                // 256 = -16384 (0xFFFFC000).
                                gridLabel.BackColor = Color.FromArgb(((maxFreq - cellValue) * diagonalShadeStep - 256) * 256);
                            }
                        }
                        else
                        {
                            //show no color
                            gridLabel.BackColor = Color.White;
                        }
                    }
                    else
                    {
                        // The top-left, top-right and bottom-left corners match neither test, so
                        // they stay blank but still get the header colour and font.
                        if (row == 0 && col > 0 && col <= gridSize)
                        {
                            //display column headers
                            gridLabel.Text = System.Convert.ToString(cipherFrequency.sortedLetters.GetValue(col - 1));
                        }
                        else if (col == 0 && row > 0 && row <= gridSize)
                        {
                            //display row headers
                            gridLabel.Text = System.Convert.ToString(cipherFrequency.sortedLetters.GetValue(row - 1));
                        }

                        //headers, corners and anything else
                        gridLabel.BackColor = Color.BlanchedAlmond;
                        gridLabel.Font = headerFont;
                    }

                    // Labels are added only here, on Load, so each window builds its table once.
                    this.Controls.Add(gridLabel);
                }
            }
        }

        //drawing grid lines behind labels
        private void DigraphFreq_Paint(System.Object sender, PaintEventArgs e)
        {
            int xStart, xCount, yStart, yCount, gridLength;
            Pen aPen = new Pen(Color.Black, 2);

            //the this.autoscrollposition fixes off page drawing
            e.Graphics.TranslateTransform((float)this.AutoScrollPosition.X, (float)this.AutoScrollPosition.Y);

            // Shifting by AutoScrollPosition keeps the lines aligned with the scrolled labels.
            // gridLength is the far edge of the last cell: for 26 characters, 28 * 20 + 10 - 1 =
            // 569.
            gridLength = (gridSize + 2) * (cellWidth + 1) + gridYOffset - 1;

            // The first line runs in the gap under the header row at 10 + 20 = 30, then every 4
            // rows (80 px), one line per started block of four; 26 characters give 7 lines.
            yStart = gridXOffset + cellWidth + 1;
            yCount = gridSize;

            for (xCount = 1; xCount <= yCount; xCount += 4)
            {
                e.Graphics.DrawLine(aPen, gridYOffset, yStart, gridLength, yStart);
                yStart = yStart + 4 * (cellWidth + 1);
            }

            // Vertical lines follow the same pattern, at x = 30, 110, 190 and onward.
            xStart = gridXOffset + cellWidth + 1;

            xCount = 1;

            for (yCount = 1; yCount <= gridSize; yCount += 4)
            {
                e.Graphics.DrawLine(aPen, xStart, gridXOffset, xStart, gridLength);
                xCount = xCount + 4;
                xStart = xStart + 4 * (cellWidth + 1);
            }
            aPen.Dispose();
        }

        private void DigraphFreq_Load(object sender, System.EventArgs e)
        {
            // Runs once when the window first shows, after showDigraphs has set the static data.
            drawBoard();
        }
	}

}
