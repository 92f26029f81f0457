// Stand-in for the NGUI UI library: UISprite, an atlas sprite widget; keeps its sprite name and fill, draws nothing.
using UnityEngine;

public class UISprite : UIWidget {

	public string spriteName = "";
	public float fillAmount = 1f;
}
