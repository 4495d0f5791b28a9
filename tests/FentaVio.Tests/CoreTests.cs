using FentaVio.Core;
using FentaVio.Core.Model;

namespace FentaVio.Tests;

public class CoreTests
{
    [Theory]
    [InlineData(new[] { Severity.Ok, Severity.Unavailable }, Severity.Ok)]
    [InlineData(new[] { Severity.Unavailable, Severity.Unavailable }, Severity.Unavailable)]
    [InlineData(new[] { Severity.Ok, Severity.Warning, Severity.Unavailable }, Severity.Warning)]
    [InlineData(new[] { Severity.Error, Severity.Warning, Severity.Ok }, Severity.Error)]
    public void Overall_is_the_worst_that_is_not_unavailable(Severity[] severities, Severity expected)
    {
        var snap = new StatusSnapshot(severities.Select(s => new CheckResult("k", s, "")).ToList(), default);
        Assert.Equal(expected, snap.Overall);
    }

    [Fact]
    public async Task Diagnostics_service_keeps_order_catches_errors_and_takes_the_clock()
    {
        var at = new DateTimeOffset(2026, 12, 14, 9, 30, 0, TimeSpan.FromHours(1));
        var checks = new[]
        {
            new FakeCheck("slow", async () => { await Task.Delay(100); return new CheckResult("slow", Severity.Ok, "a"); }),
            new FakeCheck("boom", () => throw new InvalidOperationException("elromlott")),
            FakeCheck.Of("fast", Severity.Warning),
        };

        var snap = await new DiagnosticsService(checks, new FakeClock(at)).RunAllAsync();

        Assert.Equal(new[] { "slow", "boom", "fast" }, snap.Results.Select(r => r.Key));
        Assert.Equal((Severity.Error, "Belső hiba", "elromlott"), (snap.Results[1].Severity, snap.Results[1].DisplayValue, snap.Results[1].Detail));
        Assert.Equal(at, snap.TakenAt);
    }

    [Fact]
    public void Report_labels_details_and_overall()
    {
        var keys = new[] { "service", "internet", "latency", "speed", "dns", "system", "printer", "os", "connection", "uj" };
        var results = keys.Select(k => new CheckResult(k, Severity.Ok, "v", k == "dns" ? "részlet" : k == "os" ? " " : null))
            .Append(new CheckResult("x", Severity.Warning, "w")).ToList();

        var lines = ReportBuilder.Build(new StatusSnapshot(results, new DateTimeOffset(2026, 1, 2, 3, 4, 5, TimeSpan.Zero))).Split(Environment.NewLine);

        Assert.Equal("Időpont: 2026-01-02 03:04:05", lines[1]);
        Assert.Equal("Összesített állapot: Figyelmeztetés", lines[2]);
        Assert.Equal(new[]
        {
            "Szolgáltatás: v", "Internet: v", "Késleltetés: v", "Sebesség: v", "DNS: v (részlet)", "CPU / RAM: v",
            "Nyomtató-átirányítás: v", "Operációs rendszer: v", "Kapcsolat: v", "uj: v", "x: w",
        }, lines[4..^1]);
    }
}
