/*
 * Abstracts reading the current time as a DateTimeOffset, including its UTC offset.
 */
namespace FentaVio.Core.Abstractions;

public interface IClock
{
    DateTimeOffset Now { get; }
}
