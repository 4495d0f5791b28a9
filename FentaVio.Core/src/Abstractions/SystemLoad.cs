/*
 * Immutable record of CPU use and used RAM, each given as a percentage.
 */
namespace FentaVio.Core.Abstractions;

public sealed record SystemLoad(double CpuPercent, double UsedRamPercent);
