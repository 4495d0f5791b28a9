using FentaVio.Core.Abstractions;
using FentaVio.Core.Model;

namespace FentaVio.Core.Checks;

/// <summary>Tesztpont: a gép eléri-e az internetet.</summary>
public sealed class InternetCheck(IHttpProbe http) : IDiagnosticCheck
{
    public string Key => "internet";

    // Generikus, szolgáltatás-független végpont: ha ez nem jön, nincs internet.
    private const string ProbeUrl = "http://www.msftconnecttest.com/connecttest.txt";

    /// <inheritdoc />
    public async Task<CheckResult> RunAsync(CancellationToken ct)
    {
        // Any non-Ok response from the probe counts as no internet, and the probe's error text is
        // shown as the subtitle.
        var r = await http.GetAsync(ProbeUrl, ct);
        return r.Ok
            ? new CheckResult(Key, Severity.Ok, "Online", null)
            : new CheckResult(Key, Severity.Error, "Nincs kapcsolat", r.Error);
    }
}
