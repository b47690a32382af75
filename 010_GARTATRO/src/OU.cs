/*
 * Holds a tree node with a display name, domain, path, depth and a sorted list of children, and
 * orders nodes by Displayname, ignoring case under the invariant culture.
 */
using System;
using System.Collections;

namespace GARTATRO
{
    public class OU : IComparable
    {
        public string Displayname;
        public string Domain;
        public string Fullpath;
        public int Level = 1;
        public SortedList Children = new SortedList();
        public string Total;

        /// <summary>
        /// A null argument sorts before this node, and a non-OU object is compared by its ToString
        /// text, so a node can be compared with a plain name string.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                if (obj.GetType() == typeof(OU))
                {
                    return string.Compare(Displayname, (obj as OU).Displayname, StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    return string.Compare(Displayname, obj.ToString(), StringComparison.InvariantCultureIgnoreCase);
                }
            }
        }
    }
}
