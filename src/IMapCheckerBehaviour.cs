/// <summary>
/// Contract to test whether an object is outside the map and react to it.
/// </summary>
public interface IMapCheckerBehaviour
{
    bool CheckOutsideMap();
    void OnOutsideMap();
}
