/*
 * Builds the feed prefabs in code. An inactive FeedPrefabs holder under parent receives one
 * inactive GameObject per feed, each carrying a Feed component whose fields name a sprite
 * template, an animation and a pool. Build returns these components in an array indexed by the
 * FeedIndexer constants. Prefab makes the inactive object and adds the component, SpriteNew sets
 * up the common sprite feed, and Frames gives flip-book feeds a mesh to draw on plus the quads
 * they cycle through.
 */
using UnityEngine;

/// <summary>
/// The feed prefabs as scene data: one inactive prefab per FeedIndexer index, for Feedback.feeds.
/// </summary>
public static class FeedbackPrefabs
{
	public static Feed[] Build(Transform parent) {
		GameObject holder = new GameObject("FeedPrefabs");
		holder.transform.parent = parent;
		// The inactive holder keeps every prefab under it out of the running scene, and each
		// prefab is also made inactive by itself.
		holder.SetActive(false);

		Feed[] feeds = new Feed[FeedIndexer.count];
		feeds[FeedIndexer.indexImpact] = SpriteNew(holder, "impact", "impact", false);
		FeedSpriteScreen bullRushText = Prefab<FeedSpriteScreen>(holder, "FeedBullRushText");
		bullRushText.spriteTemplateId = "bullRushTextAnim";
		bullRushText.animationId = "anim";
		bullRushText.poolId = "bullRushText";
		bullRushText.zPos = -250;
		bullRushText.cameraOffset = new Vector2(0, 200);
		feeds[FeedIndexer.indexBullRushText] = bullRushText;

		// The text prefab is a HUDTextPrefab object with a child "label" that carries HUDText;
		// FeedTextINTN receives the parent's transform.
		GameObject text = new GameObject("HUDTextPrefab");
		text.transform.parent = holder.transform;
		GameObject label = new GameObject("label");
		label.transform.parent = text.transform;
		label.AddComponent<HUDText>();
		FeedTextINTN feedText = Prefab<FeedTextINTN>(holder, "FeedText2");
		feedText.prefab = text.transform;
		feeds[FeedIndexer.indexFeedText2] = feedText;

		FeedSprite coin = Prefab<FeedSprite>(holder, "FeedCandyCoinSilver");
		coin.sourceFilters = Frames(coin.gameObject, holder, 8, 64);
		feeds[FeedIndexer.indexCandyCoinSilver] = coin;

		feeds[FeedIndexer.indexInvincibleImpactFX] = SpriteNew(holder, "stilInvincibleEnemy_impactFx", "invincibleImpact_fb", true);
		feeds[FeedIndexer.indexEnemyPuff] = SpriteNew(holder, "explode", "enemyExplode", true);
		feeds[FeedIndexer.indexBomb1] = SpriteNew(holder, "smartBomb", "smartBomb", true);
		// Bomb1 and Bomb2 use the same template and pool but are separate objects, both named
		// Feed_smartBomb.
		feeds[FeedIndexer.indexBomb2] = SpriteNew(holder, "smartBomb", "smartBomb", true);
		FeedSpriteFilter bomb3 = Prefab<FeedSpriteFilter>(holder, "FeedBomb3");
		bomb3.filters = Frames(bomb3.gameObject, holder, 10, 300);
		feeds[FeedIndexer.indexBomb3] = bomb3;
		feeds[FeedIndexer.indexHardCash] = SpriteNew(holder, "hardCoin_fb", "hardCash_fb", true);
		return feeds;
	}

	static T Prefab<T>(GameObject holder, string name) where T : Feed {
		GameObject go = new GameObject(name);
		// The object is made inactive before AddComponent, so in Unity the component's Awake waits
		// until the object is first activated.
		go.SetActive(false);
		go.transform.parent = holder.transform;
		return go.AddComponent<T>();
	}

	static FeedSpriteNew SpriteNew(GameObject holder, string templateId, string poolId, bool followWorld) {
		FeedSpriteNew feed = Prefab<FeedSpriteNew>(holder, "Feed_" + poolId);
		feed.spriteTemplateId = templateId;
		feed.animationId = "anim";
		feed.poolId = poolId;
		feed.followWorld = followWorld;
		return feed;
	}

	/// <summary>
	/// Gives feed the MeshFilter it shows frames on, and returns its baked flip-book frames: count blank
	/// size x size quads on MeshFilters kept under holder.
	/// </summary>
	static MeshFilter[] Frames(GameObject feed, GameObject holder, int count, float size) {
		// The feed itself gets a MeshFilter and MeshRenderer, while its frames sit on separate
		// objects under the holder.
		feed.AddComponent<MeshFilter>();
		feed.AddComponent<MeshRenderer>();
		GameObject frames = new GameObject(feed.name + "Frames");
		frames.transform.parent = holder.transform;
		MeshFilter[] filters = new MeshFilter[count];
		// The quad spans -h..h on both axes; with size 64 it covers -32..32.
		float h = size / 2;
		for(int i = 0; i < count; i++) {
			GameObject go = new GameObject("frame" + i);
			go.transform.parent = frames.transform;
			Mesh mesh = new Mesh();
			// The vertices are top-left, top-right, bottom-left and bottom-right. The triangles
			// 0,1,2 and 2,1,3 cover the quad with one winding, and the uvs map the whole texture
			// onto it.
			mesh.vertices = new Vector3[] { new Vector3(-h, h, 0), new Vector3(h, h, 0), new Vector3(-h, -h, 0), new Vector3(h, -h, 0) };
			mesh.uv = new Vector2[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 0) };
			mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
			filters[i] = go.AddComponent<MeshFilter>();
			// Each frame gets its own Mesh instance, so no two filters share one.
			filters[i].sharedMesh = mesh;
		}
		return filters;
	}
}
