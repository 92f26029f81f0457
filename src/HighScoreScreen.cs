/*
 * Shows the end-of-run total counting up, then lets the player enter a name if that total makes
 * the high-score table. CreateLines builds one row per HighScore slot at Awake; SetScore must then
 * be called to read Score.instance.scoreTotal, fill the rows and arm Update, which stays idle
 * until then and again after the object is disabled. Update runs a state machine from Showing
 * through Adding and Input to Ended via UpdateAndroid, opening the touch keyboard for the name and
 * saving the table once it is done.
 */
using UnityEngine;
using System;

public class HighScoreScreen : MonoBehaviour
{
    //variables on inspector
    //-------------------------------------------------------------
    public AnimationCurve curve;
    /// <summary>
    /// Vertical gap between rows in the layout that Update builds.
    /// </summary>
    public float lineSpace = 36.0f;
    public String defaultName = "Magic Bean";
    public UILabel label;
    public GameObject highScoreLine; //hay q instanciarlo y añadirlo a la tabla
    public Transform parent;

    //variables on Awake or Init
    //-------------------------------------------------------------
    [HideInInspector]
    public Transform[] transforms;

    [HideInInspector]
    public HighScoreLine[] lines;

    //variables on run
    //-------------------------------------------------------------

    private float time;

    /// <summary>
    /// Cleared after the first armed Update lays out the rows and never set back, so row positions
    /// are computed once per component.
    /// </summary>
    private bool first = true;
    private float gameScore;
    private int score;
    private float interpolated;

    private enum ScoreState
    {
        Showing,
        Adding,
        Input,
        Ended
    }
    private ScoreState state;

    TouchScreenKeyboard keyboard;

    /// <summary>
    /// Gate for Update: set by SetScore and cleared by OnDisable.
    /// </summary>
    bool scoreSet = false;

    /// <summary>
    /// Set by Restart and cleared by Update once 0.5 seconds of armed frames have passed.
    /// </summary>
    bool doneRestart = false;
    float doneRestartTime = 0;

    //-------------------------------------------------------------
    void Awake()
    {
        CreateLines();
    }

    //-------------------------------------------------------------
    void Start()
    {

    }

    //-------------------------------------------------------------
    void CreateLines()
    {
        // Both arrays are sized to HighScore.amount, and every later loop indexes rows by table
        // slot.
        transforms = new Transform[HighScore.amount];
        lines = new HighScoreLine[HighScore.amount];

        for (int i = 0; i < HighScore.amount; ++i)
        {
            //Instantiate and save components
            GameObject lineObject = (GameObject)Instantiate(highScoreLine);
            lines[i] = lineObject.GetComponent<HighScoreLine>();
            transforms[i] = lineObject.transform;
            transforms[i].parent = parent;
            // Changing parent keeps the world scale, which can leave an odd local scale, so it is
            // reset to 1 afterwards.
            transforms[i].localScale = new Vector3(1, 1, 1);
        }
    }

    //-------------------------------------------------------------
    void OnDisable()
    {
        scoreSet = false;
    }

    public void SetScore(bool noNewScore = false)
    {
        scoreSet = true;

        // In the editor the screen can run without a Score instance, leaving score at its previous
        // value; builds read it directly.
        if (Application.isEditor)
        {
            if (Score.instance != null)
            {
                score = Score.instance.scoreTotal;
            }
        }
        else
        {
            score = Score.instance.scoreTotal;
        }

        HighScore.CreateInstance();

        time = 0;

        // Rows show the stored table at once, before the new total is weighed against it.
        for (int i = 0; i < HighScore.amount; ++i)
        {
            lines[i].user.text = HighScore.instance.entries[i].name;
            lines[i].score.text = "" + HighScore.instance.entries[i].score;
        }

        // noNewScore skips both the count-up and the name entry and shows the localized prompt
        // instead.
        if (noNewScore)
        {
            label.text = Localizator.instance.Apply("TryToBeatThem");
            state = ScoreState.Ended;
        }
        else
        {
            state = ScoreState.Showing;
        }
    }

    public bool IsAdding()
    {
        // True while a table entry may still be pending: from the end of the count-up until the
        // typed name is confirmed.
        return ((state == ScoreState.Adding) || (state == ScoreState.Input));
    }

    //-------------------------------------------------------------
    void UpdateUnity()
    {
        // Same steps as UpdateAndroid.
        switch (state)
        {
            case ScoreState.Showing:
                interpolated = curve.Evaluate(time);
                gameScore = interpolated * score;
                label.text = "" + (int)gameScore;
                time += Time.deltaTime;
                if (interpolated > 0.98f)
                {
                    state = ScoreState.Adding;
                    gameScore = score;
                    label.text = "" + (int)gameScore;
                }
                break;

            case ScoreState.Adding:
                //comprueba si encaja en la lista
                if (HighScore.instance.CheckForAddition(score))
                {
                    keyboard = TouchScreenKeyboard.Open(Score.instance.lastName, TouchScreenKeyboardType.Default);
                    state = ScoreState.Input;
                }
                else
                {
                    state = ScoreState.Ended;
                }

                break;

            case ScoreState.Input:
                if (keyboard.done)
                {
                    Score.instance.lastName = keyboard.text;
                    HighScore.instance.Add(keyboard.text, score);
                    HighScore.instance.Save();
                    Repaint();
                    state = ScoreState.Ended;
                }

                break;
        }
    }

