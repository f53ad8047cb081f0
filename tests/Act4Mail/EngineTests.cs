using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AWAI.Framework;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using LanraTro.Config;
using Mailmerge4Act.Merge;
using MimeKit;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>Debian's aiosmtpd on 127.0.0.1 (user "u", password "pw"), writing the mails it gets to a maildir.</summary>
    public sealed class SmtpServer : IDisposable
    {
        public readonly int Port = MailServers.FreePort();
        public readonly string Maildir = Path.Combine(TestEnv.Root, "maildir");
        readonly Process process;

        public SmtpServer()
        {
            var script = Path.Combine(TestEnv.Root, "smtpd.py");
            File.WriteAllText(script, "import sys\nfrom aiosmtpd.controller import Controller\nfrom aiosmtpd.handlers import Mailbox\n" +
                "from aiosmtpd.smtp import AuthResult\na=lambda s,se,e,m,d:AuthResult(success=(d.login,d.password)==(b'u',b'pw'),handled=False)\n" +
                "c=Controller(Mailbox(sys.argv[2]),hostname='127.0.0.1',port=int(sys.argv[1]),authenticator=a,auth_require_tls=False)\n" +
                "c.start();sys.stdin.read();c.stop()\n");
            process = MailServers.Start("/usr/bin/python3", $"{script} {Port} {Maildir}", Port);
        }

        public MimeMessage Received(string subject) =>
            Directory.GetFiles(Path.Combine(Maildir, "new")).Select(f => MimeMessage.Load(f)).Single(m => m.Subject == subject);

        public void Dispose()
        {
            process.StandardInput.Close();
            process.WaitForExit(5000);
        }
    }

    static class MailServers
    {
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static Process Start(string exe, string args, int port)
        {
            var p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardInput = true });
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
                try { new TcpClient("127.0.0.1", port).Close(); return p; } catch (SocketException) { }
            throw new TimeoutException(exe);
        }
    }

    /// <summary>The mail-merge engine as the wizard and the settings form call it, against local SMTP/IMAP servers.</summary>
    public class EngineTests : IClassFixture<SmtpServer>
    {
        readonly SmtpServer smtp;
        readonly string dir = Path.Combine(TestEnv.Root, Guid.NewGuid().ToString("N"));
        readonly AWAIFramework awai;
        readonly MailMergeHelper merge;

        public EngineTests(SmtpServer smtp)
        {
            TestEnv.Init();
            this.smtp = smtp;
            Directory.CreateDirectory(dir);
            File.Copy(TestEnv.RepoFile("stubs/ActApi/sample-database.json"), Path.Combine(dir, "db.json"));
            awai = new AWAIFramework(Path.Combine(dir, "db.json"), "ActDemo", "chris", "Secret123");
            Assert.True(awai.LogIn());
            merge = new MailMergeHelper(ApiType.ActApi, awai, null);
        }

        EmailEngine Engine(string password = "pw") => new EmailEngine
        {
            SMTPHost = "127.0.0.1", SMTPPort = smtp.Port, SMTPUsername = "u", SMTPPassword = password,
            EmailAddress = "chris@actdemo.example", EmailFrom = "Chris Huffman", EmailType = EmailType.SMTP
        };

        string Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(dir, name), text);
            return Path.Combine(dir, name);
        }

        string Send(EmailEngine engine, string subject, string file, bool isHtml, List<string> bin, FooterSettings footer = null)
        {
            string history = "";
            engine.CreateEML("Offer", new List<string> { "betty@example.org" }, new List<string> { "" }, new List<string> { "boss@example.org" },
                subject, file, isHtml, isHtml ? Write("terms.txt", "Terms") : "", ref history, false, bin, dir, footer, isHtml);
            return history;
        }

        [Fact]
        public void MergedEmailReachesSmtpServerWithContactsValues()
        {
            var contact = awai.GetContacts(0).First(c => c.FirstName == "Betty");
            var table = merge.CreateMergeTable(awai.GetContactByID(awai.CurrentUserID), contact, null, new Dictionary<string, string>());
            var template = Write("t.html", "<html><body><p>Dear «Contact.First Name» of &laquo;Contact.Company&raquo;, from «My Record.First Name»</p></body></html>");
            var file = merge.PerformMailMergeWithFormat(template, table, DocumentFormat.Mht, "Merged_Email_{0}.mht", dir);

            var history = Send(Engine(), "Merged", file, false, new List<string>());

            Assert.Contains($"Dear Betty of {contact.Company}, from Chris", history);
            Assert.Contains($"Dear Betty of {WebUtility.HtmlEncode(contact.Company)}, from Chris", smtp.Received("Merged").HtmlBody);
        }

        [Fact]
        public void EmlCarriesToCcAndAttachments()
        {
            var bin = new List<string>();
            Send(Engine(), "Eml", Write("t.html", "<p>Hello</p>"), true, bin);

            var eml = MimeMessage.Load(bin.Single());
            Assert.Equal("betty@example.org", eml.To.Mailboxes.Single().Address);
            Assert.Equal("boss@example.org", eml.Cc.Mailboxes.Single().Address);
            Assert.Equal(new[] { "Offer.html", "terms.txt" }, eml.Attachments.Select(a => a.ContentDisposition.FileName));
            Assert.Equal("Terms", ((TextPart)smtp.Received("Eml").Attachments.Last()).Text);
        }

        [Fact]
        public void WrongSmtpCredentialsFailTheLoginTestAndTheSend()
        {
            var engine = Engine("wrong");
            engine.ConnectSmtp();
            Assert.True(engine.IsSmtpConnected);
            Assert.False(engine.IsSmtpAuthenticated);
            Assert.Contains("credentials invalid", engine.LastError);
            Assert.Equal("", Send(engine, "Refused", Write("t.html", "<p>x</p>"), true, new List<string>()));
        }

        [Fact]
        public void ImapTestLogsInToLocalServer()
        {
            var port = MailServers.FreePort();
            var home = Directory.CreateDirectory(Path.Combine(dir, "home")).FullName;
            Process.Start("chmod", "777 " + home).WaitForExit();
            File.WriteAllText(Path.Combine(dir, "passwd"), "u:{PLAIN}pw\n");
            var run = Path.Combine(Path.GetTempPath(), "dv" + port);
            var conf = Write("dovecot.conf", $"base_dir={run}\nstate_dir={dir}/state\nlog_path={dir}/dovecot.log\nprotocols=imap\n" +
                "listen=127.0.0.1\nssl=no\ndisable_plaintext_auth=no\nmail_location=maildir:~/Maildir\n" +
                $"passdb {{\ndriver=passwd-file\nargs={dir}/passwd\n}}\nuserdb {{\ndriver=static\nargs=uid=nobody gid=nogroup home={home}/%u\n}}\n" +
                $"service imap-login {{\ninet_listener imap {{\nport={port}\n}}\ninet_listener imaps {{\nport=0\n}}\n}}\n");
            MailServers.Start("dovecot", $"-F -c {conf}", port);
            try
            {
                var engine = new EmailEngine { IMAPHost = "127.0.0.1", IMAPPort = port, IMAPUsername = "u", IMAPPassword = "pw" };
                engine.ConnectImap();
                Assert.True(engine.IsImapConnected && engine.IsImapAuthenticated);
                engine.IMAPPassword = "wrong";
                engine.ConnectImap();
                Assert.True(engine.IsImapConnected);
                Assert.False(engine.IsImapAuthenticated);
            }
            finally
            {
                Process.Start("dovecot", $"-c {conf} stop").WaitForExit();
                Directory.Delete(run, true);
            }
        }

        [Fact]
        public void MergeToWordMakesOneDocumentWithEveryContact()
        {
            var template = Write("t.doc", @"{\rtf1\ansi Dear \'abContact.First Name\'bb,\par}");
            var contacts = awai.GetContacts(0);
            for (int i = 0; i < contacts.Count; i++)
                merge.AppendDocumentForMerge2Word(merge.PerformMailMergeWithFormat(template, merge.CreateMergeTable(contacts[0], contacts[i], null,
                    new Dictionary<string, string>()), DocumentFormat.Doc, "Merged_Email_{0}.doc", dir), i + 1);

            var result = Path.Combine(dir, "All.doc");
            merge.ProcessWord(result);
            merge.DeleteAndCopyIfDone();

            var text = File.ReadAllText(result);
            Assert.All(contacts, c => Assert.Contains($"Dear {c.FirstName},", text));
            Assert.Empty(Directory.GetFiles(dir, "Merged_Email_*"));
        }

        [Fact]
        public void StationeryEmailCarriesGreetingBodyClosingLogoAndFooter()
        {
            var file = merge.SaveDocumentFromStationerySettings("Dear Betty,", "<html><body><p>Our news</p></body></html>", "Regards",
                "MM4A_EmailWizard_{0}.mht", true, 600, new Bitmap(2, 2), ParagraphAlignment.Center);

            Send(Engine(), "Stationery", file, false, new List<string>(), new FooterSettings { Name = "Chris Huffman", Company = "Act! Demo Inc." });
            File.Delete(file);

            var got = smtp.Received("Stationery");
            Assert.Matches("Dear Betty,.*Our news.*Regards.*Chris Huffman<br>Act! Demo Inc.", got.HtmlBody.Replace("\n", ""));
            Assert.Contains(got.BodyParts, p => p.ContentId == "logo");
        }
    }
}
