using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net.Mail;

namespace BravaFen.Feedback
{
    #region Feedback Classes

    /// <summary>
    /// iOS feedback derivative
    /// </summary>
    class SBFeedbackManager
    {
        #region Work Worker
        /// <summary>
        /// Holds the state of one submission: the archive path and the mining files that went into
        /// it, both needed again by DoCleanup.
        /// </summary>
        private class FeedbackWorker
        {
            #region Fields

            /// <summary>
            /// Should be a config value but no time until release.
            /// </summary>
            private string m_gameDataPath;            

            /// <summary>
            /// 7z archive of game data files
            /// </summary>            
            private string m_archiveFile;

            /// <summary>
            /// <c>true</c> if we should clean up mining files. This is only set if we send an email.
            /// </summary>
            private bool m_bCleanMiningFiles = false;

            /// <summary>
            /// List of mining event files. These are catalogued during game data archive creation.
            /// </summary>
            private List<string> m_aMiningEventFiles;

            #endregion

            #region Constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="SBFeedbackManager.FeedbackWorker"/> class.
            /// </summary>
            /// <param name="_dataPath">_data path.</param>
            internal FeedbackWorker(string _dataPath)
            {
                // This folder is scanned for the files to pack, and the archive is written into it
                // as well.
                m_gameDataPath = _dataPath;
            }

            #endregion

            #region SMTP Helpers

            /// <summary>
            /// Creates an archive of game data .ini and .xml files and sends them out as an email attachment.
            /// 
            /// Unlike iOS, we archive during email creation because it's expensive and the feedback dialog won't exist for a while.
            /// </summary>
            internal void SubmitFeedback()
            {
                // Create archive first -- this could fail
                m_archiveFile = Path.Combine(m_gameDataPath, "game_data.7z");                
                // The archive is built before the message so that a failure can be reported in the
                // mail body. This call also fills m_aMiningEventFiles, which DoCleanup uses to
                // decide what to delete.
                SBTools.MWRESULT archiveResult = CreateGameDataArchive(
                    m_archiveFile, out m_aMiningEventFiles);

                // Declared outside the try so the finally block can dispose it.
                Attachment archive = null;

                try
                {
                    // Create message object
                    MailMessage mail = new MailMessage();                    
                    mail.From = new MailAddress("feedback.sender@mail.example");
                    mail.To.Add("feedback@studio.example");
                    mail.Subject = "DEMO_IMPROVEMENT_MAIL";
                    mail.Body = "DEMO_IMPROVEMENT_MAIL";

                    // A failed archive does not stop the mail; the code goes into the body as hex,
                    // padded to the enum's underlying type, so a value of 255 prints as 000000FF.
                    if (archiveResult != SBTools.MWRESULT.SBSUCCESS)
                    {
                        mail.Body += string.Format(CultureInfo.InvariantCulture, "\nFAILED gamedata ERR {0:X}", archiveResult);
                    }
                    else
                    {
                        // The attachment keeps the archive file open until it is disposed, and it
                        // is only added when the archive was saved.
                        archive = new Attachment(m_archiveFile);
                        mail.Attachments.Add(archive);
                    }

                    // Create SMTP connection object. Credentials are associated
                    // with the email address credentials. The host and the password are read from
                    // the program's settings (FeedbackSmtpHost, FeedbackSmtpPassword).
                    SmtpClient msg = new SmtpClient(System.Configuration.ConfigurationManager.AppSettings["FeedbackSmtpHost"] ?? "smtp.gmail.com");
                    // Port 587 with EnableSsl makes SmtpClient upgrade the plain connection
                    // through STARTTLS.
                    msg.Port = 587;
                    msg.Credentials = new System.Net.NetworkCredential("feedback.sender@mail.example", System.Configuration.ConfigurationManager.AppSettings["FeedbackSmtpPassword"]);
                    msg.EnableSsl = true;

                    // All work done at this point.
                    msg.Send(mail);

                    // Only clean up if we sent everything
                    m_bCleanMiningFiles = true;
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Release the archive file so it can be removed
                    if (archive != null)
                    {
                        // Disposing the attachment releases its handle on the archive, which
                        // File.Delete in DoCleanup needs. The finally block runs whether or not
                        // Send threw.
                        archive.Dispose();
                    }
                }
                // Runs after both success and failure. The archive is always removed, but mining
                // files are only removed once the mail has gone out, so a failed send keeps them
                // for the next attempt.
                DoCleanup();
            }

            /// <summary>
            /// BG worker entry point. Dispatches to event method
            /// </summary>
            /// <param name="_sender">_sender.</param>
            /// <param name="e">E.</param>
            internal void DoWork(object _sender, DoWorkEventArgs e)
            {
                // Send email directly to Giana server
                SubmitFeedback();
            }
            
