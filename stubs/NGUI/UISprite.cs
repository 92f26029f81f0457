// Stand-in for the NGUI UI library: UISprite, an atlas sprite widget; keeps its sprite name, draws nothing.
public class UISprite : UIWidget {

	public string spriteName = "";
}
