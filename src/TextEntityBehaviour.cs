/// <summary>
/// Shows text (from the chunk's Editor_Text) on the text entity.
/// </summary>
public class TextEntityBehaviour : EntityBehaviour
{
	public string text;

	public TextEntityBehaviour(Entity entity) : base(entity)
	{
	}

	public override void Start()
	{
		UILabel label = (entity as TextEntity).label;
		label.text = text;
		label.gameObject.SetActive(true);
	}
}
