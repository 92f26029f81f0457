// Stand-in for the NGUI UI library: UILabel, a text widget; keeps its text (NGUI [rrggbb]...[-] markup included), draws nothing.
public class UILabel : UIWidget {

	public string text = "";
}
