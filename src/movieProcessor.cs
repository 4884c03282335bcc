using System;
using System.Threading;
using System.Windows.Forms;


namespace TalvaNor
{
    /// <summary>
    /// Drives the batch on a pool thread: walks every grid row, scans and converts each checked row
    /// whose file exists, and sets the row's status icon. It reads and writes the form only through
    /// _Caller.
    /// </summary>
    class movieProcessor
    {
        // encoding Format, one of the value : AppleTV, Iphone & iPod Touch, iTunes, iPod Classic
        public string encodingFormat = "iTunes";
        // encoding Quality, one of the value : Very high, High, Medium, Low, Very Low
        public string encodingQuality = "Medium";
        public enum EncodingStatus { Waiting, Done, Error, Ignored };

        private Thread convertionThread;
        /// <summary>
        /// Static, so every instance shares one caller, and the last startProgressRefreshThread
        /// call wins.
        /// </summary>
        public static frmMain _Caller;
        private static Utilities utilities = new Utilities();

        // global vars
        private delegate void SetGridCallback(int row, EncodingStatus status);
        private delegate void SetTextCallback(string MovieName, string MovieSize);
        /// <summary>
        /// Queues ProcessMovies and returns at once, so the form keeps pumping messages while files
        /// convert.
        /// </summary>
        public void startProgressRefreshThread(frmMain caller)

        {
            _Caller = caller;
            try
            {
                ThreadPool.QueueUserWorkItem(ProcessMovies, null);
            }
            catch (Exception e)
            {
                utilities.addToLogfile(Utilities.logginMessageType.Error, "Error lauching queuing  the process in processpool ", e);
                throw e;
            }
            

        }

