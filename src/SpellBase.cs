/*
 * Casts a spell at most once per Cooldown seconds. Progress climbs from 0 right after a cast to 1
 * once Cooldown has passed, and it drives the image's fill.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SpellBase : MonoBehaviour
{

    public Image Img;

    public string Name = "Spell";
    public float Cooldown = 10f;
    public float Progress = 1f;
    float _lastActive;

    public void Activate()
    {
        // _lastActive starts at 0, so even the first cast waits until Time.time passes Cooldown.
        if (_lastActive + Cooldown < Time.time)
        {
            _lastActive = Time.time;
            OnActive();
        }
    }

    protected virtual void OnActive()
    {
    }

	void Update () {
        Progress = Mathf.Clamp01((Time.time - _lastActive) / Cooldown);
        Img.fillAmount = Progress;
	}
}
