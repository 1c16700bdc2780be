/*
 * A Windows Forms dialog that mails a chosen file through a fixed SMTP account to the addresses
 * typed into its To and Cc boxes. Clicking Send parses those boxes, requires at least one To
 * address and a non-blank attachment path, puts HEADING before the body text, and passes
 * everything to SendEmail. It closes only when the send succeeds. SendAlarm and SendWarning read
 * the same address boxes through send_notice and send a short notice with no heading and no
 * attachment. SendEmail builds a new client and message on each call and disposes both whether or
 * not the send succeeds.
 */
using System;
using System.Collections.Generic;
using System.Net; 
using System.Net.Mail; 
using System.Windows.Forms;


namespace GizmoProvision
{
    /// <summary>
    /// Dialog that mails one chosen file from the USERNAME account to up to three To and three Cc
    /// addresses, with HEADING placed above the user's text.
    /// </summary>
    public class Email : Form
    {

        /// <summary>
        /// URL, USERNAME and PASSWORD are shared by every send path; USERNAME also becomes the From
        /// address.
        /// </summary>
        static string URL = "smtp-mail.outlook.com";
        static string USERNAME = "provisioning-notice@mailer.example";
        static string PASSWORD = "<SMTP_PASSWORD>";
        /// <summary>
        /// The three trailing newlines leave a gap before the user's description, which is appended
        /// directly after.
        /// </summary>
        static string HEADING = "This email was sent from the Gizmo Provisioning software.\nNorthwind Devices Inc. will " +
            "never ask for your personal information, passwords, or payment via this email address. Only open files that you trust.\nFor support, email support@vendor.example or call (555) 010-0100.\n\nBelow is a user-provided description:\n\n\n";

        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label title;
        private System.Windows.Forms.TextBox bodyTBox;
        private System.Windows.Forms.Label bodyLbl;
        private System.Windows.Forms.Button sendBut;
        private System.Windows.Forms.Label toLbl;
        private System.Windows.Forms.TextBox cc1;
        private System.Windows.Forms.Label ccLbl;
        private System.Windows.Forms.TextBox cc2;
        private System.Windows.Forms.TextBox cc3;
        private System.Windows.Forms.TextBox to3;
        private System.Windows.Forms.TextBox to2;
        /// <summary>
        /// The to and cc boxes are read by both sendBut_Click and send_notice, so notices go to
        /// whatever the boxes hold at the moment they are sent.
        /// </summary>
        private System.Windows.Forms.TextBox to1;
        private Button cancelBut;
        /// <summary>
        /// Filled by the "..." button or typed by hand; sendBut_Click reads it as the attachment
        /// path.
        /// </summary>
        private System.Windows.Forms.TextBox filePathTBox;
        private Button openFileBut;
        private System.Windows.Forms.Label filePathLbl;

        public Email()

        {
            InitializeComponent();
        }

        private string OpenFile()
        {
            string filePath = string.Empty;
            // The dialog starts in the Provision folder under the startup path and lists only .dat
            // and .prv files.
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Title = "Read Gizmo Provisioning File",
                InitialDirectory = Application.StartupPath + @"\Provision",
                Filter = "Help File (*.dat, *.prv)|*.dat;*.prv",
            };
            // Cancelling returns an empty string, which clears the path box, so Send will refuse
            // until a file is picked again.
            if (dialog.ShowDialog() == DialogResult.OK)
                filePath = dialog.FileName;
            return filePath;
        }

