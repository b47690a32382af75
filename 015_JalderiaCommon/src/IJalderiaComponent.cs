namespace Jalderia.Common
{
    /// <summary>
    /// The interface specifies JALDERIA component.
    /// </summary>
    public interface IJalderiaComponent
    {
        /// <summary>
        /// Gets the manager which owns the component.
        /// </summary>
        IJalderiaComponentManager ComponentManager { get; }
        /// <summary>
        /// Gets component identifier.
        /// </summary>
        JalderiaComponentFlag ComponentFlag { get; }
    }
}
