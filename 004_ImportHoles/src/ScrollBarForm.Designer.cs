namespace ImportHoles
{
    partial class ScrollBarForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar HoleDataprogressBar;
        public bool m_bHide = false;
         CProcessValue m_dbProcessValue = null;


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
            this.components = new System.ComponentModel.Container();
            this.HoleDataprogressBar = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.Processtimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // HoleDataprogressBar
            // 
            this.HoleDataprogressBar.Location = new System.Drawing.Point(12, 12);
            this.HoleDataprogressBar.Name = "HoleDataprogressBar";
            this.HoleDataprogressBar.Size = new System.Drawing.Size(260, 23);
            this.HoleDataprogressBar.Step = 1;
            this.HoleDataprogressBar.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(104, 49);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "隐藏";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Processtimer
            // 
            this.Processtimer.Interval = 50;
            this.Processtimer.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ScrollBarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 84);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.HoleDataprogressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScrollBarForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "正在进行孔洞数据导入......";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScrollBarForm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Timer Processtimer;
    }
}
