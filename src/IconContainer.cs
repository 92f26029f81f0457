/*
 * Fills a row of icon elements from a prefab for a drag-scrolled NGUI view. Icons are spaced 260
 * units apart, and each gets a link back to this container, its slot index and the shared
 * draggable camera. Only the index is stored as the selection; nothing is highlighted.
 */
using UnityEngine;

public class IconContainer : MonoBehaviour
{
	public Transform parent;

	public UIDraggableCamera draggableCamera;

	[HideInInspector]
	public IconElement[] elements;

	public GameObject elementOriginal;

	[HideInInspector]
	public int amount = 2;

	public int index;

	private void OnEnable()
	{
		for (int i = 0; i < this.elements.Length; i++)
		{
			this.elements[i].transform.localPosition = new Vector3(i * 260, this.elements[i].transform.localPosition.y, 0f);
		}
	}

	private void ResetElements()
	{
		for (int i = 0; i < this.elements.Length; i++)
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
		if (amount == 0)
		{
			return;
		}
		this.amount = amount;
		// Moves the container to a fixed world position before the icons are added under the
		// parent.
		base.transform.position = new Vector3(0f, 0f, 8f);
		this.elements = new IconElement[amount];
		for (int i = 0; i < amount; i++)
		{
			this.elements[i] = NGUITools.AddChild(this.parent.gameObject, this.elementOriginal).GetComponent<IconElement>();
			// Each icon sits 30 units lower than the prefab's own y.
			this.elements[i].transform.localPosition = new Vector3(i * 260, this.elements[i].transform.localPosition.y - 30f, 0f);
			this.elements[i].icon.MakePixelPerfect();
			Debug.Log("asdasd");
			this.elements[i].selector = this;
			this.elements[i].index = i;
			this.elements[i].dragCamera.draggableCamera = this.draggableCamera;
		}
		// The camera calls come after the loop, so the new icons already exist when the camera is
		// pressed and constrained.
		this.draggableCamera.Press(true);
		this.draggableCamera.ConstrainToBounds(true);
		this.RepositionAtIndex(index);
	}

	public void RepositionAtIndex(int index)
	{
		// An out-of-range index only logs a warning and keeps the previous index.
		if (index < 0 || index >= this.amount)
		{
			Debug.LogWarning("what wave, can't access to the index-element " + index + "/" + this.amount);
			return;
		}
		this.index = index;
	}
}
