/*
 * Draws a status indicator: a filled circle in ForeColor at the right edge, the Text property in
 * TextColor at the bottom-right, and, when BatteryLevel has a value, a "bt N%" label at the
 * top-right. Each of the three setters calls Refresh so that the control repaints at once.
 * TextColor and BatteryLevel skip the repaint when the value is unchanged, but Text repaints on
 * every assignment.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiveTo
{
    public partial class LineStatusControl : UserControl
    {
        private Color _TextColor = Color.White;
        private int? _BatteryLevel = null;

        public LineStatusControl()
        {
            InitializeComponent();
        }

        public Color TextColor
        {
            get { return this._TextColor; }
            set
            {
                if (this._TextColor != value)
                {
                    this._TextColor = value;
                    this.Refresh();
                }
            }
        }

		public override string Text {
            get { return base.Text; }
            set 
            { 
                base.Text = value;
                this.Refresh();
            }
        }

        public int? BatteryLevel
        {
            get { return this._BatteryLevel; }
            set
            {
                if (this._BatteryLevel != value)
                {
                    this._BatteryLevel = value;
                    this.Refresh();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle clientRect = this.ClientRectangle;

            // The circle's box is a square whose side equals the client height, placed flush
            // right. For example, a 100x32 client gives a 32x32 box at x=68, and Inflate(-2, -2)
            // then shrinks it to 28x28 at (70, 2).
            Rectangle ellipseRect = new Rectangle(clientRect.Width - clientRect.Height, clientRect.Y, clientRect.Height, clientRect.Height);

            ellipseRect.Inflate(-2, -2);

            // The text area gets the same 2-pixel margin but covers the whole width, so text drawn
            // at the right edge can overlap the circle.
            clientRect.Inflate(-2, -2);

            // draw ellipse
            using (var brush = new SolidBrush(this.ForeColor))
            {
                e.Graphics.FillEllipse(brush, ellipseRect);
            }

            // draw text
            using (var brush = new SolidBrush(this.TextColor))
            {
                if (!string.IsNullOrEmpty(this.Text))
                {
                    RectangleF rect = new RectangleF(clientRect.X, clientRect.Y, clientRect.Width, clientRect.Height);

                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Far;
                    // NoWrap keeps long text on one bottom line instead of wrapping it upward into
                    // the battery label's row.
                    sf.FormatFlags |= StringFormatFlags.NoWrap;

                    e.Graphics.DrawString(this.Text, this.Font, brush, rect, sf);
                    sf.Dispose();
                }

                // A null BatteryLevel hides the label entirely. A value of 75 is drawn as "bt 75%"
                // at the top-right.
                if (this.BatteryLevel.HasValue)
                {
                    RectangleF rect = new RectangleF(clientRect.X, clientRect.Y, clientRect.Width, clientRect.Height);

                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Near;

                    e.Graphics.DrawString(string.Format("bt {0}%", this.BatteryLevel.Value), this.Font, brush, rect, sf);
                    sf.Dispose();
                }
            }
        }

    }
}
