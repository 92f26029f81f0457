using UnityEngine;

/// <summary>
/// The Facebook like button: shown until the like reward was given (Saver "fbLike" True).
/// </summary>
public class FBLikeButton : MonoBehaviour {

	public void Check() {
		string like = Saver.instance.Get("fbLike");
		if(string.IsNullOrEmpty(like)) {
			like = false.ToString();
			Saver.instance.Put("fbLike", like);
		}
		gameObject.SetActive(!bool.Parse(like));
	}

	public void Deactivate() {
		gameObject.SetActive(false);
	}
}
