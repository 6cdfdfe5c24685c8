// Stand-in for Microsoft's HTML Help compiler hhc.exe (HTML Help Workshop), which can't be had on Linux.
// It hands the project to Debian's chmcmd (package fp-utils) after rewriting what chmcmd reads
// differently: backslashes become slashes, absolute [FILES] entries become relative to the project's
// folder, and the contents and index files leave [FILES]. Like hhc it takes the .hhp path as its one
// argument and exits with 1 on success and 0 on failure; chmcmd's messages go to the project's
// "Error log file" when one is named.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Hhc
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: hhc <project.hhp>");
                return 0;
            }

            string project = Path.GetFullPath(args[0].Replace('\\', '/'));
            string folder = Path.GetDirectoryName(project);
            string output = null;
            string log = null;
            bool files = false;
            List<string> lines = new List<string>();

            foreach (string line in File.ReadAllLines(project))
            {
                string text = line.Replace('\\', '/');
                if (text.StartsWith("["))
                    files = text.Trim().Equals("[FILES]", StringComparison.OrdinalIgnoreCase);
                else if (files && text.StartsWith(folder + "/"))
                    text = text.Substring(folder.Length + 1);
                else if (text.StartsWith("Compiled file=", StringComparison.OrdinalIgnoreCase))
                    output = Path.Combine(folder, text.Substring(14));
                else if (text.StartsWith("Error log file=", StringComparison.OrdinalIgnoreCase))
                    log = Path.Combine(folder, text.Substring(15));
                lines.Add(text);
            }

            // chmcmd adds the contents and index files itself; listed in [FILES] too they would be stored twice.
            lines.RemoveAll(delegate(string text)
            {
                return lines.Contains("Contents file=" + text) || lines.Contains("Index file=" + text);
            });

            if (output == null)
            {
                Console.WriteLine("HHC5010: Error: The project names no compiled file.");
                return 0;
            }

            string rewritten = Path.Combine(folder, "~chmcmd-" + Path.GetFileName(project));
            File.WriteAllLines(rewritten, lines);
            try
            {
                // An old file must not pass for a new one; failing to remove it means it is in use.
                File.Delete(output);

                Process process = new Process();
                process.StartInfo.FileName = "chmcmd";
                process.StartInfo.Arguments = "\"" + rewritten + "\"";
                process.StartInfo.WorkingDirectory = folder;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.Start();
                System.Threading.Tasks.Task<string> errors = process.StandardError.ReadToEndAsync();
                string messages = process.StandardOutput.ReadToEnd() + errors.Result;
                process.WaitForExit();

                if (log != null)
                    File.WriteAllText(log, messages);

                if (process.ExitCode == 0 && File.Exists(output))
                    return 1;

                Console.WriteLine("HHC5003: Error: Compilation failed while compiling " + project + ".");
                return 0;
            }
            catch (Exception exc)
            {
                Console.WriteLine("HHC5003: Error: " + exc.Message);
                return 0;
            }
            finally
            {
                File.Delete(rewritten);
            }
        }
    }
}
