/*
 * Makes a container visually trail its own position. After each update it records where code
 * placed it, eases a lagged position toward that by easeRatio per frame, and shows the lagged one.
 * In late update it puts back the true position, so the next frame's movement starts from there.
 */
using UnityEngine;

public class LaggyContainer : FContainer
{
    public float easeRatio;
    bool isFirstTime = true;
    Vector2 targetLocalPos = new Vector2(0, 0);
    Vector2 delayedLocalPos = new Vector2(0, 0);

    Vector2 delayedGlobalPos = new Vector2(0, 0);

    private bool _isGlobal;

    public LaggyContainer(float easeRatio, bool isGlobal)
        : base()
    {
        this.easeRatio = easeRatio;
        this._isGlobal = isGlobal;
        ListenForAfterUpdate(HandleAfterUpdate);
        ListenForLateUpdate(HandleLateUpdate);
    }

    void HandleAfterUpdate()
    {
        if (isFirstTime)
        {
            targetLocalPos = GetPosition();
            delayedLocalPos = GetPosition();
            if (_isGlobal)
            {
                delayedGlobalPos = container.LocalToGlobal(delayedLocalPos);
            }
            isFirstTime = false;
            return;
        }

        targetLocalPos = GetPosition();
        if (_isGlobal)
        {
            Vector2 currGlobalPos = container.LocalToGlobal(targetLocalPos);
            // Easing in global space also smooths movement of parent containers; with a ratio of
            // 0.5 and a jump from 0 to 100, the shown position goes to 50, then 75.
            delayedGlobalPos += (currGlobalPos - delayedGlobalPos) * easeRatio;
            delayedLocalPos = container.GlobalToLocal(delayedGlobalPos);
        }
        else
        {
            delayedLocalPos += (targetLocalPos - delayedLocalPos) * easeRatio;
        }
        SetPosition(delayedLocalPos);            
    }

    void HandleLateUpdate()
    {
        SetPosition(targetLocalPos);
    }
}
