/*
 * Starts Bin\PrideZa.exe from the launcher's own folder and reports the outcome through the exit
 * code: 0 when started, 2 when files are missing, 1 when starting fails.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal static class StartLauncher
{
    [STAThread]
    private static int Main(string[] args)
    {
        string launcherDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        string appDir = Path.Combine(launcherDir, "Bin");
        string appPath = Path.Combine(appDir, "PrideZa.exe");
        string iconPath = Path.Combine(launcherDir, "Assets", "RenvaVoLauncher.ico");

        // Only a lone --self-test argument, in any letter case, runs this silent check, returning
        // 2 unless both program and icon exist.
        if (args.Length == 1 && string.Equals(args[0], "--self-test", StringComparison.OrdinalIgnoreCase))
        {
            return File.Exists(appPath) && File.Exists(iconPath) ? 0 : 2;
        }

        if (!File.Exists(appPath))
        {
            ShowError("Программа не найдена: Bin\\PrideZa.exe рядом с Start.exe.\r\n\r\nThe program was not found: Bin\\PrideZa.exe next to Start.exe.");
            return 2;
        }

        try
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = appPath;
            startInfo.WorkingDirectory = launcherDir;
            startInfo.UseShellExecute = true;
            // The process handle is disposed at once; the launcher does not wait for the program
            // to exit.
            using (Process.Start(startInfo)) { }
            return 0;
        }
        catch (Exception ex)
        {
            Win32Exception win32 = ex as Win32Exception;
            // Code 1223 is ERROR_CANCELLED, as when an elevation prompt is declined; that case
            // still returns 1 but without a message.
            if (win32 == null || win32.NativeErrorCode != 1223)
            {
                ShowError("Не удалось запустить PrideZa.\r\n\r\n" + ex.Message);
            }
            return 1;
        }
    }

    private static void ShowError(string message)
    {
        MessageBox.Show(message, "PrideZa",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
}
