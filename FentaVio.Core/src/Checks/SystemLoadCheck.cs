/*
 * Reads CPU and RAM usage and grades the higher of the two against strict thresholds, so one
 * saturated resource decides the severity. For example, CPU 30 and RAM 85 are judged as 85. The
 * value shows both percentages.
 */
using FentaVio.Core.Abstractions;
using FentaVio.Core.Model;

namespace FentaVio.Core.Checks;

/// <summary>CPU és memória terhelése.</summary>
public sealed class SystemLoadCheck(ISystemMetrics metrics) : IDiagnosticCheck
{
    public string Key => "system";

    /// <inheritdoc />
    public async Task<CheckResult> RunAsync(CancellationToken ct)
    {
        var load = await metrics.ReadAsync(ct);
        var worst = Math.Max(load.CpuPercent, load.UsedRamPercent);
        var sev = worst < Thresholds.SystemOkPercent ? Severity.Ok : worst < Thresholds.SystemWarnPercent ? Severity.Warning : Severity.Error;
        return new CheckResult(Key, sev, $"{load.CpuPercent:F0}% / {load.UsedRamPercent:F0}%");
    }
}
