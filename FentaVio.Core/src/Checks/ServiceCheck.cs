/*
 * Sends an HTTPS GET to the login page through the HTTP probe. Success yields Ok with the status
 * code and rounded milliseconds; failure yields Error with the probe's error text as subtitle.
 */
using FentaVio.Core.Abstractions;
using FentaVio.Core.Model;

namespace FentaVio.Core.Checks;

/// <summary>Tesztpont: a szolgáltatás bejelentkező oldala elérhető-e.</summary>
public sealed class ServiceCheck(IHttpProbe http) : IDiagnosticCheck
{
    public string Key => "service";

    /// <inheritdoc />
    public async Task<CheckResult> RunAsync(CancellationToken ct)
    {
        var r = await http.GetAsync("https://login.remote-workplace.example/", ct);
        return r.Ok
            ? new CheckResult(Key, Severity.Ok, "Elérhető", $"{r.StatusCode} · {r.Elapsed.TotalMilliseconds:F0} ms")
            : new CheckResult(Key, Severity.Error, "Nem elérhető", r.Error);
    }
}
