/*
 * Immutable outcome of one check: key, severity, display text and optional extras.
 */
namespace FentaVio.Core.Model;

public sealed record CheckResult(
    string Key,
    Severity Severity,
    string DisplayValue,
    string? Detail = null,
    IReadOnlyDictionary<string, string>? Raw = null);
