/*
 * Holds a pooled world object's identity, placement and up to five behaviours. Start places it in
 * a column at a start point, resets its offset and clears the cleared flag. Move adds to
 * localPosition, ClearCall sets cleared and then tells OnClearEntity, and Release passes release
 * on to each behaviour that was added. The collision layers it reacts to are kept as a bit mask.
 */
using UnityEngine;

/// <summary>
/// A pooled world object made of behaviours; position = startPos + localPosition, rebuilt by the
/// EntityManager each frame.
/// </summary>
public class Entity : IGenericIndexedPoolItem
{
	public delegate void ClearEntityDelegate(Entity entity);

	public string id;
	public string assetId;
	public float zPos;
	public CollisionPlacingLayer placingLayer;
	public float layerRadius;
	public int addIndex;
	public bool cleared;

	public Vector3 position;
	public Vector3 startPos;
	public Vector3 localPosition;
	public HoleMapColumn column;

	/// <summary>
	/// The capacity is fixed at five, so a sixth AddBehaviour throws IndexOutOfRangeException.
	/// </summary>
	public EntityBehaviour[] behaviours = new EntityBehaviour[5];
	public int behavioursCant;

	public ClearEntityDelegate OnClearEntity;
	public EntityLocator locator;

	int layersToCollide;

	public Entity(EntityManager mngr, EntityLocator locator, string id)
	{
		this.locator = locator;
		this.id = id;
	}

	public int poolId { get; set; }
	public int index { get; set; }

	public void AddBehaviour(EntityBehaviour behaviour)
	{
		behaviours[behavioursCant] = behaviour;
		behavioursCant++;
	}

	public void AddLayerToCollide(CollisionPlacingLayer layer)
	{
		// Each layer sets bit (int)layer, so layer 3 sets 8; only layers below 31 fit into the int
		// without touching the sign bit.
		layersToCollide |= 1 << (int)layer;
	}

	public bool CollidesTo(CollisionPlacingLayer layer)
	{
		return (layersToCollide & (1 << (int)layer)) != 0;
	}

	public void Start(HoleMapColumn column, float x, float y)
	{
		this.column = column;
		startPos = new Vector3(x, y, zPos);
		localPosition = Vector3.zero;
		// position equals startPos at this point because localPosition has just been zeroed.
		position = startPos;
		cleared = false;
	}

	public void Move(float dx, float dy)
	{
		localPosition.x += dx;
		localPosition.y += dy;
	}

	public void ClearCall()
	{
		cleared = true;
		if (OnClearEntity != null) {
			OnClearEntity(this);
		}
	}

	public virtual void Release()
	{
		for (int i = 0; i < behavioursCant; i++) {
			behaviours[i].Release();
		}
	}

	public virtual void UpdateTransformData()
	{
	}

	public virtual void Destroy()
	{
	}
}
