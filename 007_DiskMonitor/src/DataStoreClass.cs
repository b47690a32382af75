/*
 * Holds a named data store's capacity and free space as unsigned 64-bit counts, and works out used
 * space from them each time it is read.
 */
using System;

namespace Disk_Monitor
{
    public class dataStoreClass
    {
        // variables to hold our fields
        private string dsName;
        private UInt64 dsCapacity;
        private UInt64 dsFreeSpace;

        //accessors
        public string DS_NAME { get { return dsName; } set { dsName = value; } }
        public UInt64 DS_CAPACITY { get { return dsCapacity; } set { dsCapacity = value; } }
        public UInt64 DS_FREESPACE { get { return dsFreeSpace; } set { dsFreeSpace = value; } }
        /// <summary>
        /// Used space is computed on each read rather than stored; for example, capacity 500 and
        /// free space 200 give 300.
        /// </summary>
        public UInt64 DS_USEDSPACE { get { return dsCapacity - dsFreeSpace; } }

        // data store class constructor
        public dataStoreClass()
        {

        }
    }
}
