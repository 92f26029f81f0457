/*
 * Scales a sprite entity evenly from startScale to endScale. Start resets the progress t and
 * applies startScale. Each Update advances t by dt * timeMultiplier * TimeScale.scale, capped at
 * 1, and NeedsUpdate returns false once t reaches 1; with timeMultiplier 2 and scale 1 that takes
 * 0.5 s.
 */
using UnityEngine;

/// <summary>
/// Grows the entity's sprite from startScale to endScale in 1/timeMultiplier seconds.
/// </summary>
public class CommonScaleOnSpawnBehaviour : EntityBehaviour, IUpdateableBehaviour
{
	public float startScale;
	public float endScale;
	public float timeMultiplier;

	SpriteEntity spEntity;
	float t;

	public CommonScaleOnSpawnBehaviour(Entity entity) : base(entity)
	{
		spEntity = entity as SpriteEntity;
	}

	public override void Start()
	{
		t = 0;
		SetScale(startScale);
	}

	public bool NeedsUpdate()
	{
		return t < 1;
	}

	public void Update(float deltaY, float dt)
	{
		t = Mathf.Min(1, t + dt * timeMultiplier * TimeScale.scale);
		SetScale(Mathf.Lerp(startScale, endScale, t));
	}

	void SetScale(float s)
	{
		spEntity.sprite.scale.x = s;
		spEntity.sprite.scale.y = s;
	}
}
