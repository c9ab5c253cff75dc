namespace WeltaDor
{
    partial class ShowBillFormulaForm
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.richTextBoxShowFaomula = new System.Windows.Forms.RichTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.listViewDimensionData = new System.Windows.Forms.ListView();
            this.columnHeaderIndex = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDimension = new System.Windows.Forms.ColumnHeader();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonrightbracket = new System.Windows.Forms.Button();
            this.buttonlefrbracket = new System.Windows.Forms.Button();
            this.buttonarctan = new System.Windows.Forms.Button();
            this.buttontan = new System.Windows.Forms.Button();
            this.buttonPI = new System.Windows.Forms.Button();
            this.buttonA = new System.Windows.Forms.Button();
            this.buttonarccos = new System.Windows.Forms.Button();
            this.buttoncos = new System.Windows.Forms.Button();
            this.buttonRadical = new System.Windows.Forms.Button();
            this.buttonInvolution = new System.Windows.Forms.Button();
            this.buttonarcsin = new System.Windows.Forms.Button();
            this.buttonsin = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.richTextBoxShowFaomula);
            this.groupBox1.Location = new System.Drawing.Point(3, 13);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(506, 106);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "计算式显示：";
            // 
            // richTextBoxShowFaomula
            // 
            this.richTextBoxShowFaomula.Location = new System.Drawing.Point(9, 23);
            this.richTextBoxShowFaomula.Name = "richTextBoxShowFaomula";
            this.richTextBoxShowFaomula.Size = new System.Drawing.Size(487, 76);
            this.richTextBoxShowFaomula.TabIndex = 0;
            this.richTextBoxShowFaomula.Text = "";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.listViewDimensionData);
            this.groupBox2.Location = new System.Drawing.Point(9, 142);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(223, 270);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "尺寸标注信息：";
            // 
            // listViewDimensionData
            // 
            this.listViewDimensionData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderIndex,
            this.columnHeaderDimension});
            this.listViewDimensionData.FullRowSelect = true;
            this.listViewDimensionData.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewDimensionData.Location = new System.Drawing.Point(6, 29);
            this.listViewDimensionData.Name = "listViewDimensionData";
            this.listViewDimensionData.Size = new System.Drawing.Size(202, 235);
            this.listViewDimensionData.TabIndex = 0;
            this.listViewDimensionData.UseCompatibleStateImageBehavior = false;
            this.listViewDimensionData.View = System.Windows.Forms.View.Details;
            this.listViewDimensionData.DoubleClick += new System.EventHandler(this.listViewDimensionData_DoubleClick);
            // 
            // columnHeaderIndex
            // 
            this.columnHeaderIndex.Text = "序号";
            this.columnHeaderIndex.Width = 57;
            // 
            // columnHeaderDimension
            // 
            this.columnHeaderDimension.Text = "尺寸标注";
            this.columnHeaderDimension.Width = 141;
            // 
            // groupBox3
            // 
            this.groupBox3.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.groupBox3.Controls.Add(this.buttonrightbracket);
            this.groupBox3.Controls.Add(this.buttonlefrbracket);
            this.groupBox3.Controls.Add(this.buttonarctan);
            this.groupBox3.Controls.Add(this.buttontan);
            this.groupBox3.Controls.Add(this.buttonPI);
            this.groupBox3.Controls.Add(this.buttonA);
            this.groupBox3.Controls.Add(this.buttonarccos);
            this.groupBox3.Controls.Add(this.buttoncos);
            this.groupBox3.Controls.Add(this.buttonRadical);
            this.groupBox3.Controls.Add(this.buttonInvolution);
            this.groupBox3.Controls.Add(this.buttonarcsin);
            this.groupBox3.Controls.Add(this.buttonsin);
            this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox3.Location = new System.Drawing.Point(238, 142);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(265, 270);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "键入值：";
            // 
            // buttonrightbracket
            // 
            this.buttonrightbracket.Location = new System.Drawing.Point(198, 105);
            this.buttonrightbracket.Name = "buttonrightbracket";
            this.buttonrightbracket.Size = new System.Drawing.Size(57, 32);
            this.buttonrightbracket.TabIndex = 11;
            this.buttonrightbracket.Text = ")";
            this.buttonrightbracket.UseVisualStyleBackColor = true;
            this.buttonrightbracket.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // buttonlefrbracket
            // 
            this.buttonlefrbracket.Location = new System.Drawing.Point(135, 105);
            this.buttonlefrbracket.Name = "buttonlefrbracket";
            this.buttonlefrbracket.Size = new System.Drawing.Size(57, 32);
            this.buttonlefrbracket.TabIndex = 10;
            this.buttonlefrbracket.Text = "(";
            this.buttonlefrbracket.UseVisualStyleBackColor = true;
            this.buttonlefrbracket.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // buttonarctan
            // 
            this.buttonarctan.Location = new System.Drawing.Point(72, 105);
            this.buttonarctan.Name = "buttonarctan";
            this.buttonarctan.Size = new System.Drawing.Size(57, 32);
            this.buttonarctan.TabIndex = 9;
            this.buttonarctan.Text = "arctan";
            this.buttonarctan.UseVisualStyleBackColor = true;
            this.buttonarctan.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // buttontan
            // 
            this.buttontan.Location = new System.Drawing.Point(9, 105);
            this.buttontan.Name = "buttontan";
            this.buttontan.Size = new System.Drawing.Size(57, 32);
            this.buttontan.TabIndex = 8;
            this.buttontan.Text = "tan";
            this.buttontan.UseVisualStyleBackColor = true;
            this.buttontan.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // buttonPI
            // 
            this.buttonPI.Location = new System.Drawing.Point(135, 29);
            this.buttonPI.Name = "buttonPI";
            this.buttonPI.Size = new System.Drawing.Size(57, 32);
            this.buttonPI.TabIndex = 7;
            this.buttonPI.Text = "PI";
            this.buttonPI.UseVisualStyleBackColor = true;
            this.buttonPI.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // buttonA
            // 
            this.buttonA.Location = new System.Drawing.Point(198, 29);
            this.buttonA.Name = "buttonA";
            this.buttonA.Size = new System.Drawing.Size(57, 32);
            this.buttonA.TabIndex = 6;
            this.buttonA.Text = "AC";
            this.buttonA.UseVisualStyleBackColor = true;
            this.buttonA.Click += new System.EventHandler(this.buttonA_Click);
            // 
            // buttonarccos
            // 
            this.buttonarccos.Location = new System.Drawing.Point(72, 67);
            this.buttonarccos.Name = "buttonarccos";
            this.buttonarccos.Size = new System.Drawing.Size(57, 32);
            this.buttonarccos.TabIndex = 5;
            this.buttonarccos.Text = "arccos";
            this.buttonarccos.UseVisualStyleBackColor = true;
            this.buttonarccos.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // buttoncos
            // 
            this.buttoncos.Location = new System.Drawing.Point(9, 67);
            this.buttoncos.Name = "buttoncos";
            this.buttoncos.Size = new System.Drawing.Size(57, 32);
            this.buttoncos.TabIndex = 4;
            this.buttoncos.Text = "cos";
            this.buttoncos.UseVisualStyleBackColor = true;
            this.buttoncos.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // buttonRadical
            // 
            this.buttonRadical.Location = new System.Drawing.Point(198, 67);
            this.buttonRadical.Name = "buttonRadical";
            this.buttonRadical.Size = new System.Drawing.Size(57, 32);
            this.buttonRadical.TabIndex = 3;
            this.buttonRadical.Text = "根号";
            this.buttonRadical.UseVisualStyleBackColor = true;
            this.buttonRadical.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // buttonInvolution
            // 
            this.buttonInvolution.Location = new System.Drawing.Point(135, 67);
            this.buttonInvolution.Name = "buttonInvolution";
            this.buttonInvolution.Size = new System.Drawing.Size(57, 32);
            this.buttonInvolution.TabIndex = 2;
            this.buttonInvolution.Text = "乘方";
            this.buttonInvolution.UseVisualStyleBackColor = true;
            this.buttonInvolution.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // buttonarcsin
            // 
            this.buttonarcsin.Location = new System.Drawing.Point(72, 29);
            this.buttonarcsin.Name = "buttonarcsin";
            this.buttonarcsin.Size = new System.Drawing.Size(57, 32);
            this.buttonarcsin.TabIndex = 1;
            this.buttonarcsin.Text = "arcsin";
            this.buttonarcsin.UseVisualStyleBackColor = true;
            this.buttonarcsin.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // buttonsin
            // 
            this.buttonsin.Location = new System.Drawing.Point(9, 29);
            this.buttonsin.Name = "buttonsin";
            this.buttonsin.Size = new System.Drawing.Size(57, 32);
            this.buttonsin.TabIndex = 0;
            this.buttonsin.Text = "sin";
            this.buttonsin.UseVisualStyleBackColor = true;
            this.buttonsin.Click += new System.EventHandler(this.buttonKeyValue_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Location = new System.Drawing.Point(-6, 110);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(522, 330);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 305);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(252, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "注：蓝色字体为Revit中添加的自定义尺寸标注";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(148, 447);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 28);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(284, 447);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 28);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ShowBillFormulaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 483);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox4);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowBillFormulaForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "计算式编辑";
            this.Load += new System.EventHandler(this.ShowBillFormulaForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.RichTextBox richTextBoxShowFaomula;
        private System.Windows.Forms.ListView listViewDimensionData;
        private System.Windows.Forms.ColumnHeader columnHeaderIndex;
        private System.Windows.Forms.ColumnHeader columnHeaderDimension;
        private System.Windows.Forms.Button buttonarcsin;
        private System.Windows.Forms.Button buttonsin;
        private System.Windows.Forms.Button buttonInvolution;
        private System.Windows.Forms.Button buttonRadical;
        private System.Windows.Forms.Button buttonrightbracket;
        private System.Windows.Forms.Button buttonlefrbracket;
        private System.Windows.Forms.Button buttonarctan;
        private System.Windows.Forms.Button buttontan;
        private System.Windows.Forms.Button buttonPI;
        private System.Windows.Forms.Button buttonA;
        private System.Windows.Forms.Button buttonarccos;
        private System.Windows.Forms.Button buttoncos;
        private System.Windows.Forms.Label label1;
    }
}
