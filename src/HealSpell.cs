/*
 * On activation, sets the Player-tagged object's lives to three and shows 3 on the HP view.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class HealSpell : SpellBase {
    protected override void OnActive()
    {
        GameObject g = GameObject.FindGameObjectWithTag("Player");
        g.GetComponent<PlayerController>().Lives = 3;
        InputManager.i.GotHit(3);
    }
}
