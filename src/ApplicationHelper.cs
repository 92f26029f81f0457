/*
 * Saves Progress and Saver state whenever the application quits or pauses, and brackets Metrics
 * sessions on quit and on focus changes. On resume it settles a pending fbPressed reward from the
 * Menu. On pause it opens the HUD pause unless the game is already paused. Every callback ends by
 * calling ReplayMusic when an AudioListenerController exists.
 */
using UnityEngine;

public class ApplicationHelper : MonoBehaviour
{
    public FBLikeButton fbLikeButton;
	void OnApplicationQuit()
	{
		Progress.GetInstance();
		Progress.instance.Save();
		Saver saver = Saver.GetInstance();
		saver.Save();
		Metrics.End();
		Debug.Log("OnApplicationQuit");
		
		if (AudioListenerController.instance != null) {AudioListenerController.instance.ReplayMusic();}
	}

	void OnApplicationPause(bool pause)
	{
		Progress.GetInstance();
		Progress.instance.Save();
		Saver saver = Saver.GetInstance();
		saver.Save();
		
		Debug.Log("OnApplicationPause: " + pause);
		if(!pause)
		{
			if (Menu.instace != null)
            {
                if (Menu.instace.fbPressed == true)
                {
                    // fbPressed is cleared first so the same resume cannot pay out twice. The
                    // reward only runs when a saved fbLike value exists and parses to false, and
                    // bool.Parse throws on any text other than true or false.
                    Menu.instace.fbPressed = false;
                    string fbLike = Saver.instance.Get("fbLike");
                    if (!string.IsNullOrEmpty(fbLike))
                    {
                        if (!bool.Parse(fbLike))
                        {
                            fbLikeButton.Deactivate();
                            Saver.instance.Put("fbLike", true.ToString());

                            // The 200 stars are added to the economy, then the new star total is
                            // written back as an integer string under stars, and a reward popup
                            // showing the same 200 is queued.
                            int toAddStars = 200;
                            int starIndex = Economy.instance.GetIndexByName("stars");

                            Economy.instance.Change(starIndex, toAddStars);

                            if (starIndex >= 0)
                            {
                                Saver.GetInstance();
                                Saver.instance.Put("stars", ((int)Economy.instance.Get(starIndex).current).ToString());
                            }
                            
                            PopupReward rewardWindow = (PopupReward)Menu.instace.wManager.GetWindowByName("PopupReward");
                            rewardWindow.Fill(toAddStars);
                            PopupManager.instance.Add(rewardWindow);
                            
                            Menu.instace.ActivateGotStars();
                            AudioListenerController.instance.PlaySound(GameSounds.hard_cash_item, false);
                        }
                    }
                }

                TapjoyController.instance.showIcon = false;
                
                TapjoyController.instance.Check();
            }
		}
		else
		{
			if(GameDependencies.hud != null)
			{
				if(!GameDependencies.paused)
				{
					if(GameDependencies.hud.canPauseOnPause)
					{
						GameDependencies.hud.OnPause();
					}
				}
			}
		}
		
		if (AudioListenerController.instance != null) {AudioListenerController.instance.ReplayMusic();}
	}
	
	void OnApplicationFocus(bool focus)
	{
		Debug.Log("OnApplicationFocus");
		if(!focus)
		{
			Metrics.End();
		}
		else
		{
			Metrics.Start();
		}
		
		if (AudioListenerController.instance != null) {AudioListenerController.instance.ReplayMusic();}
	}	
}
