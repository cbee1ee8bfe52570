/*
 * Tests ProfileServices subscriptions and the mail that AdministratorVerified sends. One test
 * saves, updates, looks up and deletes a subscription, then checks its events. Another starts a
 * local SMTP server, runs the verification for a user with a subscription and for one without, and
 * reads back the single mail file. The last runs the verification with no server listening and
 * expects a logged event instead of an exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PRIROVEL.ValriLix.Domain;
using Xunit;

namespace PRIROVEL.ValriLix.Domain.Tests
{
    public class ProfileServicesTests
    {
        [Fact]
        public void SubscriptionIsAddedUpdatedReadAndDeleted()
        {
            ProfileServices service = new ProfileServices { ProfileId = "j9-user", GenericUserId = "j9-user", Title = "eKompaun" };
            IProfileServicesPersistance persistance = new ProfileServicesPersistance();
            ProfileServicesPersistance reader = new ProfileServicesPersistance();

            // The first Save inserts. The second, after IsApproved is set, updates the same row,
            // as the single stored entry confirms.
            service.Save();
            service.IsApproved = true;
            service.Save();

            ProfileServices stored = Assert.Single(persistance.GetAllProfileServices("j9-user"));
            Assert.Equal(service.ProfileServicesId, stored.ProfileServicesId);
            Assert.True(stored.IsApproved);
            Assert.Equal("eKompaun", reader.GetProfileServices("j9-user").Title);
            Assert.Equal(service.ProfileServicesId, reader.GetProfileServices("j9-user", "eKompaun").ProfileServicesId);
            Assert.Contains(reader.GetAllProfileServices(), s => s.ProfileServicesId == service.ProfileServicesId);

            // A title with no subscription and an unknown user both give null, and the list form
            // gives an empty list.
            Assert.Null(reader.GetProfileServices("j9-user", "eTiada"));
            Assert.Null(reader.GetProfileServices("no-such-user"));
            Assert.Empty(persistance.GetAllProfileServices("no-such-user"));

            service.Delete();
            Assert.Empty(persistance.GetAllProfileServices("j9-user"));
            // Events 5000, 5001 and 5003 are expected exactly once each for this user, in any
            // order.
            Assert.Equal(new[] { 5000, 5001, 5003 }, TestData.Events("j9-user").OrderBy(e => e));
        }

        [Fact]
        public void AdministratorIsAskedToVerifyByMail()
        {
            new ProfileServices { GenericUserId = "j10-user", Title = "eBangunan" }.Save();
            string mailbox = Path.Combine(Path.GetTempPath(), "valrilix-mail-" + Guid.NewGuid().ToString("N"));

            string mail;
            // The server is killed in the finally block before the mailbox is read, so it stops
            // even when a verification call throws.
            using (Process smtp = StartSmtpServer(mailbox))
            {
                try
                {
                    new ProfileServices().AdministratorVerified("j10-user");
                    // A user with no subscription sends no mail, which is why exactly one file is
                    // expected.
                    new ProfileServices().AdministratorVerified("j10-no-service");
                }
                finally
                {
                    smtp.Kill();
                }
                mail = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(mailbox, "new"))));
                Directory.Delete(mailbox, true);
            }

            Assert.Contains("Subject: Verify eServices Application", mail);
            Assert.Contains("From: admin@council.example", mail);
            Assert.Contains("To: admin@council.example", mail);
            string body = Decode(mail);
            Assert.Contains("<b>eBangunan</b>", body);
            Assert.Contains("http://localhost/verify.aspx?user=j10-user", body);
        }

        [Fact]
        public void MailServerDownIsLoggedNotThrown()
        {
            new ProfileServices { GenericUserId = "j10-down", Title = "eLandskap" }.Save();

            // Nothing listens on the mail port here, so the send fails. The call must still return
            // normally and leave event 2003 for the user.
            new ProfileServices { GenericUserId = "j10-down" }.AdministratorVerified("j10-down");

            Assert.Contains(2003, TestData.Events("j10-down"));
        }

        /// <summary>
        /// Debian's aiosmtpd on the port of App.config's mailSettings, keeping each mail as a file
        /// in mailbox/new.
        /// </summary>
        private static Process StartSmtpServer(string mailbox)
        {
            Process smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox " + mailbox) { UseShellExecute = false });
            // Polls up to 100 times at 100 ms, about ten seconds, and returns as soon as a TCP
            // connection succeeds. If none does, the process is killed and the test fails.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 2525)) return smtp;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            smtp.Kill();
            throw new InvalidOperationException("aiosmtpd did not start");
        }

        /// <summary>The body of a single-part mail, undoing base64 or quoted-printable.</summary>
        private static string Decode(string mail)
        {
            // The body starts at the first blank line; Substring keeps the separator and Trim
            // removes it. If there is no blank line, start stays -1 and Substring throws.
            int start = mail.IndexOf("\n\n", StringComparison.Ordinal);
            if (start < 0) start = mail.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string body = mail.Substring(start).Trim();
            if (mail.IndexOf("Content-Transfer-Encoding: base64", StringComparison.OrdinalIgnoreCase) >= 0)
                return Encoding.UTF8.GetString(Convert.FromBase64String(body));
            if (mail.IndexOf("Content-Transfer-Encoding: quoted-printable", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Soft line breaks, an equals sign at a line end, are joined first. Then each =XX
                // with uppercase hex becomes one character, so =3D turns into an equals sign.
                body = body.Replace("=\r\n", "").Replace("=\n", "");
                return System.Text.RegularExpressions.Regex.Replace(body, "=([0-9A-F]{2})",
                    m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            }
            return body;
        }
    }
}
