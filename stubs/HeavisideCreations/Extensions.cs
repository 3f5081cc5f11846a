// Replacement for the HeavisideCreations framework's dictionary extensions, written from their callers.
using System.Collections.Generic;
using System.Linq;

namespace HeavisideCreations.Extensions
{
    public static class DictionaryExtensions
    {
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>( this IReadOnlyDictionary<TKey, TValue> source )
        {
            return source.ToDictionary( pair => pair.Key, pair => pair.Value );
        }

        /// <summary>
        /// A flag is on when its value is above 0.
        /// </summary>
        public static bool IsEitherFlagOn( this IReadOnlyDictionary<int, int> flags, IEnumerable<int> ids )
        {
            return ids.Any( id => flags.GetValueOrDefault( id, 0 ) > 0 );
        }

        public static bool IsAllFlagOn( this IReadOnlyDictionary<int, int> flags, IEnumerable<int> ids )
        {
            return ids.All( id => flags.GetValueOrDefault( id, 0 ) > 0 );
        }
    }
}
