/*
 * Abstract event whose optional endGameEvent is started when it ends.
 */
using UnityEngine;

public abstract class GameCustomEvent : GameEventBase
{
    public GameEventBase endGameEvent;

    public GameCustomEvent(GameEventController eventController)
        :base(eventController)
    { }
}
