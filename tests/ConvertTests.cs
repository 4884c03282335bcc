/*
 * Drives the main window end to end and checks the encoder's command line. The end-to-end test
 * builds a folder with one real clip, one fake movie and one unchecked copy of the clip. It starts
 * the batch with the Convert button and pumps messages until _ButtonDisabled rises and falls
 * again. Then it checks each row's text, its status icon and the files left on disk.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TalvaNor.Tests
{
    public class ConvertTests
    {
        private static void click(frmMain form)
        {
            ((Button)form.Controls["buttonConvert"]).PerformClick();
        }

        /// <summary>
        /// A row counts as showing the icon when its cell holds a Bitmap whose top-left pixel
        /// equals the icon's; an empty cell gives false.
        /// </summary>
        private static bool hasIcon(DataGridViewRow row, Bitmap icon)
        {
            Bitmap shown = row.Cells["StatusImage"].Value as Bitmap;
            return shown != null && shown.GetPixel(0, 0) == icon.GetPixel(0, 0);
        }

        [Fact]
        public void ConvertsCheckedMoviesAndDeletesTheirSources()
        {
            using (frmMain form = FormTests.openForm())
            {
                // a.avi: a 10 s clip of 250 frames; b.avi: a text file; c.avi: the clip, left unchecked
                string folder = FormTests.newFolder();
                // 10 s at 25 frames per second gives the 250 frames; the process is awaited so the
                // file is complete before it is copied to c.avi.
                Process ffmpeg = Process.Start("ffmpeg", "-loglevel error -f lavfi -i testsrc=duration=10:size=320x240:rate=25 -c:v mpeg4 \"" + Path.Combine(folder, "a.avi") + "\"");
                ffmpeg.WaitForExit();
                File.Copy(Path.Combine(folder, "a.avi"), Path.Combine(folder, "c.avi"));
                File.WriteAllText(Path.Combine(folder, "b.avi"), "not a movie");
                form.fieldFolder.Text = folder;
                DataGridViewRowCollection rows = form.datagridviewMovieList.Rows;
                // Rows follow the sorted names, so rows 0, 1 and 2 are a.avi, b.avi and c.avi.
                rows[2].Cells["ConvertFile"].Value = false;
                form.checkDeleteFiles.Checked = true;

                Environment.CurrentDirectory = FormTests.stubsFolder;
                // as under a debugger: a control touched off the form's thread throws
                Control.CheckForIllegalCrossThreadCalls = true;
                click(form);
                // The first wait, up to 30 s, is for the batch to start and the second, up to 300
                // s, for it to finish; with the second alone, a batch that had not yet begun would
                // already look finished.
                Assert.True(FormTests.pump(() => form._ButtonDisabled, 30));
                Assert.True(FormTests.pump(() => !form._ButtonDisabled, 300));
                Control.CheckForIllegalCrossThreadCalls = false;

                // The Movie cell is rewritten with the clip's duration and resolution and ends
                // with a status word after "µ".
                string converted = rows[0].Cells["Movie"].Value.ToString();
                Assert.StartsWith("a.avi    [Duration: 00:00:10     Resolution: 320x240]", converted);
                Assert.EndsWith("µDone", converted);
                Assert.True(hasIcon(rows[0], Properties.Resources.Process_Done));
                Assert.True(File.Exists(Path.Combine(folder, "a.mp4")));
                Assert.False(File.Exists(Path.Combine(folder, "a.avi")));

                // The text file holds no movie, so its row is expected to end in Error and no
                // b.mp4 to be written.
                Assert.EndsWith("µError", rows[1].Cells["Movie"].Value.ToString());
                Assert.True(hasIcon(rows[1], Properties.Resources.PROCESS_WRONG));
                Assert.False(File.Exists(Path.Combine(folder, "b.mp4")));

                // With ConvertFile unchecked the row gets the cancelled icon, and its source stays
                // even though deletion is on.
                Assert.True(hasIcon(rows[2], Properties.Resources.Process_Cancelled));
                Assert.True(File.Exists(Path.Combine(folder, "c.avi")));
                Assert.False(File.Exists(Path.Combine(folder, "c.mp4")));
            }
        }

        [Fact]
        public void EncoderReadsTheInputFolderAndWritesTheOutputFolder()
        {
            movieConverter converter = new movieConverter();
            converter.inputFolderName = "in\\";
            converter.outputFolderName = "out\\";
            converter.inputFileName = "a.avi";
            // The expected line names the input in the input folder and the same name with .mp4 in
            // the output folder, each path quoted; only its start is checked.
            Assert.StartsWith("-i \"in\\a.avi\" -o \"out\\a.mp4\" ", converter.encoderParams());
        }

        [Fact]
        public void EmptyGridConvertsNothing()
        {
            using (frmMain form = FormTests.openForm())
            {
                click(form);
                // The condition never holds, so this just pumps messages for one second to let any
                // started work show.
                FormTests.pump(() => false, 1);
                // With no rows DoNextProcess stays false, so the button is never disabled and the
                // window stays open.
                Assert.False(form._ButtonDisabled);
                Assert.True(form.Visible);
            }
        }
    }
}
