/*
 * Starts the Avalonia App on the desktop, with the platform backend chosen at run time.
 */
using System;
using Avalonia;

namespace PrideZa;

internal static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);
    }

    public static AppBuilder BuildAvaloniaApp()
    {
        return AppBuilder.Configure<App>().UsePlatformDetect();
    }
}
