/*
 * Two WinForms controls: a spin box whose edit text reads "None" at zero and otherwise appends a
 * minutes tag, and a panel that paints only its text over whatever lies beneath it. The panel asks
 * Windows for a transparent extended style and skips background painting. In OnPaint it measures
 * its text and places it according to TextAlign and RightToLeft. Changing Text, Font, RightToLeft
 * or TextAlign recreates the window handle, so the next paint uses the new values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    //A NumericUpDown that shows zero as "None" and other values with a
    //minutes unit tag.
    internal class NoneNumericUpDown : NumericUpDown
	{
        /// <summary>
        /// NumericUpDown calls this whenever the shown text must refresh. Decimal equality treats
        /// 0.00m as zero too, so any zero value shows "None", while a value of 15 shows "15 min".
        /// </summary>
        protected override void UpdateEditText()
        {
            if (this.Value.Equals(0m))
            {
                this.Text = "None";
            }
            else
            {
                this.Text = this.Value.ToString() + " min";
            }
        }
    }

    //Panel which draws its text transparently, useful for label overlays.
    public class TransparentPanel : Panel
    {
        /// <summary>
        /// Defaults to top-left and is read by both switches in DrawText to choose the vertical and
        /// horizontal position.
        /// </summary>
        ContentAlignment textAlign = ContentAlignment.TopLeft;

        public TransparentPanel()
        {
            TabStop = false;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var parms = base.CreateParams;
                parms.ExStyle |= 0x020; // Turn on WS_EX_TRANSPARENT
                return parms;
            }
        }

        /// <summary>
        /// Left empty so that no background fill covers what lies behind the transparent window,
        /// and only the text is drawn.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            /* Ignored */
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawText(e.Graphics);
        }
        
        void DrawText(Graphics graphics)
        {
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                // The measured size drives both offsets. y stays 0 for the top row, so in a
                // 40-pixel-high panel, 16-pixel text gets y = 12 when middle-aligned and y = 24
                // when bottom-aligned.
                SizeF size = graphics.MeasureString(Text, Font);
                float y = 0;

                switch (textAlign)
                {
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:
                        y = (Height - size.Height) / 2;
                        break;

                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:
                        y = Height - size.Height;
                        break;
                }

                float x = -1;

                switch (textAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        // Under right-to-left layout, left alignments move to the right edge and
                        // right alignments move to x = -1, while centred text ignores direction.
                        if (RightToLeft == RightToLeft.Yes)
                        {
                            x = Width - size.Width;
                        }
                        else
                        {
                            x = -1;
                        }
                        break;

                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        x = (Width - size.Width) / 2;
                        break;

                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        if (RightToLeft == RightToLeft.Yes)
                        {
                            x = -1;
                        }
                        else
                        {
                            x = Width - size.Width;
                        }
                        break;
                }

                graphics.DrawString(Text, Font, brush, x, y);
            }
        }

        /// <summary>
        /// Each setter calls RecreateHandle, so the window is rebuilt with the transparent style
        /// and repainted with the changed value.
        /// </summary>
        public override string Text { get { return base.Text; } set { base.Text = value; RecreateHandle(); } }
        public override System.Windows.Forms.RightToLeft RightToLeft { get { return base.RightToLeft; } set { base.RightToLeft = value; RecreateHandle(); } }
        public override System.Drawing.Font Font { get { return base.Font; } set { base.Font = value; RecreateHandle(); } }
        public ContentAlignment TextAlign { get { return textAlign; } set { textAlign = value; RecreateHandle(); } }
    }
}
