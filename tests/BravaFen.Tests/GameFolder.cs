using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BravaFen.Tests
{
    /// <summary>
    /// A temporary game folder laid out as the launcher expects: data_common (the shipped input
    /// layouts) beside the launcher folder, which becomes the current directory. Mono reads the
    /// documents folder once at start, so the user folder is the real one: a user folder already
    /// there is moved aside while the test runs and put back afterwards.
    /// </summary>
    public sealed class GameFolder : IDisposable
    {
        private readonly string m_previousDirectory = Environment.CurrentDirectory;

        public GameFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "bravafen_" + Guid.NewGuid().ToString("N"));
            Launcher = Path.Combine(Root, "launcher");
            Directory.CreateDirectory(Launcher);
            CopyDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data_common"), Path.Combine(Root, "data_common"));

            Environment.CurrentDirectory = Launcher;
            UserFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), GSMainForm.DEFAULT_GAME_NAME);
            if (Directory.Exists(UserFolder))
            {
                Directory.Move(UserFolder, SavedUserFolder);
            }
        }

        public string Root { get; }
        public string Launcher { get; }
        public string UserFolder { get; }

        private string SavedUserFolder
        {
            get { return UserFolder + ".saved-by-tests"; }
        }

        public string UserFile(string _name)
        {
            return Path.Combine(UserFolder, _name);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_previousDirectory;
            try
            {
                Directory.Delete(Root, true);
                if (Directory.Exists(UserFolder))
                {
                    Directory.Delete(UserFolder, true);
                }
            }
            catch (IOException)
            {
            }
            if (Directory.Exists(SavedUserFolder))
            {
                Directory.Move(SavedUserFolder, UserFolder);
            }
        }

        private static void CopyDirectory(string _source, string _destination)
        {
            Directory.CreateDirectory(_destination);
            foreach (string file in Directory.GetFiles(_source))
            {
                File.Copy(file, Path.Combine(_destination, Path.GetFileName(file)));
            }
            foreach (string directory in Directory.GetDirectories(_source))
            {
                CopyDirectory(directory, Path.Combine(_destination, Path.GetFileName(directory)));
            }
        }
    }
}
