/*
 * Runs the end-of-run tally: it counts up the game score, the upgrade bonus, distance, their
 * total, stars earned from points, stars grabbed and goal stars, then the star total with a rating
 * message. SetScore reads Score.instance, works out the bonus percentage and run time, and arms
 * Update, which advances one ScoreState per finished count-up, each driven by curve.Evaluate on a
 * timer reset to 0 per stage. Tap first hurries the remaining stages, then asks to leave. The
 * Accrue stage adds stars to the Economy and saves them; after that a tap writes the total back to
 * Score, reports metrics and sends targetMethod to target.
 */
using UnityEngine;
using System.Text;

public class ScoreScreen : MonoBehaviour
{
    //variables on inspector
    //-------------------------------------------------------------
    public AnimationCurve curve;

    //variables on Awake or Init
    //-------------------------------------------------------------

    //variables on run
    //-------------------------------------------------------------

    private float time;

    /// <summary>
    /// In-between values shown on the labels while each stage counts up.
    /// </summary>
    private float gameScore;
    private float gameBonus;
    private float gameDistance;
    private float gameTotal;
    private float gameStarsGrabbed;
    private float gameStarsGoals;
    private float gameStarsScored;
    private float gameTotalStars;

    private float interpolated;

    /// <summary>
    /// Gate for Update: set in SetScore and cleared in OnDisable, so a re-enabled screen stays idle
    /// until SetScore runs again.
    /// </summary>
    bool scoreSet = false;

    public UILabel labelTime;
    public UILabel labelScore;
    public UILabel labelBonus;
    public UILabel labelDistance;
    public UILabel labelTotal;
    public UILabel labelStarsScored;
    public UILabel labelStarsGrabbed;
    public UILabel labelStarsGoals;
    public UILabel labelTotalStars;
    public UILabel labelExtra;

    [HideInInspector]
    public int score;           //puntos del puntaje del juego
    [HideInInspector]
    public int bonus;           //puntos del bonus en el puntaje
    [HideInInspector]
    public int bonusPercent;    //en qué porciento se incrementa el puntaje
    [HideInInspector]
    public int distance;        //puntos de la distancia recorrida
    [HideInInspector]
    public int starsGrabbed;    //cantidad de estrellas propias que el pato agarró
    [HideInInspector]
    public int starsGoals;      //cantidad de estrellas del tipo "stars" que habìa q estirar o solit en el juego
    [HideInInspector]
    public int starsScored;     //cantidad de estrellas que sumó por el puntaje
    [HideInInspector]
    public int total;           //puntos totales: suma todos los anteriores
    [HideInInspector]
    public int totalStars;      //cantidad de estrellas totales

    public GameObject target;       //el receptor de la llamada a finalizar
    public string targetMethod;     //método de fin de la pantalla actual

    private float timeTotal;        //tiempo total
    /// <summary>
    /// Last counting sound started, kept so Tap can release it.
    /// </summary>
    SoundDef soundCount = null;     //sonido de cuenta
    /// <summary>
    /// Set by Tap and by Accrue; pins each stage's timer and silences further counting sounds.
    /// </summary>
    bool hurry = false;
    /// <summary>
    /// Set by a tap made while already hurried; the Ended stage acts on it.
    /// </summary>
    bool goToHighScore = false;

    /// <summary>
    /// Points needed per star; e.g. a total of 1500 gives (int)(1500 / 377) = 3 stars.
    /// </summary>
    public float starsFromPoints = 377;

    private enum ScoreState
    {
        None,
        Points,
        Bonus,
        Distance,
        Total,
        StarsScored,
        StarsGrabbed,
        StarsGoals,
        StarsTotal,
        Accrue,
        Ended
    }
    /// <summary>
    /// Stages run in declaration order from Points to Ended; None is set only after leaving and
    /// matches no case, so Update then does nothing.
    /// </summary>
    private ScoreState state;

    private string extra;

    private string prevExtra;

    /// <summary>
    /// Pitch for the next rating-change sound, raised by 0.2 after each change.
    /// </summary>
    private float totalPitch = 1.0f;

//-------------------------------------------------------------
    void Awake()
    {
    }

//-------------------------------------------------------------
    void Start()
    {
        // Same label reset as ResetScoreLabels, done once at Start.
        labelScore.text = "0";
        labelBonus.text = "0";
        labelDistance.text = "0";
        labelTotal.text = "0";
        labelTotalStars.text = "0";
        labelExtra.text = "";
        labelStarsGrabbed.text = "0";
        labelStarsScored.text = "0";
        labelStarsGoals.text = "0";
    }

    //-------------------------------------------------------------
    void OnDisable()
    {
        //hace un reset a la bandera, por tal de limpiar la pantalla
        scoreSet = false;
    }

