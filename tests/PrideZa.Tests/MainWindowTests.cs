/*
 * Opens MainWindow headlessly on a one-key registry and checks the theme brushes. It then checks
 * that the muted lines match SystemInfo.Line in Russian and, after a click on EN, in English, and
 * that EN then has the chosen class.
 */
using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.VisualTree;
using PrideZa.Engine;
using Xunit;

namespace PrideZa.Tests;

public class MainWindowTests
{
    [AvaloniaFact]
    public void ShowsTheInfoLinesInTheChosenLanguage()
    {
        Machine.Registry("[HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion]\r\n\"ProductName\"=\"Windows 10 Pro\"\r\n\"CurrentBuild\"=\"26100\"\r\n");
        var window = new MainWindow();
        window.Show();

        // The theme of App.axaml: the window's brush and the strip's dynamic MaxTitleBg.
        Assert.Equal(Color.Parse("#1D2022"), ((ISolidColorBrush)window.Background!).Color);
        Assert.Contains(window.GetVisualDescendants().OfType<Border>(),
            b => (b.Background as ISolidColorBrush)?.Color == Color.Parse("#1F0F33"));

        Assert.Equal(SystemInfo.Line(true), Lines(window));
        // Some line carries a size unit in the selected language: " ГБ" here and " GB" after the
        // switch.
        Assert.Contains(Lines(window), l => l.Contains(" ГБ"));

        var en = window.GetVisualDescendants().OfType<Button>().Single(b => (string?)b.Content == "EN");
        // Raises Click directly, which runs the handler that calls Fill(false).
        en.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.Equal(SystemInfo.Line(false), Lines(window));
        Assert.Contains(Lines(window), l => l.Contains(" GB"));
        Assert.Contains("chosen", en.Classes);
    }

    private static List<string> Lines(Window window)
    {
        // Only Fill gives its lines the muted class, so the title TextBlock is left out.
        return window.GetVisualDescendants().OfType<TextBlock>().Where(t => t.Classes.Contains("muted")).Select(t => t.Text ?? "").ToList();
    }
}
