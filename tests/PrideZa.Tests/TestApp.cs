using Avalonia;
using Avalonia.Headless;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(PrideZa.Tests.TestApp))]
// The tests point the registry and kernel32 stand-ins at their own files through process-wide variables.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrideZa.Tests;

/// <summary>
/// The real App, so that App.axaml loads as in the program.
/// </summary>
public static class TestApp
{
    public static AppBuilder BuildAvaloniaApp()
    {
        return AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
    }
}
