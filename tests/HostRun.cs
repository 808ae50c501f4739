// Runs the host as a child process, as a player does: its own save folder, typed commands in, output back.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Tests
{
    public record HostResult(int Code, string Out, string Err)
    {
        /// <summary>What the last `screen` shows on the object whose path ends with name (null if not shown).</summary>
        public string Shown(string name)
        {
            var screens = Out.Split("--\n", StringSplitOptions.RemoveEmptyEntries);
            var line = screens.LastOrDefault()?.Split('\n').FirstOrDefault(l => l.Split(": ")[0] is var p && (p == name || p.EndsWith("/" + name)));
            return line?.Substring(line.IndexOf(": ") + 2);
        }

        /// <summary>Each printed screen alone, in order (with the output before it).</summary>
        public HostResult[] Screens() => Out.Split("--\n").SkipLast(1).Select(s => this with { Out = s + "--\n" }).ToArray();

        /// <summary>What each `screen` that shows the object whose path ends with name shows on it, in order.</summary>
        public string[] ShownEach(string name) => Screens().Select(s => s.Shown(name)).Where(v => v != null).ToArray();

        /// <summary>The coins the last `screen` shows.</summary>
        public double Coins => double.Parse(System.Text.RegularExpressions.Regex.Replace(Shown("Coins") ?? "", @"[^\d.]", ""));
    }

    public static class HostRun
    {
        /// <summary>The repository this file was built from.</summary>
        public static readonly string Repo = Path.GetDirectoryName(Path.GetDirectoryName(Here()));

        static string Here([CallerFilePath] string path = "") => path;

        public static string NewSave() => Directory.CreateTempSubdirectory("cats-save-").FullName;

        /// <summary>Sells every cat a collect shows (after the tutorial a collect may give up to six).</summary>
        public static readonly string[] SellAll = Enumerable.Repeat("click SellButton", 6).ToArray();

        /// <summary>A save folder after a first start quit during the tutorial: the next start ends it (aborted), as for a player.</summary>
        public static string AfterTutorial()
        {
            var save = NewSave();
            Run(save);
            return save;
        }

        public static HostResult Run(string save, params string[] commands) => Run(save, null, commands);

        /// <summary>The same, with web requests sent to webBase (GAME_WEB_BASE) when it is given.</summary>
        public static HostResult Run(string save, string webBase, string[] commands) => Start("Host.dll", save, webBase, commands);

        /// <summary>Runs a program of the test output folder: Host.dll (with arguments), or Tests.dll (the host with the store paid).</summary>
        public static HostResult RunProgram(string program, string save, params string[] commands) => Start(program, save, null, commands);

        static HostResult Start(string program, string save, string webBase, string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", program)
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            start.Environment["GAME_DATA_DIR"] = save;
            start.Environment["GAME_ASSETS_DIR"] = Path.Combine(Repo, "Assets");
            if (webBase == null) start.Environment.Remove("GAME_WEB_BASE"); else start.Environment["GAME_WEB_BASE"] = webBase;
            using var p = Process.Start(start);
            var output = p.StandardOutput.ReadToEndAsync();
            var errors = p.StandardError.ReadToEndAsync();
            foreach (var c in commands) p.StandardInput.WriteLine(c);
            p.StandardInput.Close();
            if (!p.WaitForExit(120_000)) { p.Kill(true); throw new TimeoutException(errors.Result); }
            Xunit.Assert.True(p.ExitCode == 0, errors.Result);
            return new HostResult(p.ExitCode, output.Result.Replace("\r", ""), errors.Result);
        }

        /// <summary>A settings asset as shipped (Assets/Settings/NAME.json).</summary>
        public static Newtonsoft.Json.Linq.JObject Asset(string name) =>
            Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(Repo, "Assets", "Settings", name + ".json")));

        /// <summary>The file of the save folder that holds an asset's data, by the key its asset gives.</summary>
        public static string SavedPath(string save, string asset) => Path.Combine(save, (string)Asset(asset)["key"] + ".json");

        public static string Saved(string save, string asset) => File.ReadAllText(SavedPath(save, asset));

        /// <summary>Changes an asset's saved data between runs (as the player's clock or play would).</summary>
        public static void Edit(string save, string asset, Action<Newtonsoft.Json.Linq.JObject> edit)
        {
            var data = Newtonsoft.Json.Linq.JObject.Parse(Saved(save, asset));
            edit(data);
            File.WriteAllText(SavedPath(save, asset), data.ToString());
        }
    }
}
