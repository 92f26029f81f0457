/*
 * Declares option enums for tween triggers, play direction, and enabling or disabling around
 * playback.
 */
using UnityEngine;

namespace AnimationOrTween
{
    public enum Trigger 
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
	}

    public enum Direction 
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

    public enum EnableCondition 
	{
		DoNothing,
		EnableThenPlay,
	}

    public enum DisableCondition 
	{
		/// <summary>
		/// Values match Direction: -1 for reverse, 0 for none, 1 for forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
