/*
 * Lets an object supply a search field manager for a given manager type.
 */
namespace Jalderia.Common

{
    public interface IJalderiaSearchable
    {
        IJalderiaSearchFieldManager GetSearchFieldManager(JalderiaSearchFieldManagerType type);
    }
}
