/*
 * Loads the game's event list from a text asset, sorts it by score, and starts each event once the
 * player's score reaches it. A GameEventParser fills eventsList, and geIndex marks the first event
 * not yet reached, so each listed event is visited once. Plain GameEvents start immediately, while
 * other events take a single currentEvent slot that Actualize updates each call until the event
 * calls EndEvent, which lands in EndGameEvent and may start a chained follow-up.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEventController : MonoBehaviour
{
    [HideInInspector]
    public DragonController dragon;
    public TextAsset gameEventsDef;
    
    private GameEventParser parser;
    private int geIndex;          //game event List iterator

    //Current Game Event Attributes
    //-----------------------------
    GameEvent defaultGameEvent;
    GameEventBase currentEvent;

    private void Awake()
    {
        // The default event is built and started before the list is parsed.
        StartDefault();

        geIndex = 0;
        parser = new GameEventParser();
        parser.controller = this;
        parser.Start(gameEventsDef);
        // Ascending by score so Actualize can stop at the first event above the current score;
        // List.Sort is not stable, so events with equal scores may start in any order among
        // themselves.
        parser.eventsList.Sort(SortFunc);
    }

    private void TraceList()
    {
        // Logs each event through its ToString, which for a GameEvent lists only its flagged
        // fields.
        foreach (GameEventBase eve in parser.eventsList)
        {
            Debug.Log(eve);
        }
    }

    public void SetDependencies()
    {
        dragon = GameDependencies.dragon;
    }

    private void Start()
    {
        // Taken in Start, after the scene objects' Awake calls, rather than in Awake.
        SetDependencies();
    }

    private int SortFunc(GameEventBase ge1, GameEventBase ge2)
    {
        // Orders by start score ascending, so an event left at the default -1 sorts first.
        return ge1.score.CompareTo(ge2.score);
    }

    private void StartDefault()
    {
        // The default event keeps score -1 and is never added to eventsList; only its coin and
        // blocking settings are flagged, while speed and attack stay unset.
        defaultGameEvent = new GameEvent(this);
        defaultGameEvent.middleCoinChance = 0;
        defaultGameEvent.middleCoinChance_dirty = true;
        defaultGameEvent.middleCoinSteps = 1;
        defaultGameEvent.middleCoinSteps_dirty = true;
        defaultGameEvent.middleCoinUseSinFunction = false;
        defaultGameEvent.middleCoinUseSinFunction_dirty = true;
        defaultGameEvent.borderCoinChance = 0;
        defaultGameEvent.borderCoinChance_dirty = true;
        defaultGameEvent.borderCoinSteps = 1;
        defaultGameEvent.borderCoinSteps_dirty = true;
        defaultGameEvent.borderCoinBorderOffset = 0;
        defaultGameEvent.borderCoinBorderOffset_dirty = true;
        defaultGameEvent.blockingSteps = 1;
        defaultGameEvent.blockingSteps_dirty = true;
        defaultGameEvent.blockingChance = 0;
        defaultGameEvent.blockingChance_dirty = true;

        defaultGameEvent.StartEvent();
    }

    public void Actualize()
    {
        // Handles every event reached since the last call in one pass; e.g. with scores 0, 100 and
        // 250 and a current score of 260, all three are processed before the loop stops.
        while (geIndex < parser.eventsList.Count && parser.eventsList[geIndex].score <= Score.instance.score)
        {
            if (parser.eventsList[geIndex] is GameEvent)
            {
                parser.eventsList[geIndex].StartEvent();
            }
            else
            {
                // Only one non-GameEvent runs at a time; one reached while another is running is
                // logged and skipped for good, because geIndex still advances past it.
                if (currentEvent != null)
                {
                    Debug.LogWarning("ERROR: " + currentEvent + " executing");
                }
                else
                {
                    currentEvent = parser.eventsList[geIndex];
                    // started is set before StartEvent, so the event already reads as started
                    // during its own start.
                    currentEvent.started = true;
                    currentEvent.StartEvent();
                }
            }

            geIndex++;
        }

        // Runs on every call, including the one in which the event has just started.
        if (currentEvent != null)
        {
            currentEvent.Update();
        }
    }

    public void EndGameEvent(GameEventBase gameEvent)
    {
        // An event that never held the slot, such as a follow-up GameEvent, leaves currentEvent
        // untouched.
        if (currentEvent == gameEvent)
            currentEvent = null;

        // A custom follow-up becomes the current event, as in Actualize, so it is updated and its
        // own end frees the slot.
        if (gameEvent is GameCustomEvent && (gameEvent as GameCustomEvent).endGameEvent != null)
        {
            GameEventBase next = (gameEvent as GameCustomEvent).endGameEvent;
            if (next is GameCustomEvent)
            {
                currentEvent = next;
                next.started = true;
            }
            next.StartEvent();
        }

        gameEvent.started = false;
    }
}
