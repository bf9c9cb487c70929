/*
 * Serializable holder pairing a collection of type T, created empty through new T, with a cache
 * version, a cache date and an untyped presentation-preferences object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dratavo.Radium.Addons.Migration.ModelsV5
{
    [Serializable]
    internal class BaseCacheableCollection<T>
        where T : ICollection, new()
    {
        public int mCacheVersion;
        public DateTime mCacheDate;
        public T mData = new T();
        public object mPresentationPreferences;

        /// <summary>
        /// Version 0 and DateTime.MinValue are the lowest values these fields can start from until
        /// set.
        /// </summary>
        public BaseCacheableCollection()
        {
            this.mCacheVersion = 0;
            this.mCacheDate = DateTime.MinValue;
        }
    }
}
