using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using FentaVio.App.Services;
using FentaVio.App.ViewModels;
using FentaVio.App.Views;

namespace FentaVio.App;

public partial class App : Application
{
    public override void Initialize() => AvaloniaXamlLoader.Load(this);

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            var (diag, speed) = DiagnosticsFactory.Create(new HttpClient());
            var vm = new MainViewModel(diag, speed);
            desktop.MainWindow = new MainWindow { DataContext = vm };
            // Az időzítő első üteme tíz másodperc múlva jön, ezért az első ellenőrzés most indul.
            _ = vm.RefreshAsync();
        }
        base.OnFrameworkInitializationCompleted();
    }
}
