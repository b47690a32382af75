/*
 * Wraps a COM search condition and reads its details when constructed. The constructor asks for
 * the condition type and, for a leaf, fetches the property name, comparison operation and value
 * text through a temporary term object. GetGuid resolves the property key from the name on its
 * first successful call and caches it. GetSubConditions2 enumerates child conditions one at a time
 * and wraps each in a new ConditionHandle, so a tree can be walked by recursion. The native object
 * is released by Dispose or by the finalizer, and the stored reference is then null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Wraps a native search condition.
/// </summary>
[ComVisible(false)]
public sealed class ConditionHandle : IDisposable
{
    private String m_PropertyName;
    private IPropertyKeyInfo m_PropertyKey;
    private ConditionOperation m_Operation;
    private ComObject m_NativeCondition;
    private String m_Text;
    /// <summary>
    /// Default value that marks m_PropertyKey as not yet resolved; GetGuid compares against it.
    /// </summary>
    private IPropertyKeyInfo m_EmptyKey = default(IPropertyKeyInfo);
    /// <summary>
    /// The constructor overwrites this with GetConditionType before anything reads it.
    /// </summary>
    private ConditionType m_ConditionType = ConditionType.Leaf;

    internal ConditionHandle(ComObject nativeCondition)
    {
        if (nativeCondition == null)
        {
            throw new ArgumentNullException(StringDecoder.GetString(-682068121));
        }

        SetNativeCondition(nativeCondition);

        // A failed HRESULT aborts construction with a JumpListException.
        ComResult result = GetNativeCondition().GetConditionType(out m_ConditionType);
        if (!HResultHelper.Succeeded(result))
        {
            throw new JumpListException(result);
        }

        // Only a leaf condition carries a comparison. A compound condition keeps a null name and
        // text and the default operation.
        if (GetConditionType2() == ConditionType.Leaf)
        {
            IConditionTerm pv = new IConditionTerm();
            try
            {
                result = GetNativeCondition().GetComparisonInfo(out m_PropertyName, out m_Operation,
                                                                pv);
                if (!HResultHelper.Succeeded(result))
                {
                    throw new JumpListException(result);
                }
                // Only the ToString form of the value is kept. pv is disposed in the finally even
                // when GetComparisonInfo fails.
                SetText(pv.GetValue().ToString());
            }
            finally
            {
                ((IDisposable)pv).Dispose();
            }
        }
    }

    internal ComObject GetNativeCondition()
    {
        return m_NativeCondition;
    }

    internal void SetNativeCondition(ComObject nativeCondition)
    {
        m_NativeCondition = nativeCondition;
    }

    public String GetName()
    {
        return m_PropertyName;
    }

    public IPropertyKeyInfo GetGuid()
    {
        // The lookup runs only while the key still equals the empty default, so a successful
        // result is cached for later calls. A failed lookup throws JumpListException.
        if (m_PropertyKey == m_EmptyKey)
        {
            int hr = PropertySystem.GetPropertyKeyFromName(GetName(), out m_PropertyKey);
            if (!HResultHelper.SucceededCode(hr))
            {
                throw new JumpListException(hr);
            }
        }
        return m_PropertyKey;
    }

    public String GetText()
    {
        return m_Text;
    }

    internal void SetText(String text)
    {
        m_Text = text;
    }

    public ConditionOperation GetComparison()
    {
        return m_Operation;
    }

    public ConditionType GetConditionType2()
    {
        return m_ConditionType;
    }

    public IEnumerable<ConditionHandle> GetSubConditions2()
    {
        List<ConditionHandle> conditions = new List<ConditionHandle>();
        Guid iid = new Guid(StringDecoder.GetString(-682068100));
        Object o;
        // A failed request throws. A null enumerator object skips the loop and returns an empty
        // list.
        ComResult hr = GetNativeCondition().GetSubConditions(ref iid, out o);
        if (!HResultHelper.Succeeded(hr))
        {
            throw new JumpListException(hr);
        }
        if (o != null)
        {
            IComEnumerator enumerator = o as IComEnumerator;
            IntPtr pcelt = IntPtr.Zero;
            UInt32 fetched = 0;

            // hr is reused as the loop condition, so any Next result other than Ok ends the loop,
            // including the end of the enumeration. An Ok with zero fetched adds nothing.
            while (hr == ComResult.Ok)
            {
                hr = enumerator.Next(1, ref pcelt, ref fetched);
                if (hr == ComResult.Ok && fetched == 1)
                {
                    try
                    {
                        conditions.Add(new ConditionHandle((ComObject)Marshal.GetObjectForIUnknown(pcelt)));
                    }
                    finally
                    {
                        // The fetched pointer is released after wrapping, even when the nested
                        // constructor throws.
                        Marshal.Release(pcelt);
                    }
                }
            }
        }
        return conditions;
    }

    ~ConditionHandle()
    {
        ReleaseNative(false);
    }

    /// <summary>
    /// Releases all resources used by this class.
    /// </summary>
    public void Dispose()
    {
        ReleaseNative(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose and the finalizer both come here. Because the reference is nulled after release, a
    /// second call does nothing.
    /// </summary>
    protected void ReleaseNative(Boolean isThisDisposing)
    {
        if (GetNativeCondition() != null)
        {
            Marshal.ReleaseComObject(GetNativeCondition());
            SetNativeCondition(null);
        }
    }
}
