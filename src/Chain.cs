/*
 * Tracks one chain of coin entities from placement to pickup. A caller sets target points with
 * SetPositions, calls Start() to size the chain from them and Start(column) to reset its counters,
 * then places coins with GetNextPosition and AddCoin. Collected counts pickups and raises the
 * one-left, completed or plain collected callback. Completion or ForceFinish notifies every live
 * coin and hands the chain back to the manager. Coins sit in a 100-slot array whose live part is
 * the first last entries.
 */
using UnityEngine;


public class Chain {
    public int index;
    public int maxCoins;
    public HoleMapColumn column;
    public int collectedCant;

    public ChainManager manager;
    /// <summary>
    /// Fixed at 100 slots whatever maxCoins is; slots below last hold live coins, and ReleaseCoin
    /// keeps that prefix packed.
    /// </summary>
    CoinChainBehaviour[] coins;
    int addedCant;
    int last;
    /// <summary>
    /// Never decremented by ReleaseCoin, so it records each coin's order of addition since the last
    /// Start(column).
    /// </summary>
    int lastExplode;
    bool finished;
    public bool completed;
    public bool relativeToHolecenter = true;
    public Vector3[] coinPositions;

    public SpacerPosition spacer = new SpacerPosition();

    public float pitchSound = 1;

    public CoinCollected CollectedDelegate;
    public CoinCollected OneLeftDelegate;
    public CoinCollected ChainCompletedDelegate;
    public CoinCollected FirstCollected;
    public ChainEvent FinishedEvent;

    public Chain(ChainManager manager){
        this.manager = manager;
        this.coins = new CoinChainBehaviour[100];
        spacer.debug = true;
    }

    public static float spawnDelayTime = 0.06f;
    //-----------------------------

    public bool Finished {
        get {
            return finished;
        }
    }
    //-----------------------------

    public int AddedCant {
        get {
            return addedCant;
        }
    }
    //-----------------------------

    void OnCollected(CoinChainBehaviour coin){
        if(CollectedDelegate != null){
            CollectedDelegate(this, coin);            
        }
    }
    //-----------------------------

    void OnOneLeft(CoinChainBehaviour coin){
        if(OneLeftDelegate != null){
            OneLeftDelegate(this, coin);            
        }
    }
    //-----------------------------

    void OnChainCompleted(CoinChainBehaviour coin){
        if(ChainCompletedDelegate != null){
            ChainCompletedDelegate(this, coin);            
        }
    }
    //-----------------------------

    void OnFirstCollected(CoinChainBehaviour coin){
        if(FirstCollected != null){
            FirstCollected(this, coin);
        }
    }
    //-----------------------------

    void OnFinished(){
        if(FinishedEvent != null){
            FinishedEvent(this);
        }
    }
    //-----------------------------

    public static Vector3[] CreateDebugPos(){
        // Radius grows by 3 and angle by 20 per point at a fixed y of 90, and Mathf.Sin reads the
        // angle in radians: point 0 sits at x 0, and point 1 gets x = sin(20) * 3, about 2.74.
        Vector3[] pos = new Vector3[16];
        int angle = 0;
        int radi = 0;
		for (int i = 0; i < pos.Length; ++i) {
            pos[i].x = Mathf.Sin(angle) * radi;
            pos[i].y = 90;
            radi += 3;
            angle += 20;
		}
        return pos;
    }


    public void SetPositions(Vector3[] positions){
        coinPositions = positions;
    }
    //-----------------------------

    public void Start(){
        // Must run after SetPositions, since maxCoins drives the checks in Collected and OneToAdd.
        maxCoins = coinPositions.Length;
    }
    //-----------------------------
    int ti;
    public Vector3 GetNextPosition(){
        // Indexed by the count added so far, so it is valid only while addedCant is below
        // coinPositions.Length.
        return coinPositions[addedCant];
    }

    //-----------------------------

    public void AddCoin(CoinChainBehaviour coin){
        //add coins in the chain   
        if(last >= maxCoins){
            Debug.LogError("cant add coin, last: " + last + "  max: " + maxCoins);
        }
        coins[last] = coin;

        //helpers to destroy the chain after it has been collected
        coin.indexChain = last;
        // indexChain is the coin's current slot and changes when ReleaseCoin swaps;
        // indexChainDestroy keeps the order of addition.
        coin.indexChainDestroy = lastExplode;
        last ++;
        lastExplode ++;

        addedCant++;

        // A coin that joins an already finished chain is told at once, matching the coins notified
        // in ForceFinish.
        if(finished){
            coin.ChainFinished();
        }
    }
    //-----------------------------

    public void ReleaseCoin(CoinChainBehaviour coin){
        // Swap-remove: with last 3 and the coin in slot 0 released, the coin from slot 2 moves to
        // slot 0 and is renumbered, and the released coin is parked at slot 2, just past the live
        // range.
        ti = coin.indexChain;
        last --;
        coins[ti] = coins[last];
        coins[ti].indexChain = ti;
        coins[last] = coin;
    }

    //-----------------------------
    public bool OneToAdd(){
        // For example, true when 15 of 16 coins have been added.
        if(addedCant == maxCoins - 1){
            return true;
        }
        return false;
    }
    //-----------------------------

    public void Start(HoleMapColumn column){
        // Resets the counters so the object can serve a new column; coinPositions and maxCoins are
        // kept.
        this.column = column;
        last = 0;
        lastExplode = 0;
        addedCant = 0;
        collectedCant = 0;
        this.finished = false;
        this.completed = false;

    }
    //-----------------------------
    public void ForceFinish(){
        // Repeat calls return here, so the coins, the manager and FinishedEvent are notified once.
        if(this.finished){
            return;
        }
        this.finished = true;

        for(int i = 0; i < last; ++i){
            coins[i].ChainFinished();
        }

        manager.ReleaseChain(this);

        OnFinished();
    }
    //-----------------------------

    public void Collected(CoinChainBehaviour coin){
        collectedCant++;

        // With maxCoins 5, the 4th pickup raises OneLeftDelegate, the 5th completes the chain, and
        // pickups 1 to 3 raise CollectedDelegate; with maxCoins 1 the first pickup completes the
        // chain.
        if(collectedCant == maxCoins - 1){
            OnOneLeft(coin);
        }

        else if(collectedCant == maxCoins){

            completed = true;
            for (int i = 0; i < last; ++i){
                coins[i].ChainCompleted();
            }
            // The manager gets the chain back before the completion callback runs.
            manager.ReleaseChain(this);
            OnChainCompleted(coin);
        }else {
            OnCollected(coin);
        }
    }

    public void StartFirst(CoinChainBehaviour coin){
        OnFirstCollected(coin);        
    }
    
    //-----------------------------


    public void CallExplode(){ 
        for(int i = 0; i < last; ++i){
            coins[i].Explode();
        }
            
    }
}
