using UnityEngine;

/// <summary>
/// Tests the dragon's head and body circles against the wall rows of the DynamicMap each frame,
/// after the map has moved, and tells the dragon. A crash without a revive ends the run.
/// CollidingDirection names the wall side that was hit: RIGHT is a wall's right side (the wall
/// is on the dragon's left), NONE the bottom cap of a wall.
/// </summary>
public class CollisionMngr : MonoBehaviour {
	/// <summary>
	/// How far the walls' collision sides are pushed out from the drawn walls.
	/// </summary>
	public static float collisionOffset = 0f;

	DragonController dragon;
	public DynamicMap map;
	DragonNodeHeadCollision[] heads;
	DragonNodeCollision[] bodies;

	void Awake(){
		GameDependencies.collisionManager = this;
	}

	public void SetDependencies(){
		dragon = GameDependencies.dragon;
		map = GameDependencies.dynamicMap;
		heads = dragon.GetComponentsInChildren<DragonNodeHeadCollision>();
		bodies = dragon.collisions;
	}

	void LateUpdate(){
		Check();
	}

	void Check(){
		CollidingDirection dir;
		Vector3 top, bottom;
		for(int i = 0; i < heads.Length; i++){
			if(Test(heads[i].transform.position, heads[i].radius, out dir, out top, out bottom)){
				Crash();
				dragon.OnMapCollisionHead(dir, top, bottom);
				return;
			}
		}
		for(int i = 0; i < bodies.Length; i++){
			if(Test(bodies[i].transform.position, bodies[i].radius, out dir, out top, out bottom)){
				Crash();
				dragon.OnMapCollisionBody(dir, top, bottom);
				return;
			}
		}
		dragon.OnMapNOCollide();
	}

	void Crash(){
		if(dragon.Colliding || dragon.Invulnerability) return;
		if(dragon.revive){
			dragon.ResetRevive();
		}else{
			dragon.DoResetGameByMapCollision();
		}
	}

	/// <summary>
	/// Whether a circle at world position p overlaps a wall, which side of it, and that side's ends.
	/// </summary>
	public bool Test(Vector3 p, float radius, out CollidingDirection dir, out Vector3 top, out Vector3 bottom){
		dir = CollidingDirection.NONE;
		top = bottom = Vector3.zero;
		float baseY = map.transform.position.y;
		float local = p.y - baseY;
		int r = Mathf.FloorToInt(local / HoleMap.step);
		if(r < 0 || r >= map.blockRows.Length) return false;
		float t = (local - r * HoleMap.step) / HoleMap.step;
		float yBottom = baseY + r * HoleMap.step;
		DynamicMap.Block[] blocks = map.blockRows[r].blocks;
		for(int j = 0; j < blocks.Length; j++){
			DynamicMap.Block b = blocks[j];
			if(!b.visibility) continue;
			float xl = Mathf.Lerp(b.bottomLeft.x, b.topLeft.x, t) - collisionOffset;
			float xr = Mathf.Lerp(b.bottomRight.x, b.topRight.x, t) + collisionOffset;
			if(p.x + radius <= xl || p.x - radius >= xr) continue;
			float dl = b.collideLeft ? p.x - xl : float.MaxValue;
			float dr = b.collideRight ? xr - p.x : float.MaxValue;
			float db = b.collideBottom ? p.y - yBottom : float.MaxValue;
			if(dr <= dl && dr <= db){
				dir = CollidingDirection.RIGHT;
				top = new Vector3(b.topRight.x, yBottom + HoleMap.step, 0f);
				bottom = new Vector3(b.bottomRight.x, yBottom, 0f);
			}else if(dl <= db){
				dir = CollidingDirection.LEFT;
				top = new Vector3(b.topLeft.x, yBottom + HoleMap.step, 0f);
				bottom = new Vector3(b.bottomLeft.x, yBottom, 0f);
			}else{
				top = new Vector3(b.topRight.x, yBottom, 0f);
				bottom = new Vector3(b.topLeft.x, yBottom, 0f);
			}
			return true;
		}
		return false;
	}
}
