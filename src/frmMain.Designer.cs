namespace TalvaNor
{
    partial class frmMain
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
            this.components = new System.ComponentModel.Container();
            this.fieldFolder = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.datagridviewMovieList = new System.Windows.Forms.DataGridView();
            this.StatusImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.Movie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MovieSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ConvertFile = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.comboEncodingFormat = new System.Windows.Forms.ComboBox();
            this.comboEncodingQuality = new System.Windows.Forms.ComboBox();
            this.checkDeleteFiles = new System.Windows.Forms.CheckBox();
            this.buttonConvert = new System.Windows.Forms.Button();
            this.progressBar = new TalvaNor.MacProgressBar();
            this.labelFileProgress = new System.Windows.Forms.Label();
            this.fieldEncoderOutput = new System.Windows.Forms.TextBox();
            this.timerButtonState = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.datagridviewMovieList)).BeginInit();
            this.SuspendLayout();
            // 
            // fieldFolder
            // 
            this.fieldFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fieldFolder.Location = new System.Drawing.Point(12, 12);
            this.fieldFolder.Name = "fieldFolder";
            this.fieldFolder.Size = new System.Drawing.Size(590, 20);
            this.fieldFolder.TabIndex = 0;
            this.fieldFolder.TextChanged += new System.EventHandler(this.fieldFolder_TextChanged);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.Location = new System.Drawing.Point(608, 10);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(80, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // datagridviewMovieList
            // 
            this.datagridviewMovieList.AllowUserToAddRows = false;
            this.datagridviewMovieList.AllowUserToDeleteRows = false;
            this.datagridviewMovieList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.datagridviewMovieList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagridviewMovieList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.StatusImage,
            this.Movie,
            this.MovieSize,
            this.ConvertFile});
            this.datagridviewMovieList.Location = new System.Drawing.Point(12, 41);
            this.datagridviewMovieList.Name = "datagridviewMovieList";
            this.datagridviewMovieList.RowHeadersVisible = false;
            this.datagridviewMovieList.Size = new System.Drawing.Size(676, 300);
            this.datagridviewMovieList.TabIndex = 2;
            // 
            // StatusImage
            // 
            this.StatusImage.DefaultCellStyle.NullValue = null;
            this.StatusImage.HeaderText = "";
            this.StatusImage.Name = "StatusImage";
            this.StatusImage.ReadOnly = true;
            this.StatusImage.Width = 30;
            // 
            // Movie
            // 
            this.Movie.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Movie.HeaderText = "Movie";
            this.Movie.Name = "Movie";
            this.Movie.ReadOnly = true;
            // 
            // MovieSize
            // 
            this.MovieSize.HeaderText = "Size";
            this.MovieSize.Name = "MovieSize";
            this.MovieSize.ReadOnly = true;
            this.MovieSize.Width = 80;
            // 
            // ConvertFile
            // 
            this.ConvertFile.HeaderText = "Convert";
            this.ConvertFile.Name = "ConvertFile";
            this.ConvertFile.Width = 60;
            // 
            // comboEncodingFormat
            // 
            this.comboEncodingFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboEncodingFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEncodingFormat.Items.AddRange(new object[] {
            "iTunes",
            "AppleTV",
            "Iphone & iPod Touch",
            "iPod Classic"});
            this.comboEncodingFormat.Location = new System.Drawing.Point(12, 350);
            this.comboEncodingFormat.Name = "comboEncodingFormat";
            this.comboEncodingFormat.Size = new System.Drawing.Size(150, 21);
            this.comboEncodingFormat.TabIndex = 3;
            // 
            // comboEncodingQuality
            // 
            this.comboEncodingQuality.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboEncodingQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEncodingQuality.Items.AddRange(new object[] {
            "Very high",
            "High",
            "Medium",
            "Low",
            "Very Low"});
            this.comboEncodingQuality.Location = new System.Drawing.Point(168, 350);
            this.comboEncodingQuality.Name = "comboEncodingQuality";
            this.comboEncodingQuality.Size = new System.Drawing.Size(100, 21);
            this.comboEncodingQuality.TabIndex = 4;
            // 
            // checkDeleteFiles
            // 
            this.checkDeleteFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkDeleteFiles.AutoSize = true;
            this.checkDeleteFiles.Location = new System.Drawing.Point(280, 352);
            this.checkDeleteFiles.Name = "checkDeleteFiles";
            this.checkDeleteFiles.Size = new System.Drawing.Size(120, 17);
            this.checkDeleteFiles.TabIndex = 5;
            this.checkDeleteFiles.Text = "Delete source files";
            this.checkDeleteFiles.UseVisualStyleBackColor = true;
            // 
            // buttonConvert
            // 
            this.buttonConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConvert.Location = new System.Drawing.Point(608, 348);
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Size = new System.Drawing.Size(80, 23);
            this.buttonConvert.TabIndex = 6;
            this.buttonConvert.Text = "Convert";
            this.buttonConvert.UseVisualStyleBackColor = true;
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Image = global::TalvaNor.Properties.Resources.progressbar;
            this.progressBar.Location = new System.Drawing.Point(12, 382);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(560, 16);
            this.progressBar.TabIndex = 7;
            // 
            // labelFileProgress
            // 
            this.labelFileProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFileProgress.Location = new System.Drawing.Point(580, 383);
            this.labelFileProgress.Name = "labelFileProgress";
            this.labelFileProgress.Size = new System.Drawing.Size(108, 13);
            this.labelFileProgress.TabIndex = 8;
            // 
            // fieldEncoderOutput
            // 
            this.fieldEncoderOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fieldEncoderOutput.Location = new System.Drawing.Point(12, 406);
            this.fieldEncoderOutput.Name = "fieldEncoderOutput";
            this.fieldEncoderOutput.ReadOnly = true;
            this.fieldEncoderOutput.Size = new System.Drawing.Size(676, 20);
            this.fieldEncoderOutput.TabIndex = 9;
            // 
            // timerButtonState
            // 
            this.timerButtonState.Enabled = true;
            this.timerButtonState.Interval = 250;
            this.timerButtonState.Tick += new System.EventHandler(this.timerButtonState_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 438);
            this.Controls.Add(this.fieldFolder);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.datagridviewMovieList);
            this.Controls.Add(this.comboEncodingFormat);
            this.Controls.Add(this.comboEncodingQuality);
            this.Controls.Add(this.checkDeleteFiles);
            this.Controls.Add(this.buttonConvert);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelFileProgress);
            this.Controls.Add(this.fieldEncoderOutput);
            this.Name = "frmMain";
            this.Text = "TalvaNor";
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.datagridviewMovieList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.TextBox fieldFolder;
        private System.Windows.Forms.Button buttonBrowse;
        public System.Windows.Forms.DataGridView datagridviewMovieList;
        private System.Windows.Forms.DataGridViewImageColumn StatusImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn Movie;
        private System.Windows.Forms.DataGridViewTextBoxColumn MovieSize;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ConvertFile;
        private System.Windows.Forms.ComboBox comboEncodingFormat;
        private System.Windows.Forms.ComboBox comboEncodingQuality;
        public System.Windows.Forms.CheckBox checkDeleteFiles;
        private System.Windows.Forms.Button buttonConvert;
        public TalvaNor.MacProgressBar progressBar;
        private System.Windows.Forms.Label labelFileProgress;
        public System.Windows.Forms.TextBox fieldEncoderOutput;
        private System.Windows.Forms.Timer timerButtonState;
    }
}
