namespace FentaVio.Core.Abstractions;

/// <summary>
/// Az <see cref="IClock"/> valódi, a gép óráját használó megvalósítása.
/// </summary>
public sealed class SystemClock : IClock
{
    /// <summary>
    /// Local time with offset.
    /// </summary>
    public DateTimeOffset Now => DateTimeOffset.Now;
}
