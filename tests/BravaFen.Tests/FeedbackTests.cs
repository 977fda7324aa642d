/*
 * Calls SubmitFeedback twice in a GameFolder holding three user files: first with no mail server
 * running, then with a local SMTP server script started under python3 on port 587. It then checks
 * the one mail the server stored, the 7z attachment decoded from it and listed with 7zz, and which
 * user files remain. Run is the helper used for openssl and 7zz: it reads a program's standard
 * output to the end, discards its error output, waits for the program to exit and returns the
 * output without looking at the exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using BravaFen.Feedback;
using Xunit;

namespace BravaFen.Tests
{
    public class FeedbackTests
    {
        private static string Run(string _program, string _arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(_program, _arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(startInfo))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// mining_events1.txt is the file expected to be deleted once a mail has been sent; the
        /// other two must stay.
        /// </summary>
        private static void WriteUserFiles(GameFolder _folder)
        {
            Directory.CreateDirectory(_folder.UserFolder);
            File.WriteAllText(_folder.UserFile("audioconfig.ini"), "music_volume=10\n");
            File.WriteAllText(_folder.UserFile("user_input.xml"), "<Inputs />\n");
            File.WriteAllText(_folder.UserFile("mining_events1.txt"), "event\n");
        }

        [Fact]
        public void SubmitFeedbackMailsTheUserFilesAndRemovesTheMiningFilesOnlyOnceSent()
        {
            using (GameFolder folder = new GameFolder())
            {
                string mailDirectory = Directory.CreateDirectory(Path.Combine(folder.Root, "mails")).FullName;
                string cert = Path.Combine(folder.Root, "cert.pem");
                string key = Path.Combine(folder.Root, "key.pem");
                Run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -keyout \"" + key + "\" -out \"" + cert + "\"");
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;

                // With no server listening, nothing is sent and the mining file stays.
                WriteUserFiles(folder);
                new SBFeedbackManager().SubmitFeedback();
                Assert.True(File.Exists(folder.UserFile("mining_events1.txt")));
                Assert.False(File.Exists(folder.UserFile("game_data.7z")));

                // The script gets the port, the certificate, the key and the folder where it
                // stores each received mail as an .eml file.
                ProcessStartInfo serverInfo = new ProcessStartInfo("/usr/bin/python3", string.Format("\"{0}\" 587 \"{1}\" \"{2}\" \"{3}\"", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "smtp_server.py"), cert, key, mailDirectory))
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true
                };
                using (Process server = Process.Start(serverInfo))
                {
                    // SubmitFeedback is only called after the server prints "ready", so the
                    // submission cannot start before the server is listening.
                    Assert.Equal("ready", server.StandardOutput.ReadLine());
                    try
                    {
                        new SBFeedbackManager().SubmitFeedback();
                    }
                    finally
                    {
                        // Runs even when SubmitFeedback throws: the server's input is closed and
                        // the test waits up to 10 seconds for it to exit before the mail folder is
                        // read.
                        server.StandardInput.Close();
                        server.WaitForExit(10000);
                    }
                }

                string[] mails = Directory.GetFiles(mailDirectory, "*.eml");
                // Exactly one mail is expected, as the first call, with no server listening, sent
                // nothing.
                Assert.Single(mails);
                string mail = File.ReadAllText(mails[0]);
                // The sender and recipient are checked through the X-Mail-From and X-Rcpt-To lines
                // in the stored mail.
                Assert.Contains("X-Mail-From: feedback.sender@mail.example", mail);
                Assert.Contains("X-Rcpt-To: feedback@studio.example", mail);

                // The attachment is the 7z archive of the three files.
                Match attachment = Regex.Match(mail, "name=\"?game_data\\.7z\"?[^\\r\\n]*\\r?\\n(?:[^\\r\\n]+\\r?\\n)*\\r?\\n(?<data>[A-Za-z0-9+/=\\r\\n]+)");
                // The pattern finds the attachment's name parameter (quoted or not), skips the
                // rest of that line and any header lines up to the blank line, then captures the
                // base64 lines that follow.
                Assert.True(attachment.Success);
                string archive = Path.Combine(folder.Root, "received.7z");
                // The base64 body is wrapped over several lines, so the line breaks are removed
                // before decoding.
                File.WriteAllBytes(archive, Convert.FromBase64String(attachment.Groups["data"].Value.Replace("\r", "").Replace("\n", "")));
                // With -slt, 7zz lists each entry as a block of lines that includes "Path = "
                // followed by the entry's name.
                string listing = Run("7zz", "l -slt \"" + archive + "\"");
                foreach (string name in new[] { "audioconfig.ini", "user_input.xml", "mining_events1.txt" })
                {
                    Assert.Contains("Path = " + name, listing);
                }

                // After a successful send, the temporary game_data.7z and the mining file are
                // gone, while the two settings files stay.
                Assert.False(File.Exists(folder.UserFile("game_data.7z")));
                Assert.False(File.Exists(folder.UserFile("mining_events1.txt")));
                Assert.True(File.Exists(folder.UserFile("audioconfig.ini")));
                Assert.True(File.Exists(folder.UserFile("user_input.xml")));
            }
        }
    }
}
