/*
 * Asynchronously measures connection speed, returning a SpeedResult and taking a cancellation
 * token.
 */
namespace FentaVio.Core.SpeedTest;

public interface ISpeedTestClient
{
    Task<SpeedResult> MeasureAsync(CancellationToken ct);
}
