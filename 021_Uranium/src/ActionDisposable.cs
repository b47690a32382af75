/*
 * Invokes the stored action on Dispose, then clears it so repeat Dispose calls skip it; if the
 * action throws, it stays set.
 */
using System;

/// <summary>
/// Runs an action once when disposed.
/// </summary>
internal sealed class ActionDisposable : IDisposable
{
    private Action action;

    public ActionDisposable(Action action)
    {
        Requires.NotNull(action, StringDecoder.GetString(-681989015));
        this.action = action;
    }

    public void Dispose()
    {
        if (this.action != null)
        {
            this.action();
            this.action = null;
        }
    }
}
