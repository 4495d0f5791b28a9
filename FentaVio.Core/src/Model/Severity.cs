/*
 * Outcome levels for checks, with implicit values 0 through 3 in declared order.
 */
namespace FentaVio.Core.Model;

public enum Severity
{
    Ok,
    Warning,
    Error,
    Unavailable
}
