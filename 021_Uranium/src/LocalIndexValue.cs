/*
 * Stack item that holds one unsigned byte and converts other values into it. SetValue takes boxed
 * numbers, CopyFrom takes other stack items according to their kind, and Clone makes a new item
 * with the same byte and tag.
 */
using System;

internal sealed class LocalIndexValue : StackItem
{
    private byte value;

    public byte GetByteValue()
    {
        return value;
    }

    public void SetByteValue(byte newValue)
    {
        value = newValue;
    }

    public override StackItem Clone()
    {
        LocalIndexValue copy = new LocalIndexValue();
        copy.SetByteValue(value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override object GetValue()
    {
        return GetByteValue();
    }

    public override void SetValue(object newValue)
    {
        // Each listed type is first unboxed to its exact type, since casting a boxed int straight
        // to byte throws InvalidCastException. In the default unchecked context the cast then
        // keeps only the low byte of an integer, so an int 300 becomes 44 (300 − 256), and it
        // truncates float and double toward zero, so 3.9 becomes 3.
        if (newValue is short)
        {
            SetByteValue((byte)(short)newValue);
            return;
        }

        if (newValue is int)
        {
            SetByteValue((byte)(int)newValue);
            return;
        }

        if (newValue is long)
        {
            SetByteValue((byte)(long)newValue);
            return;
        }

        if (newValue is ushort)
        {
            SetByteValue((byte)(ushort)newValue);
            return;
        }

        if (newValue is uint)
        {
            SetByteValue((byte)(uint)newValue);
            return;
        }

        if (newValue is ulong)
        {
            SetByteValue((byte)(ulong)newValue);
            return;
        }

        if (newValue is float)
        {
            SetByteValue((byte)(float)newValue);
            return;
        }

        if (newValue is double)
        {
            SetByteValue((byte)(double)newValue);
            return;
        }

        // Anything else, including byte, sbyte and decimal, goes through Convert.ToByte, which
        // range-checks: a decimal 300 throws OverflowException instead of wrapping, and null gives
        // 0.
        SetByteValue(Convert.ToByte(newValue));
    }

    public override ValueKind GetKind()
    {
        return ValueKind.LocalIndex;
    }

    public override StackItem CopyFrom(StackItem source)
    {
        // The tag is copied before the kind is checked, so an unsupported source still leaves its
        // tag on this item when the exception is thrown.
        SetTag(source.GetTag());

        switch (source.GetKind())
        {
            // Numeric, NumericBox and Null go through Convert.ToByte and throw on values outside
            // 0–255, while every other case casts and keeps only the low byte.
            case ValueKind.Numeric:
                SetByteValue(Convert.ToByte(((NumericValue)source).GetNumericValue()));
                break;
            case ValueKind.LocalIndex:
                SetByteValue(((LocalIndexValue)source).GetByteValue());
                break;
            case ValueKind.Int16:
                SetByteValue((byte)((Int16Value)source).GetInt16());
                break;
            case ValueKind.Int32:
                SetByteValue((byte)((Int32Value)source).GetInt32());
                break;
            case ValueKind.Int64:
                SetByteValue((byte)((Int64Value)source).GetInt64());
                break;
            case ValueKind.SignedByte:
                SetByteValue((byte)((SignedByteValue)source).GetSignedByte());
                break;
            case ValueKind.NumericBox:
                SetByteValue(Convert.ToByte((object)((NumericBox)source).GetBoxedValue()));
                break;
            case ValueKind.Unsigned:
                SetByteValue((byte)((UnsignedValue)source).GetUnsignedValue());
                break;
            case ValueKind.Character:
                SetByteValue((byte)((CharacterValue)source).GetCharacter());
                break;
            case ValueKind.Pointer:
                SetByteValue((byte)(int)((PointerValue)source).GetPointer());
                break;
            case ValueKind.NativeInt:
                SetByteValue((byte)(uint)((NativeIntValue)source).GetNativeValue());
                break;
            case ValueKind.ArgumentSlot:
                SetByteValue((byte)((ArgumentSlot)source).GetSlotValue());
                break;
            case ValueKind.BranchTarget:
                SetByteValue((byte)((BranchTarget)source).GetTargetValue());
                break;
            case ValueKind.DoubleWord:
                SetByteValue((byte)((DoubleWordValue)source).GetDoubleWord());
                break;
            case ValueKind.Null:
                SetByteValue(Convert.ToByte(((NullValue)source).GetNullValue()));
                break;
            default:
                // Any kind without a case here is rejected rather than converted.
                throw new ArgumentOutOfRangeException();
        }

        // Returns this item, so the call can be chained.
        return this;
    }
}
