using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Runs the start (host/) as a user would: a new process in its own working directory, typed input in, output back.</summary>
static class Host
{
    public static string NewDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "puzzle-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Run(string input, string scene = "main", string dir = null, string lang = "en_US.UTF-8", string dll = null)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + (dll ?? Path.Combine(AppContext.BaseDirectory, "Host.dll")) + "\" " + scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = dir ?? NewDir(),
        };
        info.Environment["LANG"] = info.Environment["LC_ALL"] = lang;
        using (Process process = Process.Start(info))
        {
            process.StandardInput.Write(input + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>A copy of the start whose ad settings are edited.</summary>
    public static string WithAdSettings(Func<string, string> edit)
    {
        string dir = NewDir();
        foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(dir, Path.GetRelativePath(AppContext.BaseDirectory, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        string settings = Path.Combine(dir, "Resources", "Ads", "AdsSettings.txt");
        File.WriteAllText(settings, edit(File.ReadAllText(settings)));
        return Path.Combine(dir, "Host.dll");
    }

    /// <summary>For each look: what was printed since the one before, then what it showed (a blank line ends a look).</summary>
    public static string[] Looks(string output)
    {
        string[] parts = ("\n" + output).Split("\n\n");
        return parts.Take(parts.Length - 1).ToArray();
    }

    /// <summary>The line of the named object in a look.</summary>
    public static string Line(string look, string name)
    {
        return Regex.Match(look, @"^ *" + Regex.Escape(name) + "  .*$", RegexOptions.Multiline).Value;
    }

    public const string ToMenu = "wait 4";
    public const string ToEasyPuzzle = "wait 4\nsend MainMenu OnEasy\nwait 1\nsend Photo0 OnClick\nwait 1.2";
}
