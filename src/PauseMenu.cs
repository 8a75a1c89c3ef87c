/*
 * A MenuWindow that does nothing when its animation ends.
 */
using UnityEngine;

public class PauseMenu : MenuWindow
{
    public override void OnEndAnimate()
    {
    }
}
