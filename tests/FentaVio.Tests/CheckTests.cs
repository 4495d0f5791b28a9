using FentaVio.Core.Abstractions;
using FentaVio.Core.Checks;
using FentaVio.Core.Model;
using FentaVio.Core.SpeedTest;

namespace FentaVio.Tests;

public class CheckTests
{
    private static readonly CancellationToken None = CancellationToken.None;

    [Fact]
    public async Task Latency_all_connections_failing_is_an_error_without_trying_rdp()
    {
        var tcp = new FakeTcp(true, null, null, null, null, null);

        var r = await new LatencyCheck(tcp).RunAsync(None);

        Assert.Equal(Severity.Error, r.Severity);
        Assert.Equal("100", r.Raw!["loss_pct"]);
        Assert.Equal(Enumerable.Repeat(443, 5), tcp.Ports);
    }

    [Theory]
    [InlineData(59.0, true, Severity.Ok)]
    [InlineData(60.0, true, Severity.Warning)]
    [InlineData(149.0, true, Severity.Warning)]
    [InlineData(150.0, true, Severity.Error)]
    [InlineData(59.0, false, Severity.Warning)]
    [InlineData(100.0, false, Severity.Warning)]
    [InlineData(150.0, false, Severity.Error)]
    public async Task Latency_average_bands_and_closed_rdp_port(double ms, bool rdpOpen, Severity expected)
    {
        var r = await new LatencyCheck(new FakeTcp(rdpOpen, ms)).RunAsync(None);

        Assert.Equal(expected, r.Severity);
        Assert.Equal($"{ms:F0} ms", r.DisplayValue);
        Assert.Equal(rdpOpen ? "nyitva" : "zárva", r.Raw!["rdp_3389"]);
        Assert.Equal(rdpOpen, r.Detail is null);
    }

    [Fact]
    public async Task Latency_jitter_is_the_population_deviation_and_loss_counts_failures()
    {
        var r = await new LatencyCheck(new FakeTcp(true, 40, 60, null, null, null)).RunAsync(None);

        Assert.Equal("50", r.Raw!["avg_ms"]);
        Assert.Equal("10", r.Raw["jitter_ms"]);
        Assert.Equal("60", r.Raw["loss_pct"]);
    }

    [Theory]
    [InlineData(84.9, 10, Severity.Ok)]
    [InlineData(10, 85, Severity.Warning)]
    [InlineData(94.9, 40, Severity.Warning)]
    [InlineData(20, 95, Severity.Error)]
    [InlineData(95, 20, Severity.Error)]
    public async Task System_load_the_busier_resource_decides(double cpu, double ram, Severity expected)
    {
        var r = await new SystemLoadCheck(new FakeMetrics(new SystemLoad(cpu, ram))).RunAsync(None);
        Assert.Equal(expected, r.Severity);
    }

    [Theory]
    [InlineData(25, 1, Severity.Ok, "25/1 Mbps")]
    [InlineData(24, 500, Severity.Warning, "24/500 Mbps")]
    [InlineData(5, 0, Severity.Warning, "5/0 Mbps")]
    [InlineData(4, 500, Severity.Error, "4/500 Mbps")]
    public async Task Speed_only_the_download_decides(double down, double up, Severity expected, string value)
    {
        var r = await new SpeedCheck(new FakeSpeed(new SpeedResult(down, up))).RunAsync(None);
        Assert.Equal(expected, r.Severity);
        Assert.Equal(value, r.DisplayValue);
    }

    [Theory]
    [InlineData(true, 2, Severity.Ok)]
    [InlineData(true, 0, Severity.Error)]
    [InlineData(false, 0, Severity.Error)]
    public async Task Dns_needs_at_least_one_address(bool resolved, int count, Severity expected)
    {
        var r = await new DnsCheck(new FakeDns(new DnsProbeResult(resolved, TimeSpan.FromMilliseconds(5), count))).RunAsync(None);
        Assert.Equal(expected, r.Severity);
    }

    [Fact]
    public async Task Service_and_internet_show_the_failed_probe_error()
    {
        var failed = new FakeHttp(new HttpProbeResult(false, null, TimeSpan.Zero, "Connection refused"));

        foreach (var check in new IDiagnosticCheck[] { new ServiceCheck(failed), new InternetCheck(failed) })
        {
            var r = await check.RunAsync(None);
            Assert.Equal(Severity.Error, r.Severity);
            Assert.Equal("Connection refused", r.Detail);
        }
    }

    [Theory]
    [InlineData(false, false, 0, Severity.Unavailable, "Nem elérhető", "macOS-en nem elérhető")]
    [InlineData(true, true, 2, Severity.Ok, "Aktív", "2 átirányított nyomtató")]
    [InlineData(true, false, 0, Severity.Warning, "Nincs átirányított nyomtató", null)]
    public async Task Printer_redirection_states(bool supported, bool active, int count, Severity sev, string value, string? detail)
    {
        var r = await new PrinterRedirectionCheck(new FakePrinter(new PrinterRedirection(supported, active, count))).RunAsync(None);
        Assert.Equal((sev, value, detail), (r.Severity, r.DisplayValue, r.Detail));
    }

    [Fact]
    public async Task Connection_info_with_and_without_a_country()
    {
        var none = await new ConnectionInfoCheck(new FakeIp(null), "gep", "1.2").RunAsync(None);
        Assert.Equal("ismeretlen", none.DisplayValue);
        Assert.Equal("gep · v1.2", none.Detail);
        Assert.False(none.Raw!.ContainsKey("tile_sub"));

        var hu = await new ConnectionInfoCheck(new FakeIp(new PublicIpInfo("1.2.3.4", "Magyarország", "HU")), "gep", "1.2").RunAsync(None);
        Assert.Equal("1.2.3.4", hu.DisplayValue);
        Assert.Equal("Magyarország", hu.Raw!["tile_sub"]);
        Assert.Equal("HU", hu.Raw["country_code"]);
        Assert.Equal("Magyarország · gep · v1.2", hu.Detail);
    }
}
