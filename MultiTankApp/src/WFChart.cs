/*
 * Shows a sensor's four ping waveforms in a two-by-two grid of charts, and lets the user save them
 * to a binary .wff file, optionally with a text dump, or plot a saved file. Data comes in two
 * ways: show_graph copies a live _SENSOR_SHADOW into a new WFSensorData with fill_WF_file, and
 * view_waveform_file deserializes one with WFRead. When either succeeds, wfData goes to
 * plot_waveform. For each page, plot_waveform rebuilds the panel with set_wave_details and the
 * chart with chart_area, then feeds points through add_wave_point, which writes to whichever chart
 * chart_area built last. Afterwards, SizeChanged and the zoom bar adjust those panels and charts
 * in place, using the VOffset and scale factors set when the form loads.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Windows.Forms.VisualStyles;



namespace MultiTankApp
{
    public partial class WFChart : Form
    {
        //WFChart variables
        private WFChart WaveFormChart;
        /// <summary>
        /// One slot per ping page. The arrays below are indexed by page 0 to 3, the same index that
        /// plot_waveform and WFChart_SizeChanged walk.
        /// </summary>
        private const int MAX_GRAPHS = 4;
        /// <summary>
        /// SWave holds a page's chart-control chart and SWaveStandIn its WaveChartStandIn. One
        /// chart_area call fills only one of the two for that page, and add_wave_point uses
        /// whichever is set.
        /// </summary>
        private Chart[] SWave = new Chart[MAX_GRAPHS];
        private WaveChartStandIn[] SWaveStandIn = new WaveChartStandIn[MAX_GRAPHS];
        /// <summary>
        /// Each page's panel owns its chart and labels, so disposing the panel in plot_waveform
        /// removes all of them together.
        /// </summary>
        private Panel[] panPlotPanel = new Panel[MAX_GRAPHS];
        private Label[] lblPingNumber = new Label[MAX_GRAPHS];
        private Label[] lblPingInfo = new Label[MAX_GRAPHS];

        /// <summary>
        /// These point at the chart area and the two series of the chart that chart_area built most
        /// recently. Each call replaces them, so a page's points must be added before the next
        /// page's chart is built.
        /// </summary>
        System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea;
        System.Windows.Forms.DataVisualization.Charting.Series series1;
        System.Windows.Forms.DataVisualization.Charting.Series series2;

        private Sensor_Data SensorRef;
        private CommService CommRef;
        /// <summary>
        /// The snapshot being plotted. Save serializes exactly this object, and save_text_WF reads
        /// its samples.
        /// </summary>
        public WFSensorData wfData;

        int SignalCount;
        int GraphSensorIndex;

        /// <summary>
        /// Treated as microseconds per sample: plot_waveform multiplies it by a velocity in inches
        /// per microsecond to get InchesPerSample.
        /// </summary>
        double usSampleRate;
        /// <summary>
        /// The Y axis runs 0 to 100 percent; plot_waveform resets these bounds for every page.
        /// </summary>
        double MaxYValue;
        double MinYValue;
        /// <summary>
        /// End of range of the page being built, in inches. It sets the X axis maximum and the x of
        /// the last threshold point.
        /// </summary>
        double MaxXValue;
        double InchesPerSample;

        string WFFileName;

        //UI Controls
        private System.Windows.Forms.Label lblWaveTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button butClose;
        private System.Windows.Forms.Label lblAppName;
        private System.Windows.Forms.Label lblLogo;
        private System.Windows.Forms.PictureBox picImage1;
        private System.Windows.Forms.Button butWFRead;
        private System.Windows.Forms.Button butWFWrite;
        private System.Windows.Forms.SaveFileDialog dlgWriteWaveform;
        private System.Windows.Forms.OpenFileDialog dlgReadWaveform;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private Panel panLegend;
        private TrackBar zoomBar;
        private Label zoomLabel;
        /// <summary>
        /// Vertical space reserved above the plot grid. It is zero until WFChart_Load sets it to
        /// 140, and every layout formula below depends on it.
        /// </summary>
        private int VOffset;
        private int Legend;
        /// <summary>
        /// Multipliers on panel positions, set to 1.0 on load. Positions are computed first and
        /// then scaled by these factors.
        /// </summary>
        private double WidthFactor;
        private double HeightFactor;

        /// <summary>
        /// Keeps the CommService for the ShowNextWK flag and the application version string, and
        /// its SensorData for save_text_WF's lookup of the live sensor.
        /// </summary>
        public WFChart(CommService dataRef)
        {
            InitializeComponent();
            CommRef = dataRef;
            SensorRef = CommRef.SensorData;
        }

        /// <summary>
        /// Fixes the layout constants used by later plotting. On a 1280-wide form the title's left
        /// edge lands at 490 and the legend's at 440, with the legend 75 pixels above the bottom.
        /// </summary>
        private void WFChart_Load(object sender, EventArgs e)
        {
            WidthFactor = 1.0;
            HeightFactor = 1.0;

            VOffset = 140;

            lblWaveTitle.Left = Width / 2 - 150;
            panLegend.Left = Width / 2 - 200;
            panLegend.Top = Height - 75;
        }

        /// <summary>
        /// Reads no file here; it only sets ShowNextWK on the shared CommService.
        /// </summary>
        private void butWFRead_Click(object sender, EventArgs e)
        {
            CommRef.ShowNextWK = 1;
        }

        /// <summary>
        /// Plots a saved file. WFRead replaces the fresh wfData with the deserialized one, or sets
        /// it to null when the dialog is cancelled, and in that case the window is hidden instead.
        /// </summary>
        public void view_waveform_file()
        {
            wfData = new WFSensorData();

            WFRead();
            if (wfData != null)
            {
                plot_waveform();
            }
            else
            {
                Visible = false;
            }
        }

        /// <summary>
        /// Any earlier wfData is dropped before the copy starts, even when the copy then fails.
        /// </summary>
        public void show_graph(_SENSOR_SHADOW srcSensor)
        {
            wfData = new WFSensorData();

            // The live sensor is copied into a fresh snapshot, so Save writes exactly what is
            // plotted. A copy that fails (fill_WF_file has shown why) is not plotted, and the
            // window is hidden so it cannot be saved.
            if (fill_WF_file(srcSensor, wfData) < 0)
            {
                Visible = false;
                return;
            }

            plot_waveform();
        }

        /// <summary>
        /// Rebuilds all four pages from wfData. Every page gets a new panel and chart, but only the
        /// requested pages receive points (see the PingRequest test).
        /// </summary>
        public void plot_waveform()
        {
            double Value;
            double soundVelocity;

            usSampleRate = wfData.WFSampleRate;

            int SensorNum;

            // Distance covered per sample, from the speed of sound at the last temperature
            soundVelocity = wfData.fltLastTemperature;
            // Speed of sound in m/s is 331.3 + 0.606·T. It is converted to inches per second,
            // halved because the echo goes out and back, then scaled to per microsecond. At 20 °C
            // that is 343.42 m/s, 13520.5 in/s, 6760.2 one way, so 0.0067602 in/µs; at 10 µs per
            // sample, InchesPerSample is about 0.0676.
            soundVelocity = (331.3 + 0.606 * soundVelocity) * 39.37008 / 2.0 / 1000000.0;
            InchesPerSample = soundVelocity * usSampleRate;

            // Pages are built in order, and each page's points are added before the next
            // chart_area call replaces series1 and series2.
            for (int page = 0; page < 4; page++)
            {
                SignalCount = wfData.WaveformCount[page];
                // ------  Customize the GUI  -----                            
                lblWaveTitle.Text = "Sensor " + wfData.SensorName + " Waveform";
                Text = wfData.SensorName + " Waveform";

                // X position of the next sample, restarted at 0 inches for each page.
                double tmpInchSmpl = 0;

                // A failure while building or filling one page is reported, and the loop still
                // goes on to the next page.
                try
                {
                    // The old page's panel goes, with its chart and labels, before a new one
                    // is built in its place.
                    if (panPlotPanel[page] != null)
                    {
                        panPlotPanel[page].Dispose();
                    }

                    MaxYValue = 100;
                    MinYValue = 0;

                    MaxXValue = wfData.EndofRange[page];
                    // Panel first, then chart: chart_area sizes its chart from the panel that
                    // set_wave_details has just created.
                    set_wave_details(page);
                    chart_area(page);


                    // Points are added only for the requested ping. PingRequest 1 to 4 selects
                    // that one page (PingRequest 3 fills page 2), while 5 fills all four. Other
                    // pages keep an empty chart, and Protocol must also be 0.
                    if (wfData.PingRequest - 1 == page || wfData.PingRequest == 5)
                    {
                        if (wfData.Protocol == 0)
                        {
                            for (SensorNum = 0; SensorNum < SignalCount; SensorNum++)
                            {
                                // Scales a raw byte between the baseline and 255 to percent, then
                                // adds 2. With baseline 55, a sample of 155 gives (100·100)/200 +
                                // 2 = 52. Samples under the baseline come out negative and are
                                // clamped to 0 below.
                                Value = ((double)(wfData.Waveform[page, SensorNum]) - wfData.WFBaseLine[page]) * 100 / (255 - wfData.WFBaseLine[page]) + 2;
                                if (Value < 0)
                                {
                                    Value = 0;
                                }

                                add_wave_point(page, 0, tmpInchSmpl, Value);

                                tmpInchSmpl += InchesPerSample;
                            }

                            // The threshold is drawn as a staircase: level 0 runs from 0 to switch
                            // distance 0, a vertical step rises at each switch distance, and level
                            // 3 runs on to the end of range. Eight points give four flat segments
                            // joined by three vertical ones.
                            add_wave_point(page, 1, 0, wfData.Treshhold[page, 0]);
                            add_wave_point(page, 1, wfData.TreshholdTime[page, 0], wfData.Treshhold[page, 0]);
                            add_wave_point(page, 1, wfData.TreshholdTime[page, 0], wfData.Treshhold[page, 1]);
                            add_wave_point(page, 1, wfData.TreshholdTime[page, 1], wfData.Treshhold[page, 1]);
                            add_wave_point(page, 1, wfData.TreshholdTime[page, 1], wfData.Treshhold[page, 2]);
                            add_wave_point(page, 1, wfData.TreshholdTime[page, 2], wfData.Treshhold[page, 2]);
                            add_wave_point(page, 1, wfData.TreshholdTime[page, 2], wfData.Treshhold[page, 3]);
                            add_wave_point(page, 1, MaxXValue, wfData.Treshhold[page, 3]);


                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Plot Exception " + ex.Message, "Error", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Creates a new panel for one page, places it in the grid and puts the ping number, the
        /// ping settings and the temperature on it. It uses the form's current Width, Height and
        /// VOffset.
        /// </summary>
        void set_wave_details(int locPing)
        {

            panPlotPanel[locPing] = new Panel();
            panPlotPanel[locPing].Location = new Point(25, 146);
            panPlotPanel[locPing].Width = (this.Width) / 2 - 75;
            panPlotPanel[locPing].Height = (this.Height - VOffset) / 2 - 50;
            panPlotPanel[locPing].BorderStyle = BorderStyle.FixedSingle;

            // Centres the zoom controls and the title vertically in the band between the header
            // panel and VOffset. With a 108-high header, VOffset 140 and a 16-high label, the
            // label's top is 108 + (140 - 108 - 16)/2 = 116.
            zoomLabel.Location = new Point(zoomLabel.Location.X, panel1.Height + (VOffset - panel1.Height - zoomLabel.Height) / 2);
            zoomBar.Location = new Point(zoomBar.Location.X, zoomLabel.Location.Y - 6);
            lblWaveTitle.Location = new Point(lblWaveTitle.Location.X, panel1.Height + (VOffset - panel1.Height - lblWaveTitle.Height) / 2);

            int YLoc, XLoc;

            // Even pages go in the top row and odd pages in the bottom row; pages 0 and 1 take the
            // left column and 2 and 3 the right. On a 1280x850 form, page 3 lands at x = 665, y =
            // 140 + (850 - 280)/2 + 45 = 470.
            if (locPing % 2 == 0)
            {
                YLoc = VOffset;
            }
            else
            {
                YLoc = VOffset + ((this.Height - (2 * VOffset))) / 2 + 45;
            }

            if (locPing < 2)
            {
                XLoc = 35;
            }
            else
            {
                XLoc = this.Width / 2 + 25;
            }

            panPlotPanel[locPing].Location = new Point((int)(XLoc * WidthFactor), (int)(YLoc * HeightFactor));

            string tempStr;
            tempStr = "Ping " + (locPing + 1).ToString();

            lblPingNumber[locPing] = new Label() { Text = tempStr, AutoSize = true, Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))) };
            // Reads this page's text fields from wfData, so GainSwitchTxt[locPing] must be
            // non-null here or ToString throws into plot_waveform's catch.
            lblPingInfo[locPing] = new Label() { Text = "TX Cycles: " + wfData.TXCyclesTxt[locPing] + "     Gain Switch: " + wfData.GainSwitchTxt[locPing].ToString() + "(inch)     TX Pwr: " + wfData.TXPwrTxt[locPing], AutoSize = true, Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), Location = new Point(panPlotPanel[locPing].Width / 4, 16) };
            // The temperature label is anchored top-right so it stays in the corner when
            // WFChart_SizeChanged widens the panel.
            Label lblTemperature = new Label() { Text = wfData.fltLastTemperature.ToString() + "°C", AutoSize = true, Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), Location = new Point(panPlotPanel[locPing].Width - 50, 0), Anchor = AnchorStyles.Top | AnchorStyles.Right };

            // The panel joins the form before its labels are added; plot_waveform removes it later
            // by disposing it.
            Controls.Add(panPlotPanel[locPing]);
            panPlotPanel[locPing].Controls.Add(lblPingNumber[locPing]);
            panPlotPanel[locPing].Controls.Add(lblPingInfo[locPing]);
            panPlotPanel[locPing].Controls.Add(lblTemperature);
        }

        /// <summary>
        /// Shows (10 - v)/10 of each chart's X range. The bar runs 0 to 9, so 0 shows everything
        /// and 9 shows the first 10 percent, e.g. 2 inches of a 20-inch range. Only charts in SWave
        /// are reached by this loop; WaveChartStandIn charts are not.
        /// </summary>
        private void zoomBar_ValueChanged(object sender, EventArgs e)
        {
            foreach (var waveChart in SWave)
            {
                if (waveChart != null && waveChart.ChartAreas != null)
                {
                    foreach (var chartArea in waveChart.ChartAreas)
                    {
                        chartArea.AxisX.ScaleView.Size = (10 - zoomBar.Value) / 10.0 * chartArea.AxisX.Maximum;
                        // Scrolls back to the origin so the narrowed view always starts at 0
                        // inches.
                        chartArea.AxisX.ScrollBar.Axis.ScaleView.Position = 0;
                    }
                }
            }
       }

        /// <summary>
        /// Repeats set_wave_details' layout for panels that already exist, without rebuilding
        /// charts. The charts follow their panels because they are anchored on all four sides.
        /// </summary>
        private void WFChart_SizeChanged(object sender, EventArgs e)
        {
            zoomLabel.Location = new Point(zoomLabel.Location.X, panel1.Height + (VOffset - panel1.Height - zoomLabel.Height) / 2);
            zoomBar.Location = new Point(zoomBar.Location.X, zoomLabel.Location.Y - 6);
            lblWaveTitle.Location = new Point(lblWaveTitle.Location.X, panel1.Height + (VOffset - panel1.Height - lblWaveTitle.Height) / 2);

            for (int locPing = 0; locPing < MAX_GRAPHS; locPing++)
            {
                if (panPlotPanel[locPing] != null)
                {
                    int YLoc, XLoc;

                    if (locPing % 2 == 0)
                    {
                        YLoc = VOffset;
                    }
                    else
                    {
                        YLoc = VOffset + ((this.Height - (2 * VOffset))) / 2 + 45;
                    }

                    if (locPing < 2)
                    {
                        XLoc = 35;
                    }
                    else
                    {
                        XLoc = this.Width / 2 + 25;
                    }

                    panPlotPanel[locPing].Location = new Point((int)(XLoc * WidthFactor), (int)(YLoc * HeightFactor));
                    panPlotPanel[locPing].Width = (this.Width) / 2 - 75;
                    panPlotPanel[locPing].Height = (this.Height - VOffset) / 2 - 50;
                }
            }

            panLegend.Left = Width / 2 - 200;
            panLegend.Top = Height - 75;
        }

        /// <summary>
        /// line 0 is the signal (series1), line 1 the threshold (series2).
        /// </summary>
        void add_wave_point(int page, int line, double x, double y)
        {
            // Points go to this page's WaveChartStandIn when chart_area built one. Otherwise they
            // go to series1 or series2, which belong to the chart built last, not to page as such.
            if (SWaveStandIn[page] != null)
                SWaveStandIn[page].AddXY(line, x, y);
            else
                (line == 0 ? series1 : series2).Points.AddXY(x, y);
        }

        /// <summary>
        /// Builds one page's chart inside its panel, 10 pixels in and 35 down below the labels, and
        /// 20 and 45 pixels smaller than the panel. The axes take MaxXValue and MaxYValue at this
        /// moment, so both must be set before the call.
        /// </summary>
        private void chart_area(int locPing)
        {
            // Mono's Chart cannot hold areas or points; WaveChartStandIn draws there.
            if (ChartRenderStandIn.Needed)
            {
                SWaveStandIn[locPing] = new WaveChartStandIn() { Width = panPlotPanel[locPing].Width - 20, Height = panPlotPanel[locPing].Height - 45, Location = new Point(10, 35), XMax = MaxXValue, YMax = MaxYValue };
                SWaveStandIn[locPing].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                panPlotPanel[locPing].Controls.Add(SWaveStandIn[locPing]);
                return;
            }
            SWave[locPing] = new Chart();
            SWave[locPing].Width = panPlotPanel[locPing].Width - 20;
            SWave[locPing].Height = panPlotPanel[locPing].Height - 45;
            SWave[locPing].Location = new Point(10, 35);
            SWave[locPing].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panPlotPanel[locPing].Controls.Add(SWave[locPing]);

            chartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            chartArea.Name = "First Area";
            // The area name "First Area" is what series1.ChartArea refers to below.
            SWave[locPing].ChartAreas.Add(chartArea);
            chartArea.BackColor = Color.Azure;
            chartArea.BackGradientStyle = GradientStyle.None;
            chartArea.BackHatchStyle = ChartHatchStyle.LargeGrid;
            chartArea.BorderDashStyle = ChartDashStyle.Solid;
            chartArea.BorderWidth = 1;
            // Axes[0] is the X axis and Axes[1] the Y axis of this area.
            SWave[locPing].ChartAreas[0].Axes[0].MajorGrid.Enabled = true;            // Enable Major Grid Lines
            SWave[locPing].ChartAreas[0].Axes[1].MajorGrid.Enabled = true;            // Enable Major Grid Lines

            // X- and Y-axis cursors
            chartArea.CursorX.IsUserEnabled = true;
            // The cursor moves in steps of 1 axis unit, dragging selects a range shown in yellow,
            // and AutoScroll lets a selection scroll a zoomed view.
            chartArea.CursorX.AxisType = AxisType.Primary;
            chartArea.CursorX.Interval = 1;
            chartArea.CursorX.LineWidth = 1;
            chartArea.CursorX.LineDashStyle = ChartDashStyle.Dash;
            chartArea.CursorX.IsUserSelectionEnabled = true;
            chartArea.CursorX.SelectionColor = Color.Yellow;
            chartArea.CursorX.AutoScroll = true;

            chartArea.CursorY.IsUserEnabled = true;
            chartArea.CursorY.AxisType = AxisType.Primary;
            chartArea.CursorY.Interval = 1;
            chartArea.CursorY.LineWidth = 1;
            chartArea.CursorY.LineDashStyle = ChartDashStyle.Dash;
            chartArea.CursorY.IsUserSelectionEnabled = true;
            chartArea.CursorY.SelectionColor = Color.Yellow;
            chartArea.CursorY.AutoScroll = true;


            //y- axis settings
            chartArea.AxisY.Title = "Percent";
            chartArea.AxisY.Minimum = 0;
            chartArea.AxisY.Maximum = MaxYValue;

            //x- axis settings
            chartArea.AxisX.Minimum = 0;
            chartArea.AxisX.Maximum = MaxXValue;
            chartArea.AxisX.LabelStyle.Format = "0.00";
            chartArea.AxisX.IsLabelAutoFit = true;
            chartArea.AxisX.LabelAutoFitMinFontSize = 5;

            // Gives ten labelled intervals across the full range: a 20-inch range gets a label
            // every 2 inches.
            chartArea.AxisX.Interval = chartArea.AxisX.Maximum / 10.0;
            chartArea.AxisX.IntervalAutoMode = IntervalAutoMode.FixedCount;
            chartArea.AxisX.IntervalType = DateTimeIntervalType.NotSet;
            chartArea.AxisX.Title = "Distance (inches)";
            chartArea.AxisX.TextOrientation = TextOrientation.Auto;
            chartArea.AxisX.LineWidth = 2;
            chartArea.AxisX.Enabled = AxisEnabled.True;
            chartArea.AxisX.ScaleView.MinSizeType = DateTimeIntervalType.Milliseconds;
            // The scroll bar lets the user pan once the zoom bar has narrowed the view.
            chartArea.AxisX.ScrollBar = new AxisScrollBar();

            // series： Waveform
            series1 = new Series();
            series1.ChartArea = "First Area";
            SWave[locPing].Series.Add(series1);
            series1.Name = "series：Waveform";
            series1.ChartType = SeriesChartType.Line;
            series1.BorderWidth = 2;
            series1.Color = System.Drawing.Color.Blue;
            series1.XValueType = ChartValueType.Double;
            series1.YValueType = ChartValueType.Double;
            series1.EmptyPointStyle = new DataPointCustomProperties { Color = Color.Green };

            // series： Threshold
            series2 = new Series();
            SWave[locPing].Series.Add(series2);
            series2.Name = "series：Threshold";
            series2.ChartType = SeriesChartType.Line;
            series2.BorderWidth = 2;
            series2.Color = System.Drawing.Color.Red;
            series2.XValueType = ChartValueType.Double;
            series2.YValueType = ChartValueType.Double;
        }

        /// <summary>
        /// Hides and then disposes the form, so it cannot be shown again.
        /// </summary>
        private void butClose_Click(object sender, EventArgs e)
        {
            Visible = false;
            Dispose();
        }

        /// <summary>
        /// Creates the Waveforms folder under the startup path if needed and proposes WF_ plus the
        /// sensor name and time as the file name. On OK it serializes wfData with BinaryFormatter,
        /// replacing any file of that name. A text copy follows only when the WFText setting is on.
        /// </summary>
        private void butWFWrite_Click(object sender, EventArgs e)
        {
            Directory.CreateDirectory(Application.StartupPath + "\\Waveforms");
            dlgWriteWaveform.Title = "Waveform File Write";
            dlgWriteWaveform.InitialDirectory = Application.StartupPath + "\\Waveforms";
            dlgWriteWaveform.Filter = "Help File (*.wff)|*.wff";
            dlgWriteWaveform.FileName = Application.StartupPath + "\\Waveforms\\WF_" + wfData.SensorName + "_" + DateTime.Now.ToString("MM_dd_yy  HH_mm_ss");
            if (dlgWriteWaveform.ShowDialog() == DialogResult.OK)
            {
                // Here's where we'd write the file
                using (Stream stream = File.Open(dlgWriteWaveform.FileName, FileMode.Create))
                {
                    var bin = new BinaryFormatter();
                    bin.Serialize(stream, wfData);
                }

                if (Properties.Settings.Default.WFText)
                {
                    save_text_WF();
                }
            }
        }

        /// <summary>
        /// Reads one setting as text. The label gives a map index, the index gives a byte offset in
        /// the sensor's Data, and the control converts the bytes at that offset to a string as the
        /// index describes.
        /// </summary>
        string get_value_str_JSON(string locRef, _SENSOR_SHADOW locSensor, iSensorControl locCntrl)
        {
            string tempStr;
            int tmpInd;
            int tmpMemLoc;

            tmpInd = locCntrl.get_map_index_by_JSON_label(locRef);
            tmpMemLoc = locCntrl.get_memory_offset(tmpInd);

            locCntrl.convert_bytes_to_string(locSensor.Data, tmpMemLoc, tmpInd, out tempStr);

            return tempStr;
        }

        /// <summary>
        /// Turns a distance setting in inches into microseconds of echo time, using the same
        /// half-speed-of-sound formula as plot_waveform. At 20 °C, 12 inches gives 12 / 0.0067602 ≈
        /// 1775.
        /// </summary>
        string get_inch_to_uSec(string locRef, _SENSOR_SHADOW locSensor, iSensorControl locCntrl, double locTemp)
        {
            string tempStr;
            int tmpInd;
            int tmpMemLoc;
            double soundVelocity;

            tmpInd = locCntrl.get_map_index_by_JSON_label(locRef);
            tmpMemLoc = locCntrl.get_memory_offset(tmpInd);
            locCntrl.convert_bytes_to_string(locSensor.Data, tmpMemLoc, tmpInd, out tempStr);

            double tmpPingOST = Double.Parse(tempStr);

            soundVelocity = 331.3 + 0.606 * (locTemp);
            soundVelocity *= 39.37008;
            soundVelocity /= 2.0;
            soundVelocity *= 0.000001;

            return (tmpPingOST / soundVelocity).ToString("#");

        }

        /// <summary>
        /// Writes a readable copy of wfData: a header of model, firmware, application version and
        /// waveform base, then each page's samples as values from 0 to 3.3. It appends to a file
        /// named by sensor and time. The header is read from the live sensor at wfData.SensorIndex,
        /// so that index must still be valid in SensorRef.
        /// </summary>
        int save_text_WF()
        {
            TextWriter tw = null;
            string tempText;
            int i;
            double tmpSignal;
            double tmpBase;
            _SENSOR_SHADOW locSensor;
            iSensorControl locCntrl;

            locSensor = SensorRef.SData[wfData.SensorIndex];
            locCntrl = locSensor.SensorClass;

            try
            {
                // tempText first holds the file path. The header is appended to it, so the path is
                // also the first line written.
                tempText = Application.StartupPath + "\\Waveforms\\Text_" + wfData.SensorName + " " + DateTime.Now.ToString("MM_dd_yy HH_mm_ss") + ".txt";
                tw = new StreamWriter(tempText, true);

                // Get waveform Base
                tmpBase = locSensor.Data[locCntrl.get_memory_offset(locCntrl.get_map_index_by_JSON_label("WFBase"))];

                tempText += "\r\n";
                tempText += "Model = " + get_value_str_JSON("Model", locSensor, locCntrl) + "\r\n";
                tempText += "FirmwareVer = " + get_value_str_JSON("SensorFmwrVer", locSensor, locCntrl) + "\r\n";
                tempText += "SoftwareVersion = " + CommRef.MTApp.AssmVersionStr + "\r\n";
                tempText += "Waveform Base = " + tmpBase.ToString() + "\r\n";
                tw.WriteLine(tempText);

                tempText = "Short Ping, Low Gain Waveform data follows:\r\n";
                i = 0;
                for (i = 0; i < wfData.WaveformCount[0]; i++)
                {
                    // Bytes scale linearly to 0..3.3: a sample of 128 becomes 128·3.3/255 = 1.66.
                    tmpSignal = ((wfData.Waveform[0, i] * 3.3) / 255);
                    tempText += tmpSignal.ToString("F2") + "\r\n";
                }

                tempText += "Short Ping, High Gain Waveform data follows:\r\n";
                i = 0;
                for (i = 0; i < (wfData.WaveformCount[1] - 1); i++)
                {
                    tmpSignal = ((wfData.Waveform[1, i] * 3.3) / 255);
                    tempText += tmpSignal.ToString("F2") + "\r\n";
                }
                tmpSignal = ((wfData.Waveform[1, i] * 3.3) / 255);
                tempText += tmpSignal.ToString("F2");
                tw.WriteLine(tempText);

                tempText = "Long Ping, Low Gain Waveform data follows:\r\n";
                i = 0;
                for (i = 0; i < wfData.WaveformCount[2]; i++)
                {
                    tmpSignal = ((wfData.Waveform[2, i] * 3.3) / 255);
                    tempText += tmpSignal.ToString("F2") + "\r\n";
                }

                tempText += "Long Ping, High Gain Waveform data follows:\r\n";
                i = 0;
                for (i = 0; i < wfData.WaveformCount[3]; i++)
                {
                    tmpSignal = ((wfData.Waveform[3, i] * 3.3) / 255);
                    tempText += tmpSignal.ToString("F2") + "\r\n";
                }
                tw.WriteLine(tempText);

            }
            catch (IOException ex)
            {
                // Only IOException is caught and reported here; other exceptions pass to the
                // caller.
                MessageBox.Show("Waveform text file not written: " + ex.Message, "Error", MessageBoxButtons.OK);
                return -1;
            }
            finally
            {
                // Runs on success and on failure alike, so the writer is closed even when a write
                // throws.
                if (tw != null)
                    tw.Close();
            }

            // Returns 0 on completion; a caught IOException is shown and returns -1.
            return 0;
        }

        /// <summary>
        /// Same as butClose_Click: hide, then dispose.
        /// </summary>
        private void butGClose_Click(object sender, EventArgs e)
        {
            Visible = false;
            Dispose();
        }

        /// <summary>
        /// Lets the user pick a .wff file and deserializes it into wfData through
        /// WaveformFileBinder. A refused type or an unreadable file throws out of this method.
        /// Cancelling sets wfData to null, which view_waveform_file takes as nothing to show.
        /// </summary>
        private void WFRead()
        {
            dlgReadWaveform.Title = "Waveform File Read";
            dlgReadWaveform.InitialDirectory = Application.StartupPath + "\\Waveforms";
            dlgReadWaveform.Filter = "Help File (*.wff)|*.wff";            

            if (dlgReadWaveform.ShowDialog() == DialogResult.OK)
            {
                // Here's where we'd read the file
                using (Stream stream = File.Open(dlgReadWaveform.FileName, FileMode.Open))
                {
                    var bin = new BinaryFormatter();
                    bin.Binder = new WaveformFileBinder();
                    wfData = (WFSensorData)bin.Deserialize(stream);

                }

            }
            else
            {
                wfData = null;
            }
        }

        // Only lets waveform files bring in the application's own types and plain value types
        internal sealed class WaveformFileBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the named type without throwing and, for arrays, checks the innermost
            /// element type, so float[,] is judged as float and byte[][] as byte. Types from this
            /// application's assembly, primitives, string, decimal, DateTime and TimeSpan pass.
            /// Anything else, including names that do not resolve, throws SerializationException,
            /// which stops Deserialize.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type found = Type.GetType(typeName + ", " + assemblyName, false);
                Type baseType = found;

                while (baseType != null && baseType.IsArray)
                {
                    baseType = baseType.GetElementType();
                }

                if (baseType != null &&
                    (baseType.Assembly == typeof(WFSensorData).Assembly ||
                     baseType.IsPrimitive ||
                     baseType == typeof(string) ||
                     baseType == typeof(decimal) ||
                     baseType == typeof(DateTime) ||
                     baseType == typeof(TimeSpan)))
                {
                    return found;
                }

                throw new SerializationException("Type not allowed in waveform file: " + typeName);
            }
        }



        /// <summary>
        /// Replots from the current wfData without reading the sensor again.
        /// </summary>
        private void butRedraw_Click(object sender, EventArgs e)
        {
            plot_waveform();
        }

        /// <summary>
        /// Copies one live sensor into destSensor in three steps: identity and last-reading fields
        /// directly, then per-ping settings looked up by label in the sensor's Data, then the
        /// waveform samples. Returns 0 when done, or -1 after showing the exception with the
        /// counters i and j in the caption.
        /// </summary>
        int fill_WF_file(_SENSOR_SHADOW srcSensor, WFSensorData destSensor)
        {
            int i = 0;
            int j = 0;

            try
            {
                iSensorControl locCntrl = srcSensor.SensorClass;

                destSensor.RENMEZARevision = srcSensor.RENMEZARevision;
                destSensor.SensorName = srcSensor.SensorName;
                destSensor.SensorType = srcSensor.SensorType;
                destSensor.SensorIndex = srcSensor.SensorIndex;
                destSensor.Protocol = srcSensor.Protocol;
                destSensor.SensorTAGID = srcSensor.SensorTAGID;
                destSensor.IDType = srcSensor.IDType;
                destSensor.SensorIMEI = srcSensor.SensorIMEI;
                // SensorID is copied into destSensor's existing array, which must be at least as
                // long as the source.
                srcSensor.SensorID.CopyTo(destSensor.SensorID, 0);


                destSensor.SensorOwner = srcSensor.SensorOwner;
                destSensor.SensorGroup = srcSensor.SensorGroup;
                destSensor.fltLastBatteryVolts = srcSensor.fltLastBatteryVolts;
                destSensor.fltLastTemperature = srcSensor.fltLastTemperature;
                destSensor.LastRange = srcSensor.LastRange;
                destSensor.LastTime = srcSensor.LastTime;
                destSensor.LastStatus = srcSensor.LastStatus;
                destSensor.PingRequest = srcSensor.PingRequest;

                for (i = 0; i < 4; i++)
                {
                    string tmpCntrlStr;

                    // Labels are built as "Ping n " plus the setting name; for i = 1 the first
                    // threshold label is "Ping 2 Threshold #1 (%)".
                    tmpCntrlStr = "Ping " + (i + 1).ToString() + " ";

                    // Ping Threshold 1-4
                    j = locCntrl.get_memory_offset(locCntrl.get_map_index(tmpCntrlStr + "Threshold #1 (%)"));
                    for (int page = 0; page < 4; page++)
                    {
                        destSensor.Treshhold[i, page] = srcSensor.Data[j++];
                    }

                    // The three switch distances are 4-byte floats stored back to back, read by
                    // BitConverter in the machine's byte order.
                    j = locCntrl.get_memory_offset(locCntrl.get_map_index(tmpCntrlStr + "Thresh Switch #1 to #2 (inch)"));
                    for (int page = 0; page < 3; page++)
                    {
                        destSensor.TreshholdTime[i, page] = BitConverter.ToSingle(srcSensor.Data, j);
                        j += 4;
                    }

                    destSensor.EndofRange[i] = BitConverter.ToSingle(srcSensor.Data, locCntrl.get_memory_offset(locCntrl.get_map_index(tmpCntrlStr + "End of Range (inch)")));

                    // TX cycles is one byte, kept as text for the panel label.
                    destSensor.TXCyclesTxt[i] = srcSensor.Data[locCntrl.get_memory_offset(locCntrl.get_map_index(tmpCntrlStr + "TX Cycles "))].ToString();

                    destSensor.GainSwitchTxt[i] = BitConverter.ToSingle(srcSensor.Data, locCntrl.get_memory_offset(locCntrl.get_map_index(tmpCntrlStr + "Gain Switch Range (inch)"))).ToString();

                    j = locCntrl.get_memory_offset(locCntrl.get_map_index(tmpCntrlStr + "TX Power (Hi/Lo)"));
                    // A power byte of 1 is shown as Hi; any other value as Lo.
                    if (srcSensor.Data[j] == 1)
                    {
                        destSensor.TXPwrTxt[i] = "Hi";
                    }
                    else
                    {
                        destSensor.TXPwrTxt[i] = "Lo";
                    }
                }

                // Get Sample Time at end of ping information
                destSensor.WFSampleRate = BitConverter.ToSingle(srcSensor.Data, locCntrl.get_memory_offset(locCntrl.get_map_index("Sample Rate")));

                // Counts and baselines are copied per page. The live array is indexed sample first
                // and the snapshot page first, so the indices swap in the copy.
                for (i = 0; i < 4; i++)
                {
                    destSensor.WaveformCount[i] = srcSensor.WaveformCount[i];
                    destSensor.WFBaseLine[i] = srcSensor.WFBaseLine[i];

                    for (j = 0; j < destSensor.WaveformCount[i]; j++)
                    {
                        destSensor.Waveform[i, j] = srcSensor.Waveform[j, i];

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Catch " + ex.Message, "i= " + i.ToString() + "j= " + j.ToString(), MessageBoxButtons.OK);
                return -1;
            }

            return 0;
        }
    }
}
