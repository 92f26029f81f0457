/*
 * Late-update contract: a query for whether it is needed, plus an update taking deltaY and dt.
 */
using UnityEngine;

public interface ILateUpdateableBehaviour
{
    bool NeedsLateUpdate();
    void LateUpdate(float deltaY, float dt);   
}