    public void ResetScoreLabels()
    {
        // Zeroes every counter label and clears the rating message without arming Update;
        // labelTime keeps its text.
        labelScore.text = "0";
        labelBonus.text = "0";
        labelDistance.text = "0";
        labelTotal.text = "0";
        labelTotalStars.text = "0";
        labelExtra.text = "";
        labelStarsGrabbed.text = "0";
        labelStarsScored.text = "0";
        labelStarsGoals.text = "0";
    }

    public void SetScore()
    {
        labelScore.text = "0";
        labelBonus.text = "0";
        labelDistance.text = "0";
        labelTotal.text = "0";
        labelTotalStars.text = "0";
        labelExtra.text = "";
        labelStarsGrabbed.text = "0";
        labelStarsScored.text = "0";
        labelStarsGoals.text = "0";

        scoreSet = true;

        // timeTotal stays 0 in the editor when Score.instance is missing.
        timeTotal = 0;

        if (Application.isEditor)
        {
            if (Score.instance != null)
            {
                score = Score.instance.score;
                distance = (int)Score.instance.distance;
                timeTotal = Time.time - Score.instance.timeStart;  
                starsGrabbed = Score.instance.gameStars;
                starsGoals = Score.instance.goalsStars;
            }
        }
        else
        {
            score = Score.instance.score;
            distance = (int)Score.instance.distance;
            timeTotal = Time.time - Score.instance.timeStart;
            starsGrabbed = Score.instance.gameStars;
            starsGoals = Score.instance.goalsStars;
        }

        // The bonus percent comes from the upgradeScoreBonus catalog item: level 0 means none,
        // otherwise values[level - 1], e.g. level 2 reads values[1]. Without Progress.instance the
        // previous bonusPercent is kept.
        if (Progress.instance != null)
        {
            Item item = Catalog.instance.Search("upgradeScoreBonus");

            if (item.level == 0)
                bonusPercent = 0;
            else
                bonusPercent = (int)item.values[item.level - 1];
        }

 
        time = 0;
        total = 0;
        starsScored = 0;
        labelScore.text = "0";
        // NGUI colour markup gives the percentage its own colour, closed by [-].
        labelBonus.text = "0 " + "[49dbd5]" + "(" + bonusPercent + "%)[-]";
        labelDistance.text = "0";
        labelTotal.text = "0";
        labelTotalStars.text = "0";
        labelExtra.text = "";

        //Time
        int secondsTotal = (int)timeTotal % 60;
        // Run time as hh:mm:ss, with the int cast applied before %, so seconds are whole; e.g.
        // 3725.4 s gives hours 1, minutes 62 % 60 = 2 and seconds 3725 % 60 = 5, shown as
        // 01:02:05. Hours do not wrap.
        int minutesTotal = Mathf.FloorToInt(timeTotal / 60F) % 60;
        int hoursTotal = Mathf.FloorToInt(timeTotal / 3600F);
        var sbTime = new StringBuilder();
        sbTime.Length = 0;
        sbTime.AppendFormat("{0:D2}", hoursTotal);
        sbTime.Append(':');
        sbTime.AppendFormat("{0:D2}", minutesTotal);
        sbTime.Append(':');
        sbTime.AppendFormat("{0:D2}", secondsTotal);
        labelTime.text = Localizator.instance.Apply("scoreTime") + " ([ffff00]" + sbTime.ToString() + "[-])";

        state = ScoreState.Points;

        hurry = false;
        goToHighScore = false;

        
        soundCount = null;
        // The counting sound starts only when the first stage has something to count; hurry was
        // cleared just above, so the inner check passes here.
        if (score > 0)
        {
            if (!hurry)
                soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
        }

        extra = string.Empty;
        prevExtra = string.Empty;

        totalPitch = 1.0f;
    }

    public void Tap()
    {
        // The first tap hurries and stops the counting sound when it holds a source (index != -1);
        // any later tap, or the first one after the tally ends, asks to leave.
        if (!hurry)
        {
            hurry = true;
            if ((soundCount != null) && (soundCount.index != -1))
                AudioListenerController.instance.ReleaseSource(soundCount);  
        }
        else
        {
            goToHighScore = true;
        }
    }

