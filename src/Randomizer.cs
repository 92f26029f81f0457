/// <summary>
/// Shared source of non-negative random integers.
/// </summary>
public class Randomizer
{
	public static Randomizer instance;
	System.Random random = new System.Random();

	public static Randomizer GetInstance() {
		if(instance == null) {
			instance = new Randomizer();
		}
		return instance;
	}

	public int randomInt {
		get { return random.Next(); }
	}
}
