/*
 * Resolves a host name asynchronously, returning a DnsProbeResult and taking a cancellation token.
 */
namespace FentaVio.Core.Abstractions;

public interface IDnsProbe
{
    Task<DnsProbeResult> ResolveAsync(string host, CancellationToken ct);
}
