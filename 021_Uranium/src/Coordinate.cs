/*
 * Immutable point with required x and y and optional depth and weight, compared and hashed by
 * value across all four fields. The equality operators, both Equals overloads and GetHashCode
 * agree, so instances can serve as dictionary or set keys. ToString renders a labelled form with
 * "N/A" for missing values.
 */
using System;
using System.Globalization;

sealed class Coordinate : IEquatable<Coordinate>
{
    readonly double? _weight;
    readonly double _x;
    readonly double _y;
    readonly double? _depth;

    public Coordinate(double x, double y, double? depth, double? weight)
    {
        _x = x;
        _y = y;
        _depth = depth;
        _weight = weight;
    }

    /// <summary>
    /// Leaves depth and weight null, so the result never equals a coordinate that sets either of
    /// them.
    /// </summary>
    public Coordinate(double x, double y)
        : this(x, y, null, null)
    {
    }

    public double? GetWeight()
    {
        return _weight;
    }

    public double GetX()
    {
        return _x;
    }

    public double GetY()
    {
        return _y;
    }

    public double? GetDepth()
    {
        return _depth;
    }

    public static bool operator ==(Coordinate left, Coordinate right)
    {
        if (ReferenceEquals(left, null))
        {
            return ReferenceEquals(right, null);
        }

        if (ReferenceEquals(right, null))
        {
            return false;
        }

        return left.Equals(right);
    }

    public static bool operator !=(Coordinate left, Coordinate right)
    {
        return !(left == right);
    }

    public override bool Equals(object obj)
    {
        if (null == obj)
        {
            return (false);
        }

        // Requires an exact type match, so an object of any other type is never equal.
        if (obj.GetType() != typeof(Coordinate))
        {
            return false;
        }

        return Equals((Coordinate)obj);
    }


    public bool Equals(Coordinate other)
    {
        // This uses the overloaded operator, which returns before calling Equals because its right
        // side is null, so there is no recursion.
        if (other != null)
        {
            // double.Equals treats NaN as equal to NaN, and two null nullables compare equal.
            if (other._x.Equals(_x))
                if (other._y.Equals(_y))
                    if (other._depth.Equals(_depth))
                        return other._weight.Equals(_weight);
        }

        return false;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            int hash = _x.GetHashCode();
            hash = (hash * 397) ^ _y.GetHashCode();
            // A null depth or weight contributes 0; each field is multiplied in and XORed, with
            // overflow wrapping under unchecked.
            hash = (hash * 397) ^ (_depth.HasValue ? _depth.Value.GetHashCode() : 0);
            hash = (hash * 397) ^ (_weight.HasValue ? _weight.Value.GetHashCode() : 0);
            return hash;
        }
    }

    public override string ToString()
    {
        var culture = CultureInfo.InvariantCulture;
        const string format = "L: {0}, T: {1}, C: {2}, R: {3}";
        var args = new object[] { _x, _y, _depth.HasValue ? _depth.ToString() : "N/A", _weight.HasValue ? _weight.ToString() : "N/A" };
        return string.Format(culture, format, args);
    }
}
