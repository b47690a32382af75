namespace Jalderia.Common
{
    // User-defined event handler delegate.
    public delegate void JalderiaEventHandler(JalderiaEventInfo eventInfo);
}
