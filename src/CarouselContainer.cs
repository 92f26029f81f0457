/*
 * Builds a row of element copies from a prefab, spaced 260 units apart under a parent, and tracks
 * which one is selected. Carousel calls Initialize through SetAmount and then calls
 * RepositionAtIndex every frame. Repeated calls stay quiet because each element ignores a
 * selection state it already has.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarouselContainer : MonoBehaviour
{
	[HideInInspector]
	public List<CarouselElement> elements;

	[HideInInspector]
	public string[] ids;

	public GameObject elementOriginal;

	public string id;

	[HideInInspector]
	public int amount = 2;

	[HideInInspector]
	public int index = -1;

	public Transform parent;

	public int GelElementIndexById(string id)
	{
		for (int i = 0; i < this.ids.Length; i++)
		{
			if (this.ids[i] == id)
			{
				return i;
			}
		}
		return -1;
	}

	public void Initialize(int amount)
	{
		this.amount = amount;
		// The ids array is allocated after the elements, with every entry null, so a lookup finds
		// nothing until ids are assigned.
		this.CreateElements(amount, 0);
		this.ids = new string[amount];
	}

	private void OnEnable()
	{
		for (int i = 0; i < this.elements.Count; i++)
		{
			this.elements[i].transform.localPosition = new Vector3(i * 260, this.elements[i].transform.localPosition.y, 0f);
		}
	}

	private void ResetElements()
	{
		for (int i = 0; i < this.elements.Count; i++)
		{
			NGUITools.Destroy(this.elements[i].gameObject);
			this.elements[i] = null;
		}
		this.elements = null;
	}

	public void CreateElements(int amount, int index = 0)
	{
		if (this.elements != null)
		{
			this.ResetElements();
		}
		// An amount of 0 returns after the old elements are destroyed, leaving elements null and
		// amount unchanged.
		if (amount == 0)
		{
			return;
		}
		this.amount = amount;
		this.elements = new List<CarouselElement>(amount);
		for (int i = 0; i < amount; i++)
		{
			GameObject elementObject = NGUITools.AddChild(this.parent.gameObject, this.elementOriginal);
			CarouselElement element = elementObject.GetComponent<CarouselElement>();
			element.SetLayerRecursively(elementObject, base.gameObject.layer);
			element.transform.localPosition = new Vector3(i * 260, element.transform.localPosition.y, 0f);
			element.Restart();
			this.elements.Add(element);
		}
		// An index of -1 means no element is selected yet.
		this.index = -1;
		this.RepositionAtIndex(index);
		// Every element is flagged selected after the first reposition. The next RepositionAtIndex
		// then deselects the others and plays no sound for the current one.
		for (int i = 0; i < amount; i++)
		{
			this.elements[i].elementSelected = true;
		}
	}

	public void RepositionAtIndex(int index)
	{
		// An out-of-range index only logs a warning, and the selection stays as it was.
		if (index < 0 || index >= this.amount)
		{
			Debug.LogWarning("what wave, can't access to the index-element " + index + "/" + this.amount);
			return;
		}
		for (int i = 0; i < this.elements.Count; i++)
		{
			if (i == index)
			{
				this.elements[i].IndexSelected();
			}
			else
			{
				this.elements[i].IndexDeselected();
			}
		}
		this.index = index;
	}
}
