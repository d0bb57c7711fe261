/*
 * Generic cache whose constructors, clear and add methods have empty bodies, so nothing is stored
 * and both readonly fields stay null.
 */
using System;
using System.Reflection;
using System.Runtime.Caching;

namespace Privevex.Noah.CommonControls
{
    internal class Cache<T>
    {
        private readonly ObjectCache _cache;
        private readonly CacheItemPolicy _cp;

        public Cache()
        {
        }

        public Cache(TimeSpan expiration)
        {
        }

        public void EmptyCache()
        {
        }

        internal T GetText(string resourceId, int cultureId, Assembly executingAssembly)
        {
            // Gives default(T) for any resource id, culture and assembly, e.g. null when T is
            // string.
            return default(T);
        }

        internal void AddText(string resourceId, int cultureId, string value)
        {
        }
    }
}
