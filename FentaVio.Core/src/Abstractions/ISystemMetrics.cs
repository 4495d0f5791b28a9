/*
 * Asynchronously reads host load as CPU and used RAM percentages in a SystemLoad.
 */
namespace FentaVio.Core.Abstractions;

public interface ISystemMetrics
{
    Task<SystemLoad> ReadAsync(CancellationToken ct);
}
