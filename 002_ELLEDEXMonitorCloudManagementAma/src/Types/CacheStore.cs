namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    /// <summary>
    /// Represents a cache store class of Amazon cloud watch.
    /// </summary>
    class CacheStore
    {
        /// <summary>Gets or sets the list of AWS regions.</summary>
        /// <value>The collection of the instance of <see cref="Regions"/> class.</value>
        Cache<Regions> Regions { get; set;}

        /// <summary>Gets the collection of the instance of <see cref="Regions"/> class.</summary>
        /// <returns>The collection of the instance of <see cref="Regions"/> class.</returns>
        public Regions LookupRegions()
        {
            // This returns null both when nothing has been cached yet and when the cached list has
            // expired. Callers must treat null as "fetch again".
            var regions = Regions;
            return (regions != null && !Regions.IsExpired()) ? regions.Item : null;
        }

        /// <summary>Sets the regions.</summary>
        /// <param name="regions">The collection of the <see cref="Regions"/> class.</param>
        public void SetRegions(Regions regions)
        {
            // A null collection or a null Items list is ignored, so a failed fetch never replaces
            // a cached list.
            if(regions == null || regions.Items == null) return;

            var regionsCache = Regions;
            
            // An existing cache entry is updated in place; otherwise a new one is made with 60 *
            // 60 = 3600 seconds, one hour.
            if (regionsCache != null)
                regionsCache.Update(regions);
            else
                Regions = new Cache<Regions>(regions, 60 * 60);
        }
    }
}
