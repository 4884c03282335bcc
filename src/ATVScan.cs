using System;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

namespace TalvaNor
{
    /// <summary>
    /// Runs the external encoder in scan mode on one file and appends the duration and resolution
    /// to the current grid row's Movie text.
    /// </summary>
    class ATVScan
    {

        // Variables to get HandBrake CLI executable and arguments
        // html doc for cli arg : http://handbrake.fr/documentation.php?title=Command+line+Arguments
        string sWorkDir = System.Environment.CurrentDirectory;
        public static frmMain _Caller;
        private static Utilities _ATVUtils = new Utilities();
        string sFileName = "HandBrakeCLI.exe";
        public string inputFolderName;
        public string inputFileName;
        

        private string[] scanOutputStream = new string[50];
        public ManualResetEvent waitHandle;

        public string movieLength = "";
        public string movieResolution = "";
        
        private delegate void SetFormCallback(bool visible);
        private delegate void SetTextCallback(string text);
        public void SetCaller(frmMain caller)
        {
            _Caller = caller;
           
        }
        /// <summary>
        /// Runs on its own thread and sets waitHandle only after setFinished returns, so the
        /// processor cannot move _CurrentStep while the row is written.
        /// </summary>
        public void StartScan()
        {
            // init the HandBrake process executable called by the script
            Process proc = new Process();
            // Required to redirect console output 
            proc.StartInfo.UseShellExecute = false;
            // Required to just execute without any opening new console or whatsoever
            proc.StartInfo.CreateNoWindow = true;
            // redirect console output to variable instead of display
            proc.StartInfo.RedirectStandardError = true;
            // make the HandBrakeCLI process run in hidden mode
            proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The path is quoted so folder or file names with spaces stay one argument.
            proc.StartInfo.Arguments = "-i \"" + inputFolderName + inputFileName + "\" -t 0";
            proc.StartInfo.WorkingDirectory = this.sWorkDir;
            // The executable is looked up in the current directory as it was when this object was
            // built.
            proc.StartInfo.FileName = sWorkDir + "\\" + sFileName;
            proc.Start();

            // Scan details come on standard error. Reading to the end before WaitForExit keeps a
            // full pipe from blocking the child.
            String scanOutput = proc.StandardError.ReadToEnd();
            proc.WaitForExit();

            // debug message
            Console.Write(scanOutput);

            // close Process
            proc.Close();

            // Display the scan results in the UI
            setFinished(scanOutput);
            if (waitHandle != null) { waitHandle.Set(); }
        }

        /// <summary>
        /// Writes to row _CurrentStep-1, so it must run while the processor still points at the
        /// scanned row.
        /// </summary>
        private void setFinished(string scanResult)
        {

            // Determine whether the Caller is called from outside of it's thread
            if (_Caller.fieldEncoderOutput.InvokeRequired)
            {
                // An empty result is dropped without marshalling.
                if (!string.IsNullOrEmpty(scanResult)) 
                    { 
                        SetTextCallback d = new SetTextCallback(setFinished);
                        _Caller.Invoke(d, new object[] { scanResult });

                }
            }
            else
            {
                // Parsing starts at the first '+', and each '+'-separated piece is tested; if
                // several pieces match, the last one wins.
                if (!string.IsNullOrEmpty(scanResult) && scanResult.IndexOf("+") >= 0)
                {
                    string sDuration = "";
                    string sResolution = "";

                    // find the duration output
                    string processResults = scanResult.Substring(scanResult.IndexOf("+"));
                    char delimiter = '+';
                    string[] substrings = processResults.Split(delimiter); 
                    // read the current movie on witch we have been asked to look for resolution.
                    string sMovieName = _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep - 1].Cells["Movie"].Value.ToString();

                    // get duration in scan lines
                    foreach (string substring in substrings)
                    {
                            if (substring.Trim().StartsWith("duration"))
                            {
                                // "duration: 01:02:03" becomes "Duration: 01:02:03".
                                sDuration = "Duration: " + substring.Trim().Replace("duration: ", "");
                            }
                            // get resolution in scan lines
                            if (substring.Trim().StartsWith("size"))
                            {
                                string movieResolution = substring.Trim().Replace("size: ", "");
                                // Keeps the text before the first comma, which must be present:
                                // "size: 1280x720, ..." gives "1280x720".
                                sResolution = "     Resolution: " + movieResolution.Substring(0, movieResolution.IndexOf(","));
                            }
                     
                    }
                    // add file resolution and length to the movie name on datagrid.
                    {
                        
                        // Gives "clip.avi    [Duration: 01:02:03     Resolution: 1280x720]". With
                        // neither piece found, "    []" is appended.
                        sMovieName = sMovieName + "    [" + sDuration + sResolution + "]";
                        // update datagrid with video resolution and time
                        _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep - 1].Cells["Movie"].Value = sMovieName;
                         _Caller.datagridviewMovieList.InvalidateCell(1, _Caller._CurrentStep - 1);                        
                        
                        
                    }
                }
                
            }
        }
    }
}
