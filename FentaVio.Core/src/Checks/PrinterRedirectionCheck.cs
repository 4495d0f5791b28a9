/*
 * Reads the printer redirection state and maps it to three outcomes. The result is Unavailable
 * when the probe reports no support, Ok with the redirected printer count when redirection is
 * active, and Warning when it is supported but inactive. Support is checked first, so Active is
 * ignored when unsupported.
 */
using FentaVio.Core.Abstractions;
using FentaVio.Core.Model;

namespace FentaVio.Core.Checks;

/// <summary>Tesztpont: nyomtató-átirányítás (Windows; máshol UNAVAILABLE-be csúszik).</summary>
public sealed class PrinterRedirectionCheck(IPrinterRedirectionProbe probe) : IDiagnosticCheck
{
    public string Key => "printer";

    /// <inheritdoc />
    public async Task<CheckResult> RunAsync(CancellationToken ct)
    {
        var p = await probe.ReadAsync(ct);
        if (!p.Supported) return new CheckResult(Key, Severity.Unavailable, "Nem elérhető", "macOS-en nem elérhető");
        return p.Active
            ? new CheckResult(Key, Severity.Ok, "Aktív", $"{p.RedirectedCount} átirányított nyomtató")
            : new CheckResult(Key, Severity.Warning, "Nincs átirányított nyomtató");
    }
}
