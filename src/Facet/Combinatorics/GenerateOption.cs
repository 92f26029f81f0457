/*
 * Selects whether generated combinatorial sets may repeat elements.
 */
namespace Facet.Combinatorics
{
    public enum GenerateOption
    {
        WithoutRepetition,
        WithRepetition
    }
}
