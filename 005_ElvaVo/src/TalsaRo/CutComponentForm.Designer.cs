namespace TalsaRo
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class CutComponentForm
    {
        /// <summary>  
        /// 必需的设计器变量。  
        /// </summary>  
        private IContainer components = null;

        private TabControl tabControlCutMode;
        private TabPage tabPageRegion;
        private TabPage tabPageAll;
        private CheckBox checkBoxBeamSlab_BCloumn;
        private CheckBox checkBoxSWallBeam_Slab;
        private CheckBox checkBoxSWall_Beam;
        private CheckBox checkBoxSColumn_Beam;
        private CheckBox checkBoxBeamSlab_BWall;
        private CheckBox checkBoxSWall_BWall;
        private CheckBox checkBoxSColumn_Slab;
        private CheckBox checkBoxColumn_Wall;
        private CheckBox checkBoxMainBeam_SecondaryBeam;
        private Panel panel1;
        private RadioButton radioButtonCurLevel;
        private RadioButton radioButtonAllLevel;
        private CheckBox checkBoxMainBeam_SecondaryBeam_Region;
        private CheckBox checkBoxBeamSlab_BCloumn_Region;
        private CheckBox checkBoxSWallBeam_Slab_Region;
        private CheckBox checkBoxSWall_Beam_Region;
        private CheckBox checkBoxSColumn_Beam_Region;
        private CheckBox checkBoxBeamSlab_BWall_Region;
        private CheckBox checkBoxSWall_BWall_Region;
        private CheckBox checkBoxSColumn_Slab_Region;
        private CheckBox checkBoxColumn_Wall_Region;
        private Button buttonRegionCut;
        private Label label1;
        private Label label2;
        private Button buttonAllCut;
        private Button buttonRegionSelect;
        private GroupBox groupBox1;
        private CheckBox checkBoxWallBeam_IndependentFoundation;
        private CheckBox checkBoxWallBeam_FoundationSlab;
        private CheckBox checkBoxIndependentFoundation_FoundationSlab;
        private CheckBox checkBoxIndependentFoundation_FoundationSlab_Region;
        private CheckBox checkBoxWallBeam_FoundationSlab_Region;
        private CheckBox checkBoxWallBeam_IndependentFoundation_Region;
        private Label label3;

        /// <summary>  
        /// 清理所有正在使用的资源。  
        /// </summary>  
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>  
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
        /// 设计器支持所需的方法 - 不要  
        /// 使用代码编辑器修改此方法的内容。  
        /// </summary>  
        private void InitializeComponent()
        {
            this.tabControlCutMode = new System.Windows.Forms.TabControl();
            this.tabPageRegion = new System.Windows.Forms.TabPage();
            this.checkBoxIndependentFoundation_FoundationSlab_Region = new System.Windows.Forms.CheckBox();
            this.checkBoxWallBeam_FoundationSlab_Region = new System.Windows.Forms.CheckBox();
            this.checkBoxWallBeam_IndependentFoundation_Region = new System.Windows.Forms.CheckBox();
            this.buttonRegionSelect = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxMainBeam_SecondaryBeam_Region = new System.Windows.Forms.CheckBox();
            this.checkBoxBeamSlab_BCloumn_Region = new System.Windows.Forms.CheckBox();
            this.checkBoxSWallBeam_Slab_Region = new System.Windows.Forms.CheckBox();
            this.checkBoxSWall_Beam_Region = new System.Windows.Forms.CheckBox();
            this.checkBoxSColumn_Beam_Region = new System.Windows.Forms.CheckBox();
            this.checkBoxBeamSlab_BWall_Region = new System.Windows.Forms.CheckBox();
            this.checkBoxSWall_BWall_Region = new System.Windows.Forms.CheckBox();
            this.checkBoxSColumn_Slab_Region = new System.Windows.Forms.CheckBox();
            this.checkBoxColumn_Wall_Region = new System.Windows.Forms.CheckBox();
            this.buttonRegionCut = new System.Windows.Forms.Button();
            this.tabPageAll = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxIndependentFoundation_FoundationSlab = new System.Windows.Forms.CheckBox();
            this.checkBoxWallBeam_FoundationSlab = new System.Windows.Forms.CheckBox();
            this.checkBoxWallBeam_IndependentFoundation = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonAllLevel = new System.Windows.Forms.RadioButton();
            this.radioButtonCurLevel = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxMainBeam_SecondaryBeam = new System.Windows.Forms.CheckBox();
            this.checkBoxBeamSlab_BCloumn = new System.Windows.Forms.CheckBox();
            this.checkBoxSWallBeam_Slab = new System.Windows.Forms.CheckBox();
            this.checkBoxSWall_Beam = new System.Windows.Forms.CheckBox();
            this.checkBoxSColumn_Beam = new System.Windows.Forms.CheckBox();
            this.checkBoxBeamSlab_BWall = new System.Windows.Forms.CheckBox();
            this.checkBoxSWall_BWall = new System.Windows.Forms.CheckBox();
            this.checkBoxSColumn_Slab = new System.Windows.Forms.CheckBox();
            this.checkBoxColumn_Wall = new System.Windows.Forms.CheckBox();
            this.buttonAllCut = new System.Windows.Forms.Button();
            this.tabControlCutMode.SuspendLayout();
            this.tabPageRegion.SuspendLayout();
            this.tabPageAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlCutMode
            // 
            this.tabControlCutMode.Controls.Add(this.tabPageRegion);
            this.tabControlCutMode.Controls.Add(this.tabPageAll);
            this.tabControlCutMode.Location = new System.Drawing.Point(5, 1);
            this.tabControlCutMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabControlCutMode.Name = "tabControlCutMode";
            this.tabControlCutMode.SelectedIndex = 0;
            this.tabControlCutMode.Size = new System.Drawing.Size(284, 331);
            this.tabControlCutMode.TabIndex = 0;
            // 
            // tabPageRegion
            // 
            this.tabPageRegion.Controls.Add(this.checkBoxIndependentFoundation_FoundationSlab_Region);
            this.tabPageRegion.Controls.Add(this.checkBoxWallBeam_FoundationSlab_Region);
            this.tabPageRegion.Controls.Add(this.checkBoxWallBeam_IndependentFoundation_Region);
            this.tabPageRegion.Controls.Add(this.buttonRegionSelect);
            this.tabPageRegion.Controls.Add(this.label2);
            this.tabPageRegion.Controls.Add(this.label1);
            this.tabPageRegion.Controls.Add(this.checkBoxMainBeam_SecondaryBeam_Region);
            this.tabPageRegion.Controls.Add(this.checkBoxBeamSlab_BCloumn_Region);
            this.tabPageRegion.Controls.Add(this.checkBoxSWallBeam_Slab_Region);
            this.tabPageRegion.Controls.Add(this.checkBoxSWall_Beam_Region);
            this.tabPageRegion.Controls.Add(this.checkBoxSColumn_Beam_Region);
            this.tabPageRegion.Controls.Add(this.checkBoxBeamSlab_BWall_Region);
            this.tabPageRegion.Controls.Add(this.checkBoxSWall_BWall_Region);
            this.tabPageRegion.Controls.Add(this.checkBoxSColumn_Slab_Region);
            this.tabPageRegion.Controls.Add(this.checkBoxColumn_Wall_Region);
            this.tabPageRegion.Controls.Add(this.buttonRegionCut);
            this.tabPageRegion.Location = new System.Drawing.Point(4, 26);
            this.tabPageRegion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPageRegion.Name = "tabPageRegion";
            this.tabPageRegion.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPageRegion.Size = new System.Drawing.Size(276, 301);
            this.tabPageRegion.TabIndex = 0;
            this.tabPageRegion.Text = "框选剪切";
            this.tabPageRegion.UseVisualStyleBackColor = true;
            // 
            // checkBoxIndependentFoundation_FoundationSlab_Region
            // 
            this.checkBoxIndependentFoundation_FoundationSlab_Region.AutoSize = true;
            this.checkBoxIndependentFoundation_FoundationSlab_Region.Checked = true;
            this.checkBoxIndependentFoundation_FoundationSlab_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIndependentFoundation_FoundationSlab_Region.Location = new System.Drawing.Point(145, 189);
            this.checkBoxIndependentFoundation_FoundationSlab_Region.Name = "checkBoxIndependentFoundation_FoundationSlab_Region";
            this.checkBoxIndependentFoundation_FoundationSlab_Region.Size = new System.Drawing.Size(111, 21);
            this.checkBoxIndependentFoundation_FoundationSlab_Region.TabIndex = 26;
            this.checkBoxIndependentFoundation_FoundationSlab_Region.Text = "独立基切基础板";
            this.checkBoxIndependentFoundation_FoundationSlab_Region.UseVisualStyleBackColor = true;
            // 
            // checkBoxWallBeam_FoundationSlab_Region
            // 
            this.checkBoxWallBeam_FoundationSlab_Region.AutoSize = true;
            this.checkBoxWallBeam_FoundationSlab_Region.Checked = true;
            this.checkBoxWallBeam_FoundationSlab_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWallBeam_FoundationSlab_Region.Location = new System.Drawing.Point(20, 189);
            this.checkBoxWallBeam_FoundationSlab_Region.Name = "checkBoxWallBeam_FoundationSlab_Region";
            this.checkBoxWallBeam_FoundationSlab_Region.Size = new System.Drawing.Size(99, 21);
            this.checkBoxWallBeam_FoundationSlab_Region.TabIndex = 25;
            this.checkBoxWallBeam_FoundationSlab_Region.Text = "条基切基础板";
            this.checkBoxWallBeam_FoundationSlab_Region.UseVisualStyleBackColor = true;
            // 
            // checkBoxWallBeam_IndependentFoundation_Region
            // 
            this.checkBoxWallBeam_IndependentFoundation_Region.AutoSize = true;
            this.checkBoxWallBeam_IndependentFoundation_Region.Checked = true;
            this.checkBoxWallBeam_IndependentFoundation_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWallBeam_IndependentFoundation_Region.Location = new System.Drawing.Point(146, 162);
            this.checkBoxWallBeam_IndependentFoundation_Region.Name = "checkBoxWallBeam_IndependentFoundation_Region";
            this.checkBoxWallBeam_IndependentFoundation_Region.Size = new System.Drawing.Size(99, 21);
            this.checkBoxWallBeam_IndependentFoundation_Region.TabIndex = 24;
            this.checkBoxWallBeam_IndependentFoundation_Region.Text = "条基切独立基";
            this.checkBoxWallBeam_IndependentFoundation_Region.UseVisualStyleBackColor = true;
            // 
            // buttonRegionSelect
            // 
            this.buttonRegionSelect.FlatAppearance.BorderSize = 0;
            this.buttonRegionSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRegionSelect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.buttonRegionSelect.Location = new System.Drawing.Point(72, 16);
            this.buttonRegionSelect.Name = "buttonRegionSelect";
            this.buttonRegionSelect.Size = new System.Drawing.Size(42, 23);
            this.buttonRegionSelect.TabIndex = 23;
            this.buttonRegionSelect.Text = "框选";
            this.buttonRegionSelect.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(115, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 17);
            this.label2.TabIndex = 22;
            this.label2.Text = "需要剪切的构件!";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 17);
            this.label1.TabIndex = 21;
            this.label1.Text = "提示：请";
            // 
            // checkBoxMainBeam_SecondaryBeam_Region
            // 
            this.checkBoxMainBeam_SecondaryBeam_Region.AutoSize = true;
            this.checkBoxMainBeam_SecondaryBeam_Region.Checked = true;
            this.checkBoxMainBeam_SecondaryBeam_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMainBeam_SecondaryBeam_Region.Location = new System.Drawing.Point(20, 162);
            this.checkBoxMainBeam_SecondaryBeam_Region.Name = "checkBoxMainBeam_SecondaryBeam_Region";
            this.checkBoxMainBeam_SecondaryBeam_Region.Size = new System.Drawing.Size(87, 21);
            this.checkBoxMainBeam_SecondaryBeam_Region.TabIndex = 20;
            this.checkBoxMainBeam_SecondaryBeam_Region.Text = "主梁切次梁";
            this.checkBoxMainBeam_SecondaryBeam_Region.UseVisualStyleBackColor = true;
            // 
            // checkBoxBeamSlab_BCloumn_Region
            // 
            this.checkBoxBeamSlab_BCloumn_Region.AutoSize = true;
            this.checkBoxBeamSlab_BCloumn_Region.Checked = true;
            this.checkBoxBeamSlab_BCloumn_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBeamSlab_BCloumn_Region.Location = new System.Drawing.Point(146, 135);
            this.checkBoxBeamSlab_BCloumn_Region.Name = "checkBoxBeamSlab_BCloumn_Region";
            this.checkBoxBeamSlab_BCloumn_Region.Size = new System.Drawing.Size(111, 21);
            this.checkBoxBeamSlab_BCloumn_Region.TabIndex = 19;
            this.checkBoxBeamSlab_BCloumn_Region.Text = "梁、板切建筑柱";
            this.checkBoxBeamSlab_BCloumn_Region.UseVisualStyleBackColor = true;
            // 
            // checkBoxSWallBeam_Slab_Region
            // 
            this.checkBoxSWallBeam_Slab_Region.AutoSize = true;
            this.checkBoxSWallBeam_Slab_Region.Checked = true;
            this.checkBoxSWallBeam_Slab_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSWallBeam_Slab_Region.Location = new System.Drawing.Point(146, 108);
            this.checkBoxSWallBeam_Slab_Region.Name = "checkBoxSWallBeam_Slab_Region";
            this.checkBoxSWallBeam_Slab_Region.Size = new System.Drawing.Size(111, 21);
            this.checkBoxSWallBeam_Slab_Region.TabIndex = 18;
            this.checkBoxSWallBeam_Slab_Region.Text = "结构墙、梁切板";
            this.checkBoxSWallBeam_Slab_Region.UseVisualStyleBackColor = true;
            // 
            // checkBoxSWall_Beam_Region
            // 
            this.checkBoxSWall_Beam_Region.AutoSize = true;
            this.checkBoxSWall_Beam_Region.Checked = true;
            this.checkBoxSWall_Beam_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSWall_Beam_Region.Location = new System.Drawing.Point(146, 81);
            this.checkBoxSWall_Beam_Region.Name = "checkBoxSWall_Beam_Region";
            this.checkBoxSWall_Beam_Region.Size = new System.Drawing.Size(87, 21);
            this.checkBoxSWall_Beam_Region.TabIndex = 17;
            this.checkBoxSWall_Beam_Region.Text = "结构墙切梁";
            this.checkBoxSWall_Beam_Region.UseVisualStyleBackColor = true;
            // 
            // checkBoxSColumn_Beam_Region
            // 
            this.checkBoxSColumn_Beam_Region.AutoSize = true;
            this.checkBoxSColumn_Beam_Region.Checked = true;
            this.checkBoxSColumn_Beam_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSColumn_Beam_Region.Location = new System.Drawing.Point(146, 54);
            this.checkBoxSColumn_Beam_Region.Name = "checkBoxSColumn_Beam_Region";
            this.checkBoxSColumn_Beam_Region.Size = new System.Drawing.Size(87, 21);
            this.checkBoxSColumn_Beam_Region.TabIndex = 16;
            this.checkBoxSColumn_Beam_Region.Text = "结构柱切梁";
            this.checkBoxSColumn_Beam_Region.UseVisualStyleBackColor = true;
            // 
            // checkBoxBeamSlab_BWall_Region
            // 
            this.checkBoxBeamSlab_BWall_Region.AutoSize = true;
            this.checkBoxBeamSlab_BWall_Region.Checked = true;
            this.checkBoxBeamSlab_BWall_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBeamSlab_BWall_Region.Location = new System.Drawing.Point(20, 135);
            this.checkBoxBeamSlab_BWall_Region.Name = "checkBoxBeamSlab_BWall_Region";
            this.checkBoxBeamSlab_BWall_Region.Size = new System.Drawing.Size(111, 21);
            this.checkBoxBeamSlab_BWall_Region.TabIndex = 15;
            this.checkBoxBeamSlab_BWall_Region.Text = "梁、板切建筑墙";
            this.checkBoxBeamSlab_BWall_Region.UseVisualStyleBackColor = true;
            // 
            // checkBoxSWall_BWall_Region
            // 
            this.checkBoxSWall_BWall_Region.AutoSize = true;
            this.checkBoxSWall_BWall_Region.Checked = true;
            this.checkBoxSWall_BWall_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSWall_BWall_Region.Location = new System.Drawing.Point(20, 108);
            this.checkBoxSWall_BWall_Region.Name = "checkBoxSWall_BWall_Region";
            this.checkBoxSWall_BWall_Region.Size = new System.Drawing.Size(111, 21);
            this.checkBoxSWall_BWall_Region.TabIndex = 14;
            this.checkBoxSWall_BWall_Region.Text = "结构墙切建筑墙";
            this.checkBoxSWall_BWall_Region.UseVisualStyleBackColor = true;
            // 
            // checkBoxSColumn_Slab_Region
            // 
            this.checkBoxSColumn_Slab_Region.AutoSize = true;
            this.checkBoxSColumn_Slab_Region.Checked = true;
            this.checkBoxSColumn_Slab_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSColumn_Slab_Region.Location = new System.Drawing.Point(20, 81);
            this.checkBoxSColumn_Slab_Region.Name = "checkBoxSColumn_Slab_Region";
            this.checkBoxSColumn_Slab_Region.Size = new System.Drawing.Size(87, 21);
            this.checkBoxSColumn_Slab_Region.TabIndex = 13;
            this.checkBoxSColumn_Slab_Region.Text = "结构柱切板";
            this.checkBoxSColumn_Slab_Region.UseVisualStyleBackColor = true;
            // 
            // checkBoxColumn_Wall_Region
            // 
            this.checkBoxColumn_Wall_Region.AutoSize = true;
            this.checkBoxColumn_Wall_Region.Checked = true;
            this.checkBoxColumn_Wall_Region.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxColumn_Wall_Region.Location = new System.Drawing.Point(20, 54);
            this.checkBoxColumn_Wall_Region.Name = "checkBoxColumn_Wall_Region";
            this.checkBoxColumn_Wall_Region.Size = new System.Drawing.Size(63, 21);
            this.checkBoxColumn_Wall_Region.TabIndex = 12;
            this.checkBoxColumn_Wall_Region.Text = "柱切墙";
            this.checkBoxColumn_Wall_Region.UseVisualStyleBackColor = true;
            // 
            // buttonRegionCut
            // 
            this.buttonRegionCut.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonRegionCut.Location = new System.Drawing.Point(88, 262);
            this.buttonRegionCut.Name = "buttonRegionCut";
            this.buttonRegionCut.Size = new System.Drawing.Size(101, 35);
            this.buttonRegionCut.TabIndex = 11;
            this.buttonRegionCut.Text = "一键剪切";
            this.buttonRegionCut.UseVisualStyleBackColor = true;
            this.buttonRegionCut.Click += new System.EventHandler(this.buttonRegionCut_Click);
            // 
            // tabPageAll
            // 
            this.tabPageAll.Controls.Add(this.label3);
            this.tabPageAll.Controls.Add(this.checkBoxIndependentFoundation_FoundationSlab);
            this.tabPageAll.Controls.Add(this.checkBoxWallBeam_FoundationSlab);
            this.tabPageAll.Controls.Add(this.checkBoxWallBeam_IndependentFoundation);
            this.tabPageAll.Controls.Add(this.panel1);
            this.tabPageAll.Controls.Add(this.groupBox1);
            this.tabPageAll.Controls.Add(this.checkBoxMainBeam_SecondaryBeam);
            this.tabPageAll.Controls.Add(this.checkBoxBeamSlab_BCloumn);
            this.tabPageAll.Controls.Add(this.checkBoxSWallBeam_Slab);
            this.tabPageAll.Controls.Add(this.checkBoxSWall_Beam);
            this.tabPageAll.Controls.Add(this.checkBoxSColumn_Beam);
            this.tabPageAll.Controls.Add(this.checkBoxBeamSlab_BWall);
            this.tabPageAll.Controls.Add(this.checkBoxSWall_BWall);
            this.tabPageAll.Controls.Add(this.checkBoxSColumn_Slab);
            this.tabPageAll.Controls.Add(this.checkBoxColumn_Wall);
            this.tabPageAll.Controls.Add(this.buttonAllCut);
            this.tabPageAll.Location = new System.Drawing.Point(4, 26);
            this.tabPageAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPageAll.Name = "tabPageAll";
            this.tabPageAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPageAll.Size = new System.Drawing.Size(276, 301);
            this.tabPageAll.TabIndex = 1;
            this.tabPageAll.Text = "全部剪切";
            this.tabPageAll.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(188, 17);
            this.label3.TabIndex = 22;
            this.label3.Text = "提示：支持整层或全部楼层剪切！";
            // 
            // checkBoxIndependentFoundation_FoundationSlab
            // 
            this.checkBoxIndependentFoundation_FoundationSlab.AutoSize = true;
            this.checkBoxIndependentFoundation_FoundationSlab.Checked = true;
            this.checkBoxIndependentFoundation_FoundationSlab.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIndependentFoundation_FoundationSlab.Location = new System.Drawing.Point(145, 189);
            this.checkBoxIndependentFoundation_FoundationSlab.Name = "checkBoxIndependentFoundation_FoundationSlab";
            this.checkBoxIndependentFoundation_FoundationSlab.Size = new System.Drawing.Size(111, 21);
            this.checkBoxIndependentFoundation_FoundationSlab.TabIndex = 15;
            this.checkBoxIndependentFoundation_FoundationSlab.Text = "独立基切基础板";
            this.checkBoxIndependentFoundation_FoundationSlab.UseVisualStyleBackColor = true;
            // 
            // checkBoxWallBeam_FoundationSlab
            // 
            this.checkBoxWallBeam_FoundationSlab.AutoSize = true;
            this.checkBoxWallBeam_FoundationSlab.Checked = true;
            this.checkBoxWallBeam_FoundationSlab.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWallBeam_FoundationSlab.Location = new System.Drawing.Point(20, 189);
            this.checkBoxWallBeam_FoundationSlab.Name = "checkBoxWallBeam_FoundationSlab";
            this.checkBoxWallBeam_FoundationSlab.Size = new System.Drawing.Size(99, 21);
            this.checkBoxWallBeam_FoundationSlab.TabIndex = 14;
            this.checkBoxWallBeam_FoundationSlab.Text = "条基切基础板";
            this.checkBoxWallBeam_FoundationSlab.UseVisualStyleBackColor = true;
            // 
            // checkBoxWallBeam_IndependentFoundation
            // 
            this.checkBoxWallBeam_IndependentFoundation.AutoSize = true;
            this.checkBoxWallBeam_IndependentFoundation.Checked = true;
            this.checkBoxWallBeam_IndependentFoundation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxWallBeam_IndependentFoundation.Location = new System.Drawing.Point(146, 162);
            this.checkBoxWallBeam_IndependentFoundation.Name = "checkBoxWallBeam_IndependentFoundation";
            this.checkBoxWallBeam_IndependentFoundation.Size = new System.Drawing.Size(99, 21);
            this.checkBoxWallBeam_IndependentFoundation.TabIndex = 13;
            this.checkBoxWallBeam_IndependentFoundation.Text = "条基切独立基";
            this.checkBoxWallBeam_IndependentFoundation.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonAllLevel);
            this.panel1.Controls.Add(this.radioButtonCurLevel);
            this.panel1.Location = new System.Drawing.Point(20, 222);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(237, 32);
            this.panel1.TabIndex = 11;
            // 
            // radioButtonAllLevel
            // 
            this.radioButtonAllLevel.AutoSize = true;
            this.radioButtonAllLevel.Checked = true;
            this.radioButtonAllLevel.Location = new System.Drawing.Point(126, 5);
            this.radioButtonAllLevel.Name = "radioButtonAllLevel";
            this.radioButtonAllLevel.Size = new System.Drawing.Size(74, 21);
            this.radioButtonAllLevel.TabIndex = 1;
            this.radioButtonAllLevel.TabStop = true;
            this.radioButtonAllLevel.Text = "全部楼层";
            this.radioButtonAllLevel.UseVisualStyleBackColor = true;
            // 
            // radioButtonCurLevel
            // 
            this.radioButtonCurLevel.AutoSize = true;
            this.radioButtonCurLevel.Location = new System.Drawing.Point(7, 5);
            this.radioButtonCurLevel.Name = "radioButtonCurLevel";
            this.radioButtonCurLevel.Size = new System.Drawing.Size(74, 21);
            this.radioButtonCurLevel.TabIndex = 0;
            this.radioButtonCurLevel.Text = "当前楼层";
            this.radioButtonCurLevel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(17, 211);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(246, 46);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            // 
            // checkBoxMainBeam_SecondaryBeam
            // 
            this.checkBoxMainBeam_SecondaryBeam.AutoSize = true;
            this.checkBoxMainBeam_SecondaryBeam.Checked = true;
            this.checkBoxMainBeam_SecondaryBeam.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMainBeam_SecondaryBeam.Location = new System.Drawing.Point(20, 162);
            this.checkBoxMainBeam_SecondaryBeam.Name = "checkBoxMainBeam_SecondaryBeam";
            this.checkBoxMainBeam_SecondaryBeam.Size = new System.Drawing.Size(87, 21);
            this.checkBoxMainBeam_SecondaryBeam.TabIndex = 10;
            this.checkBoxMainBeam_SecondaryBeam.Text = "主梁切次梁";
            this.checkBoxMainBeam_SecondaryBeam.UseVisualStyleBackColor = true;
            // 
            // checkBoxBeamSlab_BCloumn
            // 
            this.checkBoxBeamSlab_BCloumn.AutoSize = true;
            this.checkBoxBeamSlab_BCloumn.Checked = true;
            this.checkBoxBeamSlab_BCloumn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBeamSlab_BCloumn.Location = new System.Drawing.Point(146, 135);
            this.checkBoxBeamSlab_BCloumn.Name = "checkBoxBeamSlab_BCloumn";
            this.checkBoxBeamSlab_BCloumn.Size = new System.Drawing.Size(111, 21);
            this.checkBoxBeamSlab_BCloumn.TabIndex = 9;
            this.checkBoxBeamSlab_BCloumn.Text = "梁、板切建筑柱";
            this.checkBoxBeamSlab_BCloumn.UseVisualStyleBackColor = true;
            // 
            // checkBoxSWallBeam_Slab
            // 
            this.checkBoxSWallBeam_Slab.AutoSize = true;
            this.checkBoxSWallBeam_Slab.Checked = true;
            this.checkBoxSWallBeam_Slab.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSWallBeam_Slab.Location = new System.Drawing.Point(146, 108);
            this.checkBoxSWallBeam_Slab.Name = "checkBoxSWallBeam_Slab";
            this.checkBoxSWallBeam_Slab.Size = new System.Drawing.Size(111, 21);
            this.checkBoxSWallBeam_Slab.TabIndex = 8;
            this.checkBoxSWallBeam_Slab.Text = "结构墙、梁切板";
            this.checkBoxSWallBeam_Slab.UseVisualStyleBackColor = true;
            // 
            // checkBoxSWall_Beam
            // 
            this.checkBoxSWall_Beam.AutoSize = true;
            this.checkBoxSWall_Beam.Checked = true;
            this.checkBoxSWall_Beam.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSWall_Beam.Location = new System.Drawing.Point(146, 81);
            this.checkBoxSWall_Beam.Name = "checkBoxSWall_Beam";
            this.checkBoxSWall_Beam.Size = new System.Drawing.Size(87, 21);
            this.checkBoxSWall_Beam.TabIndex = 7;
            this.checkBoxSWall_Beam.Text = "结构墙切梁";
            this.checkBoxSWall_Beam.UseVisualStyleBackColor = true;
            // 
            // checkBoxSColumn_Beam
            // 
            this.checkBoxSColumn_Beam.AutoSize = true;
            this.checkBoxSColumn_Beam.Checked = true;
            this.checkBoxSColumn_Beam.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSColumn_Beam.Location = new System.Drawing.Point(146, 54);
            this.checkBoxSColumn_Beam.Name = "checkBoxSColumn_Beam";
            this.checkBoxSColumn_Beam.Size = new System.Drawing.Size(87, 21);
            this.checkBoxSColumn_Beam.TabIndex = 6;
            this.checkBoxSColumn_Beam.Text = "结构柱切梁";
            this.checkBoxSColumn_Beam.UseVisualStyleBackColor = true;
            // 
            // checkBoxBeamSlab_BWall
            // 
            this.checkBoxBeamSlab_BWall.AutoSize = true;
            this.checkBoxBeamSlab_BWall.Checked = true;
            this.checkBoxBeamSlab_BWall.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBeamSlab_BWall.Location = new System.Drawing.Point(20, 135);
            this.checkBoxBeamSlab_BWall.Name = "checkBoxBeamSlab_BWall";
            this.checkBoxBeamSlab_BWall.Size = new System.Drawing.Size(111, 21);
            this.checkBoxBeamSlab_BWall.TabIndex = 5;
            this.checkBoxBeamSlab_BWall.Text = "梁、板切建筑墙";
            this.checkBoxBeamSlab_BWall.UseVisualStyleBackColor = true;
            // 
            // checkBoxSWall_BWall
            // 
            this.checkBoxSWall_BWall.AutoSize = true;
            this.checkBoxSWall_BWall.Checked = true;
            this.checkBoxSWall_BWall.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSWall_BWall.Location = new System.Drawing.Point(20, 108);
            this.checkBoxSWall_BWall.Name = "checkBoxSWall_BWall";
            this.checkBoxSWall_BWall.Size = new System.Drawing.Size(111, 21);
            this.checkBoxSWall_BWall.TabIndex = 4;
            this.checkBoxSWall_BWall.Text = "结构墙切建筑墙";
            this.checkBoxSWall_BWall.UseVisualStyleBackColor = true;
            // 
            // checkBoxSColumn_Slab
            // 
            this.checkBoxSColumn_Slab.AutoSize = true;
            this.checkBoxSColumn_Slab.Checked = true;
            this.checkBoxSColumn_Slab.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSColumn_Slab.Location = new System.Drawing.Point(20, 81);
            this.checkBoxSColumn_Slab.Name = "checkBoxSColumn_Slab";
            this.checkBoxSColumn_Slab.Size = new System.Drawing.Size(87, 21);
            this.checkBoxSColumn_Slab.TabIndex = 3;
            this.checkBoxSColumn_Slab.Text = "结构柱切板";
            this.checkBoxSColumn_Slab.UseVisualStyleBackColor = true;
            // 
            // checkBoxColumn_Wall
            // 
            this.checkBoxColumn_Wall.AutoSize = true;
            this.checkBoxColumn_Wall.Checked = true;
            this.checkBoxColumn_Wall.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxColumn_Wall.Location = new System.Drawing.Point(20, 54);
            this.checkBoxColumn_Wall.Name = "checkBoxColumn_Wall";
            this.checkBoxColumn_Wall.Size = new System.Drawing.Size(63, 21);
            this.checkBoxColumn_Wall.TabIndex = 2;
            this.checkBoxColumn_Wall.Text = "柱切墙";
            this.checkBoxColumn_Wall.UseVisualStyleBackColor = true;
            // 
            // buttonAllCut
            // 
            this.buttonAllCut.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAllCut.Location = new System.Drawing.Point(88, 262);
            this.buttonAllCut.Name = "buttonAllCut";
            this.buttonAllCut.Size = new System.Drawing.Size(101, 35);
            this.buttonAllCut.TabIndex = 1;
            this.buttonAllCut.Text = "一键剪切";
            this.buttonAllCut.UseVisualStyleBackColor = true;
            this.buttonAllCut.Click += new System.EventHandler(this.buttonAllCut_Click);
            // 
            // CutComponentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(293, 334);
            this.Controls.Add(this.tabControlCutMode);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "CutComponentForm";
            this.ShowIcon = false;
            this.Text = "构件剪切";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CutComponentForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CutComponentForm_FormClosed);
            this.tabControlCutMode.ResumeLayout(false);
            this.tabPageRegion.ResumeLayout(false);
            this.tabPageRegion.PerformLayout();
            this.tabPageAll.ResumeLayout(false);
            this.tabPageAll.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
