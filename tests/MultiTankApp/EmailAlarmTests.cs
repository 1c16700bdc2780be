using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Gizmo.Tests
{
    // 002's alarm e-mail: the To and Cc addresses set in its Email dialog receive one mail for an
    // alarm report and one for a low-battery report, each naming the sensor and its tank.
    public class EmailAlarmTests
    {
        // 002's copy of the one Email class (001's Email.cs compiled into MultiTankApp).
        private static readonly Type EmailForm = typeof(global::MultiTankApp.MultiTankApp).Assembly.GetType("GizmoProvision.Email");

        [Fact]
        public void AlarmAndLowBatteryReportsAreMailedToTheDialogsAddresses()
        {
            Mailbox.Start();
            string sensor = "Sensor " + Guid.NewGuid().ToString("N").Substring(0, 10);
            var email = (Form)Activator.CreateInstance(EmailForm);
            Mailbox.Fill(email, new Dictionary<string, string> { { "to1", "ops@example.test" }, { "cc2", "boss@example.test" } });

            EmailForm.GetMethod("SendAlarm").Invoke(email, new object[] { sensor, "North Tank" });
            EmailForm.GetMethod("SendWarning").Invoke(email, new object[] { sensor, "North Tank" });

            string[] mails = Mailbox.With(sensor + " on tank North Tank");
            Assert.Equal(2, mails.Length);
            Assert.All(mails, m => Assert.Contains("X-Envelope-To: ops@example.test, boss@example.test", m));
            Assert.Single(mails, m => m.Contains("Subject: Gizmo Alarm") && m.Contains("reported an alarm"));
            Assert.Single(mails, m => m.Contains("Subject: Gizmo Low Battery Warning") && m.Contains("reported a low battery"));
        }
    }
}
