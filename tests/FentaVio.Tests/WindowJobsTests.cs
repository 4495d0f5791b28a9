using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Input.Platform;
using Avalonia.Interactivity;
using Avalonia.Styling;
using Avalonia.Threading;
using FentaVio.App.Services;
using FentaVio.App.ViewModels;
using FentaVio.App.Views;
using FentaVio.Core.Model;

namespace FentaVio.Tests;

/// <summary>Az ablak feladatai úgy, ahogy a program összerakja őket; hálózat nélkül.</summary>
public class WindowJobsTests
{
    private static MainViewModel NewViewModel()
    {
        var (diag, speed) = DiagnosticsFactory.Create(new HttpClient());
        return new MainViewModel(diag, speed);
    }

    [AvaloniaFact]
    public async Task Refresh_fills_the_tiles_and_the_hero()
    {
        var vm = NewViewModel();
        Assert.Equal("Ellenőrzés…", vm.HeroText);

        await vm.RefreshCommand.ExecuteAsync(null);

        Assert.Equal(new[] { "Calriria", "Internet", "Késleltetés", "DNS", "CPU / RAM", "Nyomtató", "Operációs rendszer", "Kapcsolat" },
            vm.Tiles.Select(t => t.Title));
        // backend nélkül a bejelentkező szolgáltatás elérhetetlen, így az összesítés hiba
        Assert.Equal(Severity.Error, vm.Tiles[0].Severity);
        Assert.Equal("Kapcsolati hiba — nézd meg a jelölt csempét", vm.HeroText);
        Assert.StartsWith("Utolsó ellenőrzés: ", vm.LastCheckedText);
        Assert.False(vm.IsBusy);
    }

    [AvaloniaFact]
    public async Task Copy_puts_the_report_on_the_window_clipboard()
    {
        var vm = NewViewModel();
        var window = new MainWindow { DataContext = vm };
        window.Show();

        vm.CopyReportCommand.Execute(null);
        Assert.Equal("Nincs elérhető diagnosztika a másoláshoz", vm.StatusText);

        await vm.RefreshCommand.ExecuteAsync(null);
        vm.CopyReportCommand.Execute(null);
        Dispatcher.UIThread.RunJobs();

        Assert.Equal("Vágólapra másolva", vm.StatusText);
        var text = await window.Clipboard!.TryGetTextAsync();
        Assert.StartsWith("=== Calriria diagnosztika ===", text);
        Assert.Contains("Internet: ", text);
        window.Close();
    }

    [AvaloniaFact]
    public async Task Save_writes_the_report_to_the_named_path()
    {
        var vm = NewViewModel();
        await vm.RefreshCommand.ExecuteAsync(null);

        await vm.SaveReportCommand.ExecuteAsync(null);

        Assert.StartsWith("Riport mentve: ", vm.StatusText);
        var path = vm.StatusText["Riport mentve: ".Length..];
        var text = await File.ReadAllTextAsync(path);
        File.Delete(path);
        Assert.StartsWith("=== Calriria diagnosztika ===", text);
        foreach (var tile in vm.Tiles) Assert.Contains($": {tile.Value}", text);
    }

    [AvaloniaFact]
    public async Task Speed_test_without_backend_reports_failure_and_clears_busy()
    {
        var vm = NewViewModel();

        await vm.RunSpeedTestCommand.ExecuteAsync(null);

        Assert.Equal("Sebességteszt sikertelen", vm.StatusText);
        Assert.False(vm.IsBusy);
        Assert.True(vm.NotBusy);
    }

    [AvaloniaFact]
    public void Window_opens_and_theme_toggle_cycles()
    {
        var window = new MainWindow { DataContext = NewViewModel() };
        window.Show();
        Assert.Equal("Calriria Segéd", window.Title);
        foreach (var key in new[] { "InterFont", "MintBrush", "HeroInkBrush" })
            Assert.True(Application.Current!.TryGetResource(key, null, out _), key);
        Assert.NotNull(window.Icon);

        var button = window.FindControl<Button>("ThemeToggleButton")!;
        var wordmark = window.FindControl<Image>("WordmarkImage")!;
        var seen = new List<(ThemeVariant?, object?)>();
        for (var i = 0; i < 3; i++)
        {
            button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            seen.Add((Application.Current!.RequestedThemeVariant, wordmark.Source));
        }

        Assert.Equal(new[] { ThemeVariant.Light, ThemeVariant.Dark, ThemeVariant.Default }, seen.Select(s => s.Item1));
        Assert.NotNull(seen[0].Item2);
        Assert.NotSame(seen[0].Item2, seen[1].Item2);
        Assert.Equal("🌗", button.Content);
        window.Close();
    }
}
