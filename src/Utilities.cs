using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace TalvaNor
{
    /// <summary>
    /// Shared by the scanner, the converter and the processor: the error log, and the reading of
    /// HandBrakeCLI's progress lines and of the grid's size text.
    /// </summary>
    class Utilities
    {
        public enum logginMessageType { Error };

        // The log file, in the working directory.
        private string sLogFileName = "TalvaNor.log";

        /// <summary>
        /// Appends a dated line with the type, the message and, when e is not null, its message.
        /// </summary>
        public void addToLogfile(logginMessageType messageType, string message, Exception e)
        {
            string sLine = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + messageType + " : " + message;
            if (e != null)
                sLine += " : " + e.Message;
            File.AppendAllText(Path.Combine(Environment.CurrentDirectory, sLogFileName), sLine + Environment.NewLine);
        }

        // Progress lines read "Encoding: task 1 of 1, 43.40 %" and, once the encoder knows its
        // speed, "Encoding: task 1 of 1, 71.87 % (131.27 fps, avg 129.04 fps, ETA 00h00m02s)".
        public double getProgress(string text)
        {
            string sProgress = readValue(text, @", ([0-9.]+) %");
            if (sProgress == "")
                return 0;
            return double.Parse(sProgress, CultureInfo.InvariantCulture);
        }

        public string getSpeed(string text)
        {
            return readValue(text, @"\(([0-9.]+ fps)");
        }

        public string getAvgSpeed(string text)
        {
            return readValue(text, @"avg ([0-9.]+ fps)");
        }

        public string getRemainingTime(string text)
        {
            return readValue(text, @"ETA ([0-9hms]+)");
        }

        /// <summary>
        /// Reads back the MovieSize text that the folder listing writes: "12.3 MB" gives 12.3.
        /// </summary>
        public double getTargetSizeValue(string sizeText)
        {
            return double.Parse(sizeText.Substring(0, sizeText.IndexOf(" ")), CultureInfo.InvariantCulture);
        }

        // The first group of the pattern's match, or "" when the text holds no such part.
        private string readValue(string text, string pattern)
        {
            Match match = Regex.Match(text, pattern);
            return match.Success ? match.Groups[1].Value : "";
        }
    }
}
