/*
 * Holds one parsed key together with its string value.
 */
using UnityEngine;

public struct ParserValue
{
    public string key;
    public string value;
}
