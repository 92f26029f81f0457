using UnityEngine;

/// <summary>
/// The dragon's sprite pool (the head) in its own batch, so its depth can move with the dragon.
/// </summary>
public class SpritePoolsPoolDragons : GenericIndexedPoolsPool<Sprite>
{
	public MeshContainer container;
	public int id_head;
	public SpriteTemplate templateHead;

	public void Init(string head) {
		templateHead = SpriteManager.instance.GetTemplate(head);
		container = new MeshContainer();
		container.Start(templateHead.atlas.spriteMaterial, 4);
		container.go.transform.position = new Vector3(0, 0, -10);
		id_head = CreatePool(1, "head", CreateHead, ReleaseSprite);
	}

	public void Update() {
		for(int n = 0; n < pools.Count; n++) {
			for(int i = 0; i < pools[n].current; i++) {
				pools[n].poolItems[i].Update(false);
			}
		}
		container.Update();
	}

	public void Restart() {
		container.Destroy();
	}

	Sprite CreateHead() {
		Sprite sprite = new Sprite();
		sprite.Start(templateHead, container);
		sprite.offset.x = -64;
		sprite.offset.y = -64;
		return sprite;
	}

	void ReleaseSprite(Sprite sprite) {
		sprite.Release();
	}
}
