/*
 * Checks UpdateChecker against version.xml files in a fresh working directory. These are a copy of
 * stubs/version.xml, an edit of that copy, a file with another root element, and no file at all.
 * With no file the main window logs the failure and still opens.
 */
using System;
using System.IO;
using Xunit;

namespace TalvaNor.Tests
{
    public class UpdateCheckerTests
    {
        // stubs/version.xml, the stand-in that the README's start command reads
        private static string stubVersionFile = Path.Combine(FormTests.stubsFolder, "version.xml");

        [Fact]
        public void NewerVersionIsAnUpdateAndTheSameIsNot()
        {
            Environment.CurrentDirectory = FormTests.newFolder();
            File.Copy(stubVersionFile, "version.xml");
            Assert.True(new UpdateChecker().hasNewVersion());

            File.WriteAllText("version.xml", File.ReadAllText(stubVersionFile).Replace("9.9.0.0", "1.0.0.0"));
            Assert.False(new UpdateChecker().hasNewVersion());
        }

        [Fact]
        public void AnotherRootElementThrows()
        {
            Environment.CurrentDirectory = FormTests.newFolder();
            File.WriteAllText("version.xml", "<other><version>9.9.0.0</version></other>");
            UpdateChecker checker = new UpdateChecker();
            // Points the check at the local file, so only the root element differs; ThrowsAny also
            // accepts subclasses of ArgumentException.
            checker.versionCheckerURL = "version.xml";
            Assert.ThrowsAny<ArgumentException>(() => checker.getLastVersionNumber());
        }

        [Fact]
        public void MissingFileIsLoggedAndTheWindowOpens()
        {
            using (frmMain form = FormTests.openForm())
            {
                Assert.True(form.Visible);
                // openForm's new folder has no version.xml, so the Shown handler's catch writes
                // this line.
                Assert.Contains("Error checking for a newer version", File.ReadAllText("TalvaNor.log"));
            }
        }
    }
}
