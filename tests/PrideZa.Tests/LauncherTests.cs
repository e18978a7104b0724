/*
 * Runs Start.exe through mono on a temporary folder that each test builds, and checks the exit
 * code. For a real start, it also checks that Bin/PrideZa.exe ran with the launcher's folder as
 * its working directory. Layout builds the folder and Start runs the launcher and waits for it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Versioning;
using System.Threading;
using Xunit;

namespace PrideZa.Tests;

/// <summary>
/// Start.exe under Mono, in a folder that each test lays out, with no display.
/// </summary>
[SupportedOSPlatform("linux")]
public class LauncherTests
{
    [Fact]
    public void SelfTestNeedsTheProgramAndTheIcon()
    {
        // With both the program and the icon present, self-test exits 0; with either one missing,
        // it exits 2.
        Assert.Equal(0, Start(Layout(true, true), "--self-test"));
        Assert.Equal(2, Start(Layout(false, true), "--self-test"));
        Assert.Equal(2, Start(Layout(true, false), "--self-test"));
    }

    [Fact]
    public void StartsTheProgramInTheLauncherFolder()
    {
        var folder = Layout(true, true);
        Assert.Equal(0, Start(folder));

        // The launcher does not wait for the program, which writes its working directory.
        var ran = Path.Combine(folder, "ran");
        // Polls up to 100 times at 100 ms, about ten seconds in all, for the script's output.
        for (var i = 0; i < 100 && !File.Exists(ran); i++)
        {
            Thread.Sleep(100);
        }

        Assert.Equal(folder, File.ReadAllText(ran).Trim());
    }

    private static string Layout(bool program, bool icon)
    {
        var folder = Directory.CreateTempSubdirectory("start").FullName;
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Start.exe"), Path.Combine(folder, "Start.exe"));
        Directory.CreateDirectory(Path.Combine(folder, "Bin"));
        Directory.CreateDirectory(Path.Combine(folder, "Assets"));
        if (program)
        {
            var exe = Path.Combine(folder, "Bin", "PrideZa.exe");
            // The script writes its working directory to a relative path, so "ran" appears in the
            // folder only if the launcher started it there.
            File.WriteAllText(exe, "#!/bin/sh\npwd > ran\n");
            File.SetUnixFileMode(exe, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        }

        if (icon)
        {
            File.WriteAllBytes(Path.Combine(folder, "Assets", "RenvaVoLauncher.ico"), Array.Empty<byte>());
        }

        return folder;
    }

    private static int Start(string folder, params string[] args)
    {
        // Mono runs from the temp root, so a passing result can't come from the launcher
        // inheriting this directory.
        var info = new ProcessStartInfo("mono") { WorkingDirectory = Path.GetTempPath() };
        info.ArgumentList.Add(Path.Combine(folder, "Start.exe"));
        foreach (var arg in args)
        {
            info.ArgumentList.Add(arg);
        }

        info.Environment.Remove("DISPLAY");
        using var process = Process.Start(info)!;
        Assert.True(process.WaitForExit(60000));
        return process.ExitCode;
    }
}
