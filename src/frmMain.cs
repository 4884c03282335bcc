using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace TalvaNor
{
    /// <summary>
    /// Main window: the folder and its movie list, the encoding choices and the batch's progress.
    /// movieProcessor, movieConverter and ATVScan read and write its public members.
    /// </summary>
    public partial class frmMain : Form
    {
        // Batch state: _CurrentStep is the grid row being worked on, counted from 1, and
        // _CurrentStepProcess the checked file among _StepToProcess; _StepCount is the row count.
        public int _CurrentStep, _CurrentStepProcess, _StepToProcess, _StepCount;
        // DoNextProcess lets ProcessMovies run; _ButtonDisabled is set by it while the batch runs.
        public bool DoNextProcess, _ButtonDisabled;

        // Movie file types listed. .mp4 is left out: each conversion writes name.mp4 beside its
        // source, so an .mp4 source would be overwritten by its own output.
        private static string[] movieExtentions = { ".avi", ".mkv", ".mpg", ".mpeg", ".wmv", ".mov", ".flv", ".m4v", ".vob", ".ts", ".3gp", ".webm" };

        private static Utilities utilities = new Utilities();

        public frmMain()
        {
            InitializeComponent();
            // iTunes and Medium are chosen at start.
            comboEncodingFormat.SelectedIndex = 0;
            comboEncodingQuality.SelectedIndex = 2;
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            // tell of a newer version; a failed check is logged and the window goes on
            try
            {
                UpdateChecker updateChecker = new UpdateChecker();
                if (updateChecker.hasNewVersion())
                    MessageBox.Show(updateChecker.getLastVersionMessage() + "\n" + updateChecker.getLastVersionURL(), "New version");
            }
            catch (Exception ex)
            {
                utilities.addToLogfile(Utilities.logginMessageType.Error, "Error checking for a newer version ", ex);
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
            {
                // the chosen folder is listed by fieldFolder_TextChanged
                if (folderBrowser.ShowDialog() == DialogResult.OK)
                    fieldFolder.Text = folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Replaces the grid's rows with the movie files directly in fieldFolder, in name order,
        /// each checked for conversion. A missing folder leaves the grid empty.
        /// </summary>
        private void fieldFolder_TextChanged(object sender, EventArgs e)
        {
            datagridviewMovieList.Rows.Clear();
            if (Directory.Exists(fieldFolder.Text))
            {
                string[] files = Directory.GetFiles(fieldFolder.Text);
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    if (Array.IndexOf(movieExtentions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                    {
                        // "12.3 MB", read back by Utilities.getTargetSizeValue
                        string sSize = (new FileInfo(file).Length / 1048576.0).ToString("0.0", CultureInfo.InvariantCulture) + " MB";
                        datagridviewMovieList.Rows.Add(null, Path.GetFileName(file), sSize, true);
                    }
                }
            }
            _StepCount = datagridviewMovieList.Rows.Count;
        }

        private void buttonConvert_Click(object sender, EventArgs e)
        {
            _StepCount = datagridviewMovieList.Rows.Count;
            // ProcessMovies reads row 0 before it tests anything, so an empty grid is not processed.
            DoNextProcess = _StepCount > 0;
            movieProcessor processor = new movieProcessor();
            processor.encodingFormat = comboEncodingFormat.Text;
            processor.encodingQuality = comboEncodingQuality.Text;
            processor.startProgressRefreshThread(this);
        }

        /// <summary>
        /// Shows on the form's thread what ProcessMovies sets on its pool thread.
        /// </summary>
        private void timerButtonState_Tick(object sender, EventArgs e)
        {
            buttonConvert.Enabled = !_ButtonDisabled;
            if (_StepToProcess > 0)
                labelFileProgress.Text = "File " + _CurrentStepProcess + " of " + _StepToProcess;
        }
    }
}
