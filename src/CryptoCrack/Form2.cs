/*
 * Defines a read-only, monospaced, unwrapped text window filling its client area, so that tables
 * keep their column alignment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CryptoCrack
{
	/// <summary>
	/// Text window in which the cipher dialogs and tools show their tables.
	/// </summary>
	public class Form2 : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox Form2TextBox;

		public Form2()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.Form2TextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			//
			// Form2TextBox
			//
			this.Form2TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Form2TextBox.Font = new System.Drawing.Font(FontFamily.GenericMonospace, 9F);
			this.Form2TextBox.Multiline = true;
			this.Form2TextBox.Name = "Form2TextBox";
			this.Form2TextBox.ReadOnly = true;
			this.Form2TextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Form2TextBox.WordWrap = false;
			//
			// Form2
			//
			this.ClientSize = new System.Drawing.Size(400, 600);
			this.Controls.Add(this.Form2TextBox);
			this.Name = "Form2";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
