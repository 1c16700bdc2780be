/*
 * Tests the provisioning Email dialog against a local SMTP server that a shell script starts. Each
 * test creates the dialog through reflection, writes into its private text boxes, calls its
 * private send handler and then searches the server's mail folder. A random tag placed in each
 * body lets the tests share that folder without clearing it, because a search by tag finds only
 * that test's messages. The dialog's visibility after sending shows whether the send was accepted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Gizmo.Tests
{
    // The SMTP stand-in (stubs/smtp_server.py, set up by stubs/start_smtp.sh) stores each message
    // it receives as a file; the Email dialog is filled and sent as its user does it.
    public static class Mailbox
    {
        /// <summary>
        /// Folder where the server stores messages; GIZMO_SMTP_DIR overrides the default root.
        /// </summary>
        public static readonly string Folder = Path.Combine(Environment.GetEnvironmentVariable("GIZMO_SMTP_DIR") ?? "/tmp/gizmo_smtp", "mail");

        // The repository's stubs folder: the first one above the test binaries (GIZMO_STUBS names it
        // when the binaries are built elsewhere).
        public static readonly string Stubs = Environment.GetEnvironmentVariable("GIZMO_STUBS") ??
            Path.Combine(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..")), "stubs");

        /// <summary>
        /// Runs the script with bash and fails the test unless the script exits with code 0 within
        /// 60 seconds.
        /// </summary>
        public static void Start()
        {
            using (Process p = Process.Start(new ProcessStartInfo("bash", Path.Combine(Stubs, "start_smtp.sh")) { UseShellExecute = false }))
                Assert.True(p.WaitForExit(60000) && p.ExitCode == 0, "the SMTP stand-in starts");
        }

        // The stored messages that contain the text (the stand-in has stored a message before it
        // answers the send, so no wait is needed).
        public static string[] With(string text)
        {
            // Reads every stored .eml file and keeps those that contain the tag.
            return Directory.GetFiles(Folder, "*.eml").Select(File.ReadAllText).Where(m => m.Contains(text)).ToArray();
        }

        // Fills the dialog's fields of an Email form as a user types them.
        public static void Fill(Form email, Dictionary<string, string> fields)
        {
            // Each key must name a private instance TextBox field; a wrong name makes GetField
            // return null and throws a NullReferenceException here.
            foreach (var f in fields)
                ((TextBox)email.GetType().GetField(f.Key, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(email)).Text = f.Value;
        }
    }

    public class EmailTests
    {
        // 001 and 002 both hold the one Email class; this is 001's.
        private static readonly Type EmailForm = typeof(global::GizmoProvision.GizmoProvision).Assembly.GetType("GizmoProvision.Email");

        public EmailTests()
        {
            // xUnit creates a new instance for each test, so the server is started before every
            // test.
            Mailbox.Start();
        }

        Form Dialog(string to1, string to2, string cc1, string body, string file)
        {
            var email = (Form)Activator.CreateInstance(EmailForm);
            Mailbox.Fill(email, new Dictionary<string, string> { { "to1", to1 }, { "to2", to2 }, { "cc1", cc1 }, { "bodyTBox", body }, { "filePathTBox", file } });
            // Shown so that each test can check Visible afterwards.
            email.Show();
            return email;
        }

        static void Send(Form email)
        {
            // Invoked with a null sender. An exception thrown inside the handler reaches the test
            // wrapped in a TargetInvocationException.
            EmailForm.GetMethod("sendBut_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(email, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void EmailProvisionFileMailsHeadingTextAndTheSavedFile()
        {
            string tag = Guid.NewGuid().ToString("N");
            // The first 6 characters of the tag keep the attachment's file name different for each
            // run.
            string prv = Path.Combine(Path.GetTempPath(), "Tank" + tag.Substring(0, 6) + ".prv");
            File.WriteAllText(prv, "{\"provision\":{\"topic\":{\"device_owner\" : \"acme\",\"device_group\" : \"north\"}}}");
            Form email = Dialog("ops@example.test", "field@example.test", "boss@example.test", "Tank 7 settings " + tag, prv);
            Send(email);
            // Exactly one stored message must carry the tag.
            string mail = Assert.Single(Mailbox.With(tag));
            // The envelope lists all three recipients, while the Cc header shows only the third.
            Assert.Contains("X-Envelope-To: ops@example.test, field@example.test, boss@example.test", mail);
            Assert.Contains("Subject: Provisioning Configuration File", mail);
            Assert.Contains("This email was sent from the Gizmo Provisioning software.", mail);
            Assert.Contains("Cc: boss@example.test", mail);
            Assert.Contains("name=" + Path.GetFileName(prv), mail);
            // The stored attachment is line-wrapped base64, so line breaks are removed before the
            // first 40 characters are compared.
            Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(prv)).Substring(0, 40), mail.Replace("\r\n", ""));
            Assert.False(email.Visible);
            // Opening with FileShare.None throws if the dialog still holds the file open.
            using (new FileStream(prv, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }     // the attachment let go of the file
        }

        [Fact]
        public void AnAttachmentThatCannotBeReadIsReportedAndTheDialogStaysOpen()
        {
            string tag = Guid.NewGuid().ToString("N");
            // The path points into a folder that was never created, so the attachment cannot be
            // read.
            Form email = Dialog("ops@example.test", "", "", "missing file " + tag, Path.Combine(Path.GetTempPath(), "gp_" + tag, "Tank1.prv"));
            Assert.True(MainFormTests.AnswerMessageBox(() => Send(email), "Error"));
            Assert.True(email.Visible);
            Assert.Empty(Mailbox.With(tag));
            email.Close();
        }

        [Fact]
        public void WithoutAToAddressNothingIsSentAndTheDialogStaysOpen()
        {
            string tag = Guid.NewGuid().ToString("N");
            string prv = Path.Combine(Path.GetTempPath(), "gp_" + tag + ".prv");
            File.WriteAllText(prv, "{}");
            // A To field holding only a space counts as empty. Unlike the other failing cases,
            // Send is not wrapped in AnswerMessageBox here.
            Form email = Dialog(" ", "", "boss@example.test", "no one " + tag, prv);
            Send(email);
            Assert.True(email.Visible);
            Assert.Empty(Mailbox.With(tag));
            email.Close();
        }

        [Fact]
        public void AnAddressMailAddressRefusesIsReportedInTheDialogAndSkippedForANotice()
        {
            string tag = Guid.NewGuid().ToString("N");
            string prv = Path.Combine(Path.GetTempPath(), "gp_" + tag + ".prv");
            File.WriteAllText(prv, "{}");
            // An address with no at sign, which System.Net.Mail.MailAddress refuses.
            Form email = Dialog("ops at tankfarm", "", "", "bad address " + tag, prv);
            Assert.True(MainFormTests.AnswerMessageBox(() => Send(email), "Error"));
            Assert.True(email.Visible);
            Assert.Empty(Mailbox.With(tag));
            // SendAlarm is public. The tag is in the sensor name, so any notice the dialog sent
            // would be found by the search that follows.
            EmailForm.GetMethod("SendAlarm").Invoke(email, new object[] { "Sensor" + tag, "Tank1" });
            Assert.Empty(Mailbox.With(tag));
            email.Close();
        }
    }
}
