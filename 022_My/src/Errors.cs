using System;

/// <summary>Raised when a running transfer is cancelled.</summary>
public sealed class ApiException : Exception
{
}

/// <summary>Error codes of the bridge that are not plain numbers.</summary>
public enum BridgeError
{
    ThinDiskContingencyError = 13,
}

/// <summary>A failed VM operation with the error code the result line reports.</summary>
public sealed class OperationException : Exception
{
    public int ExceptionNumber { get; }

    public OperationException(int number, string message) : base(message)
    {
        ExceptionNumber = number;
    }

    public OperationException(BridgeError error, string message) : this((int)error, message)
    {
    }
}

/// <summary>A failed request or transfer with the error code the result line reports.</summary>
public sealed class FaultException : Exception
{
    public int ErrorNumber { get; }

    public FaultException(int number, string message) : base(message)
    {
        ErrorNumber = number;
    }
}

/// <summary>Set to stop the running transfers at their next block.</summary>
public static class CancellationState
{
    public static bool Requested;
}

/// <summary>The owner a Ticket belongs to.</summary>
internal sealed class Owner
{
}

/// <summary>A value ProbeBase resolves.</summary>
internal sealed class ManagedValue
{
}

/// <summary>A managed object a ResourceEntry points at.</summary>
internal sealed class ManagedObjectRef
{
}
