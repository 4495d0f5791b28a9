/*
 * Declares the contract for an HTTP GET probe and the immutable result records for HTTP, TCP and
 * DNS probes, each holding a success flag and the elapsed time.
 */
namespace FentaVio.Core.Abstractions;

public interface IHttpProbe
{
    Task<HttpProbeResult> GetAsync(string url, CancellationToken ct);
}

/// <summary>Egy HTTP(S)-GET eredménye.</summary>
public sealed record HttpProbeResult(bool Ok, int? StatusCode, TimeSpan Elapsed, string? Error);

/// <summary>Egy TCP-kapcsolat eredménye (pl. 443, 3389).</summary>
public sealed record TcpProbeResult(bool Connected, TimeSpan Elapsed);

/// <summary>DNS-feloldás eredménye.</summary>
public sealed record DnsProbeResult(bool Resolved, TimeSpan Elapsed, int AddressCount);
