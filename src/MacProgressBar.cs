/*
 * A Windows Forms progress bar that fills its bordered area with a tiled bitmap in proportion to
 * Value over Maximum. When animation is on and a bitmap is set, a timer adds Step to a pixel
 * offset on each tick and repaints, so the texture scrolls left while the filled width stays put.
 * The control forces its own height to 16 pixels, and the border is drawn last so the fill never
 * covers it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TalvaNor
{
    public class MacProgressBar : Control
    {
        private Bitmap bmp;
        private Rectangle myClientRectangle;
        /// <summary>
        /// offset is how far, in pixels, the texture is shifted left; step is added to it on each
        /// timer tick.
        /// </summary>
        private int offset, step = 1;
        private bool animate;
        private int val = 0;
        private int timerSpeed = 100;
        private int max = 100;
        private Timer timer;
        private System.ComponentModel.IContainer components;

        private Color borderColor = Color.Black;

        public MacProgressBar()
        {
            // UserPaint with DoubleBuffer lets OnPaint draw everything itself without flicker, and
            // ResizeRedraw repaints the whole control after a resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer, true);
            InitializeComponent();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A height of 16 fits the 14-pixel fill that starts at y=1, plus the border.
            Height = 16;
            myClientRectangle = ClientRectangle;
            // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the
            // border's right and bottom edges visible.
            myClientRectangle.Width -= 1;
            myClientRectangle.Height -= 1;
            base.OnSizeChanged(e);
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public Bitmap Image
        {
            get { return bmp; }
            set
            {
                bmp = value;
                // If Animate was set to true while there was no bitmap, the timer stayed stopped;
                // it starts here once a bitmap arrives.
                if (animate && !timer.Enabled)
                    StartAnimation();
            }
        }

        public int Step
        {
            get { return step; }
            set { if (value > 0) step = value; }
        }

        public int TimerSpeed
        {
            get { return timerSpeed; }
            set
            {
                if (value > 0)
                {
                    timerSpeed = value;
                    timer.Interval = value;
                }
            }
        }
        public bool Animate
        {
            get
            {
                return animate;
            }

            set
            {
                animate = value;
                if (value)
                    StartAnimation();
                else
                    StopAnimation();
            }
        }

        public int Value
        {
            get
            {
                return val;
            }

            set
            {
                if (value > max)
                    val = max;
                else
                    val = value;
                Invalidate();
            }
        }

        public int Maximum
        {
            get
            {
                return max;
            }

            set
            {
                // Maximum is never lowered below the current value, so val/max stays at or below
                // 1.
                if (value < val)
                    max = val;
                else
                    max = value;
                Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                // The container owns the timer, so disposing it also disposes the timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);


            // timer
            //
            this.timer.Tick += new System.EventHandler(this.timer_Tick);

        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (bmp != null)
            {
                using (TextureBrush brush = new TextureBrush(bmp))
                {
                    pe.Graphics.TranslateTransform(-offset, 0);
                    // Adding offset cancels the shift, so the visible edge stays at
                    // val/max*(Width-2): with Width 102, val 50 and max 100, 50 pixels are filled
                    // whatever the offset.
                    pe.Graphics.FillRectangle(brush, 0, 1, ((float)val / max) * (Width - 2) + offset, 14);
                }
            }
            // The shift is undone so that the border is drawn in place.
            pe.Graphics.ResetTransform();
            using (Pen pen = new Pen(borderColor))
                pe.Graphics.DrawRectangle(pen, myClientRectangle);
            base.OnPaint(pe);
        }

        private void StartAnimation()
        {
            if (bmp != null)
                timer.Start();
        }

        private void StopAnimation()
        {
            timer.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            offset += step;
            Invalidate();
            // Wraps by one bitmap width, where the tile repeats, so the jump does not show.
            offset %= bmp.Width;
        }
    }
}
