/*
 * Measures download and upload throughput against URLs fetched from the API, in decimal megabits
 * per second rounded to whole numbers. Download times reading a whole body into memory; upload
 * times a PUT of a 5 MiB zero-filled buffer. Any HTTP error status or null URL response throws, so
 * callers get both figures or an exception.
 */
using System.Diagnostics;
using System.Net.Http.Json;

namespace FentaVio.Core.SpeedTest;

public sealed record SpeedResult(double DownMbps, double UpMbps);

public sealed class SpeedTestClient : ISpeedTestClient
{
    private readonly HttpClient _http;
    private readonly string _apiBase;
    /// <summary>
    /// Floor for the timing divisor so an instant transfer cannot divide by zero.
    /// </summary>
    private const double MinElapsedSeconds = 0.001;

    public SpeedTestClient(HttpClient http, string apiBase)
    {
        _http = http;
        _apiBase = apiBase;
    }

    public async Task<SpeedResult> MeasureAsync(CancellationToken ct)
    {
        using var urlResp = await _http.GetAsync($"{_apiBase}download-url", ct);
        urlResp.EnsureSuccessStatusCode();
        var down = await urlResp.Content.ReadFromJsonAsync<DownloadUrl>(ct)
            ?? throw new InvalidOperationException("download-url válasz üres");

        var swD = Stopwatch.StartNew();
        var bytes = await _http.GetByteArrayAsync(down.url, ct);
        swD.Stop();
        // Example: 10,000,000 bytes in 2 s is 80 megabits, so 80 / 2 = 40 Mbps.
        var downMbps = bytes.Length * 8.0 / 1_000_000 / Math.Max(swD.Elapsed.TotalSeconds, MinElapsedSeconds);

        using var upUrlResp = await _http.GetAsync($"{_apiBase}upload-url", ct);
        upUrlResp.EnsureSuccessStatusCode();
        var up = await upUrlResp.Content.ReadFromJsonAsync<UploadUrl>(ct)
            ?? throw new InvalidOperationException("upload-url válasz üres");

        var payload = new byte[5 * 1024 * 1024];
        var swU = Stopwatch.StartNew();
        using var content = new ByteArrayContent(payload);
        using var upResp = await _http.PutAsync(up.url, content, ct);
        swU.Stop();
        upResp.EnsureSuccessStatusCode();
        // The 5,242,880-byte payload is about 41.94 megabits, so a 4 s PUT gives about 10.49 Mbps.
        var upMbps = payload.Length * 8.0 / 1_000_000 / Math.Max(swU.Elapsed.TotalSeconds, MinElapsedSeconds);

        // Math.Round defaults to banker's rounding, so 10.5 becomes 10 and 11.5 becomes 12.
        return new SpeedResult(Math.Round(downMbps), Math.Round(upMbps));
    }

    private sealed record DownloadUrl(string url);
    private sealed record UploadUrl(string url);
}
