/*
 * Handles the head picking up a normal coin: every hit variant shows a silver burst and a score
 * text, plays the pickup sound and adds the score. A plain hit also runs the base handler, while
 * blink and bull-rush hits clear the entity here instead.
 */
using UnityEngine;

public class CoinNormalHeadCollideBehaviour : CommonHeadCollideCircleBehaviour
{
    Feedback.Frame frame = new Feedback.Frame();

    public CoinNormalHeadCollideBehaviour(Entity entity) : base(entity) 
    {

    }

    public override void OnHeadCollide(Vector3 pos,Vector3 penetration)
    {
        base.OnHeadCollide(pos, penetration);

        ThrowFeedback();
        AudioListenerController.instance.PlaySound(GameSounds.coin_picked);
    }  

    public override void OnHeadCollideBlink(Vector3 collidePos,Vector3 penetration)
    {
        entity.ClearCall();
        ThrowFeedback();
        AudioListenerController.instance.PlaySound(GameSounds.coin_picked);
    }

    public override void OnHeadCollideBullRush(Vector3 collidePos, Vector3 penetration)
    {
        entity.ClearCall();                
        ThrowFeedback();        
        AudioListenerController.instance.PlaySound(GameSounds.coin_picked);
    }

    void ThrowFeedback()
    {
        frame.position.x = entity.position.x;
        frame.position.y = entity.position.y;
        frame.position.z = -1;

        Feedback.instance.Get(FeedIndexer.indexCandyCoinSilver, frame);

        // The score is the base coin score times the current multiplier, for example 10 × 3 = 30,
        // shown as "+30" and added to the total.
        int score = GameDependencies.scoringController.coinNormalScore * GameDependencies.multiplierController.CurrentMultiplier;

        FeedTextINTN feed = Feedback.instance.Get(FeedIndexer.indexFeedText2, frame) as FeedTextINTN;        

        if(feed != null)
        {
            feed.SetText("+" + score, Color.yellow);
        }       
        
        GameDependencies.scoringController.AddScore(score);    
    }
}
