/*
 * Resolves a fixed login host through the DNS probe. A failed resolution or zero addresses gives
 * Error; otherwise the result is Ok with the address count and rounded milliseconds.
 */
using FentaVio.Core.Abstractions;
using FentaVio.Core.Model;

namespace FentaVio.Core.Checks;

/// <summary>Tesztpont: a login tartomány feloldása.</summary>
public sealed class DnsCheck(IDnsProbe dns) : IDiagnosticCheck
{
    public string Key => "dns";

    /// <inheritdoc />
    public async Task<CheckResult> RunAsync(CancellationToken ct)
    {
        var r = await dns.ResolveAsync("login.remote-workplace.example", ct);
        // A resolution flagged as successful but with no addresses still counts as a failure.
        if (!r.Resolved || r.AddressCount <= 0)
            return new CheckResult(Key, Severity.Error, "Nem oldható fel", null);
        return new CheckResult(Key, Severity.Ok, "OK",
            $"{r.AddressCount} cím · {r.Elapsed.TotalMilliseconds:F0} ms");
    }
}