    //-------------------------------------------------------------
    void Update()
    {
        if (!scoreSet)
            return;

        // Hurrying pins each stage's timer at 1, so every stage jumps to the curve's value at time
        // 1 and, when that exceeds 0.98, ends within a frame.
        if (hurry && state != ScoreState.Ended)
        {
            time = 1;
        }

        switch (state)
        {
            case ScoreState.Points:

                // A zero score skips the count and leaves total at the 0 set in SetScore.
                if (score == 0)
                {
                    state = ScoreState.Bonus;
                    // Each transition starts the counting sound only if the next stage has a
                    // non-zero amount to count and the tally is not hurried.
                    if ((bonusPercent > 0) && (score > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                    break;
                }

                interpolated = curve.Evaluate(time);
                gameScore = interpolated * score;
                labelScore.text = "" + (int)gameScore;

                if (!hurry)
                    time += Time.deltaTime;

                if (interpolated > 0.98f)
                {
                    state = ScoreState.Bonus;
                    labelScore.text = "" + score;
                    // The running total starts here from the score; the later stages add bonus and
                    // distance to it.
                    total = score;
                    time = 0;

                    if ((bonusPercent > 0) && (score > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                }
                break;

            case ScoreState.Bonus:

                // There is no bonus to show without a score or an upgrade; labelBonus keeps its
                // zero text with the percentage.
                if ((score == 0) || (bonusPercent == 0))
                {
                    state = ScoreState.Distance;
                    if ((distance > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                    break;
                }

                interpolated = curve.Evaluate(time);
                // Dividing by 100f applies the percentage in floats; e.g. score 1000 with 20%
                // counts up to 200.
                gameBonus = (interpolated * (score * bonusPercent / 100f));
                labelBonus.text = "" + (int)gameBonus + " " + "[49dbd5]" + "(" + bonusPercent + "%)[-]";

                if (!hurry)
                    time += Time.deltaTime;

                if (interpolated > 0.98f)
                {
                    state = ScoreState.Distance;
                    // Truncated to int before it is added to total, e.g. 1234 at 15% gives 185.1,
                    // so 185.
                    bonus = (int)(score * bonusPercent / 100f);
                    labelBonus.text = "" + bonus + " " + "[49dbd5]" + "(" + bonusPercent + "%)[-]";
                    total += bonus;
                    time = 0;

                    if ((distance > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                }
                break;

            case ScoreState.Distance:
                
                if (distance == 0)
                {
                    state = ScoreState.Total;
                    if ((total > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                    break;
                }

                interpolated = curve.Evaluate(time);
                gameDistance = interpolated * distance;
                labelDistance.text = "" + (int)gameDistance;

                if (!hurry)
                    time += Time.deltaTime;

                if (interpolated > 0.98f)
                {
                    state = ScoreState.Total;
                    labelDistance.text = "" + distance;
                    // Distance adds one point per unit, e.g. score 1000, bonus 200 and distance
                    // 300 make a total of 1500.
                    total += distance;
                    time = 0;

                    if ((total > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                }
                break;

            case ScoreState.Total:
              
                // With a total of 0 the total count-up is skipped.
                if (total == 0)
                {
                    state = ScoreState.StarsScored;
                    if ((total > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                    break;
                }

                interpolated = curve.Evaluate(time);
                gameTotal = interpolated * total;
                labelTotal.text = "" + (int)gameTotal;

                if (!hurry)
                    time += Time.deltaTime;

                if (interpolated > 0.98f)
                {
                    state = ScoreState.StarsScored;
                    labelTotal.text = "" + total;
                    time = 0;

                    if ((total > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                }
                break;

            case ScoreState.StarsScored:
                
                // Stars from points are skipped when total is 0, leaving starsScored at the 0 set
                // in SetScore.
                if (total == 0)
                {
                    state = ScoreState.StarsGrabbed;
                    if ((starsGrabbed > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                    break;
                }

                interpolated = curve.Evaluate(time);
                // Counts up to total / starsFromPoints as a float; the truncated figure is fixed
                // once the stage finishes.
                gameStarsScored = interpolated * total / starsFromPoints;
                labelStarsScored.text = "" + (int)gameStarsScored;

                if (!hurry)
                    time += Time.deltaTime;

                if (interpolated > 0.98f)
                {
                    state = ScoreState.StarsGrabbed;
                    starsScored = (int)(total / starsFromPoints); ;
                    labelStarsScored.text = "" + starsScored;
                    time = 0;

                    if ((starsGrabbed > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                }
                break;

            case ScoreState.StarsGrabbed:
                
                // totalStars is also computed when StarsGoals ends, so it is ready for StarsTotal
                // even when this stage is skipped.
                if( starsGrabbed == 0)
                {
                    state = ScoreState.StarsGoals;
                    if ((starsGoals > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                    break;
                }

                interpolated = curve.Evaluate(time);
                gameStarsGrabbed = interpolated * starsGrabbed;
                labelStarsGrabbed.text = "" + (int)gameStarsGrabbed;

                if (!hurry)
                    time += Time.deltaTime;

                if (interpolated > 0.98f)
                {
                    state = ScoreState.StarsGoals;
                    labelStarsGrabbed.text = "" + starsGrabbed;
                    time = 0;
                    totalStars = starsGoals + starsGrabbed + starsScored;

                    if ((starsGoals > 0))
                    {
                        if (!hurry)
                            soundCount = AudioListenerController.instance.PlaySound(GameSounds.count, false);
                    }
                }
                break;

            case ScoreState.StarsGoals:
              
                if (starsGoals == 0)
                {
                    state = ScoreState.StarsTotal;
                    totalStars = starsGoals + starsGrabbed + starsScored;
                    break;
                }

                interpolated = curve.Evaluate(time);
                gameStarsGoals = interpolated * starsGoals;
                labelStarsGoals.text = "" + (int)gameStarsGoals;

                if (!hurry)
                    time += Time.deltaTime;

                if (interpolated > 0.98f)
                {
                    state = ScoreState.StarsTotal;
                    labelStarsGoals.text = "" + starsGoals;
                    time = 0;
                    totalStars = starsGoals + starsGrabbed + starsScored;
                }
                break;

            case ScoreState.StarsTotal:

                // StarsTotal has no zero shortcut; with totalStars 0 it still runs its count-up
                // and plays the hard-cash sound.
                interpolated = curve.Evaluate(time);
                gameTotalStars = interpolated * totalStars;

                // prevExtra holds the message from before this frame, so a change means the count
                // crossed a rating threshold; e.g. counting to 80 enters Nice, Good, Great and
                // Excellent, four sounds at pitch 1.0, 1.2, 1.4 and 1.6.
                prevExtra = extra;
                GetExtra(gameTotalStars, ref extra);
                if (prevExtra != extra)
                {
                    // When hurried the sound is skipped, but the pitch still rises.
                    if (!hurry)
                        AudioListenerController.instance.PlaySound(GameSounds.bonus_picked, false).source.pitch = totalPitch;
                    totalPitch += 0.2f;
                }
                labelExtra.text = extra;

                labelTotalStars.text = "" + (int)gameTotalStars;

                if (!hurry)
                    time += Time.deltaTime;

                if (interpolated > 0.98f)
                {
                    state = ScoreState.Accrue;
                    // The final message is taken from the exact totalStars rather than the last
                    // curve value.
                    prevExtra = extra;
                    GetExtra(totalStars, ref extra);
                    AudioListenerController.instance.PlaySound(GameSounds.hard_cash_item, false);
                    labelExtra.text = extra;
                    labelTotalStars.text = "" + totalStars;
                }
                break;

            case ScoreState.Accrue:
                // Runs for exactly one frame: adds totalStars minus starsGoals, that is grabbed
                // plus scored stars, to the "stars" economy entry and saves the new balance as
                // text through Saver.
                state = ScoreState.Ended;
                int index = Economy.instance.GetIndexByName("stars");
                Economy.instance.Change(index, totalStars - starsGoals);
                float val;
                // Saving happens only when Economy.Get reports a value for the index.
                if (Economy.instance.Get(index, out val))
                {
                    Saver saver = Saver.GetInstance();
                    saver.Put("stars", ((int)val).ToString());
                    saver.Save();
                }

                time = 0;
                // With hurry set, the next Tap goes straight to goToHighScore.
                hurry = true;          
                break;

            case ScoreState.Ended:

                if (goToHighScore)
                {
                    // Moving to None stops the switch from matching again, so the message is sent
                    // only once.
                    state = ScoreState.None;

                    if (Application.isEditor)
                    {
                        if (Score.instance != null)
                        {
                            // scoreTotal is the value the high-score screen reads in its SetScore.
                            Score.instance.scoreTotal = total;
                        }
                    }
                    else
                    {
                        Score.instance.scoreTotal = total;
                    }

                    //metrics
                    Metrics.PlaySessionEnd(total, distance, totalStars, timeTotal);

                    // SendMessage calls targetMethod by name on the components of target.
                    target.SendMessage(targetMethod);
                }
                break;
        }
    }

    private void GetExtra(float val, ref string extra)
    {
        // Picks the rating by the strictly-greater thresholds 100, 70, 50, 30 and 0, so exactly 70
        // gives Great; for 0 or less extra is left unchanged and stays empty at the start. The ref
        // parameter shares the field's name and, as called, updates the field itself.
        if (val > 100)
        {
            extra = Localizator.instance.Apply("scoreMessageAwesome"); 
        }
        else if (val > 70)
        {
            extra = Localizator.instance.Apply("scoreMessageExcellent"); 
        }
        else if (val > 50)
        {
            extra = Localizator.instance.Apply("scoreMessageGreat"); 
        }
        else if (val > 30)
        {
            extra = Localizator.instance.Apply("scoreMessageGood"); 
        }
        else if (val > 0)
        {
            extra = Localizator.instance.Apply("scoreMessageNice"); 
        }
    }
}
