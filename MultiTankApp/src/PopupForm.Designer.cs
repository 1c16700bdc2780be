using System;
using System.Windows.Forms;
using System.Drawing;

namespace MultiTankApp
{
    partial class PopupForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panSelSensorCommType = new System.Windows.Forms.Panel();
            this.cboPUSensorType = new System.Windows.Forms.ComboBox();
            this.lblSensor = new System.Windows.Forms.Label();
            this.txtPUText = new System.Windows.Forms.TextBox();
            this.butCancel = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.lblFunction = new System.Windows.Forms.Label();
            this.panSelect2 = new System.Windows.Forms.Panel();
            this.txtPUText_A = new System.Windows.Forms.TextBox();
            this.lblSelect2_A = new System.Windows.Forms.Label();
            this.lblSelect2 = new System.Windows.Forms.Label();
            this.butAccept = new System.Windows.Forms.Button();
            this.lblFunction2 = new System.Windows.Forms.Label();
            this.PopUpTimeout = new System.Windows.Forms.Timer(this.components);
            this.panWFSelectPing = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cboChanSelect = new System.Windows.Forms.ComboBox();
            this.panSelSensorCommType.SuspendLayout();
            this.panSelect2.SuspendLayout();
            this.panWFSelectPing.SuspendLayout();
            this.SuspendLayout();
            // 
            // panSelSensorCommType
            // 
            this.panSelSensorCommType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panSelSensorCommType.Controls.Add(this.cboPUSensorType);
            this.panSelSensorCommType.Controls.Add(this.lblSensor);
            this.panSelSensorCommType.Location = new System.Drawing.Point(204, 62);
            this.panSelSensorCommType.Margin = new System.Windows.Forms.Padding(4);
            this.panSelSensorCommType.Name = "panSelSensorCommType";
            this.panSelSensorCommType.Size = new System.Drawing.Size(398, 98);
            this.panSelSensorCommType.TabIndex = 0;
            this.panSelSensorCommType.Visible = false;
            // 
            // cboPUSensorType
            // 
            this.cboPUSensorType.FormattingEnabled = true;
            this.cboPUSensorType.Location = new System.Drawing.Point(189, 36);
            this.cboPUSensorType.Margin = new System.Windows.Forms.Padding(4);
            this.cboPUSensorType.Name = "cboPUSensorType";
            this.cboPUSensorType.Size = new System.Drawing.Size(160, 24);
            this.cboPUSensorType.TabIndex = 2;
            // 
            // lblSensor
            // 
            this.lblSensor.AutoSize = true;
            this.lblSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensor.Location = new System.Drawing.Point(36, 37);
            this.lblSensor.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSensor.Name = "lblSensor";
            this.lblSensor.Size = new System.Drawing.Size(129, 20);
            this.lblSensor.TabIndex = 1;
            this.lblSensor.Text = "Sensor Protocol";
            // 
            // txtPUText
            // 
            this.txtPUText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPUText.Location = new System.Drawing.Point(189, 18);
            this.txtPUText.Name = "txtPUText";
            this.txtPUText.Size = new System.Drawing.Size(160, 27);
            this.txtPUText.TabIndex = 3;
            this.txtPUText.Visible = false;
            // 
            // butCancel
            // 
            this.butCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butCancel.Location = new System.Drawing.Point(345, 180);
            this.butCancel.Margin = new System.Windows.Forms.Padding(4);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(107, 47);
            this.butCancel.TabIndex = 1;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // butOK
            // 
            this.butOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butOK.Location = new System.Drawing.Point(56, 69);
            this.butOK.Margin = new System.Windows.Forms.Padding(4);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(107, 47);
            this.butOK.TabIndex = 2;
            this.butOK.Text = "Ok";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // lblFunction
            // 
            this.lblFunction.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFunction.Location = new System.Drawing.Point(48, 17);
            this.lblFunction.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFunction.Name = "lblFunction";
            this.lblFunction.Size = new System.Drawing.Size(421, 25);
            this.lblFunction.TabIndex = 3;
            this.lblFunction.Text = "Are You Sure?";
            this.lblFunction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panSelect2
            // 
            this.panSelect2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panSelect2.Controls.Add(this.cboChanSelect);
            this.panSelect2.Controls.Add(this.txtPUText_A);
            this.panSelect2.Controls.Add(this.lblSelect2_A);
            this.panSelect2.Controls.Add(this.txtPUText);
            this.panSelect2.Controls.Add(this.lblSelect2);
            this.panSelect2.Location = new System.Drawing.Point(544, 180);
            this.panSelect2.Margin = new System.Windows.Forms.Padding(4);
            this.panSelect2.Name = "panSelect2";
            this.panSelect2.Size = new System.Drawing.Size(398, 98);
            this.panSelect2.TabIndex = 4;
            this.panSelect2.Visible = false;
            // 
            // txtPUText_A
            // 
            this.txtPUText_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPUText_A.Location = new System.Drawing.Point(189, 54);
            this.txtPUText_A.Name = "txtPUText_A";
            this.txtPUText_A.Size = new System.Drawing.Size(160, 27);
            this.txtPUText_A.TabIndex = 6;
            this.txtPUText_A.Visible = false;
            // 
            // lblSelect2_A
            // 
            this.lblSelect2_A.AutoSize = true;
            this.lblSelect2_A.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelect2_A.Location = new System.Drawing.Point(36, 57);
            this.lblSelect2_A.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSelect2_A.Name = "lblSelect2_A";
            this.lblSelect2_A.Size = new System.Drawing.Size(107, 20);
            this.lblSelect2_A.TabIndex = 5;
            this.lblSelect2_A.Text = "History Index";
            this.lblSelect2_A.Visible = false;
            // 
            // lblSelect2
            // 
            this.lblSelect2.AutoSize = true;
            this.lblSelect2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelect2.Location = new System.Drawing.Point(36, 22);
            this.lblSelect2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSelect2.Name = "lblSelect2";
            this.lblSelect2.Size = new System.Drawing.Size(124, 20);
            this.lblSelect2.TabIndex = 3;
            this.lblSelect2.Text = "Comm Channel";
            // 
            // butAccept
            // 
            this.butAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butAccept.Location = new System.Drawing.Point(56, 180);
            this.butAccept.Margin = new System.Windows.Forms.Padding(4);
            this.butAccept.Name = "butAccept";
            this.butAccept.Size = new System.Drawing.Size(107, 47);
            this.butAccept.TabIndex = 5;
            this.butAccept.Text = "Accept";
            this.butAccept.UseVisualStyleBackColor = true;
            this.butAccept.Click += new System.EventHandler(this.butAccept_Click);
            // 
            // lblFunction2
            // 
            this.lblFunction2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFunction2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFunction2.Location = new System.Drawing.Point(529, 9);
            this.lblFunction2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFunction2.Name = "lblFunction2";
            this.lblFunction2.Size = new System.Drawing.Size(455, 73);
            this.lblFunction2.TabIndex = 6;
            this.lblFunction2.Text = "Are You Sure?";
            this.lblFunction2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PopUpTimeout
            // 
            this.PopUpTimeout.Tick += new System.EventHandler(this.PopUpTimeout_Tick);
            // 
            // panWFSelectPing
            // 
            this.panWFSelectPing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panWFSelectPing.Controls.Add(this.label1);
            this.panWFSelectPing.Location = new System.Drawing.Point(651, 115);
            this.panWFSelectPing.Margin = new System.Windows.Forms.Padding(4);
            this.panWFSelectPing.Name = "panWFSelectPing";
            this.panWFSelectPing.Size = new System.Drawing.Size(398, 105);
            this.panWFSelectPing.TabIndex = 7;
            this.panWFSelectPing.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(83, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(245, 25);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select one ping or all pings";
            // 
            // cboChanSelect
            // 
            this.cboChanSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboChanSelect.FormattingEnabled = true;
            this.cboChanSelect.Location = new System.Drawing.Point(189, 18);
            this.cboChanSelect.Name = "cboChanSelect";
            this.cboChanSelect.Size = new System.Drawing.Size(159, 28);
            this.cboChanSelect.TabIndex = 7;
            this.cboChanSelect.Visible = false;
            // 
            // PopupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(922, 233);
            this.ControlBox = false;
            this.Controls.Add(this.panSelect2);
            this.Controls.Add(this.panWFSelectPing);
            this.Controls.Add(this.lblFunction2);
            this.Controls.Add(this.butAccept);
            this.Controls.Add(this.lblFunction);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.panSelSensorCommType);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "PopupForm";
            this.Text = "Select";
            this.TopMost = true;
            this.panSelSensorCommType.ResumeLayout(false);
            this.panSelSensorCommType.PerformLayout();
            this.panSelect2.ResumeLayout(false);
            this.panSelect2.PerformLayout();
            this.panWFSelectPing.ResumeLayout(false);
            this.panWFSelectPing.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Panel panSelSensorCommType;
        private Button butCancel;
        private Button butOK;
        private Label lblSensor;
        private ComboBox cboPUSensorType;
        private Label lblFunction;
        private Panel panSelect2;
        private Label lblSelect2;
        private Button butAccept;
        private Label lblFunction2;
        private Timer PopUpTimeout;
        private TextBox txtPUText;
        private Panel panWFSelectPing;
        private Label label1;
        private Label lblSelect2_A;
        private TextBox txtPUText_A;
        private ComboBox cboChanSelect;
    }
}
