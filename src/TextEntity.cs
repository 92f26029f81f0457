/*
 * Wraps a UILabel on a new GameObject under the locator's transform, which starts inactive.
 * UpdateTransformData copies the entity's position and zPos onto it, Release hides it again and
 * Destroy removes the GameObject.
 */
using UnityEngine;

/// <summary>
/// An entity shown as a text label in the world.
/// </summary>
public class TextEntity : Entity
{
	public UILabel label;

	public TextEntity(EntityManager mngr, EntityLocator locator, string id) : base(mngr, locator, id)
	{
		GameObject go = new GameObject(id);
		go.transform.parent = locator.transform;
		label = go.AddComponent<UILabel>();
		go.SetActive(false);
	}

	public override void UpdateTransformData()
	{
		label.transform.position = new Vector3(position.x, position.y, zPos);
	}

	public override void Release()
	{
		base.Release();
		label.gameObject.SetActive(false);
	}

	public override void Destroy()
	{
		Object.Destroy(label.gameObject);
	}
}
