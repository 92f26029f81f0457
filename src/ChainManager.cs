/*
 * Keeps a fixed pool of two Chain objects, hands them out in turn through StartChain, and marks a
 * chain free again by setting its index back to -1. Each pooled chain's events are relayed through
 * this manager's public delegates, so a listener subscribes here once instead of on every chain.
 * Spacer updates and gizmo drawing are forwarded to every pooled chain, whether it is in use or
 * not.
 */
using UnityEngine;

public class ChainManager
{
    Chain chain;
    /// <summary>
    /// Index -1 marks a free chain; a chain in use holds its own slot number.
    /// </summary>
    Chain[] chains = new Chain[2];
    public int last;
    int index;
    
    public TimerController<TimerCoinChain> tController;

    public CoinCollected CollectedDelegate;
    public CoinCollected OneLeftDelegate;
    public CoinCollected ChainCompletedDelegate;
    public CoinCollected FirstCollectedDelegate;

    public ChainEvent FinishedChain;

    public ChainManager()
    {
        for (int i = 0; i < chains.Length; i++)
        {
            // Handlers are attached once per chain here and stay for the manager's lifetime, so
            // reusing a chain needs no resubscription.
            chains[i] = new Chain(this);
            chains[i].index = -1;
            chains[i].OneLeftDelegate += OneLeft;
            chains[i].ChainCompletedDelegate += ChainCompleted;
            chains[i].CollectedDelegate += Collected;
            chains[i].FirstCollected += FirstCollected;
            chains[i].FinishedEvent += ChainFinished;
        }

        tController = new TimerController<TimerCoinChain>(100);
    }

    void OnCollected(Chain chain, CoinChainBehaviour coin)
    {
        if(CollectedDelegate != null) 
        {
            CollectedDelegate(chain, coin);
        }
    }

    void OnOneLeft(Chain chain, CoinChainBehaviour coin)
    {
        if(OneLeftDelegate != null) 
        {
            OneLeftDelegate(chain,coin);
        }
    }

    void OnChainCompleted(Chain chain, CoinChainBehaviour coin)
    {
        if(ChainCompletedDelegate != null) 
        {
            ChainCompletedDelegate(chain, coin);
        }
    }

    void OnFirstCollected(Chain chain, CoinChainBehaviour coin)
    {
        if(FirstCollectedDelegate != null) 
        {
            FirstCollectedDelegate(chain, coin);
        }
    }

    void OnFinishedChain(Chain chain)
    {
        if(FinishedChain != null)
        {
            FinishedChain(chain);
        }
    }

    void Collected(Chain chain, CoinChainBehaviour coin)
    {
        OnCollected(chain, coin);
    }

    void OneLeft(Chain chain, CoinChainBehaviour coin)
    {
        OnOneLeft(chain, coin);
    }

    void ChainCompleted(Chain chain, CoinChainBehaviour coin)
    {
        OnChainCompleted(chain, coin);
    }

    void FirstCollected(Chain chain, CoinChainBehaviour coin)
    {
        OnFirstCollected(chain, coin);
    }

    void ChainFinished(Chain chain)
    {
        OnFinishedChain(chain);
    }

    /// <summary>
    /// Slots are taken in turn: after two starts last is 2, which wraps to 0 and reuses chains[0];
    /// if that chain still has a slot index, an error is logged and the chain is restarted
    /// regardless.
    /// </summary>
    public Chain StartChain(HoleMapColumn column)
    {
        if(last >= chains.Length)
        {
            last = 0;
        }

        chain = chains[last];
        if(chain.index != -1)
        {
            Debug.LogError("chain is taken... add more to the pool");    
        }
        chains[last].index = last;
        last++;

        chain.Start(column);

        return chain;
    }

    /// <summary>
    /// Only clears the slot marker; the chain object itself is left as it is.
    /// </summary>
    public void ReleaseChain(Chain chain)
    {
        chain.index = -1;
    }

    public void ReleaseAll()
    {
        for (int i = 0; i < chains.Length; i++)
        {
            chains[i].index = -1;
        }
    }

    /// <summary>
    /// Applies to every pooled chain, including free ones.
    /// </summary>
    public void ActualizeSpacers(float deltay)
    {
        for (int i = 0; i < chains.Length; i++)
        {
            chains[i].spacer.Actualize(deltay);
        }
    }

    public void OnDrawGizmos()
    {
        for (int i = 0; i < chains.Length; i++)
        {
            chains[i].spacer.OnDrawGizmos();
        }
    }
}
