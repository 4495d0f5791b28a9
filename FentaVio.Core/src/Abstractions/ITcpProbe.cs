/*
 * Attempts a TCP connection to a host and port within a caller-given timeout, returning a
 * TcpProbeResult.
 */
namespace FentaVio.Core.Abstractions;

public interface ITcpProbe
{
    Task<TcpProbeResult> ConnectAsync(string host, int port, TimeSpan timeout, CancellationToken ct);
}
