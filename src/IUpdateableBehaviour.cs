/*
 * Update contract: a query for whether it is needed, plus an update taking deltaY and dt.
 */
using UnityEngine;

public interface IUpdateableBehaviour
{
    bool NeedsUpdate();
    void Update(float deltaY, float dt);
}
