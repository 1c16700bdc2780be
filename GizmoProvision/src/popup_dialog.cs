using System.Drawing;
using System.Windows.Forms;

namespace GizmoProvision
{
    /// <summary>
    /// A small window that shows a message without stopping the program; closing it only hides it,
    /// so the same window shows the next message.
    /// </summary>
    public class popup_dialog : Form
    {
        private Label lblMessage;

        public popup_dialog()
        {
            lblMessage = new Label();
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            lblMessage.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Controls.Add(lblMessage);
            ClientSize = new Size(420, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };
        }

        public void write_dialog(string popText, string popTitle)
        {
            Text = popTitle;
            lblMessage.Text = popText;
            Show();
            BringToFront();
        }
    }
}
