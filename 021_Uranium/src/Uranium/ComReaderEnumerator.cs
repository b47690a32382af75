/*
 * Hands out a fixed list of ComObject items one at a time to COM callers, each as an IUnknown
 * pointer. Next, Skip and Reset share one cursor index that starts at -1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Uranium
{
    sealed class ComReaderEnumerator : IComEnumerator
    {
        /// <summary>
        /// Filled only by the constructor and never changed afterwards, so Clone copies the same
        /// contents.
        /// </summary>
        List<ComObject> _sortedOwnedIconInfoList = new List<ComObject>();
        int _currentItem = -1;
        
        #region Constructors

        internal ComReaderEnumerator(ComObject[] ownedIconInfos)
        {

            this._sortedOwnedIconInfoList.AddRange(ownedIconInfos);
        }

        #endregion

        #region IComEnumerator Members

        /// <summary>
        /// celt is ignored, so each call yields at most one item. The cursor is moved before the
        /// bounds check, so past the end every call still advances it and returns False until
        /// Reset.
        /// </summary>
        public ComResult Next(uint celt, ref IntPtr ownedIconInfoForRatio, ref uint pceltFetched)
        {
            this._currentItem++;

            if (this._currentItem < this._sortedOwnedIconInfoList.Count)
            {
                ownedIconInfoForRatio = Marshal.GetIUnknownForObject(this._sortedOwnedIconInfoList[this._currentItem]);
                pceltFetched = 1;

                return ComResult.Ok;
            }

            return ComResult.False;
        }

        public ComResult Skip(uint celt)
        {
            // Example: with the cursor at -1, celt 3 gives index 2, which is accepted only if the
            // list holds at least 3 items. Otherwise the cursor is left unmoved.
            int skippedIndex = this._currentItem + (int)celt;

            if (skippedIndex > this._sortedOwnedIconInfoList.Count - 1)
            {
                return ComResult.False;
            }

            this._currentItem = skippedIndex;

            return ComResult.Ok;
        }
        
        public ComResult Reset()
        {
            this._currentItem = -1;

            return ComResult.Ok;
        }
        
        public ComResult Clone(out IComEnumerator ppEnumOwnedIconInfo)
        {
            // The copy starts before the first item, because the constructor sets the cursor to -1
            // instead of copying it.
            ppEnumOwnedIconInfo = new ComReaderEnumerator(this._sortedOwnedIconInfoList.ToArray());
            return ComResult.Ok;
        }
        
        #endregion
    }
}
