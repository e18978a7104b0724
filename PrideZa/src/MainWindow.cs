/*
 * Builds a window with a title strip, which holds the name and the RU/EN buttons, and under it a
 * stack of text lines from SystemInfo.Line. A click on either button calls Fill. Fill marks that
 * button with the "chosen" class and rebuilds every line in that language. The constructor calls
 * Fill once, so the window opens in Russian.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using PrideZa.Engine;

namespace PrideZa;

/// <summary>
/// The title strip with the RU/EN switch, and under it one line per aspect of SystemInfo.
/// </summary>
public sealed class MainWindow : Window
{
    private readonly Button ru = new Button { Content = "RU" };
    private readonly Button en = new Button { Content = "EN" };
    /// <summary>
    /// Fill reuses this panel on each language switch, emptying and refilling it instead of
    /// replacing it.
    /// </summary>
    private readonly StackPanel lines = new StackPanel { Margin = new Thickness(16), Spacing = 6 };

    public MainWindow()
    {
        Title = "PrideZa";
        Width = 640;
        Height = 320;

        ru.Classes.Add("lang");
        en.Classes.Add("lang");
        ru.Click += (_, _) => Fill(true);
        en.Click += (_, _) => Fill(false);

        var langs = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 4 };
        langs.Children.Add(ru);
        langs.Children.Add(en);
        DockPanel.SetDock(langs, Dock.Right);

        var row = new DockPanel();
        row.Children.Add(langs);
        // Added after the buttons so that, as the DockPanel's last child, the title fills the
        // space to their left.
        row.Children.Add(new TextBlock
        {
            Text = "PrideZa",
            Foreground = Brushes.White,
            FontWeight = FontWeight.SemiBold,
            VerticalAlignment = VerticalAlignment.Center,
        });

        var strip = new Border { Padding = new Thickness(12, 6), Child = row };
        // A resource binding instead of a one-off lookup, so the brush resolves once the strip is
        // under the app's resources.
        strip.Bind(Border.BackgroundProperty, strip.GetResourceObservable("MaxTitleBg"));
        DockPanel.SetDock(strip, Dock.Top);

        var root = new DockPanel();
        root.Children.Add(strip);
        root.Children.Add(lines);
        Content = root;

        Fill(true);
    }

    private void Fill(bool russian)
    {
        ru.Classes.Set("chosen", russian);
        en.Classes.Set("chosen", !russian);
        // Without this, each click would add a second set of lines under the first.
        lines.Children.Clear();
        foreach (var line in SystemInfo.Line(russian))
        {
            var text = new TextBlock { Text = line };
            text.Classes.Add("muted");
            lines.Children.Add(text);
        }
    }
}
