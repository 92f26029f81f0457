/*
 * Holds the tuning values one game event applies when its score is reached: chances and step
 * counts for middle and border coins, blocking chance and steps, speed limits and an attack
 * switch. Each value sits beside a _dirty flag that marks it as set, and ToString prints only the
 * flagged ones, so a logged event shows just what it defines. Update and StartEvent do nothing
 * here; the controller starts these events on the spot and never keeps one as its current event.
 */
using UnityEngine;
using System;

//Evento de juego
public class GameEvent : GameEventBase
{
    public float middleCoinChance;
    public bool middleCoinChance_dirty;
    public float middleCoinSteps;
    public bool middleCoinSteps_dirty;
    public bool middleCoinUseSinFunction;
    public bool middleCoinUseSinFunction_dirty;

    public float borderCoinChance;
    public bool borderCoinChance_dirty;
    public float borderCoinSteps;
    public bool borderCoinSteps_dirty;
    public float borderCoinBorderOffset;
    public bool borderCoinBorderOffset_dirty;

    public int blockingSteps;
    public bool blockingSteps_dirty;
    public float blockingChance;
    public bool blockingChance_dirty;

    public float maxSpeed;
    public bool maxSpeed_dirty;
    public float speedPerSecond;
    public bool speedPerSecond_dirty;

    public bool attackActive;
    public bool attackActive_dirty;

    public GameEvent(GameEventController eventController)
        : base(eventController)
    { }

    public override void Update() { }
    public override void StartEvent() { }

    /// <summary>
    /// Builds the text by reformatting the growing string once per flagged field, one "name: value"
    /// line each, after the runtime type name; e.g. with only score_dirty and maxSpeed_dirty set,
    /// score 100 and maxSpeed 8 give "GameEvent\nscore: 100\nmaxSpeed: 8\n".
    /// </summary>
    public override string ToString()
    {
        string info = String.Format("{0}\n", this.GetType().ToString());

        // score_dirty is inherited from GameEventBase, so the score line comes first whenever it
        // is flagged.
        if (this.score_dirty)
            info = String.Format("{0}score: {1}\n", info, this.score);
        if (this.middleCoinChance_dirty)
            info = String.Format("{0}middleCoinChance: {1}\n", info, this.middleCoinChance);
        if (this.middleCoinSteps_dirty)
            info = String.Format("{0}middleCoinSteps: {1}\n", info, this.middleCoinSteps);
        if (this.middleCoinUseSinFunction_dirty)
            info = String.Format("{0}middleCoinUseSinFunction: {1}\n", info, this.middleCoinUseSinFunction);

        if (this.borderCoinChance_dirty)
            info = String.Format("{0}borderCoinChance: {1}\n", info, this.borderCoinChance);
        if (this.borderCoinSteps_dirty)
            info = String.Format("{0}borderCoinSteps: {1}\n", info, this.borderCoinSteps);
        if (this.borderCoinBorderOffset_dirty)
            info = String.Format("{0}borderCoinBorderOffset: {1}\n", info, this.borderCoinBorderOffset);

        if (this.blockingSteps_dirty)
            info = String.Format("{0}blockingSteps: {1}\n", info, this.blockingSteps);
        if (this.blockingChance_dirty)
            info = String.Format("{0}blockingChance: {1}\n", info, this.blockingChance);
        
        if (this.maxSpeed_dirty)
            info = String.Format("{0}maxSpeed: {1}\n", info, this.maxSpeed);
        if (this.speedPerSecond_dirty)
            info = String.Format("{0}speedPerSecond: {1}\n", info, this.speedPerSecond);

        if (this.attackActive_dirty)
            info = String.Format("{0}attackActive: {1}\n", info, this.attackActive);

        return info;
    }
}
