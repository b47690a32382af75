namespace Jalderia.Common
{
    /// <summary>
    /// The interface specifies functionality of JALDERIA component manager.
    /// </summary>
    public interface IJalderiaComponentManager
    {
        /// <summary>
        /// The method gets JALDERIA component by specified identifier.
        /// </summary>
        /// <param name="componentFlag">Component identifier.</param>
        /// <returns>Component.</returns>
        IJalderiaComponent GetComponent(JalderiaComponentFlag componentFlag);
        /// <summary>
        /// Gets mask of supported object flags.
        /// </summary>
        JalderiaComponentFlag ComponentMask { get; }
    }
}
