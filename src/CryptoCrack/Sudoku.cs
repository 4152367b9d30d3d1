/*
 * Solves a 9 by 9 Sudoku written with any nine distinct letters or digits, entered as an
 * 81-character line or typed into a grid of text boxes. Load builds the 81 boxes, named by column
 * then row. setCell both shows a symbol and records its number, the symbol's 1-based position in
 * uniqueChars, in the static gridValues array indexed by column and row. Solve reads the boxes,
 * checks the puzzle, copies the givens to originalGrid and runs a recursive backtracking search
 * that counts every solution and shows each as it is found. The search calls Application.DoEvents
 * on each step and stops once Module1.gSolveSudoku is cleared by Stop or by closing the window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace CryptoCrack
{
	public class Sudoku : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button sudokuSolve;
        private System.Windows.Forms.Button sudokuStop;
        private System.Windows.Forms.Button sudokuClose;
        private System.Windows.Forms.TextBox sudokuTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox gridTextBox;
        private System.Windows.Forms.Button sudokuClearBoard;
        /// <summary>
        /// Never assigned in this class, so Dispose finds it null and only the base dispose runs.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Size of each box; drawBoard places boxes 33 px apart, leaving one pixel between
        /// neighbours.
        /// </summary>
        private static int cellWidth = 32;
        private static int cellHeight = 32;
        private static int gridXOffset = -20;
        private static int gridYOffset = 25;
        private static int gridSize = 9;
        /// <summary>
        /// Counted by showSolution during one search and reported by solveSudoku.
        /// </summary>
        private static int solutionsFound;
        /// <summary>
        /// The puzzle's distinct letters and digits in first-seen order. A symbol's number in
        /// gridValues is its position here plus one, so this must be set before any setCell that
        /// carries a value.
        /// </summary>
        private static string uniqueChars;
        /// <summary>
        /// Holds 0 for an empty cell and 1 to 9 otherwise, indexed [column - 1, row - 1]; solve
        /// works directly on this array.
        /// </summary>
        private static System.Array gridValues = Array.CreateInstance(typeof(int), 9, 9);
        /// <summary>
        /// A copy of gridValues as given, which showSolution uses to tell the puzzle's givens from
        /// solved cells.
        /// </summary>
        private static System.Array originalGrid = Array.CreateInstance(typeof(int), 9, 9);
        private static Color DEFAULT_BACKCOLOR = Color.White;
        private static Color FIXED_FORECOLOR = Color.Blue;
        private static Color FIXED_BACKCOLOR = Color.LightSteelBlue;
        private static Color USER_FORECOLOR = Color.Black;
        private static Color USER_BACKCOLOR = Color.LightYellow;

        private System.Windows.Forms.Button sudokuClearPuzzle;
        private System.Windows.Forms.Label sudokuSolutionsFound;

		public Sudoku()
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
	

        /// <summary>
        /// Runs the full search from the first cell, then reports how many solutions were reached
        /// before the search ended or was stopped.
        /// </summary>
        private void solveSudoku(string originalSudoku)
        {
            solutionsFound = 0;
            this.sudokuSolutionsFound.Text = "";  //hide label

            this.solve(0, 0);
            if (solutionsFound == 1)
                this.sudokuSolutionsFound.Text = "Unique solution found";
            else if (solutionsFound == 0) this.sudokuSolutionsFound.Text = "No solution found";
            else this.sudokuSolutionsFound.Text = Convert.ToString(solutionsFound) + " solutions found";

        }

        /// <summary>
        /// Visits cells (0,0), (0,1) … (0,8), (1,0) and so on, stepping the second index first;
        /// reaching i = 9 means every cell holds a number. For each cell it tries 1 to 9, recurses
        /// on the next cell, then puts the old value back, so the grid returns to the puzzle when
        /// the search ends. It does not stop at the first solution, so it counts them all.
        /// </summary>
        private void solve(int i, int j)
        {
            // Lets the window handle clicks mid-search. Once Stop clears the flag, every pending
            // call returns without trying more numbers, unwinding the recursion.
            Application.DoEvents();
            if (Module1.gSolveSudoku)
            {
                if (i >= gridSize)
                {
                    //solution found
                    showSolution();
                }
                else
                {
                    for (int num = 1; num <= 9; num++)
                    {
                        // For a given cell isSafe passes only its own number, so the loop just
                        // steps past it.
                        if (isSafe(i, j, num))
                        {
                            int tempGridValue = (int)gridValues.GetValue(i, j);
                            gridValues.SetValue(num, i, j);

                            if (j == 8)
                            {
                                solve(i + 1, 0);
                            }
                            else
                            {
                                solve(i, j + 1);
                            }
                            gridValues.SetValue(tempGridValue, i, j);
                        }
                    }
                }
            }
        }

        //checks whether num may be placed at cell i, j of the 9 x 9 grid
        private bool isSafe(int i, int j, int num)
        {
            // During the search, cells ahead of the current one are still 0 unless they are
            // givens. A given accepts only its own number and skips the line and box checks.
            if ((int)gridValues.GetValue(i, j) != 0)
            {
                //if gridArray existing value grid(i,j) matches num being checked then i,j is safe
                return (int)gridValues.GetValue(i, j) == num;
            }
            else
            {
                //check for number in row and column before accepting assumption
                short n = 0;
                do
                {
                    // One loop checks both lines through the cell: [i, n] runs along the second
                    // index and [n, j] along the first.
                    if ((int)gridValues.GetValue(i, n) == num || (int)gridValues.GetValue(n, j) == num)
                    {
                        //number assumption failed
                        return false;
                    }
                    n = (short)(n + 1);
                } while (n < 9);
            }

            // Check all cells within a 3x3 cell for uniqueness of a guess
            int rowNumBlock = (int)Convert.ToInt64(Math.Floor((double)i / 3)) * 3;
            // Rounds each index down to the start of its 3 by 3 box: index 4 gives 3 and index 8
            // gives 6.
            int columnBlock = (int)Convert.ToInt64(Math.Floor((double)j / 3)) * 3;

            //rows 0,1,2; 3,4,5; 6,7,8
            for (int rowiterator = rowNumBlock; rowiterator < rowNumBlock + 3; rowiterator++)
            {
                //column 0,1,2; 3,4,5; 6,7,8
                for (int columnIterator = columnBlock; columnIterator < columnBlock + 3; columnIterator++)
                {
                    if ((int)gridValues.GetValue(rowiterator, columnIterator) == num)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the current full grid back into the boxes, turning each number into its symbol
        /// with uniqueChars[value - 1]. setCell stores the same number it was given, so the search
        /// state does not change. Each solution found overwrites the previous one on screen.
        /// </summary>
        private void showSolution()
        {
            for (short rowiter = 0; rowiter < 9; rowiter++)
            {
                for (int coliter = 0; coliter < 9; coliter++)
                {
                    //displaying the sorted character and grid color
                    bool erasable;   // yellow if erasable = true, blue if erasable = false
                    string sortedChar = Convert.ToString(uniqueChars[(int)gridValues.GetValue(coliter, rowiter) - 1]);
                    // Givens pass 1 and get the yellow user colours; cells filled by the search
                    // pass 0 and get the blue fixed colours.
                    if ((int)originalGrid.GetValue(coliter, rowiter) != 0)
                    {
                        erasable = true;
                    }
                    else
                    {
                        erasable = false;
                    }
                    setCell(coliter + 1, rowiter + 1, sortedChar, Convert.ToInt32(erasable));
                }
            }
            solutionsFound += 1;
        }

        private void InitializeComponent()
        {
            this.sudokuSolve = new System.Windows.Forms.Button();
            this.sudokuStop = new System.Windows.Forms.Button();
            this.sudokuClose = new System.Windows.Forms.Button();
            this.sudokuTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.sudokuClearBoard = new System.Windows.Forms.Button();
            this.sudokuClearPuzzle = new System.Windows.Forms.Button();
            this.sudokuSolutionsFound = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // sudokuSolve
            // 
            this.sudokuSolve.Location = new System.Drawing.Point(325, 67);
            this.sudokuSolve.Name = "sudokuSolve";
            this.sudokuSolve.Size = new System.Drawing.Size(75, 23);
            this.sudokuSolve.TabIndex = 1;
            this.sudokuSolve.Text = "Solve";
            this.sudokuSolve.UseVisualStyleBackColor = true;
            this.sudokuSolve.Click += new System.EventHandler(this.sudokuSolve_Click);
            // 
            // sudokuStop
            // 
            this.sudokuStop.Enabled = false;
            this.sudokuStop.Location = new System.Drawing.Point(325, 111);
            this.sudokuStop.Name = "sudokuStop";
            this.sudokuStop.Size = new System.Drawing.Size(75, 23);
            this.sudokuStop.TabIndex = 2;
            this.sudokuStop.Text = "Stop";
            this.sudokuStop.UseVisualStyleBackColor = true;
            this.sudokuStop.Click += new System.EventHandler(this.sudokuStop_Click);
            // 
            // sudokuClose
            // 
            this.sudokuClose.Location = new System.Drawing.Point(325, 360);
            this.sudokuClose.Name = "sudokuClose";
            this.sudokuClose.Size = new System.Drawing.Size(75, 23);
            this.sudokuClose.TabIndex = 5;
            this.sudokuClose.Text = "Close";
            this.sudokuClose.UseVisualStyleBackColor = true;
            this.sudokuClose.Click += new System.EventHandler(this.sudokuClose_Click);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Sudoku_FormClosing);
            // 
            // sudokuTextBox
            // 
            this.sudokuTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.sudokuTextBox.Location = new System.Drawing.Point(8, 30);
            this.sudokuTextBox.Name = "sudokuTextBox";
            this.sudokuTextBox.Size = new System.Drawing.Size(397, 20);
            this.sudokuTextBox.TabIndex = 0;
            this.sudokuTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.sudokuTextBox_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(393, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Enter Sudoku then press return or enter puzzle in cells below, letters/numbers on" +
    "ly";
            // 
            // sudokuClearBoard
            // 
            this.sudokuClearBoard.Location = new System.Drawing.Point(325, 155);
            this.sudokuClearBoard.Name = "sudokuClearBoard";
            this.sudokuClearBoard.Size = new System.Drawing.Size(75, 23);
            this.sudokuClearBoard.TabIndex = 3;
            this.sudokuClearBoard.Text = "Clear Board";
            this.sudokuClearBoard.UseVisualStyleBackColor = true;
            this.sudokuClearBoard.Click += new System.EventHandler(this.sudokuClearBoard_Click);
            // 
            // sudokuSolutionsFound
            // 
            this.sudokuSolutionsFound.Location = new System.Drawing.Point(8, 360);
            this.sudokuSolutionsFound.Name = "sudokuSolutionsFound";
            this.sudokuSolutionsFound.Size = new System.Drawing.Size(297, 13);
            this.sudokuSolutionsFound.TabIndex = 22;
            // 
            // sudokuClearPuzzle
            // 
            this.sudokuClearPuzzle.Location = new System.Drawing.Point(325, 199);
            this.sudokuClearPuzzle.Name = "sudokuClearPuzzle";
            this.sudokuClearPuzzle.Size = new System.Drawing.Size(75, 23);
            this.sudokuClearPuzzle.TabIndex = 4;
            this.sudokuClearPuzzle.Text = "Clear Puzzle";
            this.sudokuClearPuzzle.UseVisualStyleBackColor = true;
            this.sudokuClearPuzzle.Click += new System.EventHandler(this.sudokuClearPuzzle_Click);
            // 
            // Sudoku
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 392);
            this.Controls.Add(this.sudokuClearPuzzle);
            this.Controls.Add(this.sudokuSolutionsFound);
            this.Controls.Add(this.sudokuClearBoard);
            this.Controls.Add(this.sudokuSolve);
            this.Controls.Add(this.sudokuStop);
            this.Controls.Add(this.sudokuClose);
            this.Controls.Add(this.sudokuTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "Sudoku";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Sudoku Solver";
            this.Load += new System.EventHandler(this.Sudoku_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Sudoku_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Enter loads the line into the boxes. Spaces are dropped, and '.' and '0' both become
        /// '-', so blanks can be written either way and 0 never counts as a symbol; the result must
        /// be exactly 81 characters.
        /// </summary>
        private void sudokuTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                string s = sudokuTextBox.Text;
                s = s.Replace(" ", "");
                s = s.Replace(".", "-");
                s = s.Replace("0", "-");
                if (s.Length == 81)
                {
                    clearBoard();
                    // uniqueChars must be built before fillBoard, because setCell maps each symbol
                    // through it.
                    uniqueChars = getUniqueChars(s);
                    fillBoard(s);
                }
                else
                {
                    MessageBox.Show("Sudoku puzzle must contain 81 characters." + "\n" + "Entered Sudoku contains " + Convert.ToString(s.Length) + " characters." + "\n", "Sudoku Solver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Solves what is in the boxes; only when every box is empty does it load the line from the
        /// text box instead. Boxes still showing an earlier solution are read as givens.
        /// </summary>
        private void sudokuSolve_Click(object sender, System.EventArgs e)
        {
            //read Sudoku grid
            string s = readBoard();
            // readBoard writes '-' for each empty box, so nothing is left after removing them only
            // when the board is blank.
            if (s.Replace("-", "").Length == 0 && sudokuTextBox.Text.Length > 0)
            {
                s = sudokuTextBox.Text;
                s = s.Replace(" ", "");
                s = s.Replace(".", "-");
                s = s.Replace("0", "-");
                if (s.Length == 81)
                {
                    clearBoard();
                    uniqueChars = getUniqueChars(s);
                    fillBoard(s);
                }
                else
                {
                    MessageBox.Show("Sudoku puzzle must contain 81 characters." + "\n" + "Entered Sudoku contains " + Convert.ToString(s.Length) + " characters." + "\n", "Sudoku Solver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // readBoard gives 81 characters unless some box holds more than one, which makes the
            // string longer.
            if (s.Length != 81)
            {
                MessageBox.Show("Sudoku puzzle must contain 81 characters." + "\n" + "Entered Sudoku contains " + Convert.ToString(s.Length) + " characters." + "\n", "Sudoku Solver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                //check for valid characters
                uniqueChars = getUniqueChars(s);
                // Exactly nine distinct symbols are needed, because the numbers 1 to 9 come from
                // their positions in uniqueChars; a puzzle that does not show all nine is refused.
                if (uniqueChars.Length != 9)
                {
                    MessageBox.Show("Sudoku puzzle must include 9 unique characters." + "\n" + "Entered Sudoku contains " + Convert.ToString(uniqueChars.Length) + " unique characters." + "\n", "Sudoku Solver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    //check for valid sudoku characters
                    if (!Module1.hasValidCharacters(s, 11))
                    {
                        MessageBox.Show("Sudoku puzzle contains invalid characters.\nOnly letters and numbers can be entered." + "\n", "Sudoku Solver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        //valid Sudoku
                        Array.Clear(gridValues, 0, 81);     //zero out array
                        // gridValues is zeroed first because setCell writes the array only for
                        // non-empty cells; fillBoard then stores each given's number.
                        fillBoard(s);                       //fill gridValues
                        // Both arrays are 9 by 9 ints, so 81 elements copy the whole grid.
                        Array.Copy(gridValues,originalGrid,81);    //save original grid values
                        Application.DoEvents();
                        // The search returns at once while this flag is false, so it must be set
                        // first and is cleared again once the search returns.
                        Module1.gSolveSudoku = true;
                        sudokuStop.Enabled = true;
                        // the search's DoEvents would let Solve, or Enter in the puzzle box, load a
                        // puzzle into the shared grid under it, so both wait for its end
                        sudokuSolve.Enabled = false;
                        sudokuTextBox.Enabled = false;
                        if (s.Length > 0) 
                        {
                            solveSudoku(s);
                        }
                        Module1.gSolveSudoku = false; 
                        sudokuStop.Enabled = false;
                        sudokuSolve.Enabled = true;
                        sudokuTextBox.Enabled = true;
                    }
                }
            }
        }
        private void sudokuStop_Click(object sender, System.EventArgs e)
        {
            // Only clears the flag; the running search sees it on its next step.
            Module1.gSolveSudoku = false;
        }

        private void sudokuClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void Sudoku_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // ends a running solve, whose recursion would otherwise go on into the disposed cells
            Module1.gSolveSudoku = false;
        }

        private void Sudoku_Load(object sender, EventArgs e)
        {
            drawBoard();
        }

        /// <summary>
        /// Creates the 81 boxes row by row, 33 px apart starting at (13, 58). Each is named column
        /// then row, so column 3, row 5 is "35", the name setCell and readCell look it up by.
        /// </summary>
        private void drawBoard()
        {
            int col, row, x, y;
            //set starting positon for Sudoku board
            Point p = new Point(100, 100);
            y = 58;
            for (row = 1; row <= 9; row++)
            {
                x = 13;
                for (col = 1; col <= 9; col++)
                {
                    p.X = x;
                    p.Y = y;
                    //create textbox
                    gridTextBox = new TextBox();
                    gridTextBox.Name = col.ToString() + row.ToString();
                    gridTextBox.AutoSize = false;
                    gridTextBox.BackColor = Color.White;
                    gridTextBox.BorderStyle = BorderStyle.FixedSingle;
                    gridTextBox.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Point, 0);
                    gridTextBox.Location = new Point(p.X, p.Y);
                    gridTextBox.TextAlign = HorizontalAlignment.Center;
                    gridTextBox.Size = new Size(cellWidth, cellHeight);
                    gridTextBox.Tag = "1";
                    gridTextBox.Text = "";
                    this.Controls.Add(gridTextBox);
                    x += 33;
                }
                y += 33;
            }
        }

        private void Sudoku_Paint (System.Object sender, PaintEventArgs e)
        {
            int xStart, xCount, yStart, yCount;
            Pen aPen = new Pen(Color.Black, 2);

            //draw vertical lines
            yStart = 57;
            yCount = 354;

            for (xCount = yStart; xCount <= yCount; xCount += 99)
            {
                e.Graphics.DrawLine(aPen, 12, xCount, 309, xCount);
            }

            //draw horizontal lines
            xStart = 12;
            xCount = 309;
            
            for (yCount = xStart; yCount <= xCount; yCount += 99)
            {
                e.Graphics.DrawLine(aPen, yCount, 57, yCount, 354);
            }
            aPen.Dispose();
        }


        /// <summary>
        /// Blanks every box with default colours; gridValues is left alone, because setCell writes
        /// the array only when given a value.
        /// </summary>
        private void clearBoard()
        {
            //displays a 9x9 Sudoku board
            int col, row;
            for (row = 1; row <= 9; row++)
            {
                for (col = 1; col <= 9; col++)
                {
                    setCell(col, row, string.Empty, 1);   //(int col, int row, string value, int erasable)
                }
            }

        }

        /// <summary>
        /// Reads the string row by row, using character (row - 1) * 9 + (col - 1), so the tenth
        /// character goes to row 2, column 1. Characters that are not letters or digits, such as
        /// '-', leave their box untouched, and each given is shown with the yellow user colours.
        /// </summary>
        private void fillBoard(string sudokuText)
        {
            int col, row;
            int index = 0;

            //Load and display a Sudoku grid
            for (row = 1; row <= 9; row++)
            {
                for (col = 1; col <= 9; col++)
                {
                    if (Char.IsLetterOrDigit(sudokuText,index))
                    {
                        setCell(col, row, sudokuText.Substring(index, 1), 1);
                    }
                    index += 1;
                }
            }
        }

        /// <summary>
        /// Returns the 81 cells in the same row-by-row order fillBoard reads, with '-' for an empty
        /// box; starting from null works because string concatenation treats null as empty.
        /// </summary>
        private string readBoard()
        {
            //read Sudoku cell values
            string s = null;
            int col;
            int row;
            for (row = 1; row <= 9; row++) 
            {
                for (col = 1; col <= 9; col++)
                {
                    string gridValue = readCell(col, row);
                    if (gridValue != string.Empty)
                    {
                        s = s + gridValue;
                    }
                    else
                    {
                        s = s + "-";
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// Keeps each letter or digit the first time it appears, so "5-3-5a" gives "53a"; it also
        /// sets the static field directly.
        /// </summary>
        private string getUniqueChars(string sudokuText)
        {
            uniqueChars = string.Empty;
            for (int x = 0; x < sudokuText.Length; x++)
            {
                if (Char.IsLetterOrDigit(sudokuText, x))
                {
                    if (!uniqueChars.Contains(sudokuText.Substring(x, 1)))
                    {
                        uniqueChars = uniqueChars + sudokuText.Substring(x, 1);
                    }
                }
            }
            return uniqueChars;
        }
 
        private string readCell(int col, int row)  //Sudoku
        {
            // Finds the box by its column-then-row name.
            TextBox gridTextBox = (TextBox)FindControl(col.ToString() + row.ToString());
            if (gridTextBox.Text != string.Empty) 
            {
                return gridTextBox.Text;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Records the symbol's number in gridValues[col - 1, row - 1] and shows the symbol; a
        /// symbol missing from uniqueChars makes IndexOf return -1, which stores 0, the empty
        /// marker. An empty value only resets the box and leaves the array as it is. An erasable of
        /// 0 gives the blue fixed colours, anything else the yellow user colours, and the value is
        /// kept in Tag.
        /// </summary>
        private void setCell(int col, int row, string value, int erasable) //Sudoku
        {
            TextBox gridTextBox = (TextBox)FindControl(col.ToString() + row.ToString());
            if (value != string.Empty)
            {
                gridValues.SetValue(uniqueChars.IndexOf(value) + 1, col - 1, row - 1);
            }
            if (value == string.Empty)
            {
                gridTextBox.Text = string.Empty;
                gridTextBox.Tag = erasable;
                gridTextBox.BackColor = DEFAULT_BACKCOLOR;
                gridTextBox.ForeColor = USER_FORECOLOR;
            }
            else
            {
                if (erasable == 0)
                {
                    gridTextBox.BackColor = FIXED_BACKCOLOR;
                    gridTextBox.ForeColor = FIXED_FORECOLOR;
                }
                else
                {
                    gridTextBox.BackColor = USER_BACKCOLOR;
                    gridTextBox.ForeColor = USER_FORECOLOR;
                }
                gridTextBox.Text = Convert.ToString(value);
                gridTextBox.Tag = erasable;
            }
        }

        /// <summary>
        /// Searches nested controls too and returns the first match, or null for an empty name or
        /// no match.
        /// </summary>
        private Control FindControl(string strControlName)
        {
            if ((strControlName.Length > 0))
            {
                if (this.Controls.Find(strControlName,true).Length > 0)
                {
                    return this.Controls.Find(strControlName,true)[0];
                }
            }
            return null;
        }

        private void sudokuClearBoard_Click(object sender, EventArgs e)
        {
            clearBoard();
        }

        /// <summary>
        /// Unlike Clear Board, this also empties the puzzle line and moves the cursor there.
        /// </summary>
        private void sudokuClearPuzzle_Click(object sender, EventArgs e)
        {
            clearBoard();          //clear grid
            sudokuTextBox.Text = "";
            sudokuTextBox.Focus();
        }


	}

}
