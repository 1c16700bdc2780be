using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MultiTankApp
{
	partial class WFChart : Form
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Base Form disposal also disposes runtime-added panels and charts as child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblWaveTitle = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.butWFRead = new System.Windows.Forms.Button();
			this.butWFWrite = new System.Windows.Forms.Button();
			this.butClose = new System.Windows.Forms.Button();
			this.lblAppName = new System.Windows.Forms.Label();
			this.lblLogo = new System.Windows.Forms.Label();
			this.picImage1 = new System.Windows.Forms.PictureBox();
			this.dlgWriteWaveform = new System.Windows.Forms.SaveFileDialog();
			this.dlgReadWaveform = new System.Windows.Forms.OpenFileDialog();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.panLegend = new System.Windows.Forms.Panel();
			this.zoomBar = new System.Windows.Forms.TrackBar();
			this.zoomLabel = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picImage1)).BeginInit();
			this.panLegend.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.zoomBar)).BeginInit();
			this.SuspendLayout();
			// 
			// lblWaveTitle
			// 
			this.lblWaveTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblWaveTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblWaveTitle.Location = new System.Drawing.Point(360, 132);
			this.lblWaveTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblWaveTitle.Name = "lblWaveTitle";
			this.lblWaveTitle.Size = new System.Drawing.Size(400, 30);
			this.lblWaveTitle.TabIndex = 2;
			this.lblWaveTitle.Text = "Sensor Waveforms";
			this.lblWaveTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.FromArgb(0, 109, 179);
			this.panel1.Controls.Add(this.butWFRead);
			this.panel1.Controls.Add(this.butWFWrite);
			this.panel1.Controls.Add(this.butClose);
			this.panel1.Controls.Add(this.lblAppName);
			this.panel1.Controls.Add(this.lblLogo);
			this.panel1.Controls.Add(this.picImage1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1280, 108);
			this.panel1.TabIndex = 6;
			// 
			// butWFRead
			// 
			this.butWFRead.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butWFRead.ForeColor = System.Drawing.Color.White;
			this.butWFRead.Location = new System.Drawing.Point(723, 18);
			this.butWFRead.Margin = new System.Windows.Forms.Padding(4);
			this.butWFRead.Name = "butWFRead";
			this.butWFRead.Size = new System.Drawing.Size(155, 74);
			this.butWFRead.TabIndex = 27;
			this.butWFRead.Text = "Read Waveform";
			this.butWFRead.UseVisualStyleBackColor = false;
			this.butWFRead.Click += new System.EventHandler(this.butWFRead_Click);
			// 
			// butWFWrite
			// 
			this.butWFWrite.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butWFWrite.ForeColor = System.Drawing.Color.White;
			this.butWFWrite.Location = new System.Drawing.Point(540, 18);
			this.butWFWrite.Margin = new System.Windows.Forms.Padding(4);
			this.butWFWrite.Name = "butWFWrite";
			this.butWFWrite.Size = new System.Drawing.Size(155, 74);
			this.butWFWrite.TabIndex = 26;
			this.butWFWrite.Text = "Save Waveform";
			this.butWFWrite.UseVisualStyleBackColor = false;
			this.butWFWrite.Click += new System.EventHandler(this.butWFWrite_Click);
			// 
			// butClose
			// 
			this.butClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.butClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butClose.ForeColor = System.Drawing.Color.White;
			this.butClose.Location = new System.Drawing.Point(1136, 18);
			this.butClose.Margin = new System.Windows.Forms.Padding(4);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(120, 74);
			this.butClose.TabIndex = 24;
			this.butClose.Text = "Close";
			this.butClose.UseVisualStyleBackColor = false;
			this.butClose.Click += new System.EventHandler(this.butClose_Click);
			// 
			// lblAppName
			// 
			this.lblAppName.AutoSize = true;
			this.lblAppName.BackColor = System.Drawing.Color.White;
			this.lblAppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
			this.lblAppName.ForeColor = System.Drawing.Color.Black;
			this.lblAppName.Location = new System.Drawing.Point(29, 62);
			this.lblAppName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblAppName.Name = "lblAppName";
			this.lblAppName.Size = new System.Drawing.Size(339, 26);
			this.lblAppName.TabIndex = 22;
			this.lblAppName.Text = "Multi-Sensor Application Software";
			// 
			// lblLogo
			// 
			this.lblLogo.AutoSize = true;
			this.lblLogo.BackColor = System.Drawing.Color.White;
			this.lblLogo.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLogo.ForeColor = System.Drawing.Color.FromArgb(0, 109, 179);
			this.lblLogo.Location = new System.Drawing.Point(111, 11);
			this.lblLogo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblLogo.Name = "lblLogo";
			this.lblLogo.Size = new System.Drawing.Size(209, 31);
			this.lblLogo.TabIndex = 21;
			this.lblLogo.Text = "Syrifen Products";
			// 
			// picImage1
			// 
			this.picImage1.BackColor = System.Drawing.Color.White;
			this.picImage1.Location = new System.Drawing.Point(0, 0);
			this.picImage1.Margin = new System.Windows.Forms.Padding(4);
			this.picImage1.Name = "picImage1";
			this.picImage1.Padding = new System.Windows.Forms.Padding(11, 10, 11, 10);
			this.picImage1.Size = new System.Drawing.Size(513, 108);
			this.picImage1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picImage1.TabIndex = 20;
			this.picImage1.TabStop = false;
			// 
			// dlgReadWaveform
			// 
			this.dlgReadWaveform.FileName = "openFileDialog1";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Blue;
			this.panel2.Location = new System.Drawing.Point(61, 25);
			this.panel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(71, 4);
			this.panel2.TabIndex = 7;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(151, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 20);
			this.label1.TabIndex = 8;
			this.label1.Text = "Signal";
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.Red;
			this.panel3.Location = new System.Drawing.Point(284, 25);
			this.panel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(71, 4);
			this.panel3.TabIndex = 9;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(371, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 20);
			this.label2.TabIndex = 10;
			this.label2.Text = "Threshold";
			// 
			// panLegend
			// 
			this.panLegend.Controls.Add(this.label2);
			this.panLegend.Controls.Add(this.panel2);
			this.panLegend.Controls.Add(this.panel3);
			this.panLegend.Controls.Add(this.label1);
			this.panLegend.Location = new System.Drawing.Point(341, 597);
			this.panLegend.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.panLegend.Name = "panLegend";
			this.panLegend.Size = new System.Drawing.Size(547, 44);
			this.panLegend.TabIndex = 11;
			// 
			// zoomBar
			// 
			this.zoomBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.zoomBar.LargeChange = 3;
			this.zoomBar.Location = new System.Drawing.Point(1117, 116);
			this.zoomBar.Margin = new System.Windows.Forms.Padding(4);
			this.zoomBar.Maximum = 9;
			this.zoomBar.MaximumSize = new System.Drawing.Size(139, 37);
			this.zoomBar.MinimumSize = new System.Drawing.Size(139, 0);
			this.zoomBar.Name = "zoomBar";
			this.zoomBar.Size = new System.Drawing.Size(139, 45);
			this.zoomBar.TabIndex = 12;
			this.zoomBar.ValueChanged += new System.EventHandler(this.zoomBar_ValueChanged);
			// 
			// zoomLabel
			// 
			this.zoomLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.zoomLabel.AutoSize = true;
			this.zoomLabel.Location = new System.Drawing.Point(1048, 123);
			this.zoomLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.zoomLabel.Name = "zoomLabel";
			this.zoomLabel.Size = new System.Drawing.Size(61, 16);
			this.zoomLabel.TabIndex = 13;
			this.zoomLabel.Text = "Zoom All";
			this.zoomLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// WFChart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1280, 850);
			this.Controls.Add(this.zoomLabel);
			this.Controls.Add(this.panLegend);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblWaveTitle);
			this.Controls.Add(this.zoomBar);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "WFChart";
			this.Text = "WFChart";
			this.Load += new System.EventHandler(this.WFChart_Load);
			this.SizeChanged += new System.EventHandler(this.WFChart_SizeChanged);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picImage1)).EndInit();
			this.panLegend.ResumeLayout(false);
			this.panLegend.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.zoomBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
