/*
 * Times an HTTP GET and reports success, status code, elapsed time and any error message. Any
 * status below 400 counts as success; an exception, cancellation included, gives failure with no
 * status code and the exception's message.
 */
using System.Diagnostics;
using FentaVio.Core.Abstractions;

namespace FentaVio.Core.Platform;

public sealed class HttpProbe : IHttpProbe
{
    private readonly HttpClient _http;

    public HttpProbe(HttpClient http) => _http = http;

    public async Task<HttpProbeResult> GetAsync(string url, CancellationToken ct)
    {
        var sw = Stopwatch.StartNew();
        try
        {
            //csak a választ olvassuk ki és a futásidőt mérjük, ezért nem szükséges a teljes törzs letöltése
            using var resp = await _http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, ct);
            // The clock stops once headers arrive, so body transfer time is never included.
            sw.Stop();
            var code = (int)resp.StatusCode;
            return new HttpProbeResult(code < 400, code, sw.Elapsed, null);
        }
        catch (Exception ex)
        {
            sw.Stop();
            return new HttpProbeResult(false, null, sw.Elapsed, ex.Message);
        }
    }
}
