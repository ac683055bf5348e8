using System.Collections.Generic;
using UnityEngine;

namespace ax.util
{
    public static class EnumerableExtensions
    {
        // the same elements in a random order
        public static IEnumerable<T> Randomize<T>( this IEnumerable<T> p_source )
        {
            List<T> _list = new List<T>( p_source );

            for ( int i = _list.Count - 1; i > 0; --i )
            {
                int j = Random.Range( 0, i + 1 );
                T _temp = _list[i];
                _list[i] = _list[j];
                _list[j] = _temp;
            }

            return _list;
        }
    }
}
