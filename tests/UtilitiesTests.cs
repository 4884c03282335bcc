/*
 * Checks how Utilities reads text: both forms of HandBrakeCLI's progress line, the grid's size
 * text, and the format of a log line.
 */
using System;
using System.IO;
using Xunit;

namespace TalvaNor.Tests
{
    public class UtilitiesTests
    {
        private Utilities utilities = new Utilities();

        [Fact]
        public void ReadsBothKindsOfProgressLine()
        {
            string early = "Encoding: task 1 of 1, 43.40 %";
            // "43.40" is parsed with the invariant culture, giving 43.4 whatever the machine's
            // decimal separator.
            Assert.Equal(43.40, utilities.getProgress(early));
            // The early line has no fps or ETA part, so readValue finds no match and each getter
            // returns "".
            Assert.Equal("", utilities.getAvgSpeed(early));
            Assert.Equal("", utilities.getSpeed(early));
            Assert.Equal("", utilities.getRemainingTime(early));

            string full = "Encoding: task 1 of 1, 71.87 % (131.27 fps, avg 129.04 fps, ETA 00h00m02s)";
            Assert.Equal(71.87, utilities.getProgress(full));
            Assert.Equal("131.27 fps", utilities.getSpeed(full));
            Assert.Equal("129.04 fps", utilities.getAvgSpeed(full));
            Assert.Equal("00h00m02s", utilities.getRemainingTime(full));
        }

        [Fact]
        public void ReadsTheSizeText()
        {
            // Only the text before the first space is parsed, so "12.3 MB" gives 12.3.
            Assert.Equal(12.3, utilities.getTargetSizeValue("12.3 MB"));
        }

        [Fact]
        public void LogLineHoldsTypeMessageAndException()
        {
            // A fresh folder makes the two calls below the log's only lines.
            Environment.CurrentDirectory = FormTests.newFolder();
            utilities.addToLogfile(Utilities.logginMessageType.Error, "first", new InvalidOperationException("boom"));
            utilities.addToLogfile(Utilities.logginMessageType.Error, "second", null);
            string[] lines = File.ReadAllLines("TalvaNor.log");
            Assert.Equal(2, lines.Length);
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d Error : first : boom$", lines[0]);
            // With a null exception no " : " part is appended, so the line ends at the message.
            Assert.EndsWith("Error : second", lines[1]);
        }
    }
}
