/*
 * Builds a HandBrakeCLI command line from the input and output paths plus a profile string read
 * from a configuration section chosen by format and quality, then runs the executable from the
 * current directory. Output lines arrive on another thread through OutputHandler and are
 * marshalled onto the form by setText and setFinished, which rewrite the Movie cell of the current
 * row. SetCaller must be called before StartConvertion, which blocks until the process exits and
 * then signals waitHandle.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Collections.Specialized;
using System.Threading;

namespace TalvaNor
{
    class movieConverter
    {
        public string inputFolderName;
        public string inputFileName;
        public string outputFolderName;
        public double outputTargetSize;
        /// <summary>
        /// Captured when the object is created, and used both as the working directory and as the
        /// folder HandBrakeCLI.exe is started from.
        /// </summary>
        private string sWorkDir = Environment.CurrentDirectory;
        private string sFileName = "HandBrakeCLI.exe";
        private string sArgs = "";
        public string outputFormat = "mp4";
        private string _outputFileName;

        /// <summary>
        /// Static, so every instance reports to whichever form was passed to SetCaller last.
        /// </summary>
        static private frmMain _Caller;
        static private Utilities utilities = new Utilities();

        public void SetCaller(frmMain caller)
        {
            _Caller = caller;
        }

        public string outputFileName
        {
            get
            {
                // Replaces everything from the last dot, so "clip.avi" becomes "clip.mp4". A name
                // without a dot makes LastIndexOf return -1, and Substring throws.
                _outputFileName = inputFileName.Substring(0, inputFileName.LastIndexOf(".")) + "." + outputFileExtention;
                return _outputFileName;
            }
        }

        public string outputFileExtention
        {
            get
            {
                return "mp4";
            }
        }
        private string encoderString()
        {
            string sEncoderString = "";
            string sectionName = "encoderProfile/" + encodingFormat;

            object readSection = ConfigurationManager.GetSection(sectionName);

            NameValueCollection section = readSection as NameValueCollection;
            if (readSection == null)
            {
                throw new ConfigurationErrorsException("Unable to load setting values");
            }
            // The key is the quality name, such as Medium, and the stored value is appended to the
            // command line verbatim.
            sEncoderString = section[encodingQuality.ToString()];


            return sEncoderString;
        }

        public string encoderParams()
        {
            sArgs = "";

            // Folder and file are joined directly, so a folder must end with a path separator. An
            // empty folder leaves the switch out.
            if (inputFolderName != "")
                sArgs += "-i \"" + inputFolderName + inputFileName + "\" ";

            if (outputFolderName != "")
                sArgs += "-o \"" + outputFolderName + outputFileName + "\" ";

            sArgs += encoderString();

            return sArgs;
        }

        public void StartConvertion()
        {
            Process process = new Process();

            process.StartInfo.UseShellExecute = false;
            process.StartInfo.ErrorDialog = true;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardInput = true;

            // keep this invisible
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            //setup process parms
            process.StartInfo.Arguments = encoderParams();
            process.StartInfo.WorkingDirectory = sWorkDir;
            process.StartInfo.FileName = sWorkDir + "\\" + sFileName;

            // The handler is attached before Start and BeginOutputReadLine so that no line is
            // missed. Priority can only be set once the process exists.
            process.OutputDataReceived += OutputHandler;
            process.Start();
            process.PriorityClass = ProcessPriorityClass.BelowNormal;
            process.BeginOutputReadLine();
            // Blocks until HandBrakeCLI exits, so call this off the UI thread, because the output
            // handlers Invoke onto the form and would wait for it.
            process.WaitForExit();

            process.Close();
            // The row is marked Done whatever exit code the process returned.
            setFinished("");

            if (waitHandle != null)
                waitHandle.Set();

        }

        static void OutputHandler(object sendingProcess,DataReceivedEventArgs outLine)
        {
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                Console.WriteLine(outLine.Data);
                setText(outLine.Data);
            }
        }
        private delegate void SetFormCallback(bool visible, bool estimated);
        private delegate void SetTextCallback(string text);

        private static void setText(string text)
        {
            if (_Caller.fieldEncoderOutput.InvokeRequired)
            {
                // Any exception from Invoke, for example on a disposed form, is swallowed.
                try
                {

                    SetTextCallback d = new SetTextCallback(setText);
                    _Caller.Invoke(d, new object[] { text });
                }
                catch {
                }
            }
            else
            {
                // _CurrentStep is treated as 1-based, so step 1 edits row 0.
                string name = _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep - 1].Cells["Movie"].Value.ToString();

                if (text.StartsWith("Encoding"))
                {
                    _Caller.progressBar.Value = (int)utilities.getProgress(text);
                    string sAvgSpeed = utilities.getAvgSpeed(text);
                    string sCurSpeed = utilities.getSpeed(text);
                    string sRemainingTime = utilities.getRemainingTime(text);
                    
                    // The cell holds the movie name, then µ, then a status. Stripping the old
                    // status stops updates from piling up, so "a.aviµStarting..." becomes "a.avi".
                    // A µ at index 0 is not stripped.
                    if(name.IndexOf("µ")>0)
                        name = name.Substring(0, name.IndexOf("µ"));
                    _Caller.fieldEncoderOutput.Text = text;

                    // Time and speed figures are shown only when an average speed was parsed from
                    // the line. Otherwise the status reads Starting....
                    if (sAvgSpeed != "")
                    {
                        name += "µRem. Time:" + utilities.getRemainingTime(text);
                        name += "     Curr. speed:" + sCurSpeed;
                        name += "     Avg. speed:" + sAvgSpeed;
                    }
                    else 
                    {
                        name += "µStarting...";
                    }
                }
                if (text.StartsWith("Muxing"))
                {
                    _Caller.progressBar.Value = 100;
                    name += "µMuxing";
                }
                _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep - 1].Cells["Movie"].Value = name;
                _Caller.datagridviewMovieList.InvalidateCell(1, _Caller._CurrentStep - 1);
            }
        }
        private static void setFinished(string text)
        {
            if (_Caller.fieldEncoderOutput.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(setFinished);
                _Caller.Invoke(d, new object[] { text });
            }
            else
            {
                string name = _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep - 1].Cells["Movie"].Value.ToString();
                if (name.IndexOf("µ") > 0)
                    name = name.Substring(0, name.IndexOf("µ"));
                name += "µDone";
                _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep - 1].Cells["Movie"].Value = name;
                _Caller.datagridviewMovieList.InvalidateCell(1, _Caller._CurrentStep - 1);
            }
        }

        public enum EncodingType
        {
            x264 = 1
        }
        /// <summary>
        /// Member names form the section suffix read by encoderString, for example
        /// encoderProfile/iTunes.
        /// </summary>
        public enum EncodingFormat
        {
            iTunes = 1,
            AppleTV = 2,
            IphoneiPodTouch = 3,
            iPodClassic = 4
        }

        /// <summary>
        /// Member names are the keys looked up inside the selected profile section.
        /// </summary>
        public enum EncodingQuality
        {
            VeryHigh = 1,
            High = 2,
            Medium = 3,
            Low = 4,
            VeryLow = 5
        }
        public EncodingFormat encodingFormat = EncodingFormat.iTunes;
        public EncodingQuality encodingQuality = EncodingQuality.Medium;

        /// <summary>
        /// Optional. When assigned, it is signalled after the row is marked Done, so another thread
        /// can wait for one conversion to finish.
        /// </summary>
        public ManualResetEvent waitHandle;
    }
}
