/*
 * Runs one speed measurement and grades only the download rate against two thresholds, each
 * inclusive at its boundary. The upload rate appears only in the displayed "down/up Mbps" value,
 * and both rates are rounded to whole numbers.
 */
using FentaVio.Core.Model;
using FentaVio.Core.SpeedTest;

namespace FentaVio.Core.Checks;

/// <summary>Tesztpont: le- és feltöltési sebesség; a minősítés a letöltésen múlik.</summary>
public sealed class SpeedCheck(ISpeedTestClient client) : IDiagnosticCheck
{
    public string Key => "speed";

    /// <inheritdoc />
    public async Task<CheckResult> RunAsync(CancellationToken ct)
    {
        var s = await client.MeasureAsync(ct);
        var sev = s.DownMbps >= Thresholds.SpeedOkMbps ? Severity.Ok : s.DownMbps >= Thresholds.SpeedWarnMbps ? Severity.Warning : Severity.Error;
        return new CheckResult(Key, sev, $"{s.DownMbps:F0}/{s.UpMbps:F0} Mbps");
    }
}
