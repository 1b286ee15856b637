using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// The player (stubs/Player) as a child process, for a start of its own: the game's state is static
// and the shared started game runs in this process. It runs in a folder of its own, which it takes
// for the repository (it holds src/AColony.csproj), so what it writes (run/init.json, saves) stays
// there, apart from the repository's run/, and goes with it.
public sealed class ChildPlayer : IDisposable
{
    static readonly string Data = Path.Combine(FindRepo(), "data");
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "acolony-" + Guid.NewGuid().ToString("N"));

    public ChildPlayer()
    {
        Directory.CreateDirectory(Path.Combine(Folder, "src"));
        File.WriteAllText(Path.Combine(Folder, "src", "AColony.csproj"), string.Empty);
    }

    public void Dispose() => Directory.Delete(Folder, true);

    /// <summary>
    /// Runs the player for the frames (and further arguments), fed the input (one line a frame, an
    /// empty one a frame of waiting); gives its output and its log.
    /// </summary>
    public string Run(int frames, string input, params string[] arguments) => Run(frames, input, null, arguments);

    public const string More = "\u0001";

    // The input lines of that many frames of waiting (blank lines: the next line ends the last).
    public static string Wait(int frames) => new string('\n', frames - 1);

    /// <summary>
    /// As Run, the further input (when answer gives one for a line the player said) fed after it:
    /// the player waits for it. An answer that ends in More is not the last: the answer is asked
    /// again of the lines after it.
    /// </summary>
    public string Run(int frames, string input, Func<string, string> answer, params string[] arguments)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = Folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false
        };
        foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--data", Data, "--frames", frames.ToString() })
            info.ArgumentList.Add(a);
        foreach (string a in arguments) info.ArgumentList.Add(a);
        using (Process p = Process.Start(info))
        {
            var output = new StringBuilder();
            p.OutputDataReceived += (_, e) =>
            {
                if (e.Data == null) return;
                string more = answer?.Invoke(e.Data);
                lock (output) output.AppendLine(e.Data);
                if (more == null) return;
                if (more.EndsWith(More, StringComparison.Ordinal))
                {
                    p.StandardInput.Write(more.Substring(0, more.Length - More.Length));
                    p.StandardInput.Flush();
                    return;
                }
                answer = null;
                p.StandardInput.Write(more);
                p.StandardInput.Close();
            };
            Task<string> log = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(input);
            p.StandardInput.Flush();
            if (answer == null) p.StandardInput.Close();
            p.BeginOutputReadLine();
            if (!p.WaitForExit(480000)) p.Kill(true);
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            lock (output) return output + log.Result;
        }
    }

    static string FindRepo()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            if (File.Exists(Path.Combine(d.FullName, "src", "AColony.csproj"))) return d.FullName;
        }
        throw new DirectoryNotFoundException("no repository above " + AppContext.BaseDirectory);
    }
}
