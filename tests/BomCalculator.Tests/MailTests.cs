using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using SystemInterop;
using Xunit;

namespace BomCalculator.Tests
{
    public class MailTests
    {
        private static AsyncCompletedEventArgs Send(string[] attachments)
        {
            AsyncCompletedEventArgs result = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The callback may come on another thread; the event lets the test wait, and the
                // 30-second limit fails it instead of hanging.
                SystemApi.SendMailAsync("buyer@example.com", new[] { "a@example.com", "b@example.com" }, "secret", "127.0.0.1", attachments, (sender, e) =>
                {
                    result = e;
                    done.Set();
                });
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
            }
            return result;
        }

        [Fact]
        public void MailWithAttachmentReachesTheServer()
        {
            string folder = Path.Combine(Path.GetTempPath(), "BomCalculatorTests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string attachment = Path.Combine(folder, "order.csv");
            File.WriteAllText(attachment, "R1,40");
            // Needs python3 with aiosmtpd at this path and port 25 free; the Mailbox handler
            // stores each message as a file under mail/new.
            using (Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox " + Path.Combine(folder, "mail")) { UseShellExecute = false }))
            {
                // Polls every 100 ms, for about ten seconds at most, until the server accepts
                // connections.
                for (int i = 0; i < 100 && !Listening(); i++)
                {
                    Thread.Sleep(100);
                }
                AsyncCompletedEventArgs result = Send(new[] { attachment });
                // Killed before the assert, so a failed send still stops the server.
                server.Kill();
                Assert.Null(result.Error);
            }

            string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "mail", "new"))[0]);
            Directory.Delete(folder, true);
            Assert.Contains("X-MailFrom: buyer@example.com", mail);
            // aiosmtpd adds these headers from the SMTP envelope, so both recipients are checked.
            Assert.Contains("X-RcptTo: a@example.com, b@example.com", mail);
            Assert.Contains("name=order.csv", mail);
            Assert.Contains(Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("R1,40")), mail);
        }

        [Fact]
        public void CallbackReportsTheErrorWhenNoServerListens()
        {
            // Precondition: nothing may listen on local port 25, or the send would succeed.
            Assert.False(Listening());
            Assert.NotNull(Send(new string[0]).Error);
        }

        private static bool Listening()
        {
            try
            {
                using (new TcpClient("127.0.0.1", 25))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
