namespace FentaVio.Core.Abstractions;

public interface IHttpProbe
{
    /// <summary>
    /// Issues a single GET to url and reports it as HttpProbeResult.
    /// </summary>
    Task<HttpProbeResult> GetAsync(string url, CancellationToken ct);
}
