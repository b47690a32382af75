using System;
using System.Reflection;

/// <summary>
/// Calls a static method of the program by its name through reflection. A name that no method
/// has fails with MissingMethodException.
/// </summary>
internal sealed class ReflectionInvoker
{
    private static readonly ReflectionInvoker instance = new ReflectionInvoker();

    public static ReflectionInvoker GetInstance()
    {
        return instance;
    }

    public static Type GetTarget()
    {
        return typeof(Program);
    }

    public object Invoke(Type target, string methodName, object[] parameters)
    {
        return target.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, null, parameters);
    }
}
