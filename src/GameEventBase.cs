/*
 * Base of every game event: keeps the owning controller, a start score defaulting to -1 and a
 * started flag, and reports its own end.
 */
using UnityEngine;

public abstract class GameEventBase
{
    protected GameEventController controller;
    public bool started;
    public int score;
    public bool score_dirty;

    public abstract void Update();
    public abstract void StartEvent();

    public GameEventBase(GameEventController eventController)
    {
        controller = eventController;
        score = -1;
    }

    protected void EndEvent()
    {
        controller.EndGameEvent(this);
    }
}
