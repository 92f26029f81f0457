using UnityEngine;

/// <summary>
/// A HUD button pressed through OnPressed (sent by the NGUI button). SetActive shows or hides its
/// parts (its children) while the GameObject stays as it is, so a button a subclass has
/// switched off (none left, already used) stays off when the HUD shows its buttons again.
/// </summary>
public class InGameButton : MonoBehaviour
{
	public virtual void OnPressed()
	{
	}

	public void SetActive(bool active)
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(active);
		}
	}
}
