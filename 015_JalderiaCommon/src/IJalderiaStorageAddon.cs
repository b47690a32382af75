/*
 * Base contract for storage add-ons, each exposing its storage and its own add-on info.
 */
namespace Jalderia.Common
{
    public interface IJalderiaStorageAddon
    {
        IJalderiaStorage           Storage     { get; }

        JalderiaStorageAddonInfo   AddonInfo   { get; }
    }
}
