namespace FentaVio.Core.Abstractions;

/// <summary>Public egress address and its country.</summary>
public sealed record PublicIpInfo(string? Ip, string? Country, string? CountryCode);
