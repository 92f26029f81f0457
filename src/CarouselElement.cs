/*
 * Base class for carousel items. It stores an Item through Fill, which then calls the FillItem
 * hook. It also keeps a selected flag, so IndexSelected and IndexDeselected act only on a change
 * of state, and a sound plays only on becoming selected.
 */
using UnityEngine;

public class CarouselElement : MonoBehaviour
{
	protected Item item;

	public bool elementSelected = true;

	public Item Item
	{
		get
		{
			return this.item;
		}
	}

	public virtual bool IsId(string id)
	{
		return false;
	}

	/// <summary>
	/// Depth-first: sets the layer on the object, then on each child's subtree.
	/// </summary>
	public void SetLayerRecursively(GameObject go, int layer)
	{
		go.layer = layer;
		int childCount = go.transform.GetChildCount();
		for (int i = 0; i < childCount; i++)
		{
			Transform child = go.transform.GetChild(i);
			this.SetLayerRecursively(child.gameObject, layer);
		}
	}

	public virtual void Restart()
	{
	}

	public void Fill(Item item)
	{
		this.item = item;
		this.FillItem();
	}

	public virtual void FillItem()
	{
	}

	public virtual void IndexSelected()
	{
		if (this.elementSelected)
		{
			return;
		}
		this.elementSelected = true;
		AudioListenerController.instance.PlaySound(GameSounds.music_volume, false);
	}

	public virtual void IndexDeselected()
	{
		if (!this.elementSelected)
		{
			return;
		}
		this.elementSelected = false;
	}
}
