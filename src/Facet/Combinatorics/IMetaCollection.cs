/*
 * Contract for enumerable collections of generated lists, exposing a long count, the repetition
 * option and the index bounds.
 */
using System.Collections;
using System.Collections.Generic;

namespace Facet.Combinatorics
{
    internal interface IMetaCollection<T> : IEnumerable, IEnumerable<IList<T>>
    {
        long Count { get; }
        GenerateOption Type { get; }
        int UpperIndex { get; }
        int LowerIndex { get; }
    }
}
