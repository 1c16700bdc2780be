/*
 * Builds and runs the main tank-monitoring window. The constructor shows a splash screen, loads
 * tank data into MTData, then starts CommService, and only after that builds the tank-setup
 * selector, the row monitor and the tile view, so each later step can read the tank and sensor
 * lists. build_monitor lays out a two-column table of per-tank rows and also fills the shared
 * tanks list with one VisualDataPanel tile per tank; build_visual_monitor then places those tiles
 * into monitorVisualPanel. Clicking a tank name opens an override panel filled from that tank's
 * sensor memory. The display checkboxes pick up to three value columns, through MTData.DisplaySel,
 * for both views.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace MultiTankApp
{
    public partial class MultiTankApp : Form
    {
        // System Defines

        // display control
        public const int DU_Level = 0;
        public const int DU_Volume = 1;
        public const int DU_Percent = 2;
        public const int DU_Range = 3;
        public const int DU_BatV = 4;
        public const int DU_Temp = 5;

        // static variables
        private SplashScreen splashScreen;
        /// <summary>
        /// Tank setup data; it is created before CommServ and read throughout for tank names,
        /// contents, the tank count and the display column selection.
        /// </summary>
        public MTTankDataDef MTData;
        public CommService CommServ;

        // Form data
        public int FormWidth;
        public int FormHeight;
        private int SetupScreenMinSize;
        private int BlinkTimerCount;
        private int PollTimer;

        /// <summary>
        /// Index of the tank shown in the tank setup screen; the constructor starts it at the first
        /// tank.
        /// </summary>
        private int TSTankIndex;

        // tank setup and internal tank flags
        private int AddTankIndex;
        private bool AddFlag;
        private bool SaveColHeaderFlag;

        // force management state flags
        public ulong RENMEZARevision;
        /// <summary>
        /// Set by ExpandATEntry: the tank whose name label was clicked and the sensor found for it,
        /// which the override panel works on.
        /// </summary>
        public int FMSensorIndex;
        public int FMTankIndex;
        public int FMNextWake;

        // event types for the AddEvent
        public const byte EVENT_TYPE_ALARM = 0x04;
        public const byte EVENT_TYPE_OVERRIDE_TARGET_REACHED = 0x05;
        public const byte EVENT_TYPE_OVERRIDE_TIMEOUT = 0x06;
        public const byte EVENT_TYPE_OVERRIDE_SAMPLE = 0x07;


        // build version string
        public string AssmVersionStr;

        // Command Line arguments passed into the application
        public string[] CLArgs;

        // ---------------- start of program specific section -------------



        private bool initTextDisplay;


        private int panelTop;


        private string SPAutoData;                                                  // serial string of the AutoAlarm State information

        // App resize data
        private FormWindowState currentState;
        private int initialHeight;
        /// <summary>
        /// Tile view of the tanks, built in code rather than by the designer; its children are the
        /// VisualDataPanel tiles that build_monitor creates and build_visual_monitor adds.
        /// </summary>
        private TableLayoutPanel monitorVisualPanel;
        private Thread splashThread;
        private DateTime WorkLastTime;
        private byte DisplayEventType;


        // temperature & length conversion factors
        public double MFactor, VFactor;

        // form controls
        private System.ComponentModel.IContainer components;
        private Panel panMonFrame;
        private PictureBox picImage1;
        private Panel panBanner;
        private Label lblAppName;
        private Button butMonitor;
        private Button butHelpDocs;
        private Button butTankSetup;
        private Panel panTankSetup;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label lblDiaWidth;
        private Label lblLenHeight;
        private Label label11;
        private Label label12;
        private Label label9;
        private Label label10;
        private Label lblCoName;
        private Label lblSysStatLabel;
        private Label lblSystemStatus;
        private System.Windows.Forms.Timer tmrAppTimeBase;
        private TextBox txtTSDiameterWidth;
        private TextBox txtTSLengthHeight;
        private TextBox txtTSName;
        private Label label15;
        private TextBox txtTSContent;
        private ComboBox cboTSType;
        private TextBox txtTSAlarmMin;
        private TextBox txtTSAlarmMax;
        private TextBox txtTSWarningMax;
        private TextBox txtTSWarningMin;
        private TextBox txtTSLevelMin;
        private Label lblScreenTitle;
        private CheckBox chkTSAlarmEnable;
        private Panel panLine1;
        private Button butCloseApp;
        private Button butSensorSetup;
        private ComboBox cboTSName;
        private Label label2;
        private TextBox txtCurrentTankCount;
        private Label lblTankCount;
        private TextBox txtTSRatLevelMin;
        private Label label3;
        private TextBox txtSensorType;
        private Label label20;
        private TextBox txtTSLevelMax;
        private Label label8;
        private TextBox txtPark;
        private Label label7;
        private Label label16;
        private ComboBox cboTSUnits;
        private Button butSensorCancel;
        private Button butSaveTank;
        private Button butAddTank;
        private TextBox txtSensorName;
        private Label label18;
        private Panel panDisplayControl;
        private Label label17;
        private Label label19;
        private Label lblEditDisplay;
        private Label label22;
        private ComboBox cboTSVolumeUnits;
        private Button butDeleteTank;
        private PictureBox pictureBox1;
        private TextBox txtBatThreshold;
        private Label label23;
        private Panel panTankID;
        private Label lblTankID;
        private ComboBox cboAlarmOn;
        private Label label24;
        private Panel panMonitor;
        private TextBox txtTSDepth;
        private Label lblDepth;
        private Panel panTankVert;
        private Label label32;
        private Label label31;
        private Label label30;
        private Label lblTName;
        private Label label27;
        private Label label26;
        private Label label25;
        private Label label21;
        private Panel panTankOut;
        private Panel panTankFill;
        private Label lblPercent;
        private Label lblLevel;
        private Label lblLastReport;
        private Label label38;
        private Label label37;
        private Label lblBattery;
        private Label lblRange;
        private Label lblVolume;
        private Label lblTContent;
        private OpenFileDialog dilgHelpDocs;
        private Panel panFooter;
        private Label lblVolUnits;
        private TextBox txtMaxVolume;
        private Label label29;
        private Panel panFillModeSet;
        private Button butATCancel;
        private Button butFTSave;
        private Label label41;
        private Label lblFillSettings;
        private Label label13;
        private Label label40;
        private DateTimePicker dtpORStartTime;
        private TextBox txtORSampleRate;
        private TextBox txtORTarget;
        private TextBox txtORTimeOut;
        private Label label1;
        private ComboBox cboORMode;
        private Label label14;
        private Button viewHistory;
        private DataGridView GizmoDataGrid;
        private Panel PanHistory;
        private Label label28;
        private NoneNumericUpDown intervalSet;
        private Panel panSensorStatus;
        private Button butCloseSensorStatus;
        private Label label35;
        private System.Windows.Forms.Timer SensorStatusTimer;
        private ListView sensorStatusList;
        private ContextMenuStrip sensorOverrideMenu;
        private ToolStripMenuItem removeSensorItem;
        private Label label36;
        private Button butGraphHistory;
        private Button switchDisplayBut;
        private Button printButton;
        private ComboBox filterBox;
        private Label label39;
        private ComboBox selectedTimesComboBox;
        private Panel PanHistoryHeader;
        private Label selectedTimeLabel;
        private DateTimePicker toDate;
        private DateTimePicker fromDate;
        private Label label34;
        private Label label33;
        private Label lblAlarmEnable;
        private CheckBox chkTSWarningEnable;
        private Panel panel1;
        private Label lblLoading;
        private Button butSensorOverride;
        private Button butAddOverride;
        private Button butRemoveSensor;
        private Panel panSelectSensor;
        private Button butCancelSelSensor;
        private Button butConfirmSelSensor;
        private ComboBox cbSelectSensor;
        private Button butEmailSetup;

        /// <summary>
        /// Win32 ShowWindow: the second argument is the show command applied to the window handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern int ShowWindow(IntPtr hWnd, uint Msg);

        public MultiTankApp()
        {
            // the splash screen stays up while the tank data, sensors and channels load
            splashScreen = new SplashScreen();
            // Refresh paints the splash at once, since the form's own message loop is not running
            // yet during construction.
            splashScreen.Show();
            splashScreen.Refresh();

            // Designer controls must exist before anything below reads Width, Height or panFooter.
            InitializeComponent();

            CLArgs = Environment.GetCommandLineArgs();
            // The assembly version is appended to the window title.
            AssmVersionStr = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Text = Text + " " + AssmVersionStr;
            FormWidth = Width;
            FormHeight = Height;
            currentState = WindowState;

            // tank data first: the sensor service reads tank names while it starts
            MTData = new MTTankDataDef(this);
            // The order matters: per the note above, CommService reads tank names while it starts,
            // so MTData must already be loaded.
            CommServ = new CommService(this);

            build_display_select();

            monitorVisualPanel = new TableLayoutPanel();
            monitorVisualPanel.Name = "monitorVisualPanel";
            monitorVisualPanel.Location = new Point(4, 132);
            // The tile panel spans the form width less a margin and stops 13 pixels above the
            // footer (132 + 145 - 132), matching the area the row monitor uses.
            monitorVisualPanel.Size = new Size(Width - 23, panFooter.Location.Y - 145);
            monitorVisualPanel.AutoScroll = true;
            // Both views are built, and visualDisplay decides which one is shown at start.
            monitorVisualPanel.Visible = visualDisplay;
            Controls.Add(monitorVisualPanel);

            // build_monitor places the rows below the previous name header
            lblTankNameCol1 = new Label();
            lblTankNameCol1.AutoSize = true;
            lblTankNameCol1.Location = new Point(18, 14);

            // tank setup starts on the first tank
            cboTSName.Items.Clear();
            // The tank setup selector lists tanks in MTData order, so list index equals tank
            // index.
            for (int i = 0; i < MTData.TankCount; i++)
            {
                cboTSName.Items.Add(MTData.TankSetup[i].TankName);
            }
            TSTankIndex = 0;
            // SelectedIndex 0 needs at least one item in the list, so this expects MTData to hold
            // at least one tank.
            cboTSName.SelectedIndex = 0;
            MTData.SetTempTank(0);
            Update_fields(0);
            txtCurrentTankCount.Text = MTData.TankCount.ToString();

            init_tank_sensor_list();

            // build_monitor fills the tanks list that build_visual_monitor then places, so these
            // two calls must keep this order.
            build_monitor();
            build_visual_monitor();
            update_on_startup();
            update_col_header();

            selectedTimeLabel.Text = "Selected Time: " + fromDate.Value.ToShortDateString() + " - " + toDate.Value.ToShortDateString();

            // Invoking the Monitor button's handler directly opens the monitor screen as the start
            // screen.
            butMonitor_Click(null, null);

            splashScreen.Close();
            splashScreen = null;

            // The app timer starts last, after the splash has closed, so its ticks only run
            // against fully built controls.
            tmrAppTimeBase.Start();
        }

        /// <summary>
        /// Re-adds every tile in the tanks list to the tile panel, in tank order. The tiles
        /// themselves come from build_monitor, so this shows nothing new until build_monitor has
        /// rebuilt the list.
        /// </summary>
        private void build_visual_monitor()
        {
            monitorVisualPanel.Controls.Clear();
            for (int i = 0; i < tanks.Count; i++)
            {
                monitorVisualPanel.Controls.Add(tanks[i]);
            }
        }
        /// <summary>
        /// Runs update_on_startup and then rebuilds the tile panel, so the tiles are laid out again
        /// after a display column change.
        /// </summary>
        private void update_visual_units()
        {
            update_on_startup();
            build_visual_monitor();
        }
        /// <summary>
        /// Rebuilds the whole row monitor from MTData. It disposes the old header labels, rows and
        /// tiles, then creates headers and one row of controls per tank, split over a left and
        /// right column. All sizes and positions scale from a 1049-pixel reference width and are
        /// then multiplied by WidthFactor and HeightFactor. It also refills the tanks tile list,
        /// which build_visual_monitor relies on.
        /// </summary>
        private void build_monitor()
        {
            bool testBool = panMonitor.Visible;     // save panMonitor visibility
            // The panel is hidden while its controls are rebuilt and shown again at the end only
            // if it was visible on entry.
            if (testBool) panMonitor.Visible = false;

            // configure panel defaults
            panMonFrame.AutoScroll = false;
            panMonitor.AutoScroll = false;
            panMonFrame.Location = new Point(20, 132);
            // Frame width is the form width less 20 pixels each side and 16 more; for a 1100-pixel
            // form that gives 1044. Height runs from the top at 132 down to the footer.
            panMonFrame.Size = new System.Drawing.Size(this.Width - 2 * panMonFrame.Location.X - 16, panFooter.Location.Y - panMonFrame.Location.Y);
            panMonitor.Size = new System.Drawing.Size(panMonFrame.Width - 2 * panMonitor.Location.X, panMonFrame.Height - panMonitor.Location.Y);

            // setup position spacing constants
            double STD_WIDTH = 1049;
            double STD_MULTIPLIER = 15;                                            // control spaceing 
            // lcol is the x offset of the right-hand column, half the panel width; a 1049-wide
            // panel gives (1048)/2 = 524.
            int lcol = (panMonitor.Width - 1) / 2;
            double lCol1Width = 50.0 / STD_WIDTH * panMonitor.Width;
            double lCol2Width = 80.0 / STD_WIDTH * panMonitor.Width;
            int lCol3Width = (int)(78.0 / STD_WIDTH * panMonitor.Width);
            int lCol4Width = (int)(85.0 / STD_WIDTH * panMonitor.Width);
            int lCol5Width = (int)(95.0 / STD_WIDTH * panMonitor.Width);
            // At the reference width of 1049 these come out as 50, 80, 78, 85, 95 and 18 pixels,
            // and scale linearly with the panel width.
            int divPos = (int)(18.0 / STD_WIDTH * panMonitor.Width);


            int lineTitlePos = 14;
            int lColPos1 = divPos;                                                  // Tank Name Column Position
            int lColPos2 = lColPos1 + lCol4Width;                                            // Tank content/location Column Position
            int lColPos3 = lColPos2 + lCol4Width;                                            // Tank update time Column Position
            // At width 1049 the columns fall at 18 (name), 103 (content), 188 (time), then 283,
            // 361 and 439 for the three value columns; the content column also steps by
            // lCol4Width.
            int[] lColPos4 = { lColPos3 + lCol5Width, 0, 0 };                           // Value columns start Position
            lColPos4[1] = lColPos4[0] + lCol3Width;
            lColPos4[2] = lColPos4[1] + lCol3Width;

            // Font size grows with the form width: a 1100-pixel form gives 1100 * 0.0109 + 2.88 =
            // 14.87, so the header font is 14.87 / 1.5, about 9.9 points, and the row and unit
            // fonts are 90% and 80% of that.
            double fontBaseSize = this.Width * 0.0109 + 2.88;                               // Font Size Basis
            double fontBaseSize_1 = fontBaseSize * 0.90;                               // Font Size Basis
            double fontBaseSize_2 = fontBaseSize * 0.80;                               // Font Size Basis
            System.Drawing.Font LabelFont = new Font("Microsoft Sans Serif", (float)(fontBaseSize / 1.5), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            System.Drawing.Font LabelFont_1 = new Font("Microsoft Sans Serif", (float)(fontBaseSize_1 / 1.5), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            System.Drawing.Font LabelFont_2 = new Font("Microsoft Sans Serif", (float)(fontBaseSize_2 / 1.5), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // With fontBaseSize 14.87 these come to ceil(24.78) = 25 pixels between rows,
            // ceil(4.96) = 5 for the unit label offset and ceil(19.83) = 20 for text box height.
            int VertSpacing = (int)System.Math.Ceiling(25 / STD_MULTIPLIER * fontBaseSize);     // Vertical spacing
            int ControlOffset = (int)System.Math.Ceiling(5 / STD_MULTIPLIER * fontBaseSize);
            int lineHgt = (int)System.Math.Ceiling(20 / STD_MULTIPLIER * fontBaseSize);

            // Refresh Frame
            // note: move the monitor panel the 2 times the vertical location to expose the column header
            panMonitor.Location = new Point(panMonitor.Location.X, 2 * lblTankNameCol1.Location.Y + lblTankNameCol1.Height);
            // The previous header labels are disposed, which also removes them, before new ones
            // are created, because build_monitor runs again on each rebuild and would otherwise
            // stack duplicate headers and keep the old windows.
            lblTankNameCol1.Dispose();
            lblTankNameCol1_1?.Dispose();
            lblTankNameCol1_2?.Dispose();
            lblTankNameCol2?.Dispose();
            lblTankNameCol2_1?.Dispose();
            lblTankNameCol2_2?.Dispose();
            foreach (Label lbl in lblTankHeader)
            {
                lbl?.Dispose();
            }

            // empty the lists, disposing the old rows and tiles
            while (panMonitor.Controls.Count > 0)
                panMonitor.Controls[0].Dispose();
            foreach (VisualDataPanel tank in tanks)
                tank.Dispose();
            tanks.Clear();

            // The sensor status list columns are cleared and added again, so repeated rebuilds do
            // not stack duplicate columns.
            sensorStatusList.View = View.Details;
            sensorStatusList.FullRowSelect = true;
            sensorStatusList.Columns.Clear();
            sensorStatusList.Columns.Add("Tank Name", 80);
            sensorStatusList.Columns.Add("Override Start Time", 120);
            sensorStatusList.Columns.Add("Mode", 80);
            sensorStatusList.Columns.Add("Status", 95);


            lblTankNameCol1 = new Label();
            lblTankNameCol1.Name = "lblTankNameCol1";
            lblTankNameCol1.Text = "Name";
            lblTankNameCol1.AutoSize = true;
            lblTankNameCol1.Font = LabelFont;
            lblTankNameCol1.Location = new Point((int)(lColPos1 * WidthFactor), (int)(lineTitlePos * HeightFactor));
            panMonFrame.Controls.Add(lblTankNameCol1);
            lblTankNameCol1_1 = new Label();
            lblTankNameCol1_1.Name = "lblTankNameCol1_1";
            lblTankNameCol1_1.Text = "Content";
            lblTankNameCol1_1.AutoSize = true;
            lblTankNameCol1_1.Font = LabelFont;
            lblTankNameCol1_1.Location = new Point((int)(lColPos2 * WidthFactor), (int)(lineTitlePos * HeightFactor));
            panMonFrame.Controls.Add(lblTankNameCol1_1);
            lblTankNameCol1_2 = new Label();
            lblTankNameCol1_2.Name = "lblTankNameCol1_2";
            lblTankNameCol1_2.Text = "Last Time";
            lblTankNameCol1_2.AutoSize = true;
            lblTankNameCol1_2.Font = LabelFont;
            lblTankNameCol1_2.Location = new Point((int)(lColPos3 * WidthFactor), (int)(lineTitlePos * HeightFactor));
            panMonFrame.Controls.Add(lblTankNameCol1_2);


            lblTankNameCol2 = new Label();
            lblTankNameCol2.Name = "lblTankNameCol2";
            lblTankNameCol2.Text = "Name";
            lblTankNameCol2.AutoSize = true;
            lblTankNameCol2.Font = LabelFont;
            lblTankNameCol2.Location = new Point((int)((lcol + lColPos1) * WidthFactor), (int)(lineTitlePos * HeightFactor));
            panMonFrame.Controls.Add(lblTankNameCol2);
            lblTankNameCol2_1 = new Label();
            lblTankNameCol2_1.Name = "lblTankNameCol2_1";
            lblTankNameCol2_1.Text = "Content";
            lblTankNameCol2_1.AutoSize = true;
            lblTankNameCol2_1.Font = LabelFont;
            lblTankNameCol2_1.Location = new Point((int)((lcol + lColPos2) * WidthFactor), (int)(lineTitlePos * HeightFactor));
            panMonFrame.Controls.Add(lblTankNameCol2_1);
            lblTankNameCol2_2 = new Label();
            lblTankNameCol2_2.Name = "lblTankNameCol2_2";
            lblTankNameCol2_2.Text = "Last Time";
            lblTankNameCol2_2.AutoSize = true;
            lblTankNameCol2_2.Font = LabelFont;
            lblTankNameCol2_2.Location = new Point((int)((lcol + lColPos3) * WidthFactor), (int)(lineTitlePos * HeightFactor));
            panMonFrame.Controls.Add(lblTankNameCol2_2);

            // Header i belongs to the left column and i + 3 to the right column, with the same
            // text; a column whose DisplaySel entry is -1 keeps empty text and is hidden.
            for (int i = 0; i < 3; i++)
            {
                lblTankHeader[i] = new Label();
                lblTankHeader[i + 3] = new Label();
                if (MTData.DisplaySel[i] != -1)
                {
                    lblTankHeader[i].Text = DisplaySelOps[MTData.DisplaySel[i]];
                }
                lblTankHeader[i].Name = "lblTankHeader" + i;
                lblTankHeader[i].AutoSize = true;
                lblTankHeader[i].Visible = MTData.DisplaySel[i] != -1;
                lblTankHeader[i].Font = LabelFont;
                lblTankHeader[i].Location = new Point((int)(lColPos4[i] * WidthFactor), (int)(lineTitlePos * HeightFactor));

                if (MTData.DisplaySel[i] != -1)
                {
                    lblTankHeader[i + 3].Text = DisplaySelOps[MTData.DisplaySel[i]];
                }
                lblTankHeader[i + 3].Name = "lblTankHeader" + (i + 3);
                lblTankHeader[i + 3].AutoSize = true;
                lblTankHeader[i + 3].Visible = MTData.DisplaySel[i] != -1;
                lblTankHeader[i + 3].Font = LabelFont;
                lblTankHeader[i + 3].Location = new Point((int)((lcol + lColPos4[i]) * WidthFactor), (int)(lineTitlePos * HeightFactor));

                panMonFrame.Controls.Add(lblTankHeader[i]);
                panMonFrame.Controls.Add(lblTankHeader[i + 3]);
            }


            // The right-hand name header stays hidden unless the loop below moves rows into the
            // second column.
            lblTankNameCol2.Visible = false;

            int vertPos0 = 3;
            bool Col2 = false;              // false for first column, true for second column
            int vertPosStart = vertPos0;

            // Each tank gets a name label, content label, timestamp box and three value boxes with
            // unit labels, all indexed by the tank index. The value boxes are read-only and out of
            // the tab order, and each one's visibility follows its DisplaySel entry.
            for (int i = 0; i < MTData.TankCount; i++)
            {
                int horzPos = Col2 ? lcol : 0;
                // save control configs

                lblTankName[i] = new Label();
                lblTankName[i].Name = "lblTankName" + i;
                lblTankName[i].Text = MTData.TankSetup[i].TankName;
                lblTankName[i].TextAlign = ContentAlignment.MiddleLeft;
                // The tank index in Tag is what ExpandATEntry casts back to find the tank.
                lblTankName[i].Tag = i;
                lblTankName[i].Size = new Size((int)(lCol2Width * WidthFactor), (int)(fontBaseSize * HeightFactor));
                lblTankName[i].Font = LabelFont_1;
                lblTankName[i].Location = new Point((int)((lColPos1 + horzPos) * WidthFactor), (int)(vertPosStart * HeightFactor));
                lblTankName[i].MouseClick += new MouseEventHandler(ExpandATEntry);

                lblContent[i] = new Label();
                lblContent[i].Name = "lblContent" + i;
                lblContent[i].Text = MTData.TankSetup[i].Contents;
                lblContent[i].TextAlign = ContentAlignment.BottomLeft;
                lblContent[i].Size = new Size((int)(lCol2Width * WidthFactor), (int)(fontBaseSize * HeightFactor));
                lblContent[i].Font = LabelFont_1;
                lblContent[i].Location = new Point((int)((lColPos2 + horzPos) * WidthFactor), (int)(vertPosStart * HeightFactor));

                txtTimeStamp[i] = new TextBox();
                txtTimeStamp[i].Name = "txtTimeStamp" + i;
                txtTimeStamp[i].Text = "";
                txtTimeStamp[i].Tag = i;
                txtTimeStamp[i].ReadOnly = true;
                txtTimeStamp[i].Font = LabelFont_1;
                txtTimeStamp[i].Size = new Size((int)(lCol2Width * WidthFactor), (int)(lineHgt * HeightFactor));
                txtTimeStamp[i].Location = new Point((int)((lColPos3 + horzPos) * WidthFactor), (int)(vertPosStart * HeightFactor));
                txtTimeStamp[i].TabStop = false;

                txtColumn_1[i] = new TextBox();
                txtColumn_1[i].Name = "txtColumn1" + i;
                txtColumn_1[i].Text = "";
                txtColumn_1[i].Tag = i;
                txtColumn_1[i].ReadOnly = true;
                txtColumn_1[i].Font = LabelFont_1;
                txtColumn_1[i].Size = new Size((int)(lCol1Width * WidthFactor), (int)(lineHgt * HeightFactor));
                txtColumn_1[i].Location = new Point((int)((lColPos4[0] + horzPos) * WidthFactor), (int)(vertPosStart * HeightFactor));
                txtColumn_1[i].Visible = MTData.DisplaySel[0] != -1;
                txtColumn_1[i].TabStop = false;

                lblColUnits_1[i] = new Label();
                lblColUnits_1[i].Name = "lblColUnits_1" + i;
                lblColUnits_1[i].Text = get_column_units(i, MTData.DisplaySel[0]);
                lblColUnits_1[i].TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                lblColUnits_1[i].AutoSize = true;
                lblColUnits_1[i].Font = LabelFont_2;
                lblColUnits_1[i].Visible = MTData.DisplaySel[0] != -1;
                // The unit label sits just right of its value box, at lCol1Width + 2, and is
                // lowered by ControlOffset.
                lblColUnits_1[i].Location = new Point((int)((lColPos4[0] + (lCol1Width + 2) + horzPos) * WidthFactor), (int)((vertPosStart + ControlOffset) * HeightFactor));

                txtColumn_2[i] = new TextBox();
                txtColumn_2[i].Name = "txtColumn2" + i;
                txtColumn_2[i].Text = "";
                txtColumn_2[i].Tag = i;
                txtColumn_2[i].ReadOnly = true;
                txtColumn_2[i].Font = LabelFont_1;
                txtColumn_2[i].Size = new Size((int)(lCol1Width * WidthFactor), (int)(lineHgt * HeightFactor));
                txtColumn_2[i].Location = new Point((int)((lColPos4[1] + horzPos) * WidthFactor), (int)(vertPosStart * HeightFactor));
                txtColumn_2[i].Visible = MTData.DisplaySel[1] != -1;
                txtColumn_2[i].TabStop = false;

                lblColUnits_2[i] = new Label();
                lblColUnits_2[i].Name = "lblColUnits_1" + i;
                lblColUnits_2[i].Text = get_column_units(i, MTData.DisplaySel[1]);
                lblColUnits_2[i].TextAlign = ContentAlignment.BottomCenter;
                lblColUnits_2[i].AutoSize = true;
                lblColUnits_2[i].Font = LabelFont_2;
                lblColUnits_2[i].Visible = MTData.DisplaySel[1] != -1;
                lblColUnits_2[i].Location = new Point((int)((lColPos4[1] + (lCol1Width + 2) + horzPos) * WidthFactor), (int)((vertPosStart + ControlOffset) * HeightFactor));

                txtColumn_3[i] = new TextBox();
                txtColumn_3[i].Name = "txtColumn3" + i;
                txtColumn_3[i].Text = "";
                txtColumn_3[i].Tag = i;
                txtColumn_3[i].ReadOnly = true;
                txtColumn_3[i].Font = LabelFont_1;
                txtColumn_3[i].Size = new Size((int)(lCol1Width * WidthFactor), (int)(lineHgt * HeightFactor));
                txtColumn_3[i].Location = new Point((int)((lColPos4[2] + horzPos) * WidthFactor), (int)(vertPosStart * HeightFactor));
                txtColumn_3[i].Visible = MTData.DisplaySel[2] != -1;
                txtColumn_3[i].TabStop = false;

                lblColUnits_3[i] = new Label();
                lblColUnits_3[i].Name = "lblColUnits_1" + i;
                lblColUnits_3[i].Text = get_column_units(i, MTData.DisplaySel[2]);
                lblColUnits_3[i].TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                lblColUnits_3[i].AutoSize = true;
                lblColUnits_3[i].Font = LabelFont_2;
                lblColUnits_3[i].Visible = MTData.DisplaySel[2] != -1;
                lblColUnits_3[i].Location = new Point((int)((lColPos4[2] + (lCol1Width + 2) + horzPos) * WidthFactor), (int)((vertPosStart + ControlOffset) * HeightFactor));

                panMonitor.Controls.Add(lblTankName[i]);
                panMonitor.Controls.Add(lblContent[i]);
                panMonitor.Controls.Add(txtTimeStamp[i]);
                panMonitor.Controls.Add(txtColumn_1[i]);
                panMonitor.Controls.Add(txtColumn_2[i]);
                panMonitor.Controls.Add(txtColumn_3[i]);
                panMonitor.Controls.Add(lblColUnits_1[i]);
                panMonitor.Controls.Add(lblColUnits_2[i]);
                panMonitor.Controls.Add(lblColUnits_3[i]);

                // The tile takes the texts just set; the timestamp is still empty at this point,
                // and the column captions come from the left-hand headers.
                tanks.Add(new VisualDataPanel(lblTankName[i].Text, lblContent[i].Text, txtTimeStamp[i].Text,
                    lblTankHeader[0].Text, lblTankHeader[1].Text, lblTankHeader[2].Text, lblColUnits_1[i].Text, lblColUnits_2[i].Text, lblColUnits_3[i].Text, this));

                vertPosStart += VertSpacing;

                // Rows switch to the right-hand column once half are placed. With 6 tanks the
                // switch happens after index 2 (2 + 1 == 3), giving 3 and 3. With 5 tanks it
                // happens at index 2 (5 / 2 == 2), giving 3 left and 2 right. With 1 tank it
                // happens at index 0, and with no tanks the panel height is left unchanged.
                if ((((MTData.TankCount & 1) == 0) && (i + 1 == MTData.TankCount / 2))
                    || (MTData.TankCount & 1) != 0 && (i == MTData.TankCount / 2))
                {
                    // The panel height is fixed from the left column, which is always the longer
                    // or equal one, plus one font height of margin.
                    panMonitor.Height = vertPosStart + (int)System.Math.Ceiling(fontBaseSize);
                    lblTankNameCol2.Visible = true;
                    vertPosStart = vertPos0;
                    Col2 = true;
                }
            }

            // Add the Dividing Line Panel
            panDivide = new Panel();
            panDivide.BorderStyle = BorderStyle.FixedSingle;
            // A one-pixel bordered panel at lcol draws the line between the two columns, 20 pixels
            // shorter than the panel.
            panDivide.Location = new System.Drawing.Point(lcol, 0);
            panDivide.Name = "panDivide";
            panDivide.Size = new System.Drawing.Size(1, panMonitor.Height - 20);
            panMonitor.Controls.Add(panDivide);

            // release the panels
            panMonFrame.AutoScroll = true;
            panMonitor.AutoScroll = true;

            if (testBool) panMonitor.Visible = true;
        }

        /// <summary>
        /// Opens the override settings panel for the tank whose name label was clicked. The sender
        /// must be a Label whose Tag holds the tank index, as build_monitor sets. The panel is
        /// filled only for sensors with Protocol 0; for any other protocol nothing is shown.
        /// </summary>
        public void ExpandATEntry(object sender, EventArgs e)
        {
            Label lbl = sender as Label;
            
            FMTankIndex = (int)lbl.Tag;
            
            // find the sensor index related to this tank
            FMSensorIndex = CommServ.SensorData.get_sensor_index_by_tank_index(FMTankIndex);

            // check that we have valid index
            if (FMSensorIndex < 0)
            {
                CommServ.PopUps.popup_dialog("A Sensor is not defined for this tank", "Error", 3000, true);
                return;
            }

            // valid sensor index, check the sensor type and open the appropriate show data form
            _SENSOR_SHADOW ss = CommServ.SensorData.SData[FMSensorIndex];
            iSensorControl sc_class = ss.SensorClass;

            if (ss.Protocol == 0)
            {
                // setup labels
                lblFillSettings.Text = MTData.TankSetup[FMTankIndex].TankName + " Override Settings";

                // get control mode, start time & sample rate
                int offset = sc_class.get_memory_offset(sc_class.get_map_index("Sleep Time"));
                double sleepTime = BitConverter.ToUInt32(ss.Data, offset);
                DateTime localTime = DateTime.Now;
                // The proposed start time is one sleep period after the last report, or one period
                // from now if that moment has passed. With a 600 s sleep and a report 200 s ago,
                // the start is 400 s from now; with a report 900 s ago, it is 600 s from now.
                if ((localTime - ss.LastTime).TotalSeconds > sleepTime)
                {
                    dtpORStartTime.Value = localTime.AddSeconds(sleepTime);
                }
                else
                {
                    dtpORStartTime.Value = ss.LastTime.AddSeconds(sleepTime);
                }

                // setup the override mode selection
                cboORMode.Items.Clear();
                // The mode list is rebuilt on each open from the comma-separated OverrideMode
                // string, so combo index equals the mode value stored in the sensor.
                string[] modes = Gizmo_JSON_Sensor.OverrideMode.Split(new char[] { ',' });
                for(int i = 0; i < modes.Length; i++)
                {
                    cboORMode.Items.Add(modes[i]);
                }

                // get override mode control
                offset = sc_class.get_memory_offset(sc_class.get_map_index("Override Mode"));
                int modeIndex = ss.Data[offset];
                // A stored mode beyond the list is clamped to the last mode, so SelectedIndex
                // never goes out of range.
                if (modeIndex > modes.Length - 1) modeIndex = modes.Length - 1;
                cboORMode.SelectedIndex = modeIndex;

                // get sample rate
                offset++;
                offset += 4;
                UInt16 sampleRate = BitConverter.ToUInt16(ss.Data, offset);
                txtORSampleRate.Text = sampleRate.ToString();

                // get time out
                offset += 2;
                UInt16 timeOut = BitConverter.ToUInt16(ss.Data, offset);
                txtORTimeOut.Text = timeOut.ToString();


                // get target
                offset += 2;
                float targetVal = BitConverter.ToSingle(ss.Data, offset);
                txtORTarget.Text = targetVal.ToString();


                // deploy the fill control panel
                panFillModeSet.Visible = true;
                panFillModeSet.Enabled = true;

                // The panel is placed at a fixed 400, 400 position scaled by the form factors, and
                // BringToFront keeps it above the monitor rows.
                panFillModeSet.Location = new Point((int)(400.0 * WidthFactor), (int)(400.0 * HeightFactor));

                panFillModeSet.BringToFront();
            }
        }
        /// <summary>
        /// Shows a small tank name popup near the label under the mouse, 50 pixels above it
        /// (allowing for the frame's top) and 120 pixels to the right. The label's Tag must hold
        /// the tank index.
        /// </summary>
        private void tankStatus_MouseEnter(Object sender, EventArgs e)
        {
            int tankIndex;
            Label lbl = sender as Label;

            tankIndex = (int)lbl.Tag;
        
            panTankID.BringToFront();

            lblTankID.Text = MTData.TankSetup[tankIndex].TankName;

            panTankID.Top = lbl.Top + panMonFrame.Top - 50;
            panTankID.Left = lbl.Left + 120;
            panTankID.Visible = true;
        }
        /// <summary>
        /// Hides the tank name popup and sends it behind the other controls again.
        /// </summary>
        private void tankStatus_MouseLeave(Object sender, EventArgs e)
        {
            panTankID.SendToBack();
            panTankID.Visible = false;
        }
        private void tankStatus_MouseHover(Object sender, EventArgs e)
        {
            panTankSetup.Visible = true;
        }
        /// <summary>
        /// Toggles one display checkbox while allowing at most three to be checked. It then
        /// rewrites MTData.DisplaySel in checkbox order and refreshes both views. The sender's Tag
        /// holds the checkbox index.
        /// </summary>
        private void chkSelDisplay_Click(object sender, EventArgs e)
        {
            // count the number checked
            int count = 0;

            int selIndex = (int)(sender as CheckBox).Tag;

            // The header-save flag is raised on every click, including one refused below.
            SaveColHeaderFlag = true;

            for (int i = 0; i < DisplaySelOps.Length; i++)
            {
                // Only the other boxes are counted, so unchecking one of three is allowed, but
                // checking a fourth returns before any change.
                if (chkSelDisplay[i].Checked && (i != selIndex)) count++;
                if (count == 3) return;
            }

            // set the check
            chkSelDisplay[selIndex].Checked = !chkSelDisplay[selIndex].Checked;

            // fill the column indexes
            count = 0;
            // Checked boxes fill DisplaySel in ascending index order: with boxes 1 and 4 checked
            // the result is {1, 4, -1}.
            for (int i = 0; i < DisplaySelOps.Length; i++)
            {
                if (chkSelDisplay[i].Checked)
                {
                    MTData.DisplaySel[count] = i;
                    count++;
                }
            }

            // fill negative for unchecked boxes
            for (int i = count; i < 3; i++)
            {
                MTData.DisplaySel[i] = -1;
            }

            // update the display
            update_visual_units();
            update_col_header();
        }
    }
}
