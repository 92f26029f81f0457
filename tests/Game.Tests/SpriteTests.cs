using System.Reflection;
using UnityEngine;
using Xunit;

public class SpriteTests {
	static void Updates(Sprite sprite, int n) {
		for(int i = 0; i < n; i++) sprite.Update(false);
	}

	[Fact]
	public void TemplateSpriteDrawsAndLoopsWithinItsRange() {
		Engine.Reset();
		Engine.deltaTime = 1f / 30f;
		SpriteManager.GetInstance().Start("SpritesMenu");
		SpriteTemplate title = SpriteManager.instance.GetTemplate("titleAnim");

		MeshContainer container = new MeshContainer();
		// One quad: the sprite's quad fills the container exactly.
		container.Start(title.atlas.spriteMaterial, 1);
		Sprite sprite = new Sprite();
		sprite.Start(title, container);
		sprite.Begin();
		sprite.position = new Vector3(-380, 450, 0);
		// loop01 is frames 12..19: it wraps back 8 frames (1/3 s) once frame 19 has had its time.
		int loops = 0;
		sprite.OnAnimationLoop = r => loops++;
		sprite.SetAnimation("loop01", Sprite.WrapMode.Loop);
		Updates(sprite, 27);
		Assert.Equal(2, loops);
		// The 760 x 300 title quad hangs from its position, y up.
		Assert.Equal(-380f, container.vertices[0].x, 2);
		Assert.Equal(450f, container.vertices[0].y, 2);
		Assert.Equal(380f, container.vertices[3].x, 2);
		Assert.Equal(150f, container.vertices[3].y, 2);
		// A frame below the loop is wrapped into it, and plays on from there.
		FieldInfo frame = typeof(Sprite).GetField("frame", BindingFlags.NonPublic | BindingFlags.Instance);
		sprite.SetFrame(5);
		sprite.Update();
		Assert.Equal(13, frame.GetValue(sprite));
		// A one-frame loop holds its frame.
		sprite.SetLoop(15, 15);
		Updates(sprite, 3);
		Assert.Equal(15, frame.GetValue(sprite));
	}

	[Fact]
	public void PoolsHandOutUntilExhaustedAndTakeReleasedItemsBack() {
		Engine.Reset();
		SpriteManager.GetInstance().Start("SpritesMenu");
		SpritePoolsPoolMenu pools = new SpritePoolsPoolMenu();
		pools.Init();
		Sprite splash = pools.Get("splash");
		splash.Begin();
		Assert.Null(pools.Get(pools.id_Splash));
		Assert.Null(pools.Get("nope"));
		pools.Release(splash);
		Assert.Same(splash, pools.Get(pools.id_Splash));
	}

	[Fact]
	public void ContainerReusesQuadsAfterRemoveAndUploadsThem() {
		Engine.Reset();
		MeshContainer container = new MeshContainer();
		container.Start(new Material((Shader)null), 4);
		MeshElement a = new MeshElement { amount = 2 }, b = new MeshElement { amount = 1 }, c = new MeshElement { amount = 2 };
		container.Add(a);
		container.Add(b);
		Assert.Equal(0, a.offset);
		Assert.Equal(2, b.offset);
		container.Add(c);
		Assert.Equal(4, c.offset); // no room: past the end, so nothing is drawn
		container.Remove(a);
		container.Add(c);
		Assert.Equal(0, c.offset);

		container.vertices[5] = new Vector3(1, 2, 0);
		container.Update();
		Assert.Equal(new Vector3(1, 2, 0), container.go.GetComponent<MeshFilter>().sharedMesh.vertices[5]);
	}
}
