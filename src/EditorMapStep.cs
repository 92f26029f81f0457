/*
 * A serializable editor description of one map step: four path and width slots set to zero,
 * optional intermediate widths, and a step count of 10.
 */
using UnityEngine;

[System.Serializable]
public class EditorMapStep
{
    const int amount = 4;

    public int[] paths;
    public int[] widths;

    public int[] interWidths;

    public int steps = 10;

    public EditorMapStep()
    {
        paths = new int[amount];
        for (int i = 0; i < amount; i++)
        {
            paths[i] = 0;
        }
        widths = new int[amount];
        for (int i = 0; i < amount; i++)
        {
            widths[i] = 0;
        }
        steps = 10;
    }
}
