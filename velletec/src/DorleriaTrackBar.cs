/*
 * Draws a horizontal range selector with two draggable trackers that set a lower and an upper
 * score on an integer scale. Painting and mouse handling share one partition width, Width /
 * tickCount, and score s sits at s times that width. MouseDown stores which tracker, if any, is
 * under the cursor in movingMode. MouseMove converts the cursor x to a score and assigns MinScore
 * or MaxScore, whose setters raise ValueChanged and repaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;


namespace velletec
{
    partial class DorleriaTrackBar : UserControl
    {
        MovingMode movingMode;
        int minValue;
        /// <summary>
        /// tickCount starts equal to maxValue, and the MaxValue setter keeps the two equal, so the
        /// scale divides Width into MaxValue partitions.
        /// </summary>
        int maxValue = 10;
        int minScore = 3;
        int maxScore = 7;
        int tickCount = 10;
        int tickNumberSpace = 10;
        int trackerSize = 30;

        public int MinValue
        {
            get => minValue;
            set
            {
                minValue = value;
                Invalidate();
            }
        }
        public int MaxValue
        {
            get => maxValue;
            set
            {
                maxValue = value;
                tickCount = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Each assignment of either score raises ValueChanged with null EventArgs, even when the
        /// value is unchanged, for example while a drag is held past a limit.
        /// </summary>
        public int MinScore
        {
            get => minScore;
            set
            {
                minScore = value;

                if (ValueChanged != null)
                {
                    ValueChanged(this, null);
                }
                Invalidate();
            }
        }
        public int MaxScore
        {
            get => maxScore;
            set
            {
                maxScore = value;

                if (ValueChanged != null)
                {
                    ValueChanged(this, null);
                }
                Invalidate();
            }
        }

        public event EventHandler ValueChanged;

        public DorleriaTrackBar()
        {
            InitializeComponent();
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            Paint += DorleriaTrackBar_Paint;
            MouseDown += DorleriaTrackBar_MouseDown;
            MouseMove += DorleriaTrackBar_MouseMove;
        }

        private void DorleriaTrackBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Integer division truncates. With Width 305 and tickCount 10 the partition is 30, so
            // MinScore 3 paints at x 90 and MaxScore 7 at x 210, and the last 5 pixels lie beyond
            // the scale.
            int minPoint = minScore * (Width / tickCount);
            int maxPoint = maxScore * (Width / tickCount);
            // draw line
            DrawLine(e.Graphics, minPoint, maxPoint);
            DrawTickLines(e.Graphics);

            DrawNumbers(e.Graphics);

            // draw tracking bar
            Rectangle rectMin = new Rectangle(minPoint - trackerSize / 2, ClientRectangle.Height / 2 - trackerSize / 2, trackerSize, trackerSize);
            // These rectangles must match the hit-test rectangles in DorleriaTrackBar_MouseDown.
            DrawTracker(e.Graphics, rectMin);

            Rectangle rectMax = new Rectangle(maxPoint - trackerSize / 2, ClientRectangle.Height / 2 - trackerSize / 2, trackerSize, trackerSize);
            DrawTracker(e.Graphics, rectMax);
        }

        private void DrawLine(Graphics g, int minPoint, int maxPoint)
        {
            int penSize = 6;

            // When disabled, the control draws one grey line. When enabled, the line is blue up to
            // maxPoint and red from maxPoint to the right edge.
            if (Enabled == false)
            {
                using (Pen pen = new Pen(DORLERIAStyle.DarkGrey, penSize))
                {
                    g.DrawLine(pen,
                        this.ClientRectangle.Left, this.ClientRectangle.Height / 2,
                        this.ClientRectangle.Width, this.ClientRectangle.Height / 2);
                }
            }
            else
            {
                using (Pen blue = new Pen(DORLERIAStyle.CoolBlue, penSize))
                using (Pen red = new Pen(DORLERIAStyle.WarningRed, penSize))
                {
                    g.DrawLine(blue,
                        this.ClientRectangle.Left, ClientRectangle.Height / 2,
                        minPoint, this.ClientRectangle.Height / 2);

                    g.DrawLine(blue,
                        minPoint, this.ClientRectangle.Height / 2,
                        maxPoint, this.ClientRectangle.Height / 2);

                    g.DrawLine(red,
                        maxPoint, this.ClientRectangle.Height / 2,
                        this.ClientRectangle.Width, this.ClientRectangle.Height / 2);
                }
            }
        }

        private void DrawNumbers(Graphics g)
        {
            // Labels use a partition one pixel narrower than the ticks. With Width 300 and
            // tickCount 10, partitionWidth is 29 and label i+1 is drawn at x 13 + 29i, so labels 1
            // to 10 run from x 13 to x 274.
            int partitionWidth = Width / tickCount - 1;
            int addedFirstPoint = partitionWidth / 2 - 1;
            using (Brush brush = new SolidBrush(DORLERIAStyle.DarkGrey))
            {
                for (int i = 0; i < tickCount; i++)
                {
                    int numberToDraw = i + 1;
                    g.DrawString(numberToDraw.ToString(), DORLERIAStyle.ProductFont, brush, new Point(addedFirstPoint + partitionWidth * i, Height / 2 + tickNumberSpace));
                }
            }
        }

        private void DrawTickLines(Graphics g)
        {
            int penSize = 3;
            Pen pen = new Pen(Color.White, penSize);
            // The integer division happens before the conversion to float, so ticks fall on whole
            // multiples: 0, 30, ..., 270 for Width 300.
            float tickWidth = Width / tickCount;

            for (int i = 0; i < tickCount; i++)
            {
                g.DrawLine(pen, tickWidth * i, Height / 2 - penSize, tickWidth * i, Height / 2 + penSize);
            }
            pen.Dispose();
        }

        private void DrawTracker(Graphics g, Rectangle rect)
        {
            using (Image image = new Bitmap(Properties.Resources.Track))
            using (Bitmap bm = new Bitmap(image, trackerSize, trackerSize))
            {
                g.DrawImage(bm, rect);
            }
        }

        private void DorleriaTrackBar_MouseDown(object sender, MouseEventArgs e)
        {
            int minPoint = minScore * (Width / tickCount);
            int maxPoint = maxScore * (Width / tickCount);

            Rectangle rectMin = new Rectangle(minPoint - trackerSize / 2, ClientRectangle.Height / 2 - trackerSize / 2, trackerSize, trackerSize);
            Rectangle rectMax = new Rectangle(maxPoint - trackerSize / 2, ClientRectangle.Height / 2 - trackerSize / 2, trackerSize, trackerSize);

            Point pointClicked = new Point(e.X, e.Y);
            if (rectMin.Contains(pointClicked))
            {
                movingMode = MovingMode.MovingMin;
            }
            else if (rectMax.Contains(pointClicked))
            {
                movingMode = MovingMode.MovingMax;
            }
            else
            {
                movingMode = MovingMode.NoMove;
            }

            // Running the move logic here means a press on a tracker takes effect without any
            // movement. A press elsewhere leaves NoMove set and only causes a repaint.
            DorleriaTrackBar_MouseMove(sender, e);
        }

        private void DorleriaTrackBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            decimal partitionWidth = Width / tickCount;
            // The score rounds up. With a partition of 30, x 90 gives 3 and x 95 gives ceil(3.17)
            // = 4.
            int score = (int)Math.Ceiling(e.X / partitionWidth);

            if (movingMode == MovingMode.MovingMin)
            {
                // MinScore is clamped at MinValue and changes only while score stays below
                // MaxScore, so dragging cannot make the trackers meet. At or beyond MaxScore, the
                // previous value stays.
                if (score < MinValue)
                {
                    MinScore = MinValue;
                }
                else if (score < MaxScore)
                {
                    MinScore = score;
                }
            }
            else if (movingMode == MovingMode.MovingMax)
            {
                // This mirrors the min case: MaxScore is clamped at MaxValue and moves only to
                // scores above MinScore.
                if (score > MaxValue)
                {
                    MaxScore = MaxValue;
                }
                else if (score > MinScore)
                {
                    MaxScore = score;
                }
            }

            Invalidate();
        }
    }
}
