/*
 * Tells whether a DataColumn holds one of the built-in numeric types listed below. A null column,
 * or a string or Boolean column, gives false.
 */
using System;
using System.Linq;
using System.Data;

namespace ExtensionMethods
{
    public static class MyExtensions
    {
        public static bool IsNumeric(this DataColumn col)
        {
            if (col == null)
                return false;
            Type[] numericTypes = new Type[] { typeof(Byte), typeof(Decimal), typeof(Double),
            typeof(Int16), typeof(Int32), typeof(Int64), typeof(SByte), typeof(Single),
            typeof(UInt16), typeof(UInt32), typeof(UInt64)};
            return numericTypes.Contains(col.DataType);
        }
    }
}
