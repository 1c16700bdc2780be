using System;
using System.Drawing;
using System.Windows.Forms;

namespace GizmoPrintUtility
{
    /// <summary>
    /// The "Custom Time" range picker of the history screen. ShowDialog returns OK when the user
    /// accepts; FromTime and ToTime then hold the chosen range.
    /// </summary>
    public class TimeSelectorDialog : Form
    {
        private DateTimePicker fromPicker;
        private DateTimePicker toPicker;
        private Button butOK;
        private Button butCancel;

        /// <summary>
        /// Both values are read straight from the pickers, even after Cancel. Nothing here requires
        /// FromTime to come before ToTime.
        /// </summary>
        public DateTime FromTime { get { return fromPicker.Value; } }
        public DateTime ToTime { get { return toPicker.Value; } }

        public TimeSelectorDialog(DateTime from, DateTime to)
        {
            Text = "Custom Time";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(330, 130);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // Both from and to must lie within the picker's MinDate..MaxDate range, or setting
            // Value throws.
            fromPicker = new DateTimePicker() { Format = DateTimePickerFormat.Custom, CustomFormat = "MM/dd/yyyy HH:mm:ss", Location = new Point(70, 15), Width = 240, Value = from };
            toPicker = new DateTimePicker() { Format = DateTimePickerFormat.Custom, CustomFormat = "MM/dd/yyyy HH:mm:ss", Location = new Point(70, 50), Width = 240, Value = to };
            // The DialogResult on each button closes the dialog and becomes ShowDialog's return
            // value, so no click handlers are needed.
            butOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 90), Width = 75 };
            butCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 90), Width = 75 };

            Controls.Add(new Label() { Text = "From:", Location = new Point(15, 18), AutoSize = true });
            Controls.Add(new Label() { Text = "To:", Location = new Point(15, 53), AutoSize = true });
            Controls.Add(fromPicker);
            Controls.Add(toPicker);
            Controls.Add(butOK);
            Controls.Add(butCancel);
            // Enter accepts the dialog and Esc cancels it.
            AcceptButton = butOK;
            CancelButton = butCancel;
        }
    }
}
