// Stand-in for the game executables GSGameExe.exe (DirectX 11) and GSGameExe_DX9.exe (DirectX 9),
// which are a whole engine and not part of this project. Started by the launcher, it appends one
// line (its own executable name and its working directory) to gsgame.log in its working
// directory, stays up a few seconds, as the launcher checks that the game is still running after
// two seconds, and exits.
using System;
using System.IO;
using System.Threading;

namespace GSGameExe
{
    static class Program
    {
        static void Main()
        {
            string exeName = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
            File.AppendAllText("gsgame.log", exeName + " " + Environment.CurrentDirectory + Environment.NewLine);
            Thread.Sleep(5000);
        }
    }
}
