using System;

namespace RD.Utility;

public static class ObjectExtensions
{
    /// <summary>
    /// Returns the value, or throws an ArgumentNullException (with the message, when given) if it is null.
    /// </summary>
    public static T ThrowIfNull<T>(this T value, string message = null) where T : class
    {
        return value ?? throw (message == null ? new ArgumentNullException(nameof(value)) : new ArgumentNullException(nameof(value), message));
    }
}
