using Avalonia.Headless.XUnit;
using Avalonia.Media;
using FentaVio.App.ViewModels;
using FentaVio.Core;
using FentaVio.Core.Checks;
using FentaVio.Core.Model;
using FentaVio.Core.SpeedTest;

namespace FentaVio.Tests;

public class ViewModelTests
{
    private static MainViewModel NewViewModel(IDiagnosticCheck[] checks, params SpeedResult[] speeds) =>
        new(new DiagnosticsService(checks, new FakeClock(DateTimeOffset.Now)), new SpeedCheck(new FakeSpeed(speeds)));

    [AvaloniaFact]
    public async Task Last_speed_result_stays_across_refreshes_and_is_replaced_in_place()
    {
        var vm = NewViewModel([FakeCheck.Of("service", Severity.Ok), FakeCheck.Of("dns", Severity.Ok)],
            new SpeedResult(30, 10), new SpeedResult(3, 1));

        await vm.RefreshAsync();
        await vm.RunSpeedTestAsync();
        await vm.RefreshAsync();
        Assert.Equal(new[] { "service", "dns", "speed" }, vm.Tiles.Select(t => t.Key));
        Assert.Equal("30/10 Mbps", vm.Tiles[2].Value);

        await vm.RunSpeedTestAsync();
        Assert.Equal(new[] { "service", "dns", "speed" }, vm.Tiles.Select(t => t.Key));
        Assert.Equal(("3/1 Mbps", Severity.Error), (vm.Tiles[2].Value, vm.Tiles[2].Severity));
    }

    [AvaloniaFact]
    public async Task Refresh_while_busy_is_skipped()
    {
        var gate = new TaskCompletionSource<CheckResult>();
        var check = new FakeCheck("service", () => gate.Task);
        var vm = NewViewModel([check], new SpeedResult(30, 10));

        var runs = new[] { vm.RefreshAsync(), vm.RefreshAsync(), vm.RunSpeedTestAsync() };
        Assert.Equal(1, check.Runs);
        Assert.True(runs[1].IsCompleted && runs[2].IsCompleted);
        Assert.Empty(vm.Tiles);

        gate.SetResult(new CheckResult("service", Severity.Ok, "Elérhető"));
        await Task.WhenAll(runs);
        Assert.False(vm.IsBusy);
        Assert.Single(vm.Tiles);
    }

    [AvaloniaTheory]
    [InlineData(Severity.Ok, "Minden rendben", "#00edae", "#00352a")]
    [InlineData(Severity.Warning, "Figyelmeztetés — részletek lent", "#ffc107", "#00352a")]
    [InlineData(Severity.Error, "Kapcsolati hiba — nézd meg a jelölt csempét", "#dc3545", "#f8f9fa")]
    [InlineData(Severity.Unavailable, "Nem elérhető", "#adb5bd", "#00352a")]
    public async Task Hero_follows_the_overall_severity(Severity overall, string text, string background, string ink)
    {
        var vm = NewViewModel([FakeCheck.Of("os", Severity.Unavailable), FakeCheck.Of("service", overall)]);

        await vm.RefreshAsync();

        Assert.Equal(text, vm.HeroText);
        Assert.Equal(Color.Parse(background), ((ISolidColorBrush)vm.HeroBrush).Color);
        Assert.Equal(Color.Parse(ink), ((ISolidColorBrush)vm.HeroInkBrush).Color);
    }
}
