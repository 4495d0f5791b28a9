/*
 * Fetches public IP and country details as JSON from the "geo" endpoint under a configured base
 * and parses them. Both the network call and the parsing swallow every exception, so callers see
 * either the info or null.
 */
using System.Text.Json;
using FentaVio.Core.Abstractions;

namespace FentaVio.Core.Platform;

public sealed class GeoIpProvider : IPublicIpProvider
{
    private readonly HttpClient _http;
    private readonly string _apiBase;

    /// <summary>
    /// apiBase is prefixed directly to the path segment, so any separator has to be part of it.
    /// </summary>
    public GeoIpProvider(HttpClient http, string apiBase)
    {
        _http = http;
        _apiBase = apiBase;
    }

    public async Task<PublicIpInfo?> GetAsync(CancellationToken ct)
    {
        try
        {
            var json = await _http.GetStringAsync($"{_apiBase}geo", ct);
            return Parse(json);
        }
        catch
        {
            return null;
        }
    }

    public static PublicIpInfo? Parse(string json)
    {
        try
        {
            using var doc = JsonDocument.Parse(json);
            var root = doc.RootElement;
            // A missing property leaves that field null; a non-string value or a non-object root
            // throws, and the whole result becomes null.
            var ip = root.TryGetProperty("ip", out var ipEl) ? ipEl.GetString() : null;
            var country = root.TryGetProperty("country", out var cEl) ? cEl.GetString() : null;
            var code = root.TryGetProperty("countryCode", out var kEl) ? kEl.GetString() : null;
            return new PublicIpInfo(ip, country, code);
        }
        catch
        {
            return null;
        }
    }
}
