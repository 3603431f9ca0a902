namespace Img_Conv
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.imageMenuLabel = new System.Windows.Forms.Label();
            this.imageMenu = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.fbButton = new System.Windows.Forms.Button();
            this.ldSingleImg = new System.Windows.Forms.OpenFileDialog();
            this.fillButton = new System.Windows.Forms.Button();
            this.ldBitmapFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.makeFile = new System.Windows.Forms.Button();
            this.saveMemFile = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageMenuLabel
            // 
            this.imageMenuLabel.AutoSize = true;
            this.imageMenuLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imageMenuLabel.Location = new System.Drawing.Point(163, 494);
            this.imageMenuLabel.Name = "imageMenuLabel";
            this.imageMenuLabel.Size = new System.Drawing.Size(143, 16);
            this.imageMenuLabel.TabIndex = 1;
            this.imageMenuLabel.Text = "Frame Buffer Image";
            // 
            // imageMenu
            // 
            this.imageMenu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.imageMenu.FormattingEnabled = true;
            this.imageMenu.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32"});
            this.imageMenu.Location = new System.Drawing.Point(312, 492);
            this.imageMenu.Name = "imageMenu";
            this.imageMenu.Size = new System.Drawing.Size(38, 21);
            this.imageMenu.TabIndex = 2;
            this.imageMenu.SelectedIndexChanged += new System.EventHandler(this.imageMenu_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Image = global::Img_Conv.Properties.Resources.Start;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(640, 480);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // fbButton
            // 
            this.fbButton.Enabled = false;
            this.fbButton.Location = new System.Drawing.Point(365, 489);
            this.fbButton.Name = "fbButton";
            this.fbButton.Size = new System.Drawing.Size(144, 27);
            this.fbButton.TabIndex = 3;
            this.fbButton.Text = "Load Frame Buffer Image";
            this.fbButton.UseVisualStyleBackColor = true;
            this.fbButton.Click += new System.EventHandler(this.fbButton_Click);
            // 
            // ldSingleImg
            // 
            this.ldSingleImg.DefaultExt = "bmp";
            this.ldSingleImg.Filter = "Bitmap Image|*.bmp";
            // 
            // fillButton
            // 
            this.fillButton.Location = new System.Drawing.Point(3, 489);
            this.fillButton.Name = "fillButton";
            this.fillButton.Size = new System.Drawing.Size(154, 27);
            this.fillButton.TabIndex = 4;
            this.fillButton.Text = "Fill Frame Buffer From Folder";
            this.fillButton.UseVisualStyleBackColor = true;
            this.fillButton.Click += new System.EventHandler(this.fillButton_Click);
            // 
            // ldBitmapFolder
            // 
            this.ldBitmapFolder.Description = "Select the folder containing the bitmaps.";
            // 
            // makeFile
            // 
            this.makeFile.Location = new System.Drawing.Point(524, 489);
            this.makeFile.Name = "makeFile";
            this.makeFile.Size = new System.Drawing.Size(119, 27);
            this.makeFile.TabIndex = 5;
            this.makeFile.Text = "Create Memory File";
            this.makeFile.UseVisualStyleBackColor = true;
            this.makeFile.Click += new System.EventHandler(this.makeFile_Click);
            // 
            // saveMemFile
            // 
            this.saveMemFile.FileName = "mem.txt";
            this.saveMemFile.Filter = "txt files (*.txt)|*.txt";
            this.saveMemFile.OverwritePrompt = false;
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.ClientSize = new System.Drawing.Size(645, 518);
            this.Controls.Add(this.makeFile);
            this.Controls.Add(this.fillButton);
            this.Controls.Add(this.fbButton);
            this.Controls.Add(this.imageMenu);
            this.Controls.Add(this.imageMenuLabel);
            this.Controls.Add(this.pictureBox1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(661, 556);
            this.MinimumSize = new System.Drawing.Size(661, 556);
            this.Name = "Form1";
            this.Text = "Image Converter";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.Deactivate += new System.EventHandler(this.Form1_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label imageMenuLabel;
        private System.Windows.Forms.ComboBox imageMenu;
        private System.Windows.Forms.Button fbButton;
        private System.Windows.Forms.OpenFileDialog ldSingleImg;
        private System.Windows.Forms.Button fillButton;
        private System.Windows.Forms.FolderBrowserDialog ldBitmapFolder;
        private System.Windows.Forms.Button makeFile;
        private System.Windows.Forms.SaveFileDialog saveMemFile;
    }
}
