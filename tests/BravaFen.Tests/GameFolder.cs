using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BravaFen.Tests
{
    /// <summary>
    /// A temporary game folder laid out as the launcher expects: data_common (the shipped input
    /// layouts) beside the launcher folder, which becomes the current directory, and a temporary
    /// home whose documents folder holds the user folder.
    /// </summary>
    public sealed class GameFolder : IDisposable
    {
        private readonly string m_previousDirectory = Environment.CurrentDirectory;
        private readonly string m_previousHome = Environment.GetEnvironmentVariable("HOME");

        public GameFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "bravafen_" + Guid.NewGuid().ToString("N"));
            Launcher = Path.Combine(Root, "launcher");
            Directory.CreateDirectory(Launcher);
            CopyDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data_common"), Path.Combine(Root, "data_common"));

            string home = Path.Combine(Root, "home");
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.CurrentDirectory = Launcher;
            UserFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), GSMainForm.DEFAULT_GAME_NAME);
        }

        public string Root { get; }
        public string Launcher { get; }
        public string UserFolder { get; }

        public string UserFile(string _name)
        {
            return Path.Combine(UserFolder, _name);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_previousDirectory;
            Environment.SetEnvironmentVariable("HOME", m_previousHome);
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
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
