namespace CryptoCrack
{
    partial class KeywordFinder : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
                
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.RadioButton optK1;
        public System.Windows.Forms.RadioButton optK3;
        public System.Windows.Forms.RadioButton optK2;
        private System.Windows.Forms.Label lblStatic;
        private System.Windows.Forms.Label lblVariable;
        public System.Windows.Forms.TextBox txtVariableText;
        public System.Windows.Forms.Button cmdOK;
        public System.Windows.Forms.Button cmdCancel;
        public System.Windows.Forms.Label lblStaticText;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.optK3 = new System.Windows.Forms.RadioButton();
            this.optK2 = new System.Windows.Forms.RadioButton();
            this.optK1 = new System.Windows.Forms.RadioButton();
            this.lblStatic = new System.Windows.Forms.Label();
            this.lblVariable = new System.Windows.Forms.Label();
            this.txtVariableText = new System.Windows.Forms.TextBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lblStaticText = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.optK3);
            this.groupBox1.Controls.Add(this.optK2);
            this.groupBox1.Controls.Add(this.optK1);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(277, 61);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Keyword Type";
            // 
            // optK3
            // 
            this.optK3.AutoSize = true;
            this.optK3.Location = new System.Drawing.Point(206, 25);
            this.optK3.Name = "optK3";
            this.optK3.Size = new System.Drawing.Size(38, 17);
            this.optK3.TabIndex = 2;
            this.optK3.TabStop = true;
            this.optK3.Text = "K3";
            this.optK3.UseVisualStyleBackColor = true;
            this.optK3.CheckedChanged += new System.EventHandler(this.optK3_CheckedChanged);
            // 
            // optK2
            // 
            this.optK2.AutoSize = true;
            this.optK2.Location = new System.Drawing.Point(127, 25);
            this.optK2.Name = "optK2";
            this.optK2.Size = new System.Drawing.Size(38, 17);
            this.optK2.TabIndex = 1;
            this.optK2.TabStop = true;
            this.optK2.Text = "K2";
            this.optK2.UseVisualStyleBackColor = true;
            this.optK2.CheckedChanged += new System.EventHandler(this.optK2_CheckedChanged);
            // 
            // optK1
            // 
            this.optK1.AutoSize = true;
            this.optK1.Location = new System.Drawing.Point(48, 25);
            this.optK1.Name = "optK1";
            this.optK1.Size = new System.Drawing.Size(38, 17);
            this.optK1.TabIndex = 0;
            this.optK1.TabStop = true;
            this.optK1.Text = "K1";
            this.optK1.UseVisualStyleBackColor = true;
            this.optK1.CheckedChanged += new System.EventHandler(this.optK1_CheckedChanged);
            // 
            // lblStatic
            // 
            this.lblStatic.AutoSize = true;
            this.lblStatic.Location = new System.Drawing.Point(15, 92);
            this.lblStatic.Name = "lblStatic";
            this.lblStatic.Size = new System.Drawing.Size(47, 13);
            this.lblStatic.TabIndex = 1;
            this.lblStatic.Text = "Plaintext";
            // 
            // lblVariable
            // 
            this.lblVariable.AutoSize = true;
            this.lblVariable.Location = new System.Drawing.Point(15, 117);
            this.lblVariable.Name = "lblVariable";
            this.lblVariable.Size = new System.Drawing.Size(54, 13);
            this.lblVariable.TabIndex = 2;
            this.lblVariable.Text = "Ciphertext";
            // 
            // txtVariableText
            // 
            this.txtVariableText.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtVariableText.Location = new System.Drawing.Point(80, 113);
            this.txtVariableText.Name = "txtVariableText";
            this.txtVariableText.Size = new System.Drawing.Size(210, 21);
            this.txtVariableText.TabIndex = 4;
            // 
            // cmdOK
            // 
            this.cmdOK.BackColor = System.Drawing.SystemColors.Control;
            this.cmdOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdOK.Location = new System.Drawing.Point(53, 158);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdOK.Size = new System.Drawing.Size(81, 33);
            this.cmdOK.TabIndex = 5;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdCancel.Location = new System.Drawing.Point(181, 158);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdCancel.Size = new System.Drawing.Size(81, 33);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // lblStaticText
            // 
            this.lblStaticText.AutoSize = true;
            this.lblStaticText.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStaticText.Location = new System.Drawing.Point(80, 91);
            this.lblStaticText.Name = "lblStaticText";
            this.lblStaticText.Size = new System.Drawing.Size(210, 15);
            this.lblStaticText.TabIndex = 7;
            this.lblStaticText.Text = "ABCDEFGHIJKLMNOPQRSTUVWXYZABC";
            // 
            // KeywordFinder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 214);
            this.Controls.Add(this.lblStaticText);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.txtVariableText);
            this.Controls.Add(this.lblVariable);
            this.Controls.Add(this.lblStatic);
            this.Controls.Add(this.groupBox1);
            this.Name = "KeywordFinder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Keyword Finder";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
