/*
 * Immutable record pairing an operating system name with a further detail string.
 */
namespace FentaVio.Core.Abstractions;

public sealed record OsInfo(string Name, string Detail);
