using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace SBTools
{
    #region Results

    /// <summary>
    /// Result of the managed archive classes. SBSUCCESS is 0; every other value is a failure.
    /// </summary>
    public enum MWRESULT
    {
        SBSUCCESS = 0,
        SBERROR_FILE_NOT_FOUND,
        SBERROR_ARCHIVE_EXISTS,
        SBERROR_NO_ARCHIVER,
        SBERROR_ARCHIVE_FAILED
    }

    #endregion

    /// <summary>
    /// Writes a 7z archive of the files added with AddEntry, each stored under its entry name.
    /// The compression is done by the 7-Zip program (7zz or 7z on the PATH).
    /// </summary>
    public sealed class SB7zManagedArchiveWriter : IDisposable
    {
        #region Private

        private static readonly string[] ARCHIVER_PROGRAMS = { "7zz", "7z" };

        /// <summary>
        /// Entry name => path of the file on disk.
        /// </summary>
        private Dictionary<string, string> m_entries = new Dictionary<string, string>();

        #endregion

        #region API functions

        /// <summary>
        /// Adds the file at _path under the name _name. A later entry with the same name replaces
        /// the earlier one.
        /// </summary>
        public void AddEntry(string _name, string _path)
        {
            m_entries[_name] = _path;
        }

        /// <summary>
        /// Writes the archive. Fails when an entry's file is missing, when the archive exists and
        /// _overwrite is false, or when 7-Zip can't be run or reports an error. _callback, when
        /// given, receives 100 once the archive is written.
        /// </summary>
        public MWRESULT SaveArchive(string _archivePath, IProgress<int> _callback, bool _overwrite)
        {
            string archivePath = Path.GetFullPath(_archivePath);
            if (File.Exists(archivePath) && !_overwrite)
            {
                return MWRESULT.SBERROR_ARCHIVE_EXISTS;
            }

            foreach (string path in m_entries.Values)
            {
                if (!File.Exists(path))
                {
                    return MWRESULT.SBERROR_FILE_NOT_FOUND;
                }
            }

            // The entries are copied under their names into a folder of their own, so 7-Zip
            // stores each one by name alone.
            string stagingDirectory = Path.Combine(Path.GetTempPath(), "sb7z_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(stagingDirectory);
            try
            {
                List<string> arguments = new List<string> { "a", "-t7z", "-y", Quote(archivePath) };
                foreach (KeyValuePair<string, string> entry in m_entries)
                {
                    File.Copy(entry.Value, Path.Combine(stagingDirectory, entry.Key));
                    arguments.Add(Quote(entry.Key));
                }

                File.Delete(archivePath);

                MWRESULT result = RunArchiver(string.Join(" ", arguments.ToArray()), stagingDirectory);
                if (result == MWRESULT.SBSUCCESS && _callback != null)
                {
                    _callback.Report(100);
                }

                return result;
            }
            finally
            {
                Directory.Delete(stagingDirectory, true);
            }
        }

        public void Dispose()
        {
            m_entries.Clear();
        }

        #endregion

        #region Private methods

        private static MWRESULT RunArchiver(string _arguments, string _workingDirectory)
        {
            foreach (string program in ARCHIVER_PROGRAMS)
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(program, _arguments);
                startInfo.WorkingDirectory = _workingDirectory;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                startInfo.CreateNoWindow = true;

                Process process;
                try
                {
                    process = Process.Start(startInfo);
                }
                catch (Win32Exception)
                {
                    // Not installed under this name: try the next one.
                    continue;
                }

                using (process)
                {
                    process.StandardOutput.ReadToEnd();
                    process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode == 0 ? MWRESULT.SBSUCCESS : MWRESULT.SBERROR_ARCHIVE_FAILED;
                }
            }

            return MWRESULT.SBERROR_NO_ARCHIVER;
        }

        private static string Quote(string _argument)
        {
            return "\"" + _argument + "\"";
        }

        #endregion
    }
}