            /// <summary>
            /// Resource cleanup after we send an email. We remove the archive 
            /// and mining binaries.
            /// </summary>
            private void DoCleanup()
            {
                // Remove archive if we created it
                if(!String.IsNullOrEmpty(m_archiveFile))
                {
                    // File.Delete raises no error when the file is absent, so this also works when
                    // the archive was never written.
                    File.Delete(m_archiveFile);
                }

                // This is true only if Send returned without throwing.
                if(m_bCleanMiningFiles)
                {
                    // Delete mining event binaries
                    foreach(string file in m_aMiningEventFiles)
                    {
                        // Only files listed when the archive was built are deleted, so mining
                        // files written after that are kept.
                        File.Delete(file);
                    }

                    // Clear memory of list
                    m_aMiningEventFiles.Clear();
                }
            }
            #endregion

            #region Data Handling

            /// <summary>
            /// Creates the game data archive.
            /// </summary>
            /// <returns>Result of saving the archive.</returns>
            /// <param name="_archiveFile">Path to 7z archive.</param>
            /// <param name="_aMiningEventFiles">List of mining events.</param>
            private SBTools.MWRESULT CreateGameDataArchive(string _archiveFile, out List<string> _aMiningEventFiles)
            {
                List<string> aFiles = new List<string>();
                // The out list is assigned first so the caller always gets a list, even an empty
                // one.
                _aMiningEventFiles = new List<string>();

                // Add configs and lists
                aFiles.AddRange(Directory.GetFiles(m_gameDataPath, "*.ini"));
                aFiles.AddRange(Directory.GetFiles(m_gameDataPath, "*.xml"));

                // Add any mining events files that might exist
                _aMiningEventFiles.AddRange(Directory.GetFiles(m_gameDataPath, "mining_events*.txt"));
                // Mining files are packed with the rest and also tracked on their own so that they
                // can be deleted after sending.
                aFiles.AddRange(_aMiningEventFiles);
                
                // Note, we always either find something or do nothing.
                // So we don't need to delete an empty archive after this fails.
                SBTools.MWRESULT result = SBTools.MWRESULT.SBSUCCESS;

                // Use 7z lib to compress into a 7z
                using (SBTools.SB7zManagedArchiveWriter archive = new SBTools.SB7zManagedArchiveWriter())
                {
                    foreach (string file in aFiles)
                    {
                        FileInfo fileInfo = new FileInfo(file);

                        // Entries are stored by file name without a folder. GetFiles only reads
                        // the top folder, so the names do not collide.
                        archive.AddEntry(fileInfo.Name, file);
                    }

                    result = archive.SaveArchive(_archiveFile, null, true);                    
                }

                return result;
            }

            #endregion            
        }

        #endregion

        #region Singleton Accessor

        /// <summary>
        /// Gets or sets the instance.
        /// </summary>
        /// <value>The instance.</value>
        internal static SBFeedbackManager Instance { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// This is a folder named after the game under the user's Personal folder.
        /// </summary>
        private string m_gameDataPath;

        private BackgroundWorker m_worker;
        /// <summary>
        /// A fresh worker is created for each submission, so archive paths and file lists are never
        /// shared between runs.
        /// </summary>
        private FeedbackWorker m_feedback;
        private bool m_bIsBusy;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SBFeedbackManager"/> class.
        /// </summary>
        internal SBFeedbackManager()
        {
            m_gameDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                BravaFen.GSMainForm.DEFAULT_GAME_NAME);
        }

        #endregion

        #region Interface

        /// <summary>
        /// Determines whether this instance is busy.
        /// </summary>
        /// <returns><c>true</c> if this instance is busy; otherwise, <c>false</c>.</returns>
        internal bool IsBusy() { return m_bIsBusy; }

        /// <summary>
        /// Starts a background worker thread to do the SMTP server stuff.
        /// </summary>
        internal void SubmitFeedbackAsync()
        {
            m_feedback = new FeedbackWorker(m_gameDataPath);

            m_worker = new BackgroundWorker();
            m_worker.WorkerSupportsCancellation = false; // Not needed for this
            m_worker.DoWork += new DoWorkEventHandler(m_feedback.DoWork);
            // RunWorkerCompleted is raised even when DoWork throws, so the busy flag is still
            // cleared.
            m_worker.RunWorkerCompleted += WorkComplete;
            // The flag is set before starting, so IsBusy is already true right after this method
            // returns.
            m_bIsBusy = true;

            m_worker.RunWorkerAsync();
        }

        /// <summary>
        /// Directly submits feedback without a thread. Don't use this unless you mean it.
        /// </summary>
        internal void SubmitFeedback()
        {
            // This runs on the caller's thread and blocks through archiving and sending, and it
            // leaves m_bIsBusy untouched.
            m_feedback = new FeedbackWorker(m_gameDataPath);

            // Call directly
            m_feedback.SubmitFeedback();            
        }

        /// <summary>
        /// Message loop end handler. Only clears the busy flag.
        /// </summary>
        /// <param name="_sender">_sender.</param>
        /// <param name="_args">_args.</param>
        private void WorkComplete(object _sender, RunWorkerCompletedEventArgs _args)
        {
            m_bIsBusy = false;
        }
        #endregion

    }

    #endregion
}
