using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrideZa;

public class App : Avalonia.Application
{
    public override void Initialize()
    {
        // Loads the theme brushes and styles that MainWindow resolves.
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        // Only a classic desktop lifetime gets a main window; other lifetimes open none.
        if (ApplicationLifetime is Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime desktop)
        {
            desktop.MainWindow = new MainWindow();
        }

        base.OnFrameworkInitializationCompleted();
    }
}
