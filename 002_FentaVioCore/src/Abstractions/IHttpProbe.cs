namespace FentaVio.Core.Abstractions;

/// <summary>Egy HTTP(S)-GET eredménye.</summary>
public sealed record HttpProbeResult(bool Ok, int? StatusCode, TimeSpan Elapsed, string? Error);

/// <summary>Egy TCP-kapcsolat eredménye (pl. 443, 3389).</summary>
public sealed record TcpProbeResult(bool Connected, TimeSpan Elapsed);

/// <summary>DNS-feloldás eredménye (US 11).</summary>
public sealed record DnsProbeResult(bool Resolved, TimeSpan Elapsed, int AddressCount);