        /// <summary>
        /// Returns false when the attachment or Send throws and true otherwise.
        /// </summary>
        public bool SendEmail(string smtpUrl,
                       string username,
                       string password,
                       MailAddress from,
                       List<MailAddress> to,
                       List<MailAddress> cc,
                       string subject,
                       string body,
                       string configPath)
        {

            // The client is disposed in the finally block, so no connection state carries over
            // between calls.
            SmtpClient smtp = new SmtpClient(smtpUrl);
            smtp.UseDefaultCredentials = false; // Do not use default, credentials are given below
            smtp.Credentials = new NetworkCredential(username, password);
            // Port 587 with EnableSsl starts in plain text and upgrades to TLS with STARTTLS.
            smtp.Port = 587;
            smtp.EnableSsl = true;
            
            MailMessage message = new MailMessage();
            message.From = from;
            // Callers must pass non-null lists; an empty cc list adds nothing, and both callers
            // return before this point when there is no To address.
            foreach(MailAddress t in to)
            {
                message.To.Add(t);
            }
            foreach (MailAddress t in cc)
            {
                message.CC.Add(t);
            }
            message.Subject = subject;
            message.Body = body;
            try
            {
                // A null path means no attachment, which is how send_notice sends. The Attachment
                // constructor opens the file, so a missing file throws here and the method returns
                // false.
                if (configPath != null)
                    message.Attachments.Add(new Attachment(configPath));
                smtp.Send(message);
            }
            catch(Exception e)
            {
                // Errors go only to the console; showing anything to the user is left to the
                // caller.
                Console.WriteLine(e.Message);
                return false;
            }
            finally
            {
                message.Attachments.Dispose();      // closes the attached file
                message.Dispose();
                smtp.Dispose();
            }
            return true;
        }

        private void openFileBut_Click(object sender, EventArgs e)
        {
            filePathTBox.Text = OpenFile();
        }

        private void sendBut_Click(object sender, EventArgs e)
        {
            //send logic
            MailAddress from = new MailAddress(USERNAME);
            List<MailAddress> to = new List<MailAddress>();
            List<MailAddress> cc = new List<MailAddress>();
            // The first address that MailAddress refuses aborts the whole click, even if earlier
            // boxes parsed. For example, a valid to1 and "abc" in cc2 show the error box, and
            // nothing is sent.
            try
            {
                // A whitespace-only field is skipped; an address that MailAddress refuses is reported
                // and the dialog stays open.
                if (to1.Text.Trim() != string.Empty)
                { to.Add(new MailAddress(to1.Text)); }

                if (to2.Text.Trim() != string.Empty)
                { to.Add(new MailAddress(to2.Text)); }

                if (to3.Text.Trim() != string.Empty)
                { to.Add(new MailAddress(to3.Text)); }

                // With no To address nothing is sent and the dialog stays open; this check runs before
                // the attachment check.
                if (to.Count == 0)
                { return; }

                //no empty
                if (cc1.Text.Trim() != string.Empty)
                { cc.Add(new MailAddress(cc1.Text)); }

                if (cc2.Text.Trim() != string.Empty)
                { cc.Add(new MailAddress(cc2.Text)); }

                if (cc3.Text.Trim() != string.Empty)
                { cc.Add(new MailAddress(cc3.Text)); }
            }
            catch (FormatException)
            {
                MessageBox.Show("Email address is not valid, Please re-enter", "Error", MessageBoxButtons.OK);
                return;
            }

            // Every file sent from this dialog uses the same subject line; only the body and
            // attachment vary.
            string subject = "Provisioning Configuration File";
            string body = bodyTBox.Text;
            string attachPath = filePathTBox.Text;
            // A blank path returns without any message, and the dialog stays open.
            if (attachPath == null || attachPath.Trim() == String.Empty)
                return;
            // A failed send is reported and the dialog stays open.
            if (!SendEmail(Email.URL, Email.USERNAME, Email.PASSWORD, from, to, cc, subject, Email.HEADING + body, attachPath))
            {
                MessageBox.Show("Email could not be sent, Please check the addresses and the file", "Error", MessageBoxButtons.OK);
                return;
            }
            // The dialog closes only after SendEmail has returned true.
            Close();
        }

        /// <summary>
        /// Mails an alarm of a sensor and its tank to the To and Cc addresses entered in this dialog.
        /// </summary>
        public void SendAlarm(string sensorName, string tankName)
        {
            // For sensor "S1" on tank "T2", the body is "Sensor S1 on tank T2 reported an alarm."
            send_notice("Gizmo Alarm", "Sensor " + sensorName + " on tank " + tankName + " reported an alarm.");
        }

        /// <summary>
        /// Mails a low-battery warning of a sensor and its tank to the To and Cc addresses entered in this dialog.
        /// </summary>
        public void SendWarning(string sensorName, string tankName)
        {
            // Built the same way as the alarm, with a different subject and ending.
            send_notice("Gizmo Low Battery Warning", "Sensor " + sensorName + " on tank " + tankName + " reported a low battery.");
        }

