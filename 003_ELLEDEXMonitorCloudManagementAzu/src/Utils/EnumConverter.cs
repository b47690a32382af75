using System;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Utils
{
    /// <summary>
    /// Converts values to enum types by parsing their string form.
    /// </summary>
    static class EnumConverter<T>
    {
        /// <summary>
        /// value must not be null, and its ToString must match a member name or numeric value of T,
        /// or Enum.Parse throws.
        /// </summary>
        public static T Convert(Object value)
        {
            return (T)Enum.Parse(typeof(T), value.ToString());
        }
    }
}
