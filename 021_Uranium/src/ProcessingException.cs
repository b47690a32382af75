/*
 * Declares a sealed, serializable exception for processing failures, carrying an optional message
 * and inner cause.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ProcessingException : Exception {
    public ProcessingException() {
    }
    public ProcessingException(string message) : base(message) {
    }
    public ProcessingException(string message, Exception innerException) : base(message, innerException) {
    }
    /// <summary>
    /// Restores the exception from serialized state.
    /// </summary>
    protected ProcessingException(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
}
