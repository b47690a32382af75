/*
 * Holds several separate pieces of a larger program. The first is part of an opcode dispatcher
 * that runs stack-based instructions: it pops and pushes values, resolves metadata tokens through
 * reflection, and turns exceptions and leave instructions into entries on PendingFrames before
 * ProcessPendingFrame consumes them. Next, ShellThumbnail asks a native shell item for an image at
 * a chosen size and converts the returned bitmap handle into a GDI+ bitmap, a WPF bitmap source or
 * an icon, deleting the handle afterwards. The remaining types are a file-backed content
 * parameter, an expression node, a string-keyed dictionary wrapper and a static factory that
 * builds HTTP requests with shared headers and writes access policies as XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Microsoft.WindowsAPICodePack.Shell;

internal sealed partial class OpcodeDispatcher
{
    /// <summary>
    /// Pops one value, widens it to an unsigned 64-bit number and pushes the result as an
    /// Int64Value. Int32 values are cast to uint first, so they are zero-extended rather than
    /// sign-extended. Unchecked, Int32 -1 becomes 4294967295. Checked, the same input throws
    /// OverflowException.
    /// </summary>
    private void PushNumericValue(bool isChecked)
    {
        StackItem item = PopValue();
        ValueKind kind = item.Kind;
        ulong value;
        switch (kind)
        {
            case ValueKind.Int32:
                if (isChecked)
                {
                    // A checked cast to uint throws OverflowException for any negative int.
                    value = checked((uint)((Int32Value)item).GetValue());
                }
                else
                {
                    // The unchecked cast keeps the bit pattern. -1 becomes 0xFFFFFFFF, and
                    // widening from uint then fills the upper 32 bits with zeros.
                    value = (uint)((Int32Value)item).GetValue();
                }
                break;
            case ValueKind.Int64:
                if (isChecked)
                {
                    value = checked((ulong)((Int64Value)item).GetValue());
                }
                else
                {
                    value = (ulong)((Int64Value)item).GetValue();
                }
                break;
            case ValueKind.Numeric:
                if (isChecked)
                {
                    // Both Numeric branches use Convert.ToUInt64. It throws OverflowException for
                    // negative or too-large values whatever isChecked is.
                    value = Convert.ToUInt64(((NumericBox)item).GetValue());
                }
                else
                {
                    value = Convert.ToUInt64(((NumericBox)item).GetValue());
                }
                break;
            case ValueKind.Unsigned:
                if (isChecked)
                {
                    value = checked((ulong)((UnsignedValue)item).GetValue());
                }
                else
                {
                    value = (ulong)((UnsignedValue)item).GetValue();
                }
                break;
            default:
                // Any value kind not listed above cannot be converted and stops execution here.
                throw new InvalidOperationException();
        }
        Int64Value result = new Int64Value();
        // The unsigned result is stored back as a signed bit pattern, so values above
        // long.MaxValue read as negative. For example, ulong.MaxValue is stored as -1.
        result.SetValue((long)value);
        PushValue(result);
    }

    /// <summary>
    /// The item must be an Int32Value holding a type token, otherwise the cast throws. The resolved
    /// type replaces ContextType.
    /// </summary>
    private void SetTargetType(StackItem item)
    {
        int token = ((Int32Value)item).GetValue();
        ContextType = ResolveType(token);
    }

    /// <summary>
    /// The field token comes from the item argument, and the value to store is popped from the
    /// stack after the field is resolved. The value is converted to the field's declared type and
    /// written with a null target, so the field must be static.
    /// </summary>
    private void SetStaticFieldValue(StackItem item)
    {
        int token = ((Int32Value)item).GetValue();
        FieldInfo field = ResolveFieldInfo(token);
        StackItem value = PopValue();
        StackItem converted = ValueConverter.Convert(value.Value, field.FieldType);
        field.SetValue(null, converted.Value);
    }

    /// <summary>
    /// Builds the pending work for leaving a protected region: an exception when exception is
    /// non-null, or a normal leave to leaveTarget when it is null. It scans Frames for handlers
    /// whose try range contains SavedPosition and pushes one KeyedValue per handler to run.
    /// ProcessPendingFrame then takes over. HasSavedState stays true only while the exception has
    /// no matching catch.
    /// </summary>
    private void NotifyChange(object exception, uint leaveTarget)
    {
        bool hasException = exception != null;
        SavedState = exception;
        if (hasException)
        {
            // On an exception, entries left from any earlier leave are discarded, so only this
            // exception's handlers remain.
            PendingFrames.Clear();
        }
        HasSavedState = hasException;
        if (!hasException)
        {
            // On a normal leave, the jump target is pushed before any handler entry, so finally
            // entries pushed later in the loop sit above it.
            KeyedValue leaveEntry = new KeyedValue();
            leaveEntry.SetKey(leaveTarget);
            PendingFrames.Push(leaveEntry);
        }
        foreach (Instruction handler in Frames)
        {
            // Handlers are checked in the current order of Frames. A handler whose protected range
            // does not cover the saved position is ignored.
            if (!IsWithinRange(SavedPosition, handler.GetTryOffset(), handler.GetTryLength()))
            {
                continue;
            }
            switch (handler.GetKind())
            {
                case ActionKind.Finally:
                    // A normal leave whose target is still inside the same try range does not exit
                    // it, so its finally is skipped. For a try at 0x10 with length 0x20, a leave
                    // to 0x18 pushes nothing for that handler.
                    if (!hasException && IsWithinRange(leaveTarget, handler.GetTryOffset(), handler.GetTryLength()))
                    {
                        break;
                    }
                    KeyedValue finallyEntry = new KeyedValue();
                    finallyEntry.SetKey(handler.GetHandlerOffset());
                    PendingFrames.Push(finallyEntry);
                    break;
                case ActionKind.Fault:
                    if (hasException)
                    {
                        KeyedValue faultEntry = new KeyedValue();
                        faultEntry.SetKey(handler.GetHandlerOffset());
                        PendingFrames.Push(faultEntry);
                    }
                    break;
                case ActionKind.Filter:
                    if (hasException)
                    {
                        KeyedValue filterEntry = new KeyedValue();
                        // Filter entries are keyed by the filter code offset, not the handler
                        // offset, and carry the exception so the filter can test it.
                        filterEntry.SetKey(handler.GetFilterOffset());
                        filterEntry.SetValue2(exception);
                        PendingFrames.Push(filterEntry);
                    }
                    break;
                case ActionKind.Catch:
                    if (hasException)
                    {
                        Type exceptionType = exception.GetType();
                        Type catchType = ResolveType(handler.TypeToken);
                        // The exception matches a catch if its type is exactly the catch type or
                        // derives from it. A match clears HasSavedState. The loop does not stop
                        // here, so later handlers in range are still examined and may also be
                        // pushed.
                        if (exceptionType == catchType || exceptionType.IsSubclassOf(catchType))
                        {
                            KeyedValue catchEntry = new KeyedValue();
                            catchEntry.SetKey(handler.GetHandlerOffset());
                            catchEntry.SetValue2(exception);
                            PendingFrames.Push(catchEntry);
                            HasSavedState = false;
                        }
                    }
                    break;
            }
        }
        ProcessPendingFrame();
    }

    /// <summary>
    /// Sorts Frames in place with CompareSortKeys. The comparison delegate is created on first use
    /// and cached in InstructionComparer, so later sorts reuse it.
    /// </summary>
    private void SortItems()
    {
        Instruction[] frames = Frames;
        if (InstructionComparer == null)
        {
            InstructionComparer = new Comparison<Instruction>(CompareSortKeys);
        }
        SortWithIndex<Instruction>(frames, InstructionComparer);
    }

    /// <summary>
    /// Finds the generic method definition that a token names and returns it instantiated with the
    /// token's resolved type arguments. Candidates are all same-named members, instance or static
    /// and public or not. A candidate must agree with the token on static-ness, parameter count,
    /// generic argument count, return type and every parameter. The first candidate that passes is
    /// used.
    /// </summary>
    private MethodBase FindMatchingGenericMethod(FieldToken token)
    {
        Type type = ResolveType(token.GetDeclaringType().GetToken());
        MemberInfo[] members = type.GetMember(token.GetName(), BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        MethodInfo methodInfo = null;
        foreach (MemberInfo member in members)
        {
            MethodInfo method = (MethodInfo)member;
            if (method.IsGenericMethodDefinition && method.IsStatic == token.IsStatic())
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == token.GetParameters().Length)
                {
                    Type[] genericArguments = method.GetGenericArguments();
                    if (genericArguments.Length == token.GetGenericArguments().Length)
                    {
                        bool flag = true;
                        Type returnType = method.ReturnType;
                        GenericMarker returnMarker = (GenericMarker)token.GetReturnType().GetMarker();
                        // A return type that is a generic parameter accepts a token whose marker
                        // is null or is itself a generic parameter. Otherwise the types are
                        // compared only when they differ and the method's return type is generic,
                        // and then both must share one generic type definition.
                        if (TypeHelper.GetUnderlyingType(returnType).IsGenericParameter)
                        {
                            if (returnMarker != null && !returnMarker.IsGenericParameter())
                            {
                                flag = false;
                            }
                        }
                        else
                        {
                            Type expectedReturnType = ResolveType(token.GetReturnType().GetToken());
                            if (expectedReturnType != returnType && returnType.IsGenericType)
                            {
                                if (!expectedReturnType.IsGenericType || expectedReturnType.GetGenericTypeDefinition() != returnType.GetGenericTypeDefinition())
                                {
                                    flag = false;
                                }
                            }
                        }
                        for (int i = 0; i < parameters.Length; i++)
                        {
                            ParameterInfo parameterInfo = parameters[i];
                            Type parameterType = parameterInfo.ParameterType;
                            GenericMarker parameterMarker = (GenericMarker)token.GetParameters()[i].GetMarker();
                            // Generic-parameter positions follow the same marker rule as the
                            // return type, and one mismatch rejects the candidate at once.
                            if (TypeHelper.GetUnderlyingType(parameterType).IsGenericParameter)
                            {
                                if (parameterMarker == null || parameterMarker.IsGenericParameter())
                                {
                                    continue;
                                }
                                flag = false;
                                break;
                            }
                            Type argumentType = ResolveType(token.GetParameters()[i].GetToken());
                            // Concrete parameter types are compared only when the method's type is
                            // generic. The argument must then also be generic and pass
                            // IsCompatibleType. Differing non-generic types do not reject the
                            // candidate.
                            if (argumentType != parameterType && parameterType.IsGenericType)
                            {
                                if (!argumentType.IsGenericType)
                                {
                                    flag = false;
                                    break;
                                }
                                if (!IsCompatibleType(parameterType, argumentType, true))
                                {
                                    flag = false;
                                    break;
                                }
                            }
                        }
                        if (flag)
                        {
                            methodInfo = method;
                            break;
                        }
                    }
                }
            }
        }
        if (methodInfo == null)
        {
            // No candidate passed. The message is formatted with the declaring type's name and the
            // requested method name.
            throw new Exception(string.Format(StringDecoder.GetString(-681981620), type.Name, token.GetName()));
        }
        // Type arguments are resolved in token order. MakeGenericMethod throws ArgumentException
        // if they break the definition's constraints.
        Type[] typeArguments = new Type[token.GetGenericArguments().Length];
        for (int j = 0; j < typeArguments.Length; j++)
        {
            typeArguments[j] = ResolveType(token.GetGenericArguments()[j].GetToken());
        }
        return methodInfo.MakeGenericMethod(typeArguments);
    }

    /// <summary>
    /// Adds two Int64Value operands; both must be Int64Value even when isUnsigned is set. The
    /// unsigned path reinterprets both as ulong, so only overflow detection differs. Checked signed
    /// long.MaxValue + 1 throws. Checked unsigned -1 + 1, read as ulong.MaxValue + 1, also throws,
    /// while both unchecked paths give 0.
    /// </summary>
    private static StackItem AddValues2(StackItem left, StackItem right, bool isChecked, bool isUnsigned)
    {
        if (!isUnsigned)
        {
            long leftValue = ((Int64Value)left).GetValue();
            long rightValue = ((Int64Value)right).GetValue();
            long sum;
            if (isChecked)
            {
                sum = checked(leftValue + rightValue);
            }
            else
            {
                sum = leftValue + rightValue;
            }
            Int64Value signedResult = new Int64Value();
            signedResult.SetValue(sum);
            return signedResult;
        }
        ulong num = (ulong)((Int64Value)left).GetValue();
        ulong num2 = (ulong)((Int64Value)right).GetValue();
        ulong value;
        if (isChecked)
        {
            value = checked(num + num2);
        }
        else
        {
            value = num + num2;
        }
        Int64Value result = new Int64Value();
        result.SetValue((long)value);
        return result;
    }

    /// <summary>
    /// A plain holder that pairs a name with a Type.
    /// </summary>
    private sealed class NamedTypeRef
    {
        private string name;
        private Type targetTypeRef;
        public string GetName()
        {
            return this.name;
        }
        public void SetName(string value)
        {
            this.name = value;
        }
        public Type GetTargetType()
        {
            return this.targetTypeRef;
        }
        public void SetTargetType(Type value)
        {
            this.targetTypeRef = value;
        }
    }

    /// <summary>
    /// Pairs a SlotKey with the callback that receives a StackItem for it.
    /// </summary>
    private sealed class HandlerEntry
    {
        public SlotKey target;
        public HandlerDelegate callback;
        public HandlerEntry(SlotKey target, HandlerDelegate callback)
        {
            this.target = target;
            this.callback = callback;
        }
    }

    /// <summary>
    /// Entry type pushed onto PendingFrames by NotifyChange. The key is a code offset (leave
    /// target, handler or filter). The value carries the exception for catch and filter entries and
    /// is null otherwise.
    /// </summary>
    private sealed class KeyedValue
    {
        private uint key;
        private object value;
        public uint GetKey()
        {
            return this.key;
        }
        public void SetKey(uint key)
        {
            this.key = key;
        }
        public object GetValue2()
        {
            return this.value;
        }
        public void SetValue2(object value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Key made of a method and a flag. Two keys are equal when their methods compare equal with ==
    /// and their flags match. The hash combines both with XOR, so a key whose method was never set
    /// throws NullReferenceException when hashed.
    /// </summary>
    private struct CacheKey : IEquatable<OpcodeDispatcher.CacheKey>
    {
        private MethodBase method;
        private bool isInherited;
        public MethodBase GetMethod()
        {
            return this.method;
        }
        public void SetMethod(MethodBase value)
        {
            this.method = value;
        }
        public bool GetFlag()
        {
            return this.isInherited;
        }
        public void SetFlag(bool value)
        {
            this.isInherited = value;
        }
        public override int GetHashCode()
        {
            return this.GetMethod().GetHashCode() ^ this.GetFlag().GetHashCode();
        }
        public override bool Equals(object obj)
        {
            if (obj is OpcodeDispatcher.CacheKey)
            {
                OpcodeDispatcher.CacheKey other = (OpcodeDispatcher.CacheKey)obj;
                return this.Equals(other);
            }
            return false;
        }
        public bool Equals(OpcodeDispatcher.CacheKey other)
        {
            return this.GetMethod() == other.GetMethod() && this.GetFlag() == other.GetFlag();
        }
    }

    /// <summary>
    /// Adapts a Comparison over values to pairs that carry an int key. When values tie, keys are
    /// compared in reverse, so the higher key comes first. For (1, a) and (2, a) with equal values,
    /// Compare returns 2.CompareTo(1) = 1, placing key 2 before key 1.
    /// </summary>
    private sealed class ComparisonAdapter<T0> : IComparer<KeyValuePair<int, T0>>
    {
        private readonly Comparison<T0> comparison;
        public ComparisonAdapter(Comparison<T0> cmp)
        {
            this.comparison = cmp;
        }
        public int Compare(KeyValuePair<int, T0> x, KeyValuePair<int, T0> y)
        {
            int num = this.comparison(x.Value, y.Value);
            if (num == 0)
            {
                return y.Key.CompareTo(x.Key);
            }
            return num;
        }
    }

    /// <summary>
    /// Calls a member on a target object with an argument array and returns its result.
    /// </summary>
    private delegate object DynamicInvoker(object target, object[] args);

    private struct CallScope
    {
        public bool isEnabled;
    }

    private delegate void HandlerDelegate(StackItem item);
}

/// <summary>
/// Retrieves images for one shell object through the native shell item image interface. Size,
/// format, retrieval option and scale-up are settings combined into native flags on each request,
/// and each getter returns a new image.
/// </summary>
[ComVisible(false)]
public sealed class ShellThumbnail
{
    private ShellItemRef shellItem;
    private RetrievalOptions retrievalOption;
    private ThumbnailFormat format;
    private bool scaleUp;
    /// <summary>
    /// Default requested size, used by GetBitmap, GetBitmapSource and Icon.
    /// </summary>
    private System.Windows.Size size = new System.Windows.Size(256.0, 256.0);

    /// <summary>
    /// Both the shell object and its native item must be present. Only the native item is kept.
    /// </summary>
    internal ShellThumbnail(ShellObject shellObject)
    {
        if (shellObject == null || shellObject.NativeShellItem == null)
        {
            throw new ArgumentNullException(StringDecoder.GetString(-682069225));
        }
        this.shellItem = shellObject.NativeShellItem;
    }
    public System.Windows.Size GetSize()
    {
        return this.size;
    }
    /// <summary>
    /// Rejects a zero width or height. The upper bound depends on the retrieval option:
    /// ThumbnailSizes.Maximum in IconOnly mode, DefaultSizes.Maximum otherwise. Exceeding it in
    /// either dimension throws, with the bound in the message.
    /// </summary>
    public void SetSize(System.Windows.Size value)
    {
        if (value.Height == 0.0 || value.Width == 0.0)
        {
            throw new ArgumentOutOfRangeException(StringDecoder.GetString(-682069012), ResourceStrings.GetThumbnailSizeZero());
        }
        System.Windows.Size maximumSize = this.GetRetrievalOption() == RetrievalOptions.IconOnly ? ThumbnailSizes.Maximum : DefaultSizes.Maximum;
        if (value.Height > maximumSize.Height || value.Width > maximumSize.Width)
        {
            throw new ArgumentOutOfRangeException(StringDecoder.GetString(-682068999), string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetThumbnailSizeConstraint(), new object[]{
                maximumSize.ToString()
            }));
        }
        this.size = value;
    }
    public Bitmap GetBitmap()
    {
        return this.GetBitmap(this.GetSize());
    }
    public System.Windows.Media.Imaging.BitmapSource GetBitmapSource()
    {
        return this.GetHBitmapSource(this.GetSize());
    }
    public Icon Icon
    {
        get
        {
            // Each read builds a new Icon from a new bitmap at the current Size.
            return CreateOwnedIcon(this.GetBitmap());
        }
    }
    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool DestroyIcon(IntPtr handle);
    /// <summary>
    /// Disposes the bitmap it is given and returns an icon with its own copy of the image. The icon
    /// from FromHandle does not own the HICON, so it is cloned first and the handle is destroyed in
    /// finally, even if cloning throws.
    /// </summary>
    private static Icon CreateOwnedIcon(Bitmap bitmap)
    {
        using (bitmap)
        {
            IntPtr hicon = bitmap.GetHicon();
            try
            {
                using (Icon icon = Icon.FromHandle(hicon))
                {
                    return (Icon)icon.Clone();
                }
            }
            finally
            {
                DestroyIcon(hicon);
            }
        }
    }
    public Bitmap GetSmallBitmap()
    {
        // The named-size getters ignore the Size property. In IconOnly mode they use the
        // ThumbnailSizes preset, otherwise the DefaultSizes preset.
        return this.GetBitmap(ThumbnailSizes.Small, DefaultSizes.Small);
    }
    public System.Windows.Media.Imaging.BitmapSource GetSmallBitmapSource()
    {
        return this.GetHBitmapSource(ThumbnailSizes.Small, DefaultSizes.Small);
    }
    public Icon GetSmallIcon()
    {
        return CreateOwnedIcon(this.GetSmallBitmap());
    }
    public Bitmap GetMediumBitmap()
    {
        return this.GetBitmap(ThumbnailSizes.Medium, DefaultSizes.Medium);
    }
    public System.Windows.Media.Imaging.BitmapSource GetMediumBitmapSource()
    {
        return this.GetHBitmapSource(ThumbnailSizes.Medium, DefaultSizes.Medium);
    }
    public Icon GetMediumIcon()
    {
        return CreateOwnedIcon(this.GetMediumBitmap());
    }
    public Bitmap GetLargeBitmap()
    {
        return this.GetBitmap(ThumbnailSizes.Large, DefaultSizes.Large);
    }
    public System.Windows.Media.Imaging.BitmapSource GetLargeBitmapSource()
    {
        return this.GetHBitmapSource(ThumbnailSizes.Large, DefaultSizes.Large);
    }
    public Icon GetLargeIcon()
    {
        return CreateOwnedIcon(this.GetLargeBitmap());
    }
    public Bitmap GetExtraLargeBitmap()
    {
        return this.GetBitmap(ThumbnailSizes.ExtraLarge, DefaultSizes.ExtraLarge);
    }
    public System.Windows.Media.Imaging.BitmapSource GetExtraLargeBitmapSource()
    {
        return this.GetHBitmapSource(ThumbnailSizes.ExtraLarge, DefaultSizes.ExtraLarge);
    }
    public Icon GetExtraLargeIcon()
    {
        return CreateOwnedIcon(this.GetExtraLargeBitmap());
    }
    public ThumbnailFormat GetFormat()
    {
        return this.format;
    }
    public void SetFormat(ThumbnailFormat value)
    {
        this.format = value;
    }
    public RetrievalOptions GetRetrievalOption()
    {
        return this.retrievalOption;
    }
    /// <summary>
    /// Switching to IconOnly shrinks the current size to ThumbnailSizes.Maximum if it is larger in
    /// either dimension, keeping the limit SetSize enforces for that mode. Switching away leaves
    /// the size as it is.
    /// </summary>
    public void SetRetrievalOption(RetrievalOptions value)
    {
        this.retrievalOption = value;
        if (this.GetRetrievalOption() == RetrievalOptions.IconOnly)
        {
            if (this.GetSize().Height > ThumbnailSizes.Maximum.Height || this.GetSize().Width > ThumbnailSizes.Maximum.Width)
            {
                this.SetSize(ThumbnailSizes.Maximum);
            }
        }
    }
    public bool GetScaleUp()
    {
        return this.scaleUp;
    }
    public void SetScaleUp(bool value)
    {
        this.scaleUp = value;
    }
    /// <summary>
    /// Maps the settings to native request flags. Format and retrieval option each add at most one
    /// flag, and values other than those tested add nothing.
    /// </summary>
    private ShellHResults.NativeFlags GetNativeFlags()
    {
        ShellHResults.NativeFlags flags = ShellHResults.NativeFlags.None;
        if (this.GetScaleUp())
        {
            flags |= ShellHResults.NativeFlags.BiggerSizeOk;
        }
        if (this.GetFormat() == ThumbnailFormat.InCacheOnly)
        {
            flags |= ShellHResults.NativeFlags.InCacheOnly;
        }
        else if (this.GetFormat() == ThumbnailFormat.MemoryOnly)
        {
            flags |= ShellHResults.NativeFlags.MemoryOnly;
        }
        if (this.GetRetrievalOption() == RetrievalOptions.IconOnly)
        {
            flags |= ShellHResults.NativeFlags.IconOnly;
        }
        else if (this.GetRetrievalOption() == RetrievalOptions.ThumbnailOnly)
        {
            flags |= ShellHResults.NativeFlags.ThumbnailOnly;
        }
        return flags;
    }
    /// <summary>
    /// Requests an HBITMAP at the given size. Dimensions are rounded to int with Convert.ToInt32.
    /// On success the caller owns the returned handle and must delete it.
    /// </summary>
    private IntPtr GetHBitmap(System.Windows.Size preferredSize)
    {
        IntPtr zero = IntPtr.Zero;
        NativeSizeStruct nativeSize;
        nativeSize = default(NativeSizeStruct);
        nativeSize.Width = Convert.ToInt32(preferredSize.Width);
        nativeSize.SetHeight(Convert.ToInt32(preferredSize.Height));
        ComResult result = ((IShellItemImage)this.shellItem).GetImage(nativeSize, this.GetNativeFlags(), out zero);
        if (result == ComResult.Ok)
        {
            return zero;
        }
        // Extraction failure becomes InvalidOperationException only in ThumbnailOnly mode. In
        // other modes it falls through to the generic exception below, as does any result other
        // than ClassNotRegistered.
        if (result == ComResult.ExtractionFailed && this.GetRetrievalOption() == RetrievalOptions.ThumbnailOnly)
        {
            throw new InvalidOperationException(ResourceStrings.GetThumbnailUnavailable(), Marshal.GetExceptionForHR((int)result));
        }
        if (result == ComResult.ClassNotRegistered)
        {
            throw new NotSupportedException(ResourceStrings.GetThumbnailUnsupported(), Marshal.GetExceptionForHR((int)result));
        }
        throw new JumpListException(result);
    }
    private Bitmap GetBitmap(System.Windows.Size iconOnlySize, System.Windows.Size defaultSize)
    {
        return this.GetBitmap(this.GetRetrievalOption() == RetrievalOptions.IconOnly ? iconOnlySize : defaultSize);
    }
    private Bitmap GetBitmap(System.Windows.Size preferredSize)
    {
        IntPtr intPtr = this.GetHBitmap(preferredSize);
        // FromHbitmap copies the pixels into a new Bitmap, so the native handle can be deleted
        // right away.
        Bitmap result = Image.FromHbitmap(intPtr);
        ShellHResults.DeleteObject(intPtr);
        return result;
    }
    private System.Windows.Media.Imaging.BitmapSource GetHBitmapSource(System.Windows.Size iconOnlySize, System.Windows.Size defaultSize)
    {
        return this.GetHBitmapSource(this.GetRetrievalOption() == RetrievalOptions.IconOnly ? iconOnlySize : defaultSize);
    }
    private System.Windows.Media.Imaging.BitmapSource GetHBitmapSource(System.Windows.Size preferredSize)
    {
        IntPtr intPtr = this.GetHBitmap(preferredSize);
        // The WPF source is likewise built from a copy, so the handle is deleted before returning.
        System.Windows.Media.Imaging.BitmapSource result = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        ShellHResults.DeleteObject(intPtr);
        return result;
    }
}

/// <summary>
/// A content parameter whose name, payload and signing key come from one FileContent. Its
/// capability flags are fixed: read, write and count are supported, partial evaluation is not.
/// </summary>
public sealed class FileParameter : ContentBase
{
    private FileContent fileContent;
    public FileParameter(string name, byte[] content)
    {
        this.SetFileContent(new FileContent(name, content));
    }
    public FileParameter(string name, string content)
    {
        this.SetFileContent(new FileContent(name, content));
    }
    public FileContent GetFileContent()
    {
        return this.fileContent;
    }
    internal void SetFileContent(FileContent fileContent)
    {
        this.fileContent = fileContent;
    }
    public override string Name
    {
        get
        {
            return this.GetFileContent().GetFileName();
        }
    }
    public override bool SupportsPartialEvaluation
    {
        get
        {
            return false;
        }
    }
    public override bool SupportsWrite
    {
        get
        {
            return true;
        }
    }
    public override bool SupportsRead
    {
        get
        {
            return true;
        }
    }
    public override bool SupportsCount
    {
        get
        {
            return true;
        }
    }
    protected void SetFileName(string fileName)
    {
        this.GetFileContent().SetFileName(fileName);
    }
    /// <summary>
    /// Delta links pass through unchanged.
    /// </summary>
    public override string AddQueryOptionsDelta(string deltaLink)
    {
        return deltaLink;
    }
    public override void AddRequestHeaders(HttpWebRequest request)
    {
        HttpRequestHelper.ApplyContent(request, this.GetFileContent());
    }
    public override void ProcessResponseHeaders(HttpWebRequest request)
    {
        HttpRequestHelper.ApplyContentHeaders(request, this.GetFileContent());
    }
    /// <summary>
    /// Both signatures use the FileContent signer's key, with HMAC-SHA256 here and HMAC-SHA512 in
    /// ComputeSignature512.
    /// </summary>
    public override string ComputeSignature(string value)
    {
        return HmacSigner.ComputeHmacSha256(this.GetFileContent().GetSigner(), value);
    }
    internal string GetContentType()
    {
        // Returns the signer's key as base64 text.
        return this.GetFileContent().GetSigner().GetKeyBase64();
    }
    protected internal override string ComputeSignature512(string value)
    {
        return HmacSigner.ComputeHmacSha512(this.GetFileContent().GetSigner(), value);
    }
    /// <summary>
    /// Formats four parts into one string: two fixed strings, the file name, and either the key
    /// text or a fixed replacement when includeKey is false.
    /// </summary>
    protected internal override string GetContentType(bool includeKey)
    {
        return string.Format(
            StringDecoder.GetString(-682097864),
            new object[]{
                StringDecoder.GetString(-682094827),
                this.Name,
                StringDecoder.GetString(-682094597),
                includeKey ? this.GetContentType() : StringDecoder.GetString(-682097918)
            });
    }
}

/// <summary>
/// Expression node that holds a type reference and an operand, both fixed at construction. Kind
/// always reports IsType.
/// </summary>
internal sealed class TypeIsExpression : EnumMemberBase
{
    private readonly FilterBase typeReference;
    private readonly EnumMemberBase operand;
    public TypeIsExpression(FilterBase typeReference, EnumMemberBase operand, Context context) : base(context)
    {
        this.typeReference = typeReference;
        this.operand = operand;
    }
    public override ValueKind2 Kind
    {
        get
        {
            return ValueKind2.IsType;
        }
    }
    public FilterBase GetTypeReference()
    {
        return this.typeReference;
    }
    public EnumMemberBase GetOperand()
    {
        return this.operand;
    }
}

/// <summary>
/// Adds no behaviour of its own and only forwards its arguments to BaseNode.
/// </summary>
internal class CompositeItem : BaseNode, IProcessable, IDataProvider, IOptionalValue
{
    public CompositeItem(NodeInfo nodeInfo, bool flag)
        : base(nodeInfo, flag)
    {
    }
}

/// <summary>
/// Wraps a Dictionary of ParameterValue. Pair-based Contains and Remove compare values by their
/// formatted string form rather than by reference.
/// </summary>
internal sealed class ParameterDictionary : IDictionary<string, ParameterValue>, IEnumerable, ICollection<KeyValuePair<string, ParameterValue>>, IEnumerable<KeyValuePair<string, ParameterValue>>
{
    private Dictionary<string, ParameterValue> dictionary = new Dictionary<string, ParameterValue>();
    public void Add(string key, ParameterValue value)
    {
        this.dictionary.Add(key, value);
    }
    public bool ContainsKey(string key)
    {
        return this.dictionary.ContainsKey(key);
    }
    public ICollection<string> Keys
    {
        get
        {
            return this.dictionary.Keys;
        }
    }
    public bool Remove(string key)
    {
        return this.dictionary.Remove(key);
    }
    public bool TryGetValue(string key, out ParameterValue value)
    {
        return this.dictionary.TryGetValue(key, out value);
    }
    public ICollection<ParameterValue> Values
    {
        get
        {
            return this.dictionary.Values;
        }
    }
    public ParameterValue this[string index]
    {
        get
        {
            return this.dictionary[index];
        }
        set
        {
            this.dictionary[index] = value;
        }
    }
    public void Add(KeyValuePair<string, ParameterValue> parameter)
    {
        this.Add(parameter.Key, parameter.Value);
    }
    public void Clear()
    {
        this.dictionary.Clear();
    }
    public bool Contains(KeyValuePair<string, ParameterValue> parameter)
    {
        ParameterValue parameterValue;
        // A pair is contained only if its key exists and both values format to the same string
        // under ordinal comparison.
        return this.TryGetValue(parameter.Key, out parameterValue) && string.Equals(ParameterValue.FormatAsString(parameter.Value.GetValue()), ParameterValue.FormatAsString(parameterValue.GetValue()), StringComparison.Ordinal);
    }
    public void CopyTo(KeyValuePair<string, ParameterValue>[] parameters, int index)
    {
        // Copies entries from index onward in the inner dictionary's enumeration order. If the
        // array is too short, the write past its end throws IndexOutOfRangeException after earlier
        // slots are already filled.
        Guard2.CheckNotNull(StringDecoder.GetString(-682065570), parameters);
        foreach (KeyValuePair<string, ParameterValue> current in this.dictionary)
        {
            parameters[index++] = current;
        }
    }
    public int Count
    {
        get
        {
            return this.dictionary.Count;
        }
    }
    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }
    public bool Remove(KeyValuePair<string, ParameterValue> parameter)
    {
        // The key is removed only when the stored value also matches. Otherwise nothing changes
        // and false is returned.
        return this.Contains(parameter) && this.Remove(parameter.Key);
    }
    public IEnumerator<KeyValuePair<string, ParameterValue>> GetEnumerator()
    {
        return this.dictionary.GetEnumerator();
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        IEnumerable dictionary = this.dictionary;
        return dictionary.GetEnumerator();
    }
}

/// <summary>
/// Builds HttpWebRequest objects. Most request kinds start from the header set in CreateBaseOptions
/// and add their own headers and method on top. The remaining members forward content, parameters,
/// headers, credentials and dates to HttpRequestHelper.
/// </summary>
internal static class HttpRequestFactory
{
    public static HttpWebRequest CreateGetRequest(Uri uri, int timeout)
    {
        NameValueBuilder headers = HttpRequestFactory.CreateBaseOptions();
        return HttpRequestHelper.CreateGetRequest(uri, timeout, headers);
    }
    public static HttpWebRequest CreatePutRequest(Uri uri, int timeout)
    {
        NameValueBuilder headers = HttpRequestFactory.CreateBaseOptions();
        return HttpRequestHelper.CreatePutRequest(uri, timeout, headers);
    }
    public static HttpWebRequest CreateDeleteRequest(Uri uri, int timeout)
    {
        NameValueBuilder headers = HttpRequestFactory.CreateBaseOptions();
        return HttpRequestHelper.CreateDeleteRequest(uri, timeout, headers);
    }
    public static HttpWebRequest CreateHeadRequest(Uri uri, int timeout)
    {
        NameValueBuilder headers = HttpRequestFactory.CreateBaseOptions();
        return HttpRequestHelper.CreateHeadRequest(uri, timeout, headers);
    }
    public static HttpWebRequest CreateOptionsRequest(Uri uri, int timeout)
    {
        NameValueBuilder headers = HttpRequestFactory.CreateBaseOptions();
        return HttpRequestHelper.CreateOptionsRequest(uri, timeout, headers);
    }
    public static void ApplyRequestContent(HttpWebRequest request, FileContent content)
    {
        HttpRequestHelper.ApplyContent(request, content);
    }
    public static void SetRequestParameters(HttpWebRequest request, NameValueCollection parameters)
    {
        HttpRequestHelper.SetParameters(request, parameters);
    }
    public static void AddRequestHeader(HttpWebRequest request, string name, string value)
    {
        HttpRequestHelper.AddHeader(request, name, value);
    }
    public static void SetRequestFiles(HttpWebRequest request, FileContent content)
    {
        HttpRequestHelper.SetFiles(request, content);
    }
    public static void SetRequestAuthentication(HttpWebRequest request, Credential credential, string value)
    {
        HttpRequestHelper.SetAuthentication(request, credential, value);
    }
    public static void SetRequestDate(HttpWebRequest request, Credential credential, DateTime value)
    {
        HttpRequestHelper.SetDate(request, credential, value);
    }
    /// <summary>
    /// Unlike the other builders, this one starts from an empty header set instead of
    /// CreateBaseOptions. Each option header is added only when its value is present, and the
    /// compression flag adds one more header before the request is created and its method set.
    /// </summary>
    public static HttpWebRequest CreateRequestWithOptions(Uri uri, int timeout, RequestOptions3 options, RequestFlags flags)
    {
        NameValueBuilder headers = new NameValueBuilder();
        headers.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682086562));
        if (options != null)
        {
            if (options.GetVersionText() != null)
            {
                headers.Add(StringDecoder.GetString(-682086613), options.GetVersionText());
            }
            if (options.GetMaxVersionText() != null)
            {
                headers.Add(StringDecoder.GetString(-682086618), options.GetMaxVersionText());
            }
            int? maxVersion = options.GetMaxVersion();
            if (maxVersion.HasValue)
            {
                // The nullable int is formatted with its default ToString, so the header holds its
                // decimal digits.
                headers.Add(StringDecoder.GetString(-682086607), options.GetMaxVersion().ToString());
            }
        }
        if ((flags & RequestFlags.Compression) != 0)
        {
            headers.Add(StringDecoder.GetString(-682087294), StringDecoder.GetString(-681989003));
        }
        HttpWebRequest httpWebRequest = HttpRequestFactory.CreateRequestCore(uri, timeout, headers);
        httpWebRequest.Method = StringDecoder.GetString(-681989140);
        return httpWebRequest;
    }
    public static HttpWebRequest CreateRequest(Uri uri, int timeout)
    {
        NameValueBuilder headers = HttpRequestFactory.CreateBaseOptions();
        headers.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682084528));
        HttpWebRequest httpWebRequest = HttpRequestFactory.CreateRequestCore(uri, timeout, headers);
        httpWebRequest.Method = StringDecoder.GetString(-681989140);
        return httpWebRequest;
    }
    /// <summary>
    /// Sets ContentLength to 0 for a POST with no body. Unless kind is None, it also adds a header
    /// holding the enum name in lower case.
    /// </summary>
    public static HttpWebRequest CreatePostRequest(Uri uri, int timeout, ParamKind kind)
    {
        NameValueBuilder headers = HttpRequestFactory.CreateBaseOptions();
        headers.Add(StringDecoder.GetString(-682093947), StringDecoder.GetString(-682084528));
        HttpWebRequest httpWebRequest = HttpRequestFactory.CreateRequestCore(uri, timeout, headers);
        httpWebRequest.ContentLength = 0L;
        httpWebRequest.Method = StringDecoder.GetString(-681989206);
        if (kind != ParamKind.None)
        {
            httpWebRequest.Headers.Add(StringDecoder.GetString(-682086718), kind.ToString().ToLower());
        }
        return httpWebRequest;
    }
    /// <summary>
    /// Writes up to five access policies as one XML document. Each key becomes an element with an
    /// identifier and a nested element holding start time, expiry time and permissions. Policies
    /// appear in the order of policies.Keys.
    /// </summary>
    public static void WriteParametersXml(ItemCollection policies, Stream stream)
    {
        ArgumentValidator2.NotNull(StringDecoder.GetString(-682084549), policies);
        ArgumentValidator2.NotNull(StringDecoder.GetString(-682085310), stream);
        // More than five policies are rejected before anything is written. With six, the message
        // reports 6 and the limit 5.
        if (policies.Count > 5)
        {
            string text = string.Format(CultureInfo.CurrentCulture, ResourceText.GetTooManyPolicies(), new object[]{
                policies.Count,
                5
            });
            throw new ArgumentOutOfRangeException(StringDecoder.GetString(-681854528), text);
        }
        XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
        xmlWriterSettings.Encoding = Encoding.UTF8;
        using (XmlWriter xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
        {
            xmlWriter.WriteStartElement(StringDecoder.GetString(-682086299));
            foreach (string current in policies.Keys)
            {
                xmlWriter.WriteStartElement(StringDecoder.GetString(-682084884));
                xmlWriter.WriteElementString(StringDecoder.GetString(-682084875), current);
                xmlWriter.WriteStartElement(StringDecoder.GetString(-682084916));
                SharedAccessPolicy policy = policies[current];
                xmlWriter.WriteElementString(StringDecoder.GetString(-682092576), SharedAccessSignatureHelper.FormatUtcOrEmpty(policy.GetStartTime()));
                xmlWriter.WriteElementString(StringDecoder.GetString(-682092548), SharedAccessSignatureHelper.FormatUtcOrEmpty(policy.GetExpiryTime()));
                xmlWriter.WriteElementString(StringDecoder.GetString(-682092593), SharedAccessPolicy.PermissionsToString(policy.GetPermissions()));
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            // WriteEndDocument closes the still-open root element. Disposing the writer at the end
            // of the using block flushes the output to the stream.
            xmlWriter.WriteEndDocument();
        }
    }
    /// <summary>
    /// Header set shared by most request builders: one fixed name and value pair, created new on
    /// each call.
    /// </summary>
    internal static NameValueBuilder CreateBaseOptions()
    {
        NameValueBuilder headers = new NameValueBuilder();
        headers.Add(StringDecoder.GetString(-682086455), StringDecoder.GetString(-681978276));
        return headers;
    }
    private static HttpWebRequest CreateRequestCore(Uri uri, int timeout, NameValueBuilder headers)
    {
        return HttpRequestHelper.CreateRequest(uri, timeout, headers);
    }
}
