/*
 * Measures gateway latency with five TCP connects to port 443 on the login host, each with a
 * two-second timeout, and then makes one connect to the RDP port. The average of the successful
 * connects sets severity against thresholds. A closed RDP port lowers Ok to Warning. Average,
 * jitter, loss and RDP state go into the raw data.
 */
using System.Linq;
using FentaVio.Core.Abstractions;
using FentaVio.Core.Model;

namespace FentaVio.Core.Checks;

/// <summary>Tesztpont: az átjáró (443) válaszideje + az RDP (3389) nyitottsága.</summary>
public sealed class LatencyCheck(ITcpProbe tcp) : IDiagnosticCheck
{
    public string Key => "latency";

    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(2);
    private const int SampleCount = 5;

    /// <summary>
    /// Öt mérés mintaként — egy egyedi kilengés ne ítélje el pirosan a kapcsolatot:
    /// átlag és szórás (jitter) a mintából.
    /// </summary>
    public async Task<CheckResult> RunAsync(CancellationToken ct)
    {
        var samples = new List<double>();
        var fail = 0;
        for (var i = 0; i < SampleCount; i++)
        {
            var r = await tcp.ConnectAsync("login.remote-workplace.example", Endpoints.HttpsPort, Timeout, ct);
            if (r.Connected) samples.Add(r.Elapsed.TotalMilliseconds);
            else fail++;
        }
        // Veszteség: sikertelen csatlakozás/időtúllépés aránya.
        var loss = 100.0 * fail / SampleCount;

        // When every attempt fails, Error is returned without trying RDP, and the raw data reports
        // 100% loss and RDP closed.
        if (samples.Count == 0)
            return new CheckResult(Key, Severity.Error, "Nem elérhető",
                "Az átjáró (443) nem válaszol", Raw(0, 0, 100, false));

        var avg = samples.Average();
        var jitter = StdDev(samples, avg);

        // RDP is probed only once, and only after the gateway has answered at least once.
        var rdp = await tcp.ConnectAsync("login.remote-workplace.example", Endpoints.RdpPort, Timeout, ct);

        // The thresholds are strict upper bounds, so an average exactly equal to LatencyOkMs is
        // already Warning.
        var sev = avg < Thresholds.LatencyOkMs ? Severity.Ok : avg < Thresholds.LatencyWarnMs ? Severity.Warning : Severity.Error;
        string? sub = null;
        if (!rdp.Connected)
        {
            // Önmagában nem hiba, csak az Ok állapotot rontja figyelmeztetésre.
            sev = sev == Severity.Ok ? Severity.Warning : sev;
            sub = "Az RDP port (3389) zárva vagy szűrve — a HTTPS (443) él.";
        }
        return new CheckResult(Key, sev, $"{avg:F0} ms", sub, Raw(avg, jitter, loss, rdp.Connected));
    }

    private static Dictionary<string, string> Raw(double avg, double jitter, double loss, bool rdp) =>
        new()
        {
            ["avg_ms"] = avg.ToString("F0"),
            ["jitter_ms"] = jitter.ToString("F0"),
            ["loss_pct"] = loss.ToString("F0"),
            ["rdp_3389"] = rdp ? "nyitva" : "zárva",
        };

    /// <summary>
    /// Population standard deviation, dividing by the count. Samples 40, 50 and 60 ms with average
    /// 50 give sqrt(200/3) ≈ 8.2, shown as "8". Fewer than two samples give 0.
    /// </summary>
    private static double StdDev(IReadOnlyList<double> xs, double avg) =>
        xs.Count >= 2 ? Math.Sqrt(xs.Sum(x => (x - avg) * (x - avg)) / xs.Count) : 0;
}