        private void _Caller_Disposed(object sender, EventArgs e)
        {
            utilities.addToLogfile(Utilities.logginMessageType.Error, "conversion aborted by user."   , null);
            convertionThread.Abort();
        }

        
        /// <summary>
        /// One file at a time: the scan and the conversion each run on their own thread, but this
        /// method blocks until that thread sets its wait handle. So only one encoder process runs
        /// at once, and _CurrentStep stays on the current row while the scan writes to it.
        /// </summary>
        public void ProcessMovies(Object stateInfo)
        {
            // Returns before the button flag is touched when DoNextProcess is false.
            if (_Caller.DoNextProcess == false) return;

            // Cleared at the end, also after an error, which the last catch logs.
            _Caller._ButtonDisabled = true;
           
            try 
            {
                _Caller._CurrentStep = 0;
                _Caller._CurrentStepProcess = 0;
                _Caller._StepToProcess = 0;
                
                // calculate the nb of file to process
                do
                { // increment the Current file to process
                    // _CurrentStep counts from 1, and rows are read at _CurrentStep-1, so it runs
                    // 1.._StepCount. The do-while runs at least once, so the grid needs at least
                    // one row.
                    _Caller._CurrentStep++;
                    // ConvertFile must hold a bool, because a null value fails the cast. With
                    // _StepCount 3 and rows 1 and 3 checked, _StepToProcess ends at 2.
                    if ((bool)_Caller.Invoke((Func<object>)delegate { return _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep-1].Cells["ConvertFile"].Value; })== true)
                    {
                        _Caller._StepToProcess++;
                    }
                } while (_Caller._CurrentStep < _Caller._StepCount);

                // initializatio of the Current file
                _Caller._CurrentStep = 0;
                // Second pass. A row whose file is missing keeps its icon unchanged; an existing
                // but unchecked row gets Ignored.
                do
                { // reinitializatio of the ProgressBar used by ATVScan
                    // Reset so that the 98 test below reflects only this file's conversion.
                    _Caller.Invoke((MethodInvoker)delegate { _Caller.progressBar.Value = 0; });
                    
                    // increment the Current file to process
                    _Caller._CurrentStep++;
                    
                    // load file info
                    string inputFileName = "";
                    string inputTargetSize = "";
                    string inputFolderName = "";
                    object convertFile = null;

                    // get the Movie Name
                    try
                    {
                        // Controls are read on the form's thread, as this method runs on a pool thread.
                        _Caller.Invoke((MethodInvoker)delegate
                        {
                            // Read before the scan appends its duration and resolution to this cell,
                            // so inputFileName is the bare file name relative to fieldFolder.
                            inputFileName = _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep-1].Cells["Movie"].Value.ToString();
                            // Kept as text and turned into a size by getTargetSizeValue below.
                            inputTargetSize = _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep-1].Cells["MovieSize"].Value.ToString();
                            inputFolderName = _Caller.fieldFolder.Text;
                            convertFile = _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep-1].Cells["ConvertFile"].Value;
                        });
                    }
                    catch (Exception e)
                    {
                        utilities.addToLogfile(Utilities.logginMessageType.Error, "Error getting file info from grid ", e);
                        throw e;
                    }
                    
                    
                    // if the file to convert exists in the specified source folder
                    if (System.IO.File.Exists(inputFolderName + "\\" + inputFileName))
                    {
                        // and if the file is checked in Gui interace (checkedForConversion combo)
                        if ((bool)convertFile == true)
                        {
                            // increment the Current file Step to process
                            _Caller._CurrentStepProcess++;
                            // update Gui icon to "Waiting"
                            UpdateGridIcon(_Caller._CurrentStep -1, EncodingStatus.Waiting);

                            // A scan or conversion error is logged here and by the inner catch,
                            // then propagates and ends the whole batch.
                            try
                            {
                                // start Scanning the file
                                try 
                                { 
                                    // each WaitHandle can only be waited on once (it is signalled and closed when the waitHandle.Set() is executed
                                    ManualResetEvent[] waitHandles = new ManualResetEvent[]
                                    {new ManualResetEvent(false)};
                                    // create a ATV Scan object to extract movie length and resolution
                                    ATVScan movieScanner = new ATVScan();
                                    // passing Caller object to ATVScan object
                                    movieScanner.waitHandle = waitHandles[0];
                                    // SetCaller writes a static field, so all scanners share this
                                    // caller.
                                    movieScanner.SetCaller(_Caller);
                                    // Needs the trailing backslash because ATVScan joins folder
                                    // and file name with no separator.
                                    movieScanner.inputFolderName = inputFolderName + "\\";
                                    movieScanner.inputFileName = inputFileName;

                                    //  starts thread to extract movie length and resolution
                                    Thread t;
                                    t = new Thread(new ThreadStart(movieScanner.StartScan));
                                    t.Start();
                                    // wait for the scan to finish
                                    WaitHandle.WaitAll(waitHandles);
                                }
                                catch (Exception e)
                                {
                                    utilities.addToLogfile(Utilities.logginMessageType.Error, "Error when Scanning the file ", e);
                                    throw e;
                                }
                                
                                // start converting movie
                                try
                                {
                                    // start Converting the file
                                    // each WaitHandle can only be waited on once (it is signalled and closed when the waitHandle.Set() is executed
                                    ManualResetEvent[] waitHandles = new ManualResetEvent[]
                                    {new ManualResetEvent(false)};
                                    // create a ATV Convertor object to Convert the movie
                                    movieConverter movieConvertor = new movieConverter();
                                    
                                    // The conversion thread sets this handle when done; WaitAll
                                    // below blocks until then.
                                    movieConvertor.waitHandle = waitHandles[0];

                                    
                                    // passing Caller object to ATVmovieConvertor object
                                    movieConvertor.SetCaller(_Caller);
                                    
                                    // set the input to process
                                    movieConvertor.inputFolderName = inputFolderName + "\\";

                                    // set the output folder (tobe changed if output is in a different folder)
                                    movieConvertor.outputFolderName = inputFolderName + "\\";
                                    
                                    // Uses the name captured before the scan, so the bracketed
                                    // suffix now in the grid cell does not reach the converter.
                                    movieConvertor.inputFileName = inputFileName;
                                    
                                    // set the Target size of the output movie
                                    movieConvertor.outputTargetSize = utilities.getTargetSizeValue(inputTargetSize);

                                    
                                    // set the encoding format 
                                    switch (encodingFormat)
                                    {
                                        // Matching is exact and case-sensitive against the combo
                                        // texts. Any other string, "iTunes" included, falls to
                                        // iTunes.
                                        case "AppleTV":
                                            movieConvertor.encodingFormat = movieConverter.EncodingFormat.AppleTV;
                                            break;
                                        case "Iphone & iPod Touch":
                                            movieConvertor.encodingFormat = movieConverter.EncodingFormat.IphoneiPodTouch;
                                            break;
                                        case "iPod Classic":
                                            movieConvertor.encodingFormat = movieConverter.EncodingFormat.iPodClassic;
                                            break;
                                        default:
                                            movieConvertor.encodingFormat = movieConverter.EncodingFormat.iTunes;
                                            break;
                                    }
                                    // set the encoding quality 
                                    switch (encodingQuality)
                                    {
                                        // Same rule: any unmatched text, "Medium" included, gives
                                        // Medium.
                                        case "Very high":
                                            movieConvertor.encodingQuality = movieConverter.EncodingQuality.VeryHigh;
                                            break;
                                        case "High":
                                            movieConvertor.encodingQuality = movieConverter.EncodingQuality.High;
                                            break;
                                        case "Low":
                                            movieConvertor.encodingQuality = movieConverter.EncodingQuality.Low;
                                            break;
                                        case "Very Low":
                                            movieConvertor.encodingQuality = movieConverter.EncodingQuality.VeryLow;
                                            break;
                                        default:
                                            movieConvertor.encodingQuality = movieConverter.EncodingQuality.Medium;
                                            break;
                                    }

                                    // start a thread to convert the procerss
                                    Thread t;
                                    t = new Thread(new ThreadStart(movieConvertor.StartConvertion));
                                    t.Start();

                                    // wait for the ATV conversion to finish
                                    WaitHandle.WaitAll(waitHandles);
                                }
                                catch (Exception e)
                                {
                                    utilities.addToLogfile(Utilities.logginMessageType.Error, "Error when  Converting the file ", e);
                                    throw e;
                                }
                                
                                // set the state of the StatusIcon to Done if the progressbar reachs 98+
                                if (_Caller.progressBar.Value >= 98 )
                                {
                                    // Progress is the only success signal checked. The bar is then
                                    // forced to 100, and the source is deleted only on this
                                    // branch.
                                    UpdateGridIcon(_Caller._CurrentStep -1, EncodingStatus.Done);
                                    // Set the progress to 100 %
                                    _Caller.Invoke((MethodInvoker)delegate { _Caller.progressBar.Value = 100; });

                                    // Delete Source File if it has been sucessfully encoded
                                    if ((bool)_Caller.Invoke((Func<object>)delegate { return _Caller.checkDeleteFiles.Checked; }))
                                    {

                                        // remove the source file.
                                        try
                                        {

                                            // A failed delete shows a message and the batch goes
                                            // on with the next row.
                                            System.IO.File.Delete(inputFolderName + "\\" + inputFileName);
                                        }
                                        catch
                                        {
                                            System.Windows.Forms.MessageBox.Show("Unable to Delete : " + inputFileName);

                                        }

                                    }

                                }

                                // else set it to Error
                                else
                                {UpdateGridIcon(_Caller._CurrentStep -1, EncodingStatus.Error);
                                 // Delete incomplete output file
                                 try
                                    {
                                        // "clip.avi" gives "clip", and "clip.mp4" in the same
                                        // folder is deleted. A name with no dot makes LastIndexOf
                                        // return -1, so Substring throws and the catch shows the
                                        // message.
                                        String sFileNameWithOutExtention = inputFileName.Substring(0, inputFileName.LastIndexOf(".")); // Extract the filename

                                        System.IO.File.Delete(inputFolderName + "\\" + sFileNameWithOutExtention + ".mp4");

                                    }
                                    catch
                                    {
                                        System.Windows.Forms.MessageBox.Show("Unable to Delete incomplete file ");

                                    }

                                }
                            }
                            catch (Exception e)
                            {
                                utilities.addToLogfile(Utilities.logginMessageType.Error, "Error Launchng a file conversion", e);
                                throw e;
                            }
                        }
                        // else set the state of the icon to Ignored
                        else
                        {
                            // Ignored also sets the progress bar to 100.
                            UpdateGridIcon(_Caller._CurrentStep -1, EncodingStatus.Ignored);
                        }
                    }
                } while (_Caller._CurrentStep < _Caller._StepCount);
            }
            catch(Exception e)
            {
                utilities.addToLogfile(Utilities.logginMessageType.Error, "Error Looping all file for conversion ", e);
            }
            _Caller._ButtonDisabled = false;
        }

        /// <summary>
        /// Marshals to the form's thread with Invoke, which is synchronous, so the worker waits
        /// until the icon is set. InvokeRequired is tested on fieldEncoderOutput, which belongs to
        /// the same form.
        /// </summary>
        private static void UpdateGridIcon(int row, EncodingStatus status)
        {
            // Determine whether the Caller is called from outside of it's thread
            if (_Caller.fieldEncoderOutput.InvokeRequired)
            {
                SetGridCallback d = new SetGridCallback(UpdateGridIcon);
                _Caller.Invoke(d, new object[] { row, status });
                return;
            }
            else
            {
                switch (status)
                {
                           
                    case EncodingStatus.Done:
                    {
                                _Caller.datagridviewMovieList.Rows[row].Cells["StatusImage"].Value = TalvaNor.Properties.Resources.Process_Done;
                                 // Column 0 must be StatusImage for the invalidated cell to match.
                                 _Caller.datagridviewMovieList.InvalidateCell(0, row);

                                break;
                    }
                    case EncodingStatus.Waiting:
                    {
                        _Caller.datagridviewMovieList.Rows[row].Cells["StatusImage"].Value = TalvaNor.Properties.Resources.run;
                        _Caller.datagridviewMovieList.InvalidateCell(0, row);

                        break;
                    }
                    case EncodingStatus.Error:
                    {
                        _Caller.datagridviewMovieList.Rows[row].Cells["StatusImage"].Value = TalvaNor.Properties.Resources.PROCESS_WRONG;
                        _Caller.datagridviewMovieList.InvalidateCell(0, row);                        
                        // Uses _CurrentStep-1 rather than row; every call in this class passes row
                        // as _CurrentStep-1, so the two are the same row.
                        String sMovieName = _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep - 1].Cells["Movie"].Value.ToString();
                        // filter resolution and lenght if it is still here
                        if (sMovieName.IndexOf("µ") > 0) 
                        { 
                            // Text from the first µ on is dropped before µError is appended, so
                            // repeated errors do not stack: "aµError" stays "aµError". A µ at
                            // index 0 is not stripped, because the test is > 0.
                            sMovieName = sMovieName.Substring(0,sMovieName.IndexOf("µ")); 
                        }
                        sMovieName = sMovieName + "µError";
                        _Caller.datagridviewMovieList.Rows[_Caller._CurrentStep - 1].Cells["Movie"].Value = sMovieName;
                        // Column 1 must be Movie.
                        _Caller.datagridviewMovieList.InvalidateCell(1, _Caller._CurrentStep - 1);                        
                        break;
                    }

                    case EncodingStatus.Ignored:
                    {
                        // progress bar set to 100% , in case of skip a file to reset ETA
                        _Caller.progressBar.Value = 100;
                        _Caller.datagridviewMovieList.Rows[row].Cells["StatusImage"].Value = TalvaNor.Properties.Resources.Process_Cancelled;
                        _Caller.datagridviewMovieList.InvalidateCell(0, row);                        
                        break;
                    }
                }
            }
            _Caller.progressBar.Invalidate();
            // Refresh repaints at once instead of waiting for the message loop.
            _Caller.Refresh();

        }
    }
}
