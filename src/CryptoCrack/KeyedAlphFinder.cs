/*
 * A Windows Forms dialog that takes a 25- or 36-character keyed alphabet and lays it out as a 5x5
 * or 6x6 grid in many arrangements. It reads each arrangement along routes supplied by Module1 and
 * keeps the reading whose characters form the longest ascending run. findBestKeyedAlph checks the
 * input and sets the static grid width, route count and route tables. It then runs the
 * cyclic-shift search and the row-and-column permutation search, once with 8 routes and again with
 * 48. Both searches pass candidates to testRoutes, which updates the shared static best score,
 * best alphabet and best square that the click handler then shows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace CryptoCrack
{
    public partial class KeyedAlphFinder : Form
    {
        public KeyedAlphFinder()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Components are disposed only on an explicit dispose, and base.Dispose sits in a finally
        /// block so it still runs if that disposal throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Checks length first, then repeats, then the character set, and stops at the first
        /// failure. 0x19 is 25 (5x5) and 0x24 is 36 (6x6).
        /// </summary>
        public static void findBestKeyedAlph(string keyedAlphabet)
        {
            int alphabetLength = keyedAlphabet.Length;
            if ((alphabetLength != 0x19) && (alphabetLength != 0x24))
            {
                MessageBox.Show("Keyed alphabet must be 25 or 36 characters long.", "Keyed Alphabet Finder", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (!checkUniqueChars(keyedAlphabet))
            {
                MessageBox.Show("Keyed alphabet contains repeated characters.", "Keyed Alphabet Finder", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                if (alphabetLength == 0x19)
                {
                    if (!Module1.hasValidCharacters(keyedAlphabet, 1))
                    {
                        MessageBox.Show("Keyword '" + keyedAlphabet + "' contains invalid characters for this type of cipher.\nKeywords must contain only letters.", "Checkerboard Cipher", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else if ((alphabetLength == 0x24) && !Module1.hasValidCharacters(keyedAlphabet, 3))
                {
                    MessageBox.Show("Keyword '" + keyedAlphabet + "' contains invalid characters for this type of cipher.\nKeywords must contain only letters.", "Checkerboard Cipher", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // The route count is saved only after validation, so the early returns leave
                // Module1 unchanged. bestScore is reset here but not between the two passes, so
                // the 48-route pass replaces a result only if it scores strictly higher.
                bestScore = 0;
                int savedRouteLimit = Module1.getRouteCount();
                maximumRoutes = 8;
                // testRoutes reads maximumRoutes rows from the route table, so the table fetched
                // after this call must hold at least that many routes.
                Module1.setRouteCount(maximumRoutes);
                keywordRoutes25 = Array.CreateInstance(typeof(int), new int[] { maximumRoutes, 0x19 });
                keywordRoutes36 = Array.CreateInstance(typeof(int), new int[] { maximumRoutes, 0x24 });
                if (alphabetLength == 0x19)
                {
                    keywordRoutes25 = Module1.getRoutes(0x19);
                    gridWidth = 5;
                }
                else
                {
                    keywordRoutes36 = Module1.getRoutes(alphabetLength);
                    gridWidth = 6;
                }
                rotatePlayfairSquare(keyedAlphabet);
                rotateSquare(keyedAlphabet);
                // The second pass repeats both searches with 48 routes. For a 5x5 grid that is 25
                // shifts and 120 orderings, each read 48 ways.
                maximumRoutes = 0x30;
                Module1.setRouteCount(maximumRoutes);
                keywordRoutes25 = Array.CreateInstance(typeof(int), new int[] { maximumRoutes, 0x19 });
                keywordRoutes36 = Array.CreateInstance(typeof(int), new int[] { maximumRoutes, 0x24 });
                if (alphabetLength == 0x19)
                {
                    keywordRoutes25 = Module1.getRoutes(0x19);
                    gridWidth = 5;
                }
                else
                {
                    keywordRoutes36 = Module1.getRoutes(alphabetLength);
                    gridWidth = 6;
                }
                rotatePlayfairSquare(keyedAlphabet);
                rotateSquare(keyedAlphabet);
                // Restores the route count that was in effect before the search.
                Module1.setRouteCount(savedRouteLimit);
            }
        }

        /// <summary>
        /// The same ordering is applied to rows and columns: cell (row, col) takes
        /// keyedAlph[gridWidth*colKey[row] + colKey[col]]. For example, with width 5 and colKey
        /// {1,0,2,3,4}, output cell 0 takes index 6 and cell 1 takes index 5.
        /// </summary>
        private static unsafe string rotateGrid(string keyedAlph, int* colKey)
        {
            int gridWidth = KeyedAlphFinder.gridWidth;
            int lastIndex = (gridWidth * gridWidth) - 1;
            string[] cells = new string[lastIndex + 1];
            int row;
            int col;
            int index = 0;
            int lastRow = KeyedAlphFinder.gridWidth - 1;
            for (row = 0; row <= lastRow; row++)
            {
                // rowKey[0] is colKey[row], the source row for this output row.
                int* rowKey = colKey + row;
                int lastCol = KeyedAlphFinder.gridWidth - 1;
                for (col = 0; col <= lastCol; col++)
                {
                    cells[index] = keyedAlph.Substring((gridWidth * rowKey[0]) + colKey[col], 1);
                    index++;
                }
            }
            return string.Join("", cells);
        }

        /// <summary>
        /// Every order of the gridWidth rows and columns, in lexicographic order from 0,1,2...,
        /// is laid out by rotateGrid and tested against every route, inverted.
        /// </summary>
        private static unsafe void rotateSquare(string keyedAlph)
        {
            int gridWidth = KeyedAlphFinder.gridWidth;
            // Starts from the identity ordering 0..gridWidth-1 so the loop visits every ordering,
            // 120 for width 5 and 720 for width 6.
            int* colKey = stackalloc int[gridWidth];
            for (int i = 0; i < gridWidth; i++)
            {
                colKey[i] = i;
            }
            do
            {
                KeyedAlphFinder.testRoutes(KeyedAlphFinder.rotateGrid(keyedAlph, colKey), 1);
            }
            while (Module1.nextPermutation(colKey, gridWidth));
        }

        /// <summary>
        /// True when no character occurs twice in the keyed alphabet.
        /// </summary>
        private static bool checkUniqueChars(string keyedAlph)
        {
            for (int i = 1; i < keyedAlph.Length; i++)
            {
                // IndexOf finds the first occurrence, so a smaller index means this character
                // already appeared; for "ABCA" at i=3 it returns 0. The comparison is by exact
                // char, so 'a' and 'A' count as different, and an empty or one-character string
                // passes.
                if (keyedAlph.IndexOf(keyedAlph[i]) < i)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Type 0 reads key in route order, text[step] = key[route[step]]. Any other type applies
        /// the inverse: key's step-th character is placed at the cell the route visits at that
        /// step. The route table is chosen by gridWidth, and each row is indexed [route, step].
        /// </summary>
        private static void testRoutes(string key, int type)
        {
            int keyLength = key.Length;
            int step = 0;
            int route = 0;
            int lastRoute = KeyedAlphFinder.maximumRoutes - 1;
            for (route = 0; route <= lastRoute; route++)
            {
                string text = "";
                if (type == 0)
                {
                    if (KeyedAlphFinder.gridWidth == 5)
                    {
                        for (step = 0; step < keyLength; step++)
                        {
                            text = text + key[(int)KeyedAlphFinder.keywordRoutes25.GetValue(route, step)];
                        }
                    }
                    else
                    {
                        for (step = 0; step < keyLength; step++)
                        {
                            text = text + key[(int)KeyedAlphFinder.keywordRoutes36.GetValue(route, step)];
                        }
                    }
                }
                else
                {
                    int gridWidth = KeyedAlphFinder.gridWidth;
                    int[] positions = new int[gridWidth * gridWidth];
                    if (KeyedAlphFinder.gridWidth == 5)
                    {
                        for (step = 0; step < keyLength; step++)
                        {
                            // Inverts the route. If route[0] is 4, positions[4] becomes 0, so
                            // text[4] will be key[0].
                            positions[(int)KeyedAlphFinder.keywordRoutes25.GetValue(route, step)] = step;
                        }
                        for (step = 0; step < keyLength; step++)
                        {
                            text = text + key[positions[step]];
                        }
                    }
                    else
                    {
                        for (step = 0; step < keyLength; step++)
                        {
                            positions[(int)KeyedAlphFinder.keywordRoutes36.GetValue(route, step)] = step;
                        }
                        for (step = 0; step < keyLength; step++)
                        {
                            text = text + key[positions[step]];
                        }
                    }
                }
                int score = KeyedAlphFinder.getScore(text);
                // Strictly greater, so on a tie the earliest candidate is kept. The stored square
                // is the grid before it is read by the route, not the route reading.
                if (score > KeyedAlphFinder.bestScore)
                {
                    KeyedAlphFinder.bestScore = score;
                    KeyedAlphFinder.bestKeyedAlph = text;
                    KeyedAlphFinder.bestGridSqr = KeyedAlphFinder.setBestKeySquare(key);
                }
            }
        }

        /// <summary>
        /// Shifts the grid cyclically down by row and right by col, wrapping with modulo. With
        /// width 5, row 1 and col 2, output cell 0 takes index 5*1+2 = 7.
        /// </summary>
        private static string rotatePlayfairGrid(string keyedAlph, int row, int col)
        {
            int gridWidth = KeyedAlphFinder.gridWidth;
            int lastIndex = (gridWidth * gridWidth) - 1;
            string[] cells = new string[lastIndex + 1];
            int index = 0;
            int lastRow = KeyedAlphFinder.gridWidth - 1;
            for (int i = 0; i <= lastRow; i++)
            {
                int lastCol = KeyedAlphFinder.gridWidth - 1;
                for (int j = 0; j <= lastCol; j++)
                {
                    int sourceIndex = (KeyedAlphFinder.gridWidth * ((i + row) % KeyedAlphFinder.gridWidth)) + ((j + col) % KeyedAlphFinder.gridWidth);
                    cells[index] = keyedAlph.Substring(sourceIndex, 1);
                    index++;
                }
            }
            return string.Join("", cells);
        }

        /// <summary>
        /// Tries every cyclic shift, gridWidth squared in total, and reads each one directly along
        /// the routes.
        /// </summary>
        private static void rotatePlayfairSquare(string keyedAlph)
        {
            int lastRow = KeyedAlphFinder.gridWidth - 1;
            for (int row = 0; row <= lastRow; row++)
            {
                int lastCol = KeyedAlphFinder.gridWidth - 1;
                for (int col = 0; col <= lastCol; col++)
                {
                    KeyedAlphFinder.testRoutes(KeyedAlphFinder.rotatePlayfairGrid(keyedAlph, row, col), 0);
                }
            }
        }

        /// <summary>
        /// Returns the length of the longest stretch in which each character sorts after the one
        /// before it, ignoring case, counted in steps. For "ABXC", A→B and B→X give 2, X→C breaks
        /// the stretch, and the score is 2. An empty or one-character key scores 0.
        /// </summary>
        private static int getScore(string key)
        {
            int longestRun = 0;
            int currentRun = 0;
            int lastIndex = key.Length - 1;
            for (int i = 1; i <= lastIndex; i++)
            {
                // Compares one character with the suffix that starts one position earlier. Because
                // the characters are unique, this is greater than zero exactly when the character
                // sorts after its predecessor.
                if (string.Compare(key.Substring(i, 1), key.Substring(i - 1), true) > 0)
                {
                    currentRun++;
                }
                else
                {
                    longestRun = Math.Max(longestRun, currentRun);
                    currentRun = 0;
                }
            }
            return Math.Max(longestRun, currentRun);
        }

        /// <summary>
        /// Formats key as gridWidth rows, with a space between cells, a line break between rows and
        /// a final line break. For width 5, "ABCDE…" starts "A B C D E".
        /// </summary>
        private static string setBestKeySquare(string key)
        {
            StringBuilder builder = new StringBuilder();
            int lastIndex = key.Length - 1;
            for (int i = 0; i <= lastIndex; i++)
            {
                if ((i % KeyedAlphFinder.gridWidth) == 0)
                {
                    if (i > 0)
                    {
                        builder = builder.AppendLine();
                    }
                }
                builder = builder.Append(key.Substring(i, 1));
                if ((i % KeyedAlphFinder.gridWidth) != (KeyedAlphFinder.gridWidth - 1))
                {
                    builder = builder.Append(" ");
                }
            }
            builder = builder.AppendLine();
            return builder.ToString();
        }

        /// <summary>
        /// Builds the dialog's labels, the input box, the read-only result boxes and the buttons,
        /// and wires both button clicks.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtKeyedAlph = new TextBox();
            this.cmdFindBestKey = new Button();
            this.label2 = new Label();
            this.txtBestKey = new TextBox();
            this.txtBestSqr = new TextBox();
            this.label3 = new Label();
            this.cmdCancel = new Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            Point point = new Point(0x10, 0x18);
            this.label1.Location = point;
            this.label1.Name = "label1";
            Size size = new Size(0x6c, 13);
            this.label1.Size = size;
            this.label1.TabIndex = 0;
            this.label1.Text = "Enter keyed alphabet";
            this.txtKeyedAlph.Font = new Font("Courier New", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            point = new Point(0x10, 40);
            this.txtKeyedAlph.Location = point;
            this.txtKeyedAlph.Name = "txtKeyedAlph";
            size = new Size(0x10d, 0x15);
            this.txtKeyedAlph.Size = size;
            this.txtKeyedAlph.TabIndex = 1;
            point = new Point(0x6c, 0x106);
            this.cmdFindBestKey.Location = point;
            this.cmdFindBestKey.Name = "cmdFindBestKey";
            size = new Size(0x51, 0x1c);
            this.cmdFindBestKey.Size = size;
            this.cmdFindBestKey.TabIndex = 2;
            this.cmdFindBestKey.Text = "Find Best Key";
            this.cmdFindBestKey.UseVisualStyleBackColor = true;
            this.cmdFindBestKey.Click += new EventHandler(this.findBestKey_Click);
            this.label2.AutoSize = true;
            point = new Point(0x10, 80);
            this.label2.Location = point;
            this.label2.Name = "label2";
            size = new Size(0x6a, 13);
            this.label2.Size = size;
            this.label2.TabIndex = 3;
            this.label2.Text = "Best Keyed Alphabet";
            this.txtBestKey.BackColor = SystemColors.Info;
            this.txtBestKey.Font = new Font("Courier New", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            point = new Point(0x10, 0x5f);
            this.txtBestKey.Location = point;
            this.txtBestKey.Name = "txtBestKey";
            this.txtBestKey.ReadOnly = true;
            size = new Size(0x10d, 0x15);
            this.txtBestKey.Size = size;
            this.txtBestKey.TabIndex = 4;
            this.txtBestSqr.BackColor = SystemColors.Info;
            this.txtBestSqr.Font = new Font("Courier New", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            point = new Point(0x10, 0x93);
            this.txtBestSqr.Location = point;
            this.txtBestSqr.Multiline = true;
            this.txtBestSqr.Name = "txtBestSqr";
            this.txtBestSqr.ReadOnly = true;
            size = new Size(100, 100);
            this.txtBestSqr.Size = size;
            this.txtBestSqr.TabIndex = 5;
            this.txtBestSqr.TextAlign = HorizontalAlignment.Center;
            this.label3.AutoSize = true;
            point = new Point(13, 0x83);
            this.label3.Location = point;
            this.label3.Name = "label3";
            size = new Size(0x56, 13);
            this.label3.Size = size;
            this.label3.TabIndex = 6;
            this.label3.Text = "Best Key Square";
            point = new Point(0xcc, 0x106);
            this.cmdCancel.Location = point;
            this.cmdCancel.Name = "cmdCancel";
            size = new Size(0x51, 0x1c);
            this.cmdCancel.Size = size;
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            SizeF ef = new SizeF(6f, 13f);
            base.AutoScaleDimensions = ef;
            this.AutoScaleMode = AutoScaleMode.Font;
            size = new Size(0x12d, 0x12e);
            base.ClientSize = size;
            base.Controls.Add(this.cmdCancel);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.txtBestSqr);
            base.Controls.Add(this.txtBestKey);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.cmdFindBestKey);
            base.Controls.Add(this.txtKeyedAlph);
            base.Controls.Add(this.label1);
            this.Name = "KeyedAlphFinder";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Keyed Alphabet Finder";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void findBestKey_Click(object sender, EventArgs e)
        {
            // Trims the entry so surrounding spaces do not make the length check fail.
            findBestKeyedAlph(this.txtKeyedAlph.Text.Trim());
            this.txtBestKey.Text = KeyedAlphFinder.bestKeyedAlph;
            this.txtBestSqr.Text = KeyedAlphFinder.bestGridSqr;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        public void setbestMatchText(string bestMatch)
        {
            // Upper-cases the suggested alphabet before it is placed in the input box.
            this.txtKeyedAlph.Text = bestMatch.ToUpper();
        }

        // Fields
        private Label label1;
        public TextBox txtKeyedAlph;
        private Button cmdFindBestKey;
        private Label label2;
        private TextBox txtBestKey;
        private TextBox txtBestSqr;
        private Label label3;
        private Button cmdCancel;
        private Container components;
        /// <summary>
        /// Fields from here on are static, so every instance of this form shares one search state;
        /// gridWidth is 5 or 6.
        /// </summary>
        private static int gridWidth;
        private static int bestScore;
        /// <summary>
        /// Number of route rows testRoutes reads from the current route table.
        /// </summary>
        private static int maximumRoutes;
        /// <summary>
        /// Route tables indexed [route, step]; each entry is a cell index in the 25- or 36-cell
        /// grid.
        /// </summary>
        private static Array keywordRoutes25;
        private static Array keywordRoutes36;
        /// <summary>
        /// The route reading with the best score; bestGridSqr holds its grid formatted by
        /// setBestKeySquare.
        /// </summary>
        private static string bestKeyedAlph;
        private static string bestGridSqr;
    }
}
