/*
 * Checks the feedback pool: feeds are fetched by index at a position, animated by Engine.Frame at
 * a fixed 1/30 s step, then released back to their pool for reuse. NewFeedback resets the engine
 * and builds the feed prefabs under a new Feedback object.
 */
using UnityEngine;
using Xunit;

public class FeedbackTests {
	static Feedback NewFeedback() {
		Engine.Reset();
		// With a fixed step, frame counts are times: 15 frames is 0.5 s.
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
		// From y = 20, the label has risen by about 50 after 15 frames.
		Assert.InRange(feed.label.transform.position.y, 65f, 75f);
		Assert.True(feed.gameObject.activeSelf);
		Frames(16);
		// After 31 frames in all the feed is released and its text cleared, and the next Get hands
		// back the same instance.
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

		// With its pool empty a screen feed has nothing to show: it ends at once and calls onComplete.
		while(pools.Get("bullRushText") != null) { }
		FeedSpriteScreen text = feedback.Get(FeedIndexer.indexBullRushText, At(0, 0)) as FeedSpriteScreen;
		bool done = false;
		text.onComplete = delegate { done = true; };
		FeedSpriteScreenRevive revive = new GameObject("Revive").AddComponent<FeedSpriteScreenRevive>();
		revive.spriteTemplateId = "bullRushTextAnim";
		revive.poolId = "bullRushText";
		revive.begin();
		Frames(1);
		// The text feed and the revive feed both end on the first frame, and onComplete has run.
		Assert.False(text.gameObject.activeSelf);
		Assert.False(revive.gameObject.activeSelf);
		Assert.True(done);
	}
}
