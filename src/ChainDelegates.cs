/// <summary>
/// Callback types for chain events. Coin collection also passes the collected CoinChainBehaviour.
/// </summary>
public delegate void ChainEvent(Chain chain);
public delegate void CoinCollected(Chain chain, CoinChainBehaviour coin);
