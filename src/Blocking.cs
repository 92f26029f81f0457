/*
 * Holds one pooled obstacle piece: slot, type, visual, radius and row.
 */
using UnityEngine;

public class Blocking
{
	public int index;
	public BlockingType type;
	public SwitcherPool.Switcher switcher;
	public float radius = 1.5f;
	public int rowId = -1;
}
