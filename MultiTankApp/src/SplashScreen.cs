/*
 * Lays out a fixed 420 by 180 borderless window, centred on the screen, with a bold title and a
 * status line in white on dark blue; it holds no logic beyond this layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MultiTankApp
{
    /// <summary>
    /// Borderless window shown while the main window loads the tanks, sensors and channels.
    /// </summary>
    public class SplashScreen : Form
    {
        private Label lblSplashTitle;
        private Label lblSplashStatus;

        public SplashScreen()
        {
            lblSplashTitle = new Label();
            // AutoSize is off so that each label spans the full 420-pixel width, and MiddleCenter
            // then centres its text across the whole window.
            lblSplashTitle.AutoSize = false;
            lblSplashTitle.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblSplashTitle.ForeColor = Color.White;
            lblSplashTitle.Location = new Point(0, 40);
            lblSplashTitle.Size = new Size(420, 40);
            lblSplashTitle.Text = "RENMEZA Multi-Tank Monitor";
            lblSplashTitle.TextAlign = ContentAlignment.MiddleCenter;

            lblSplashStatus = new Label();
            lblSplashStatus.AutoSize = false;
            lblSplashStatus.ForeColor = Color.White;
            lblSplashStatus.Location = new Point(0, 110);
            lblSplashStatus.Size = new Size(420, 24);
            lblSplashStatus.Text = "Loading tanks and sensors...";
            lblSplashStatus.TextAlign = ContentAlignment.MiddleCenter;

            BackColor = Color.FromArgb(0, 51, 102);
            ClientSize = new Size(420, 180);
            Controls.Add(lblSplashTitle);
            Controls.Add(lblSplashStatus);
            FormBorderStyle = FormBorderStyle.None;
            Name = "SplashScreen";
            // The window has no border, so it has no title bar or close box; it stays off the
            // taskbar, and its caller must close it.
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "RENMEZA";
        }
    }
}
