/*
 * Shows one tank as a 350 by 100 panel: a name and last-report box on the left, a tank drawing in
 * the middle, and three header, value and units rows on the right. The tank drawing has a Lime
 * fill that grows upward with the reported percentage. The constructor builds every child through
 * InitializeComponents, then names the panel from a static counter shared by all instances, which
 * RemoveTank lowers again. The owner then pushes data in through UpdateCol, UpdatePercent and
 * UpdateTimeStamp, and alarm state through UpdateAlarm and UpdateAlarmText. OnPaint reads the
 * alarm fields to draw a rounded border, filled in the alarm color while an alarm is on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MultiTankApp
{
    class VisualDataPanel : Panel
    {
        //----------------------------------------------------------------
        //                      private members
        //----------------------------------------------------------------

        private bool alarmStatus = false;
        private Label lblTName;
        private TransparentPanel lblTContent;
        private TextBox lblLastReport;
        private System.Windows.Forms.Panel panTankOut;
        private Panel panTankFill;
        /// <summary>
        /// Counter shared by every instance: the constructor uses its current value for the panel
        /// Name and the name label's Tag, then increments it, and RemoveTank decrements it.
        /// </summary>
        private static int id = 0;
        private Label value4;
        private TextBox value3;
        private TextBox value2;
        private Label col1;
        private Label col2;
        private TextBox value1;
        private Label col3;
        private Label units1;
        private Label units2;
        private Label units3;
        private Label col4;
        private TransparentPanel lblPercent;
        private Label units4;
        /// <summary>
        /// Black until UpdateAlarm supplies another color, so a new panel paints a plain black
        /// outline.
        /// </summary>
        private Color alarmColor = Color.Black;
        /// <summary>
        /// Owner that ExpandEntry forwards to; assigned once in the constructor.
        /// </summary>
        private readonly MultiTankApp app;


        //----------------------------------------------------------------
        //                      constructors
        //----------------------------------------------------------------


        public VisualDataPanel(MultiTankApp app) : this("Tank1", "Gasoline", "NA", "Level", "Volume", "Range", "in", "gal", "in",app) { }

        /// <summary>
        /// Builds the children first, then sets the panel's own properties. InitializeComponents
        /// runs before id is incremented, so the label Tag and the panel Name carry the same
        /// number: the first panel gets Name visualDataPan0 and Tag 0.
        /// </summary>
        public VisualDataPanel(string tankName, string content, string timestamp, string col1, string col2, string col3, string col1Units, string col2Units, string col3Units, MultiTankApp app)
        {
            
            InitializeComponents(tankName, content, timestamp, col1, col2, col3, col1Units, col2Units, col3Units);
            Enabled = true;
            BorderStyle = BorderStyle.None;
            Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            Name = "visualDataPan" + id;
            // The child positions set in InitializeComponents, up to x 340 for the value boxes,
            // fit inside this width.
            Size = new Size(350, 100);
            Visible = true;
            this.app = app;
            // Forces an immediate paint, so the default black outline appears without waiting for
            // the next paint.
            Refresh();

            // Incremented last, after both uses of the current value above.
            id++;
        }

        /// <summary>
        /// Builds a rounded rectangle from four corner arcs, each inside a square of side 2 *
        /// radius, and outlines it when mode is exactly "draw" or fills it for any other string.
        /// Arcs go clockwise from the top right corner, starting at 270, 0, 90 and 180 degrees with
        /// 90 degree sweeps, and the path joins each arc to the next with a straight edge. With
        /// radius 8 and a 348 by 98 box, the top right arc sits in the square from x 332 to 348 and
        /// y 0 to 16.
        /// </summary>
        private void CreateRoundRect(Graphics g, string mode, Color color, float X, float Y, float width, float height, float radius)
        {

            if (mode == "draw")
            {
                // The path and pen are disposed at the end of each call, since OnPaint creates new
                // ones on every paint.
                using (GraphicsPath gp = new GraphicsPath())
                using (Pen outline = new Pen(color))
                {
                    gp.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90);
                    gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
                    gp.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
                    gp.AddArc(X, Y, radius * 2, radius * 2, 180, 90);
                    // The top left arc ends at the top edge, so CloseFigure draws the straight top
                    // side back to the start of the first arc.
                    gp.CloseFigure();
                    g.DrawPath(outline, gp);
                }
            }
            else
            {
                using (GraphicsPath gp = new GraphicsPath())
                using (SolidBrush fill = new SolidBrush(color))
                {
                    gp.AddArc(X + width - (radius * 2), Y, radius * 2, radius * 2, 270, 90);
                    gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
                    gp.AddArc(X, Y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
                    gp.AddArc(X, Y, radius * 2, radius * 2, 180, 90);
                    gp.CloseFigure();
                    g.FillPath(fill, gp);
                }
            }
            

            
        }

        /// <summary>
        /// An initializer for all of the components used in the visual data panel UI
        /// </summary>
        private void InitializeComponents(string tankName, string content, string timestamp, string col1Text, string col2Text, string col3Text, string col1Units, string col2Units, string col3Units)
        {
            //tank number
            this.lblTName = new System.Windows.Forms.Label();
            this.lblTName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblTName.Location = new Point(10, 10);
            this.lblTName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTName.Name = "lblTName";
            this.lblTName.Size = new Size(120, 20);
            this.lblTName.Text = tankName;
            this.lblTName.Tag = id;

            //line underneath tank name
            Label lblLine = new System.Windows.Forms.Label();
            lblLine.BackColor = Color.Gray;
            lblLine.Location = new System.Drawing.Point(10, 32);
            lblLine.Name = "lblLine";
       
            lblLine.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblLine.Size = new System.Drawing.Size(110, 2);
            lblLine.Visible = true;
            

            //last report header
            Label label30 = new System.Windows.Forms.Label();
            label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label30.Location = new System.Drawing.Point(10, 40);
            label30.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(110, 20);
            label30.Text = "Last  Report";

            //last report
            lblLastReport = new System.Windows.Forms.TextBox();
            lblLastReport.BackColor = System.Drawing.Color.White;
            lblLastReport.BorderStyle = BorderStyle.Fixed3D;
            lblLastReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Placed under the header at 40 + 2 (line height) + 20 (header height) = 62, so it
            // relies on the two Size assignments above having run first.
            lblLastReport.Location = new System.Drawing.Point(10, 40 + lblLine.Height + label30.Height);
            lblLastReport.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            lblLastReport.Name = "lblLastReport";
            lblLastReport.Size = new System.Drawing.Size(110, 25);
            // ReadOnly and TabStop false make the box display-only; its text changes only through
            // UpdateTimeStamp.
            lblLastReport.ReadOnly = true;
            lblLastReport.Text = timestamp;
            lblLastReport.TabStop = false;
            


            //tank content
            this.lblTContent = new TransparentPanel();
            this.lblTContent.Font = new Font("Microsoft Sans Serif", 8.0F, FontStyle.Regular, GraphicsUnit.Point, 0);
            // Coordinates are relative to panTankOut. This position and the 20 px height must stay
            // in step with the background threshold in UpdatePercent.
            this.lblTContent.Location = new Point(4, 50);
            this.lblTContent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTContent.Name = "lblTContent";
            this.lblTContent.Size = new Size(80, 20);
            this.lblTContent.Text = content;
            lblTContent.Visible = true;

            //tank fill
            panTankFill = new System.Windows.Forms.Panel();
            panTankFill.BorderStyle = System.Windows.Forms.BorderStyle.None;
            panTankFill.BackColor = Color.Lime;
            // This starting geometry stands until the first UpdatePercent call, which sets the
            // width to the tank's width and the height from the percentage.
            panTankFill.Location = new System.Drawing.Point(0, 41);
            panTankFill.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            panTankFill.Name = "panTankFill";
            panTankFill.Size = new System.Drawing.Size(104, 81);
            panTankFill.Visible = true;

            //tank level indication
            this.lblPercent = new TransparentPanel();
            this.lblPercent.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            // Spans y 30 to 50 inside the tank, so its middle is at 40, the value UpdatePercent
            // tests to switch this panel's background.
            this.lblPercent.Location = new Point(4, 30);
            this.lblPercent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new Size(80, 20);
            this.lblPercent.Text = "0%";
            this.lblPercent.Visible = true;
            

            //tank border panel
            panTankOut = new System.Windows.Forms.Panel();
            panTankOut.BackColor = Color.White;
            panTankOut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // A control added earlier sits above controls added later, so both text panels draw
            // over the fill panel.
            panTankOut.Controls.Add(lblTContent);
            panTankOut.Controls.Add(lblPercent);
            panTankOut.Controls.Add(panTankFill);
            panTankOut.Location = new System.Drawing.Point(135, 10);
            panTankOut.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            panTankOut.Name = "panTankOut";
            // The 75 by 80 size is the basis for the fill geometry and both thresholds in
            // UpdatePercent.
            panTankOut.Size = new System.Drawing.Size(75, 80);
            

            //column 1 header
            col1 = new System.Windows.Forms.Label();
            col1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            col1.Location = new System.Drawing.Point(220, 14);
            col1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            col1.Name = "label27";
            col1.Size = new System.Drawing.Size(50, 16);
            col1.Text = col1Text;

            //value 1
            value1 = new System.Windows.Forms.TextBox();
            value1.BackColor = System.Drawing.Color.White;
            value1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            value1.Location = new System.Drawing.Point(270, 12);
            value1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            value1.Name = "lblLevel";
            value1.Size = new System.Drawing.Size(70, 25);
            value1.Text = "0";
            value1.ReadOnly = true;
            value1.TabStop = false;

            //units colum 1
            units1 = new System.Windows.Forms.Label();
            units1.BackColor = System.Drawing.Color.White;
            units1.AutoSize = true;
            units1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Overlaps the right end of value1, which spans x 270 to 340. The white background
            // makes the unit read as part of the value box.
            units1.Location = new System.Drawing.Point(318, 18);
            units1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            units1.Name = "label31";
            units1.Size = new System.Drawing.Size(15, 13);
            units1.TabStop = false;
            units1.Text = col1Units;

            //column 2 header
            col2 = new System.Windows.Forms.Label();
            col2.AutoSize = true;
            col2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            col2.Location = new System.Drawing.Point(220, 40);
            col2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            col2.Name = "label26";
            col2.Size = new System.Drawing.Size(70, 16);
            col2.Text = col2Text;

            //value 2
            value2 = new System.Windows.Forms.TextBox();
            value2.BackColor = System.Drawing.Color.White;
            value2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            value2.Location = new System.Drawing.Point(270, 38);
            value2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            value2.Name = "lblVolume";
            value2.Size = new System.Drawing.Size(70, 25);
            value2.Text = "0";
            value2.ReadOnly = true;
            value2.TabStop = false;

            //units colum 2
            units2 = new System.Windows.Forms.Label();
            units2.BackColor = System.Drawing.Color.White;
            units2.AutoSize = true;
            units2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            units2.Location = new System.Drawing.Point(318, 44);
            units2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            units2.Name = "label37";
            units2.Size = new System.Drawing.Size(15, 13);
            units2.TabStop = false;
            units2.Text = col2Units;

            //column 3 header
            col3 = new System.Windows.Forms.Label();
            col3.AutoSize = true;
            col3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            col3.Location = new System.Drawing.Point(220, 66);
            col3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            col3.Name = "label21";
            col3.Size = new System.Drawing.Size(70, 16);
            col3.Text = col3Text;

            //value 3
            value3 = new System.Windows.Forms.TextBox();
            value3.BackColor = System.Drawing.Color.White;
            value3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            value3.Location = new System.Drawing.Point(270, 64);
            value3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            value3.Name = "lblRange";
            value3.Size = new System.Drawing.Size(70, 25);
            value3.Text = "0";
            value3.ReadOnly = true;
            value3.TabStop = false;

            //units colum 3
            units3 = new System.Windows.Forms.Label();
            units3.BackColor= System.Drawing.Color.White;
            units3.AutoSize = true;
            units3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            units3.Location = new System.Drawing.Point(318, 70);
            units3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            units3.Name = "label32";
            units3.Size = new System.Drawing.Size(15, 13);
            units3.TabStop = false;
            units3.Text = col3Units;

            //col4
            col4 = new System.Windows.Forms.Label();
            col4.AutoSize = true;
            col4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            col4.Location = new System.Drawing.Point(451, 87);
            col4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            col4.Name = "label25";
            col4.Size = new System.Drawing.Size(50, 16);
            col4.Text = "Battery";

            //battery value
            value4 = new System.Windows.Forms.Label();
            value4.BackColor = System.Drawing.Color.White;
            value4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            value4.Location = new System.Drawing.Point(444, 113);
            value4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            value4.Name = "lblBattery";
            value4.Size = new System.Drawing.Size(65, 32);
            value4.Text = "0";
            value4.TextAlign = ContentAlignment.MiddleLeft;

            //volts
            units4 = new System.Windows.Forms.Label();
            units4.AutoSize = true;
            units4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            units4.Location = new System.Drawing.Point(543, 123);
            units4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            units4.Name = "label38";
            units4.Size = new System.Drawing.Size(14, 13);
            units4.Text = "V";

            this.Controls.Add(this.lblTName);
            this.Controls.Add(lblLine);
            this.Controls.Add(label30);
            this.Controls.Add(this.lblLastReport);
            this.Controls.Add(panTankOut);
            // Each units label is added before its value box, so it stays above the box it
            // overlaps.
            this.Controls.Add(units1);
            this.Controls.Add(value1);
            this.Controls.Add(col1);
            this.Controls.Add(units2);
            this.Controls.Add(value2);
            this.Controls.Add(col2);
            this.Controls.Add(units3);
            this.Controls.Add(value3);
            this.Controls.Add(col3);
        }

        /// <summary>
        /// Passes the event straight to the owner's ExpandATEntry with the same sender and
        /// arguments.
        /// </summary>
        private void ExpandEntry(object sender, EventArgs e)
        {
            app.ExpandATEntry(sender, e);
        }

        /// <summary>
        /// Rewrites the header, value and units of row 1, 2 or 3; any other colNum changes nothing.
        /// When data is exactly "No Echo", the units label is hidden so no unit appears next to
        /// that text, and its text is still updated. Any later value shows the label again. data
        /// must not be null, since Equals is called on it.
        /// </summary>
        public void UpdateCol(int colNum, string data, string header, string units)
        {
            switch (colNum)
            {
                case 1:
                    if (data.Equals("No Echo"))
                    {
                        units1.Visible = false;
                    }
                    else
                    {
                        units1.Visible = true;
                    }
                    col1.Text = header;
                    value1.Text = data;
                    units1.Text = units;
                    break;

                case 2:
                    if (data.Equals("No Echo"))
                    {
                        units2.Visible = false;
                    }
                    else
                    {
                        units2.Visible = true;
                    }
                    col2.Text = header;
                    value2.Text = data;
                    units2.Text  = units;
                    break;

                case 3:
                    if (data.Equals("No Echo"))
                    {
                        units3.Visible = false;
                    }
                    else
                    {
                        units3.Visible = true;
                    }
                    col3.Text = header;
                    value3.Text = data;
                    units3.Text = units;
                    break;

            }
            

        }
        
        /// <summary>
        /// Base painting runs first so the border lands on top of the background. With an alarm on,
        /// the shape is filled in the alarm color and then outlined in black; the fill comes first
        /// so it does not cover the outline. Without an alarm, only the outline is drawn, in
        /// alarmColor.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (alarmStatus)
            {
                CreateRoundRect(e.Graphics, "fill", alarmColor, 0, 0, Width - 2, Height - 2, 8);
                CreateRoundRect(e.Graphics, "draw", Color.Black, 0, 0, Width - 2, Height - 2, 8);
                
            }
            else
            {

                CreateRoundRect(e.Graphics, "draw", alarmColor, 0, 0, Width - 2, Height - 2, 8);
            }
     
        }
        /// <summary>
        /// Shows the timestamp string as given, with no parsing or formatting.
        /// </summary>
        public void UpdateTimeStamp(string timestamp)
        {
            this.lblLastReport.Text = timestamp;
        }
        /// <summary>
        /// Makes the fill rise from the bottom of the 80 px tall tank. The height is 80 * percent /
        /// 100 and the top is 80 minus that, both truncated to int. At 50 percent the fill starts
        /// at y 40 with height 40. At 33.3 percent the top is 53 (from 53.36) and the height 26
        /// (from 26.64). The text uses two decimals, so 33.3 shows as 33.30%.
        /// </summary>
        public void UpdatePercent(double percent)
        {
            this.panTankFill.Location = new System.Drawing.Point(0, (int)(panTankOut.Height - panTankOut.Height * (percent / 100)));
            this.panTankFill.Size = new System.Drawing.Size(panTankOut.Width, (int)(panTankOut.Height * (percent / 100)));
            this.lblPercent.Text = percent.ToString("F2") + "%";
            // The percent text spans y 30 to 50. Its background turns Lime once the fill top
            // reaches its middle at 40, which is from 50 percent upward, so it blends into the
            // fill instead of showing a white box over it.
            this.lblPercent.BackColor = ((panTankOut.Height - panTankOut.Height * (percent / 100)) <= 40) ? Color.Lime : Color.White;
            // The content text sits from y = 50 to y = 70. It uses the same test against the
            // fill's top edge, at its middle of 60 px, so from 25 percent upward.
            this.lblTContent.BackColor = ((panTankOut.Height - panTankOut.Height * (percent / 100)) <= 60) ? Color.Lime : Color.White;

        }
        /// <summary>
        /// Lowers the shared counter so the next panel created reuses that number. It changes no
        /// existing panel's Name or Tag.
        /// </summary>
        public static void RemoveTank()
        {
            id--;
        }
        /// <summary>
        /// Stores both values, then Refresh repaints at once so OnPaint picks them up. Without it
        /// the border would change only at the next paint.
        /// </summary>
        public void UpdateAlarm(bool alarmState, Color alarmColor)
        {
            this.alarmStatus = alarmState;
            this.alarmColor = alarmColor;

            Refresh();

        }

        /// <summary>
        /// Colors only the tank name text; the border is driven separately by UpdateAlarm.
        /// </summary>
        public void UpdateAlarmText(Color alarmColor)
        {
            this.lblTName.ForeColor = alarmColor;
        }
    }
}
