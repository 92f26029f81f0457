/*
 * Starts the host as a separate dotnet process on Host.dll beside the test assembly, so nothing
 * static is shared between runs or with the test.
 */
using System;
using System.Diagnostics;
using System.IO;

// Starts the host as a process with a typed input script and a fresh save folder, and returns what it printed.
public static class HostRunner {
	public static string NewSave() {
		string dir = Path.Combine(Path.GetTempPath(), "game-save-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static string Run(string script, string save = null, string scene = null) {
		string host = Path.Combine(AppContext.BaseDirectory, "Host.dll");
		ProcessStartInfo info = new ProcessStartInfo("dotnet") {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
			WorkingDirectory = AppContext.BaseDirectory
		};
		info.ArgumentList.Add(host);
		if(scene != null) info.ArgumentList.Add(scene);
		info.ArgumentList.Add("--save");
		// A fresh folder is used unless the caller passes a save, which lets one test chain
		// several runs on the same save.
		info.ArgumentList.Add(save ?? NewSave());
		using(Process p = Process.Start(info)) {
			p.StandardInput.Write(script);
			// Closing the input marks the end of the script.
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			string error = p.StandardError.ReadToEnd();
			p.WaitForExit();
			// Error text follows the output, and the exit code always ends the string, so tests
			// can assert on "exit 0".
			return output + error + "\nexit " + p.ExitCode;
		}
	}
}
