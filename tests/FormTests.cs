/*
 * Shared helpers and tests for the main window. openForm opens it in its own working directory,
 * newFolder makes temporary folders, and pump handles Windows messages while waiting on a
 * condition; the other test classes call these too. The tests here check the controls and their
 * defaults, and the folder listing with its sorting, size text and extension filter. They also
 * check how MacProgressBar clamps its values and draws its fill.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The forms share the process's working directory, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalvaNor.Tests
{
    public class FormTests
    {
        // the working directory of the README's start command, with the encoder's stand-in
        internal static string stubsFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));

        // Opens the main window with a fresh temporary working directory, so the update check at
        // start finds no version.xml and logs its failure there instead of showing a MessageBox.
        internal static frmMain openForm()
        {
            // Utilities writes TalvaNor.log in the current directory, so each form gets an empty
            // folder of its own and its log is read from there.
            Environment.CurrentDirectory = newFolder();
            frmMain form = new frmMain();
            form.Show();
            // The update check runs in the Shown handler; waiting up to 10 s for the log means
            // that check has finished before the test touches the form.
            pump(() => File.Exists("TalvaNor.log"), 10);
            return form;
        }

        internal static string newFolder()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call makes a folder with
            // a new name.
            string folder = Path.Combine(Path.GetTempPath(), "talvanor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // Pumps the form's messages until done() is true or the seconds have passed.
        internal static bool pump(Func<bool> done, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Sleeping 20 ms between DoEvents calls lets the form's 250 ms timer and other queued
            // messages run without a busy loop.
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // done() is asked once more, so a condition that became true during the last sleep
            // still counts.
            return done();
        }

        [Fact]
        public void MainWindowOpensWithItsControls()
        {
            using (frmMain form = openForm())
            {
                Assert.True(form.Visible);
                // Controls are found by their Name, so a control renamed in the designer fails
                // this lookup.
                foreach (string name in new[] { "fieldFolder", "buttonBrowse", "datagridviewMovieList", "comboEncodingFormat", "comboEncodingQuality", "checkDeleteFiles", "buttonConvert", "progressBar", "fieldEncoderOutput" })
                    Assert.NotNull(form.Controls[name]);
                DataGridViewColumnCollection columns = form.datagridviewMovieList.Columns;
                // The order matters because the folder listing adds each row by position: image,
                // name, size, checkbox.
                Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { columns["StatusImage"].Index, columns["Movie"].Index, columns["MovieSize"].Index, columns["ConvertFile"].Index });
                // The constructor's SelectedIndex values 0 and 2 show as "iTunes" and "Medium".
                Assert.Equal("iTunes", form.Controls["comboEncodingFormat"].Text);
                Assert.Equal("Medium", form.Controls["comboEncodingQuality"].Text);
                Assert.NotNull(form.progressBar.Image);
                Assert.False(form.checkDeleteFiles.Checked);
            }
        }

        [Fact]
        public void FolderListsItsMoviesInNameOrder()
        {
            using (frmMain form = openForm())
            {
                string folder = newFolder();
                // Divided by 1048576.0, 1048576 bytes format as "1.0 MB" and 1572864 bytes as "1.5
                // MB".
                File.WriteAllBytes(Path.Combine(folder, "b.mkv"), new byte[1048576]);
                File.WriteAllBytes(Path.Combine(folder, "a.avi"), new byte[1572864]);
                File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a movie");

                // Setting Text raises TextChanged, which relists the grid at once without any
                // message pumping.
                form.fieldFolder.Text = folder;

                DataGridViewRowCollection rows = form.datagridviewMovieList.Rows;
                Assert.Equal(2, rows.Count);
                Assert.Equal(2, form._StepCount);
                // b.mkv was written first, yet a.avi comes first because names are sorted ignoring
                // case; notes.txt is dropped for its extension.
                Assert.Equal(new object[] { "a.avi", "1.5 MB", true }, new[] { rows[0].Cells["Movie"].Value, rows[0].Cells["MovieSize"].Value, rows[0].Cells["ConvertFile"].Value });
                Assert.Equal(new object[] { "b.mkv", "1.0 MB", true }, new[] { rows[1].Cells["Movie"].Value, rows[1].Cells["MovieSize"].Value, rows[1].Cells["ConvertFile"].Value });

                // A folder that does not exist clears the grid and lists nothing.
                form.fieldFolder.Text = Path.Combine(folder, "missing");
                Assert.Equal(0, rows.Count);
            }
        }

        [Fact]
        public void ProgressBarClampsValueAndFillsItsShare()
        {
            using (MacProgressBar bar = new MacProgressBar())
            {
                // The test expects Value to be clamped to 100, and Maximum to stay 100 when set to
                // 80.
                bar.Value = 150;
                Assert.Equal(100, bar.Value);
                bar.Maximum = 80;
                Assert.Equal(100, bar.Maximum);

                Bitmap fill = new Bitmap(8, 14);
                using (Graphics g = Graphics.FromImage(fill))
                    g.Clear(Color.Blue);
                bar.Image = fill;
                bar.BackColor = Color.White;
                bar.Width = 202;
                // At half value on a 202-pixel-wide bar, the test expects the fill image through
                // column 99 and the back color from column 100.
                bar.Value = 50;
                Bitmap drawn = new Bitmap(202, 16);
                bar.DrawToBitmap(drawn, new Rectangle(0, 0, 202, 16));
                Assert.Equal(Color.Blue.ToArgb(), drawn.GetPixel(99, 8).ToArgb());
                Assert.Equal(Color.White.ToArgb(), drawn.GetPixel(100, 8).ToArgb());
            }
        }
    }
}
