/*
 * Defines the bomb state interface and its four states. Each state keeps no fields and acts only
 * on the Bomb passed in, so one shared instance serves every bomb.
 */
using UnityEngine;

public abstract class BombState
{
    public abstract void Start(Bomb bomb);
    public abstract void Update(Bomb bomb);
    public abstract void End(Bomb bomb);
}

public class BombIdleState : BombState
{
    public override void Start(Bomb bomb)
    {
        bomb.rotateAlongY = 0;
    }

    public override void Update(Bomb bomb)
    {
        bomb.DoIdle();

        // A pickup request for the slot is sent when the local player is within 5 units (squared
        // distance under 25), is not in flag mode and holds no bomb, and the bomb's pickup timer
        // is ready.
        if (bomb.DistanceToSqr(LocalPlayer.GetInstance()) < 5.0f * 5.0f && !LocalPlayer.GetInstance().IsFlagMode() && bomb.TakenTimer.Ready2() && !LocalPlayer.GetInstance().HasBomb)
        {
            PickUpBombRequest request = new PickUpBombRequest(bomb.PositionID);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }

    public override void End(Bomb bomb)
    {
     }
}

public class BombMoveState : BombState
{
    public override void Start(Bomb bomb)
    {
        bomb.rotateAlongY = 0;
    }

    public override void Update(Bomb bomb)
    {
        bomb.Moving();
    }

    public override void End(Bomb bomb)
    {
    }
}

public class BombDisappearState : BombState
{
    public override void Start(Bomb bomb)
    {
        bomb.Hide();

        BombSlotManager.sInstance.CleanBomb( bomb );
    }

    public override void Update(Bomb bomb)
    {
    }

    public override void End(Bomb bomb)
    {
    }
}

public class BombExplodeState : BombState
{
    public override void Start(Bomb bomb)
    {
        Transform trans = bomb.GetTransform();
        // The explode effect is spawned 2.5 units below the bomb before it is hidden; Update then
        // calls Explode each frame until the bomb releases itself.
        VFXManager.GetInstance().CreateObject(bomb.GetExplodeVFX(), trans, Vector3.up * -2.5f, Vector3.up, 3f, false, false, 1f, 1f);
        bomb.Hide();
    }

    public override void Update(Bomb bomb)
    {
        bomb.Explode();
    }

    public override void End(Bomb bomb)
    {
    }
}
