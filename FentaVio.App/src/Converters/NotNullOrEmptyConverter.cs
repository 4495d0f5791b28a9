/*
 * Reports whether a binding value is a non-empty string, returning false for null or any
 * non-string value; the conversion is one-way only.
 */
using System.Globalization;
using Avalonia.Data.Converters;

namespace FentaVio.App.Converters;

/// <summary>
/// Nem-üres string -> true, különben false.
/// </summary>
public sealed class NotNullOrEmptyConverter : IValueConverter
{
    public static readonly NotNullOrEmptyConverter Instance = new();
    /// <summary>
    /// Any value that is not a string becomes null and therefore yields false.
    /// </summary>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => !string.IsNullOrEmpty(value as string);
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
