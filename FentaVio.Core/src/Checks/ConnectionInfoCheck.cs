/*
 * Builds a connection summary from the public IP provider and the machine name and app version
 * given at construction. The result is always Ok. Its value is the IP or a fallback text, and its
 * subtitle starts with the country when one is known. The raw dictionary stores the same fields,
 * and it gets country and tile-subtitle entries only when a country is present.
 */
using FentaVio.Core.Abstractions;
using FentaVio.Core.Model;

namespace FentaVio.Core.Checks;

/// <summary>Kapcsolat-összegzés: nyilvános IP + összefoglaló sor.</summary>
public sealed class ConnectionInfoCheck(IPublicIpProvider ipProvider, string machineName, string appVersion) : IDiagnosticCheck
{
    public string Key => "connection";

    /// <inheritdoc />
    public async Task<CheckResult> RunAsync(CancellationToken ct)
    {
        var info = await ipProvider.GetAsync(ct);
        // The provider may return null or no IP; either case falls back to the placeholder text
        // instead of failing.
        var address = info?.Ip ?? "ismeretlen";
        var raw = new Dictionary<string, string>
        {
            ["public_ip"] = address,
            ["hostname"] = machineName,
            ["version"] = appVersion,
        };
        // Ország nélkül a „gép · vX.Y.Z” felirat marad.
        if (!string.IsNullOrEmpty(info?.Country))
        {
            raw["country"] = info!.Country!;
            // A csempe utóirata az ország.
            raw["tile_sub"] = info.Country!;
        }
        if (!string.IsNullOrEmpty(info?.CountryCode)) raw["country_code"] = info!.CountryCode!;

        var sub = string.IsNullOrEmpty(info?.Country)
            ? $"{machineName} · v{appVersion}"
            : $"{info!.Country} · {machineName} · v{appVersion}";

        return new CheckResult(Key, Severity.Ok, address, sub, raw);
    }
}
