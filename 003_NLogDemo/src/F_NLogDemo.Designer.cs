namespace NLogDemo
{
    partial class F_NLogDemo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdLogAll = new System.Windows.Forms.Button();
            this.cmdLogException = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmdLogAll
            // 
            this.cmdLogAll.Location = new System.Drawing.Point(50, 13);
            this.cmdLogAll.Name = "cmdLogAll";
            this.cmdLogAll.Size = new System.Drawing.Size(113, 23);
            this.cmdLogAll.TabIndex = 0;
            this.cmdLogAll.Text = "Log All";
            this.cmdLogAll.UseVisualStyleBackColor = true;
            this.cmdLogAll.Click += new System.EventHandler(this.cmdLogAll_Click);
            // 
            // cmdLogException
            // 
            this.cmdLogException.Location = new System.Drawing.Point(50, 42);
            this.cmdLogException.Name = "cmdLogException";
            this.cmdLogException.Size = new System.Drawing.Size(113, 23);
            this.cmdLogException.TabIndex = 1;
            this.cmdLogException.Text = "Log Exception";
            this.cmdLogException.UseVisualStyleBackColor = true;
            this.cmdLogException.Click += new System.EventHandler(this.cmdLogException_Click);
            // 
            // F_NLogDemo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.cmdLogException);
            this.Controls.Add(this.cmdLogAll);
            this.Name = "F_NLogDemo";
            this.Text = "NLog Demo";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button cmdLogAll;
        private System.Windows.Forms.Button cmdLogException;


        #endregion
    }
}
