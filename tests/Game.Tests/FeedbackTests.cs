using UnityEngine;
using Xunit;

public class FeedbackTests {
	static Feedback NewFeedback() {
		Engine.Reset();
		Engine.deltaTime = 1f / 30f;
		GameObject go = new GameObject("Feedback");
		Feedback feedback = go.AddComponent<Feedback>();
		feedback.feeds = FeedbackPrefabs.Build(go.transform);
		return feedback;
	}

	static void Frames(int n) {
		for(int i = 0; i < n; i++) Engine.Frame();
	}

	static Feedback.Frame At(float x, float y) {
		Feedback.Frame frame = new Feedback.Frame();
		frame.position = new Vector3(x, y, -1);
		return frame;
	}

	[Fact]
	public void TextFeedShowsItsTextRisesAndIsReleased() {
		Feedback feedback = NewFeedback();
		FeedTextINTN feed = feedback.Get(FeedIndexer.indexFeedText2, At(10, 20)) as FeedTextINTN;
		feed.SetText("+30", Color.yellow);
		Assert.Equal("+30", feed.label.text);
		Frames(15);
		Assert.InRange(feed.label.transform.position.y, 65f, 75f);
		Assert.True(feed.gameObject.activeSelf);
		Frames(16);
		Assert.False(feed.gameObject.activeSelf);
		Assert.Equal("", feed.label.text);
		Assert.Same(feed, feedback.Get(FeedIndexer.indexFeedText2, At(0, 0)));
	}

	[Fact]
	public void SpriteFeedPlaysItsAnimationOnceAndIsReleased() {
		Feedback feedback = NewFeedback();
		new GameObject("Sprites").AddComponent<SpritePoolGame>();
		SpritePoolsPoolGame pools = SpritePoolGame.instance.pools;
		Feed feed = feedback.Get(FeedIndexer.indexImpact, At(10, 20));
		Assert.IsType<FeedSpriteNew>(feed);
		Sprite sprite = pools.pools[pools.id_impact].poolItems[0];
		Assert.Equal(1, pools.pools[pools.id_impact].current);
		Assert.Equal(new Vector3(10, 20, -1), sprite.position);
		// impact's anim is frames 0..7 at 24 fps (0.29 s); the feed lets go the update after it ends.
		Frames(8);
		Assert.True(feed.gameObject.activeSelf);
		Frames(4);
		Assert.False(feed.gameObject.activeSelf);
		Assert.Equal(0, pools.pools[pools.id_impact].current);
	}

	[Fact]
	public void CoinTrailReachesItsScrolledTargetAndCallsBack() {
		Feedback feedback = NewFeedback();
		new GameObject("Adds").AddComponent<AddsManager>();
		GameObject prefab = new GameObject("TrailCoin");
		prefab.SetActive(false);
		prefab.AddComponent<TrailRenderer>();
		feedback.feeds = new Feed[] { prefab.AddComponent<FeedTrailCoin>() };

		FeedTrailCoin feed = feedback.Get(0, At(0, 0)) as FeedTrailCoin;
		feed.FromPos = Vector3.zero;
		feed.TargetPos = new Vector3(100, 200, 0);
		feed.SetChain(null, true);
		int calls = 0;
		bool last = false;
		feed.OnEndDelegate = (chain, f, l) => { calls++; last = l; };
		GameDependencies.addsManager.Actualize(50);
		Frames(8);
		Assert.Equal(0, calls);
		Frames(12);
		Assert.Equal(1, calls);
		Assert.True(last);
		Assert.Equal(100f, feed.transform.position.x, 2);
		Assert.Equal(150f, feed.transform.position.y, 2);
		Assert.False(feed.gameObject.activeSelf);
	}
}
