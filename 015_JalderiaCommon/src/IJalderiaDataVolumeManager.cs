using System;

namespace Jalderia.Common
{
    /// <summary>
    /// IJalderiaDataVolumeManager is a provider of IJalderiaDataVolume instances.
    /// </summary>
    public interface IJalderiaDataVolumeManager : IDisposable
    {
        /// <summary>
        /// Create and get volume instance.
        /// </summary>
        /// <param name="n">Number of volume. Zero - empty volume, n>0 - nth volume of stream.</param>
        /// <returns>Instance of IJalderiaDataVolume that represents data of nth volume.</returns>
        IJalderiaDataVolume GetVolume(int n);

        /// <summary>
        /// Retrieve maximum number of volumes.
        /// </summary>
        int NumberOfVolumes { get; }
    }
}
