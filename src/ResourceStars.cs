/// <summary>
/// The stars wallet, the game's only Economy resource.
/// </summary>
public class ResourceStars : Resource {
}
