/*
 * Handles the main form's window events and lays out the tank setup screen in proportion to the
 * current window size. Resize_Tank_Setup scales panels, fonts and control positions from a
 * reference design, and leaves some rows empty depending on which controls are visible. Several
 * handlers hand layout to Resize_Form. Closing is tied to the shared CommServ.CloseApp flag. A
 * repeating timer drives the status blink and update_monitor, and write_commlog appends
 * timestamped lines to a log file that is named per day.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using GizmoProvision;

namespace MultiTankApp
{
	public partial class MultiTankApp : Form
	{
		/// <summary>
		/// Win32 ShowWindow command value used by Restore_From_Minimized to return a minimized
		/// window to its normal size and position.
		/// </summary>
		private const uint SW_RESTORE = 9;

		/// <summary>
		/// Lays out the tank setup and display control panels against a reference design: an
		/// 811-wide tank panel in a 1111-wide form, a 344-high panel and a 9.75 pt font. For
		/// example, a form 1500 wide gives a tank panel (int)(1500 × 0.72997) = 1094 wide.
		/// </summary>
		private void Resize_Tank_Setup()
		{
			double displayWidth = 811.0;
			double scale = displayWidth / 1111.0;
			double displayHeight = 344.0;
			double fontHeight = 9.75;
			panTankSetup.Location = new Point(panTankSetup.Location.X, panelTop);
			// The panel height runs down to the footer, leaving a 17 px gap.
			panTankSetup.Size = new Size((int)(Width * scale), panFooter.Location.Y - panTankSetup.Location.Y - 17);
			// The display control panel starts 27 px right of the tank panel and takes the rest of
			// the width, leaving a right margin equal to the tank panel's left X.
			panDisplayControl.Location = new Point(panTankSetup.Location.X + panTankSetup.Width + 27, panelTop);
			panDisplayControl.Size = new Size(Width - panDisplayControl.Location.X - panTankSetup.Location.X, panFooter.Location.Y - panDisplayControl.Location.Y - 17);
			// Puts the divider line at 49/344 of the panel height, so a 688-high panel puts it at
			// 98.
			int col4Offset = (int)(49.0 / displayHeight * panTankSetup.Height);
			panLine1.Size = new Size(panTankSetup.Width - 2 * panLine1.Location.X, panLine1.Height);
			panLine1.Location = new Point(panLine1.Location.X, col4Offset);
			// At the reference 811×344 panel these terms are about -0.006, -0.026 and 1.207. The
			// smaller of the last two is used, so fontSize comes to about 9.72, close to the
			// design 9.75. Growing the panel enlarges the font.
			double heightOffset = panTankSetup.Width * 0.0029000000000000002 - 2.358;
			double widthOffset = panTankSetup.Height * 0.0084999999999999995 - 2.95;
			double widthOffsetM = panTankSetup.Width * 0.0028 - 1.064;
			double fontSize = fontHeight + heightOffset + Math.Min(widthOffset, widthOffsetM);
			double fontSize2 = fontSize * 0.8;
			// New Font objects are made on each call and handed to release_fonts at the end of the
			// method.
			Font font = new Font("Microsoft Sans Serif", (float)fontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
			Font font2 = new Font("Microsoft Sans Serif", (float)fontSize2, FontStyle.Regular, GraphicsUnit.Point, 0);
			// Horizontal positions scale with panel width, while label and field lengths scale
			// with font size. For example, labelLen = 102/9.75 × fontSize, which is 102 at 9.75
			// pt.
			int left = (int)(20.0 / displayWidth * panTankSetup.Width);
			int labelLen = (int)(102.0 / fontHeight * fontSize);
			int col2Left = (int)(280.0 / displayWidth * panTankSetup.Width);
			int col2Len = (int)(130.0 / fontHeight * fontSize);
			int col3Left = (int)(240.0 / displayWidth * panTankSetup.Width);
			int col3Len = (int)(140.0 / fontHeight * fontSize);
			int fieldLen = (int)(114.0 / fontHeight * fontSize);
			int col2FieldLen = (int)(169.0 / fontHeight * fontSize);
			int col3FieldLen = (int)(206.0 / fontHeight * fontSize);
			int check1Width = (int)(39.0 / displayWidth * panTankSetup.Width);
			int txtWidth1 = (int)(62.0 / displayWidth * panTankSetup.Width);
			int txtWidth2 = (int)(78.0 / displayWidth * panTankSetup.Width);
			int txtWidth3 = (int)(90.0 / displayWidth * panTankSetup.Width);
			int txtWidth4 = (int)(135.0 / displayWidth * panTankSetup.Width);
			int txtWidth5 = (int)(147.0 / displayWidth * panTankSetup.Width);
			// Vertical spacing and control heights scale with panel height. vertOffset is the row
			// pitch shared by every column.
			int vertOffset = (int)(32.0 / displayHeight * panTankSetup.Height);
			int height1 = (int)(22.0 / displayHeight * panTankSetup.Height);
			int check1Height = (int)(24.0 / displayHeight * panTankSetup.Height);
			int cbHeight = (int)(14.0 / displayHeight * panTankSetup.Height);
			// Fields start 4 px higher than their labels, which roughly lines up the text
			// baselines.
			int cbTopOffset = cbHeight - 4;
			int lineOffset = (int)(5.0 / displayHeight * panTankSetup.Height) + (int)heightOffset;
			int col1Left = left;
			int col1Field = col1Left + labelLen;
			// Column origins add up: column 2 is offset from column 1, and column 3 from column 2.
			int col2Left2 = col1Left + col2Left;
			int col2Field = col2Left2 + col2Len;
			int col3Left2 = col2Left2 + col3Left;
			int col3Field = col3Left2 + col3Len;
			int sensorNameField = col2Left2 + fieldLen;
			int batThresholdField = col2Left2 + col2FieldLen;
			int ratLevelField = col2Left2 + col3FieldLen;
			// Each `+= vertOffset` inside an argument moves down one row before the control is
			// placed, so the labels stack one row apart.
			int col1Top = panLine1.Location.Y + panLine1.Height + cbHeight;
			label15.Location = new Point(col1Left, col1Top);
			label6.Location = new Point(col1Left, col1Top += vertOffset);
			label5.Location = new Point(col1Left, col1Top += vertOffset);
			label16.Location = new Point(col1Left, col1Top += vertOffset);
			lblLenHeight.Location = new Point(col1Left, col1Top += vertOffset);
			lblDiaWidth.Location = new Point(col1Left, col1Top += vertOffset);
			lblDepth.Location = new Point(col1Left, col1Top += vertOffset);
			label22.Location = new Point(col1Left, col1Top += vertOffset);
			label29.Location = new Point(col1Left, col1Top += vertOffset);
			col1Top = panLine1.Location.Y + panLine1.Height + cbTopOffset;
			txtTSName.Location = new Point(col1Field, col1Top);
			txtTSContent.Location = new Point(col1Field, col1Top += vertOffset);
			cboTSType.Location = new Point(col1Field, col1Top += vertOffset);
			cboTSUnits.Location = new Point(col1Field, col1Top += vertOffset);
			txtTSLengthHeight.Location = new Point(col1Field, col1Top += vertOffset);
			txtTSDiameterWidth.Location = new Point(col1Field, col1Top += vertOffset);
			txtTSDepth.Location = new Point(col1Field, col1Top += vertOffset);
			cboTSVolumeUnits.Location = new Point(col1Field, col1Top += vertOffset);
			txtMaxVolume.Location = new Point(col1Field, col1Top += vertOffset);
			int col2Top = panLine1.Location.Y + panLine1.Height + cbHeight;
			label18.Location = new Point(col2Left2, col2Top);
			// With label24 visible, column 2 labels sit on rows 0,1,2,4,5,6,7,8, with row 3
			// skipped. With it hidden, label4 and label3 drop to rows 2 and 4, the alarm rows
			// shift down two, and the -3 rows below pull label23 back up to row 7.
			if (!label24.Visible)
			{
				col2Top += vertOffset;
			}
			label4.Location = new Point(col2Left2, col2Top += vertOffset);
			if (!label24.Visible)
			{
				col2Top += vertOffset;
			}
			label3.Location = new Point(col2Left2, col2Top += vertOffset);
			col2Top += vertOffset;
			label24.Location = new Point(col2Left2, col2Top += vertOffset);
			label10.Location = new Point(col2Left2, col2Top += vertOffset);
			label9.Location = new Point(col2Left2, col2Top += vertOffset);
			lblAlarmEnable.Location = new Point(col2Left2, col2Top += vertOffset);
			if (!label24.Visible)
			{
				col2Top -= 3 * vertOffset;
			}
			label23.Location = new Point(col2Left2, col2Top += vertOffset);
			col2Top = panLine1.Location.Y + panLine1.Height + cbTopOffset;
			txtSensorName.Location = new Point(sensorNameField, col2Top);
			// Field rows follow the same scheme keyed on cboAlarmOn.Visible. Visible gives rows
			// 0,1,2,4,5,6,7,8 and hidden gives 0,2,4,6,7,8,9,7, which matches the labels when both
			// controls share visibility.
			if (!cboAlarmOn.Visible)
			{
				col2Top += vertOffset;
			}
			txtTSLevelMin.Location = new Point(col2Field, col2Top += vertOffset);
			if (!cboAlarmOn.Visible)
			{
				col2Top += vertOffset;
			}
			txtTSRatLevelMin.Location = new Point(ratLevelField, col2Top += vertOffset);
			col2Top += vertOffset;
			cboAlarmOn.Location = new Point(col2Field, col2Top += vertOffset);
			txtTSAlarmMin.Location = new Point(col2Field, col2Top += vertOffset);
			txtTSAlarmMax.Location = new Point(col2Field, col2Top += vertOffset);
			// Checkboxes drop a further lineOffset below their row.
			chkTSAlarmEnable.Location = new Point(col2Field, (col2Top += vertOffset) + lineOffset);
			if (!cboAlarmOn.Visible)
			{
				col2Top -= 3 * vertOffset;
			}
			txtBatThreshold.Location = new Point(batThresholdField, col2Top += vertOffset);
			col2Top = panLine1.Location.Y + panLine1.Height + cbHeight;
			// In column 3, hiding label12 moves label8 from row 1 to row 2. Three empty rows
			// follow, and the warning labels sit on rows 5–7, or 6–8 when hidden.
			label20.Location = new Point(col3Left2, col2Top);
			if (!label12.Visible)
			{
				col2Top += vertOffset;
			}
			label8.Location = new Point(col3Left2, col2Top += vertOffset);
			col2Top += vertOffset;
			col2Top += vertOffset;
			col2Top += vertOffset;
			label12.Location = new Point(col3Left2, col2Top += vertOffset);
			label11.Location = new Point(col3Left2, col2Top += vertOffset);
			label34.Location = new Point(col3Left2, col2Top += vertOffset);
			col2Top += vertOffset;
			col2Top = panLine1.Location.Y + panLine1.Height + cbTopOffset;
			txtSensorType.Location = new Point(col3Field, col2Top);
			// The column 3 fields mirror the labels but key on txtTSWarningMin.Visible.
			if (!txtTSWarningMin.Visible)
			{
				col2Top += vertOffset;
			}
			txtTSLevelMax.Location = new Point(col3Field, col2Top += vertOffset);
			col2Top += vertOffset;
			col2Top += vertOffset;
			col2Top += vertOffset;
			txtTSWarningMin.Location = new Point(col3Field, col2Top += vertOffset);
			txtTSWarningMax.Location = new Point(col3Field, col2Top += vertOffset);
			chkTSWarningEnable.Location = new Point(col3Field, (col2Top += vertOffset) + lineOffset);
			col2Top += vertOffset;
			// Numeric boxes share the narrowest width. Combo boxes use check1Height instead of
			// height1.
			chkTSAlarmEnable.Size = new Size(check1Width, check1Height);
			chkTSWarningEnable.Size = new Size(check1Width, check1Height);
			txtTSLevelMin.Size = new Size(txtWidth1, height1);
			txtTSAlarmMin.Size = new Size(txtWidth1, height1);
			txtTSWarningMin.Size = new Size(txtWidth1, height1);
			txtBatThreshold.Size = new Size(txtWidth1, height1);
			txtTSRatLevelMin.Size = new Size(txtWidth1, height1);
			txtTSLevelMax.Size = new Size(txtWidth1, height1);
			txtTSAlarmMax.Size = new Size(txtWidth1, height1);
			txtTSWarningMax.Size = new Size(txtWidth1, height1);
			txtSensorName.Size = new Size(txtWidth2, height1);
			cboAlarmOn.Size = new Size(txtWidth2, check1Height);
			txtSensorType.Size = new Size(txtWidth2, height1);
			txtMaxVolume.Size = new Size(txtWidth3, height1);
			txtTSName.Size = new Size(txtWidth5, height1);
			txtTSContent.Size = new Size(txtWidth5, height1);
			cboTSUnits.Size = new Size(txtWidth5, check1Height);
			txtTSLengthHeight.Size = new Size(txtWidth5, height1);
			txtTSDiameterWidth.Size = new Size(txtWidth5, height1);
			txtTSDepth.Size = new Size(txtWidth5, height1);
			cboTSVolumeUnits.Size = new Size(txtWidth5, check1Height);
			cboTSType.Size = new Size(txtWidth5, check1Height);
			label15.Font = font;
			label6.Font = font;
			label5.Font = font;
			label16.Font = font;
			lblLenHeight.Font = font;
			lblDiaWidth.Font = font;
			lblDepth.Font = font;
			label22.Font = font;
			label29.Font = font;
			txtTSName.Font = font;
			txtTSContent.Font = font;
			cboTSType.Font = font;
			cboTSUnits.Font = font;
			txtTSLengthHeight.Font = font;
			txtTSDiameterWidth.Font = font;
			txtTSDepth.Font = font;
			cboTSVolumeUnits.Font = font;
			txtMaxVolume.Font = font;
			label18.Font = font;
			label4.Font = font;
			label3.Font = font;
			label24.Font = font;
			label10.Font = font;
			label12.Font = font;
			label23.Font = font;
			txtSensorName.Font = font;
			txtTSLevelMin.Font = font;
			cboAlarmOn.Font = font;
			txtTSAlarmMin.Font = font;
			txtTSWarningMin.Font = font;
			txtBatThreshold.Font = font;
			label20.Font = font;
			label8.Font = font;
			txtTSRatLevelMin.Font = font;
			label9.Font = font;
			label11.Font = font;
			txtSensorType.Font = font;
			txtTSLevelMax.Font = font;
			txtTSAlarmMax.Font = font;
			txtTSWarningMax.Font = font;
			lblAlarmEnable.Font = font;
			label34.Font = font;
			// The volume-unit label and the two checkboxes use the 80 % font.
			lblVolUnits.Font = font2;
			chkTSAlarmEnable.Font = font2;
			chkTSWarningEnable.Font = font2;
			// Sets lblVolUnits 6 px right of txtMaxVolume and vertically centres it on that box.
			lblVolUnits.Location = new Point(txtMaxVolume.Location.X + txtMaxVolume.Width + 6, txtMaxVolume.Location.Y + (txtMaxVolume.Height - lblVolUnits.Height) / 2);
			label2.Font = font;
			cboTSName.Font = font;
			butSaveTank.Font = font;
			butSensorCancel.Font = font;
			butAddTank.Font = font;
			butDeleteTank.Font = font;
			// Header row: label2 and cboTSName start at column 1. The four buttons start at column
			// 2, each placed buttSpace past the current width of the one before it. All are
			// vertically centred in the band above the divider line.
			int buttWidth = (int)(123.0 / fontHeight * fontSize);
			int buttSpace = (int)(15.0 / fontHeight * fontSize);
			int x = col1Left;
			int x2 = x + buttWidth;
			int x3 = col2Left2;
			int x4 = x3 + butSaveTank.Width + buttSpace;
			int x5 = x4 + butSensorCancel.Width + buttSpace;
			int x6 = x5 + butAddTank.Width + buttSpace;
			label2.Location = new Point(x, (panLine1.Location.Y - label2.Height) / 2);
			cboTSName.Location = new Point(x2, (panLine1.Location.Y - cboTSName.Height) / 2);
			butSaveTank.Location = new Point(x3, (panLine1.Location.Y - butSaveTank.Height) / 2);
			butSensorCancel.Location = new Point(x4, (panLine1.Location.Y - butSensorCancel.Height) / 2);
			butAddTank.Location = new Point(x5, (panLine1.Location.Y - butAddTank.Height) / 2);
			butDeleteTank.Location = new Point(x6, (panLine1.Location.Y - butDeleteTank.Height) / 2);
			cboTSName.Size = new Size(txtWidth4, check1Height);
			label17.Font = font;
			label19.Font = font2;
			// Centres the heading horizontally in the display control panel and puts the
			// subheading directly beneath it.
			label17.Location = new Point((panDisplayControl.Width - label17.Width) / 2, label17.Location.Y);
			label19.Location = new Point((panDisplayControl.Width - label19.Width) / 2, label17.Location.Y + label17.Height);
			int chkOffset = (int)(70.0 / displayHeight * panDisplayControl.Height);
			int chkSpacing = (int)(30.0 / displayHeight * panDisplayControl.Height);
			int longestChk = 0;
			// The first pass applies the font and finds the widest checkbox. The second pass
			// left-aligns all checkboxes at the X that centres the widest one and stacks them
			// chkSpacing apart from chkOffset. Null slots are skipped without leaving a gap.
			for (int i = 0; i < DisplaySelOps.Length; i++)
			{
				if (chkSelDisplay[i] != null)
				{
					chkSelDisplay[i].Font = font;
					if (chkSelDisplay[i].Width > longestChk)
					{
						longestChk = chkSelDisplay[i].Width;
					}
				}
			}
			int chkLeft = (panDisplayControl.Width - longestChk) / 2;
			int newTop = chkOffset;
			for (int j = 0; j < DisplaySelOps.Length; j++)
			{
				if (chkSelDisplay[j] != null)
				{
					chkSelDisplay[j].Location = new Point(chkLeft, newTop);
					newTop += chkSpacing;
				}
			}
			// Each combo box takes focus in turn, then clearing ActiveControl leaves no control
			// focused.
			cboTSName.Focus();
			cboTSType.Focus();
			cboTSUnits.Focus();
			cboTSVolumeUnits.Focus();
			cboAlarmOn.Focus();
			ActiveControl = null;
			// The return value replaces tankSetupFonts and is passed back in on the next resize.
			tankSetupFonts = release_fonts(tankSetupFonts, new[] { font, font2 }, label15, lblVolUnits);
		}

		private void MultiTankApp_ResizeEnd(object sender, EventArgs e)
		{
			Resize_Form();
		}

		/// <summary>
		/// Cancels a close request unless CommServ.CloseApp is already set, then sets the flag, so
		/// a second close request goes through.
		/// </summary>
		private void MultiTankApp_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!CommServ.CloseApp)
			{
				e.Cancel = true;
			}
			CommServ.CloseApp = true;
		}

		private void MultiTankApp_MaximizedBoundsChanged(object sender, EventArgs e)
		{
			Resize_Form();
		}

		/// <summary>
		/// With the title "Edit Tank" the title is centred over the tank panel, otherwise over the
		/// whole form, at a fixed top of 100. For example, a panel at X 12 and 1094 wide with a
		/// 200-wide title gives X = 447 + 12 = 459.
		/// </summary>
		private void lblScreenTitle_SizeChanged(object sender, EventArgs e)
		{
			int width = (lblScreenTitle.Text == "Edit Tank") ? panTankSetup.Width : Width;
			int x = (lblScreenTitle.Text == "Edit Tank") ? panTankSetup.Location.X : 0;
			lblScreenTitle.Location = new Point((width - lblScreenTitle.Width) / 2 + x, 100);
		}

		private void butCloseApp_Click(object sender, EventArgs e)
		{
			CommServ.CloseApp = true;
		}

		/// <summary>
		/// Brings CommServ forward, restoring it first if minimized, or enables and shows it if
		/// hidden. A pending SaveColHeaderFlag is cleared and then handled in order: save the
		/// headers, write the app setup, rebuild both monitors, and refresh the headers.
		/// </summary>
		private void butSensorSetup_Click(object sender, EventArgs e)
		{
			if (CommServ.Visible)
			{
				if (CommServ.WindowState == FormWindowState.Minimized)
				{
					CommServ.Restore_From_Minimized();
				}
				CommServ.BringToFront();
			}
			else
			{
				CommServ.Enabled = true;
				CommServ.Visible = true;
			}
			if (SaveColHeaderFlag)
			{
				SaveColHeaderFlag = false;
				save_col_headers();
				MTData.write_app_setup();
				build_monitor();
				build_visual_monitor();
				update_col_header();
			}
		}

		private void txtCurrentTankCount_Enter(object sender, EventArgs e)
		{
			// Clearing the active control stops this box from keeping focus.
			ActiveControl = null;
		}

		private void MultiTankApp_Activated(object sender, EventArgs e)
		{
			// Records this form in CommServ.active each time it becomes the active window.
			CommServ.active = this;
		}

		private void panSelectSensor_Enter(object sender, EventArgs e)
		{
			// Each of these three panels comes to the front when focus enters it, so overlapping
			// panels don't cover it while in use.
			panSelectSensor.BringToFront();
		}

		private void panFillModeSet_Enter(object sender, EventArgs e)
		{
			panFillModeSet.BringToFront();
		}

		private void panSensorStatus_Enter(object sender, EventArgs e)
		{
			panSensorStatus.BringToFront();
		}

		private void MultiTankApp_Shown(object sender, EventArgs e)
		{
			// Pending messages are processed first. A form that is still minimized once shown is
			// then returned to Normal.
			Application.DoEvents();
			if (WindowState == FormWindowState.Minimized)
			{
				WindowState = FormWindowState.Normal;
			}
		}

		private void butEmailSetup_Click(object sender, EventArgs e)
		{
			// One Email dialog is created on first use and reused afterwards, shown modally and
			// centred on this form.
			if (email == null)
			{
				email = new Email();
			}
			email.StartPosition = FormStartPosition.CenterParent;
			email.ShowDialog();
		}

		private void cboATName_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void tmrAppTimeBase_Tick(object sender, EventArgs e)
		{
			// The timer is stopped while the tick runs and restarted at 20 ms afterwards, so ticks
			// never overlap. BlinkTimerCount cycles through 0–50. Counts below 30 show StatusColor
			// text on white, counts 30–50 invert it, and Black leaves the label colours unchanged.
			tmrAppTimeBase.Stop();
			BlinkTimerCount++;
			if (BlinkTimerCount > 50)
			{
				BlinkTimerCount = 0;
			}
			if (StatusColor != Color.Black)
			{
				if (BlinkTimerCount < 30)
				{
					lblSystemStatus.ForeColor = StatusColor;
					lblSystemStatus.BackColor = Color.White;
				}
				else
				{
					lblSystemStatus.ForeColor = Color.White;
					lblSystemStatus.BackColor = StatusColor;
				}
			}
			update_monitor();
			tmrAppTimeBase.Interval = 20;
			tmrAppTimeBase.Start();
		}

		private void butTankSetup_Click(object sender, EventArgs e)
		{
			// Switches to the tank edit view. The title text set here is what
			// lblScreenTitle_SizeChanged checks. SetTempTank runs before Update_fields with the
			// same index, and Resize_Form then lays out the newly shown panels.
			panTankSetup.Visible = true;
			switchDisplayBut.Visible = false;
			butSensorOverride.Visible = false;
			butEmailSetup.Visible = false;
			panDisplayControl.Visible = true;
			panMonFrame.Visible = false;
			monitorVisualPanel.Visible = false;
			lblEditDisplay.Visible = true;
			lblEditDisplay.Text = "Monitor Columns";
			lblScreenTitle.Text = "Edit Tank";
			PanHistory.Visible = false;
			PanHistoryHeader.Visible = false;
			MTData.SetTempTank(TSTankIndex);
			Update_fields(TSTankIndex);
			Resize_Form();
		}

		public void Restore_From_Minimized()
		{
			// Call ShowWindow to restore from minimized state
			ShowWindow(Handle, SW_RESTORE);
		}

		/// <summary>
		/// Appends to "&lt;StartupPath&gt;\&lt;fileName&gt; &lt;MMddyy&gt;.txt", which gives one
		/// file per day. The text is split on '\r' and '\n' is stripped from each piece, so
		/// "A\r\nB" writes "&lt;time&gt; -- A" and "&lt;time&gt; -- B". A trailing '\r' adds a line
		/// holding only the timestamp.
		/// </summary>
		public void write_commlog(string fileName, string textToGo)
		{
			TextWriter fo = null;
			string fullPathFile = Application.StartupPath + "\\" +
			                      fileName + " " + DateTime.Now.ToString("MMddyy") + ".txt";
			string[] textLine;
			try
			{
				textLine = textToGo.Split(new char[] { '\r'});
				fo = new StreamWriter(fullPathFile, true);
				for (int i = 0; i < textLine.Length; i++)
				{
					fullPathFile = DateTime.Now.ToString("HH:mm:ss") + " -- " + textLine[i].Replace("\n", "");
					fo.WriteLine(fullPathFile);
				}
			}
			catch (IOException)
			{
			}
			finally
			{
				if (fo != null)
				{
					fo.Close();
				}
			}
		}

		/// <summary>
		/// Disposes the designer components container only on an explicit dispose, then lets the
		/// base Form dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}

}
