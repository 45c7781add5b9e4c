/*
 * Starts the built Host.dll under dotnet with a data folder as its argument, feeds it a command
 * script on standard input, ends the script with quit, and returns everything the process printed.
 * The child runs with GAME_SEED set to 1 in its environment. Standard output comes first in the
 * result, then standard error.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
    /// <summary>Runs the game (host/) as a person would: typed commands in, what it prints out.</summary>
    public static class HostRun
    {
        /// <summary>
        /// Each call makes a new, empty folder named with a GUID under the temp path, so runs share
        /// no saved data; nothing here deletes it.
        /// </summary>
        public static string NewDataFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string commands, string dataFolder = null)
        {
            // Both paths are quoted so that spaces in them survive argument parsing; when no
            // folder is given, a fresh one is made.
            var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" \"" + (dataFolder ?? NewDataFolder()) + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            info.Environment["GAME_SEED"] = "1";
            using (var process = Process.Start(info))
            {
                // Both pipes are drained asynchronously before any input is written, so a child
                // that fills one pipe does not block while the other is awaited.
                var output = process.StandardOutput.ReadToEndAsync();
                var errors = process.StandardError.ReadToEndAsync();
                // Carriage returns are stripped, so Windows line endings in a script give the same
                // commands; closing the input afterwards marks its end.
                process.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
                process.StandardInput.Close();
                // After two minutes the whole process tree is killed, and whatever output was read
                // by then is still returned.
                if (!process.WaitForExit(120000))
                    process.Kill(true);
                return output.Result + errors.Result;
            }
        }
    }
}