        /// <summary>
        /// Gathers addresses the same way as sendBut_Click, but reports errors only to the console
        /// and never opens a message box.
        /// </summary>
        private void send_notice(string subject, string body)
        {
            List<MailAddress> to = new List<MailAddress>();
            List<MailAddress> cc = new List<MailAddress>();
            try
            {
                // The To boxes are read before the Cc boxes; the first bad address in either stops
                // the whole notice.
                foreach (TextBox t in new TextBox[] { to1, to2, to3 })
                    if (t.Text.Trim() != string.Empty)
                        to.Add(new MailAddress(t.Text));
                foreach (TextBox t in new TextBox[] { cc1, cc2, cc3 })
                    if (t.Text.Trim() != string.Empty)
                        cc.Add(new MailAddress(t.Text));
            }
            catch (FormatException e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            // A Cc address alone is not enough; with no To address nothing is sent.
            if (to.Count == 0)
                return;
            // A null attachment path makes SendEmail send the notice without a file; any failure
            // is written to the console there.
            SendEmail(Email.URL, Email.USERNAME, Email.PASSWORD, new MailAddress(USERNAME), to, cc, subject, body, null);
        }

        private void cancelBut_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls. The tab order runs to1 to to3, then cc1 to cc3, then
        /// body, path, "...", Cancel and Send. It wires the three Click handlers between
        /// SuspendLayout and ResumeLayout, so layout runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.title = new System.Windows.Forms.Label();
            this.bodyTBox = new System.Windows.Forms.TextBox();
            this.bodyLbl = new System.Windows.Forms.Label();
            this.sendBut = new System.Windows.Forms.Button();
            this.toLbl = new System.Windows.Forms.Label();
            this.cc1 = new System.Windows.Forms.TextBox();
            this.ccLbl = new System.Windows.Forms.Label();
            this.cc2 = new System.Windows.Forms.TextBox();
            this.cc3 = new System.Windows.Forms.TextBox();
            this.to3 = new System.Windows.Forms.TextBox();
            this.to2 = new System.Windows.Forms.TextBox();
            this.to1 = new System.Windows.Forms.TextBox();
            this.cancelBut = new System.Windows.Forms.Button();
            this.filePathTBox = new System.Windows.Forms.TextBox();
            this.openFileBut = new System.Windows.Forms.Button();
            this.filePathLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // title
            // 
            this.title.AutoSize = true;
            this.title.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.title.Location = new System.Drawing.Point(233, 9);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(289, 29);
            this.title.TabIndex = 0;
            this.title.Text = "Email a Configuration File";
            // 
            // bodyTBox
            // 
            this.bodyTBox.Location = new System.Drawing.Point(158, 144);
            this.bodyTBox.Multiline = true;
            this.bodyTBox.Name = "bodyTBox";
            this.bodyTBox.Size = new System.Drawing.Size(513, 151);
            this.bodyTBox.TabIndex = 6;
            // 
            // bodyLbl
            // 
            this.bodyLbl.AutoSize = true;
            this.bodyLbl.Location = new System.Drawing.Point(39, 146);
            this.bodyLbl.Name = "bodyLbl";
            this.bodyLbl.Size = new System.Drawing.Size(43, 16);
            this.bodyLbl.TabIndex = 14;
            this.bodyLbl.Text = "Body:";
            // 
            // sendBut
            // 
            this.sendBut.Location = new System.Drawing.Point(596, 378);
            this.sendBut.Name = "sendBut";
            this.sendBut.Size = new System.Drawing.Size(75, 30);
            this.sendBut.TabIndex = 10;
            this.sendBut.Text = "Send";
            this.sendBut.UseVisualStyleBackColor = true;
            this.sendBut.Click += new System.EventHandler(this.sendBut_Click);
            // 
            // toLbl
            // 
            this.toLbl.AutoSize = true;
            this.toLbl.Location = new System.Drawing.Point(40, 62);
            this.toLbl.Name = "toLbl";
            this.toLbl.Size = new System.Drawing.Size(28, 16);
            this.toLbl.TabIndex = 17;
            this.toLbl.Text = "To:";
            // 
            // cc1
            // 
            this.cc1.Location = new System.Drawing.Point(159, 103);
            this.cc1.Name = "cc1";
            this.cc1.Size = new System.Drawing.Size(168, 22);
            this.cc1.TabIndex = 3;
            // 
            // ccLbl
            // 
            this.ccLbl.AutoSize = true;
            this.ccLbl.Location = new System.Drawing.Point(40, 105);
            this.ccLbl.Name = "ccLbl";
            this.ccLbl.Size = new System.Drawing.Size(27, 16);
            this.ccLbl.TabIndex = 19;
            this.ccLbl.Text = "Cc:";
            // 
            // cc2
            // 
            this.cc2.Location = new System.Drawing.Point(331, 103);
            this.cc2.Name = "cc2";
            this.cc2.Size = new System.Drawing.Size(168, 22);
            this.cc2.TabIndex = 4;
            // 
            // cc3
            // 
            this.cc3.Location = new System.Drawing.Point(503, 103);
            this.cc3.Name = "cc3";
            this.cc3.Size = new System.Drawing.Size(168, 22);
            this.cc3.TabIndex = 5;
            // 
            // to3
            // 
            this.to3.Location = new System.Drawing.Point(503, 62);
            this.to3.Name = "to3";
            this.to3.Size = new System.Drawing.Size(168, 22);
            this.to3.TabIndex = 2;
            // 
            // to2
            // 
            this.to2.Location = new System.Drawing.Point(331, 62);
            this.to2.Name = "to2";
            this.to2.Size = new System.Drawing.Size(168, 22);
            this.to2.TabIndex = 1;
            // 
            // to1
            // 
            this.to1.Location = new System.Drawing.Point(159, 62);
            this.to1.Name = "to1";
            this.to1.Size = new System.Drawing.Size(168, 22);
            this.to1.TabIndex = 0;
            // 
            // cancelBut
            // 
            this.cancelBut.Location = new System.Drawing.Point(158, 378);
            this.cancelBut.Name = "cancelBut";
            this.cancelBut.Size = new System.Drawing.Size(75, 30);
            this.cancelBut.TabIndex = 9;
            this.cancelBut.Text = "Cancel";
            this.cancelBut.UseVisualStyleBackColor = true;
            this.cancelBut.Click += new System.EventHandler(this.cancelBut_Click);
            // 
            // filePathTBox
            // 
            this.filePathTBox.Location = new System.Drawing.Point(159, 313);
            this.filePathTBox.Name = "filePathTBox";
            this.filePathTBox.Size = new System.Drawing.Size(464, 22);
            this.filePathTBox.TabIndex = 7;
            // 
            // openFileBut
            // 
            this.openFileBut.Font = new System.Drawing.Font("Goudy Stout", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openFileBut.Location = new System.Drawing.Point(627, 312);
            this.openFileBut.Margin = new System.Windows.Forms.Padding(4);
            this.openFileBut.MaximumSize = new System.Drawing.Size(44, 27);
            this.openFileBut.MinimumSize = new System.Drawing.Size(44, 27);
            this.openFileBut.Name = "openFileBut";
            this.openFileBut.Size = new System.Drawing.Size(44, 27);
            this.openFileBut.TabIndex = 8;
            this.openFileBut.Text = "...";
            this.openFileBut.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.openFileBut.UseVisualStyleBackColor = true;
            this.openFileBut.Click += new System.EventHandler(this.openFileBut_Click);
            // 
            // filePathLbl
            // 
            this.filePathLbl.AutoSize = true;
            this.filePathLbl.Location = new System.Drawing.Point(40, 316);
            this.filePathLbl.Name = "filePathLbl";
            this.filePathLbl.Size = new System.Drawing.Size(107, 16);
            this.filePathLbl.TabIndex = 113;
            this.filePathLbl.Text = "Attachment Path:";
            // 
            // Email
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 428);
            this.Controls.Add(this.filePathLbl);
            this.Controls.Add(this.openFileBut);
            this.Controls.Add(this.filePathTBox);
            this.Controls.Add(this.cancelBut);
            this.Controls.Add(this.to3);
            this.Controls.Add(this.to2);
            this.Controls.Add(this.to1);
            this.Controls.Add(this.cc3);
            this.Controls.Add(this.cc2);
            this.Controls.Add(this.cc1);
            this.Controls.Add(this.ccLbl);
            this.Controls.Add(this.toLbl);
            this.Controls.Add(this.sendBut);
            this.Controls.Add(this.bodyTBox);
            this.Controls.Add(this.bodyLbl);
            this.Controls.Add(this.title);
            this.Name = "Email";
            this.Text = "Email";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