    //-------------------------------------------------------------
    void UpdateAndroid()
    {
        switch (state)
        {
            case ScoreState.Showing:
                // time starts at 0 in SetScore; the label shows the curve's value times the total,
                // truncated, e.g. a curve value of 0.5 with a total of 1500 shows 750.
                interpolated = curve.Evaluate(time);
                gameScore = interpolated * score;
                label.text = "" + (int)gameScore;
                time += Time.deltaTime;
                // Once over 0.98 the count snaps to the exact total, so the last shown value never
                // stops short of it.
                if (interpolated > 0.98f)
                {
                    state = ScoreState.Adding;
                    gameScore = score;
                    label.text = "" + (int)gameScore;
                }
                break;

            case ScoreState.Adding:
                //comprueba si encaja en la lista
                if (HighScore.instance.CheckForAddition(score))
                {
                    // Reached only when CheckForAddition accepts the total; the keyboard opens
                    // prefilled with the last name entered.
                    keyboard = TouchScreenKeyboard.Open(Score.instance.lastName, TouchScreenKeyboardType.Default);
                    state = ScoreState.Input;
                }
                else
                {
                    state = ScoreState.Ended;
                }

                break;

            case ScoreState.Input:
                // Polled each frame until the keyboard reports done; the text becomes the new
                // default name, the entry is added and saved, and the rows are redrawn.
                if (keyboard.done)
                {
                    Score.instance.lastName = keyboard.text;
                    HighScore.instance.Add(keyboard.text, score);
                    HighScore.instance.Save();
                    Repaint();
                    state = ScoreState.Ended;
                }

                break;
        }
    }

    //-------------------------------------------------------------
    void UpdateEditor()
    {
        // Same steps as UpdateAndroid.
        switch (state)
        {
            case ScoreState.Showing:
                interpolated = curve.Evaluate(time);
                gameScore = interpolated * score;
                label.text = "" + (int)gameScore;
                time += Time.deltaTime;
                if (interpolated > 0.98f)
                {
                    state = ScoreState.Adding;
                    gameScore = score;
                    label.text = "" + (int)gameScore;
                }
                break;

            case ScoreState.Adding:
                //comprueba si encaja en la lista
                if (HighScore.instance.CheckForAddition(score))
                {
                    keyboard = TouchScreenKeyboard.Open(Score.instance.lastName, TouchScreenKeyboardType.Default);
                    state = ScoreState.Input;
                }
                else
                {
                    state = ScoreState.Ended;
                }

                break;

            case ScoreState.Input:
                if (keyboard.done)
                {
                    Score.instance.lastName = keyboard.text;
                    HighScore.instance.Add(keyboard.text, score);
                    HighScore.instance.Save();
                    Repaint();
                    state = ScoreState.Ended;
                }

                break;
        }
    }

    //-------------------------------------------------------------
    void Update()
    {
        // Idle until SetScore arms the screen.
        if (!scoreSet)
            return;

        if (first)
        {
            for (int i = 0; i < HighScore.amount; ++i)
            {
                // Rows stack downward from 110 above Menu.menuDelta.y by lineSpace each, e.g. 110,
                // 74 and 38 with the default 36.
                transforms[i].position = new Vector3(0, Menu.menuDelta.y + (110 - lineSpace * i), -1);
            }
            first = false;
        }

        // Only UpdateAndroid drives the state machine here.
        UpdateAndroid();

        if (doneRestart)
        {
            // doneRestart clears itself after half a second, counted only while Update is armed.
            doneRestartTime += Time.deltaTime;
            if (doneRestartTime > 0.5f)
                doneRestart = false;
        }
    }

    public void Repaint()
    {
        for (int i = 0; i < HighScore.amount; ++i)
        {
            lines[i].user.text = HighScore.instance.entries[i].name;
            lines[i].score.text = "" + HighScore.instance.entries[i].score;
        }
    }

    public void Restart()
    {
        // Sets TimeScale.scale back to 1 and opens the half-second doneRestart window.
        TimeScale.scale = 1;
        doneRestart = true;
        doneRestartTime = 0;
    }

    public void Reset()
    {
        // Calls HighScore's Reset, saves the result and redraws the rows so the screen matches the
        // stored table.
        HighScore.instance.Reset();
        HighScore.instance.Save();
        Repaint();
    }
}
