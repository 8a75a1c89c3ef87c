/*
 * Destroys its own game object once the optional animation clip has run its full length and the
 * optional particle system has stopped, or after three seconds at the latest. Each Update assumes
 * the end and lets AnimTest and EffectTest clear isEnd while their part still runs.
 */
using UnityEngine;

public class DestroyIfEnd : MonoBehaviour
{
    public Animation anim = null;
    bool animEnd = false;
    public ParticleSystem effectSystem = null;
    bool effectEnd = false;
    public AudioSource audioClip = null;
    bool audioEnd = false;
    public Light light = null;

    float timer = 0.0f;
    bool isEnd = false;

    public void Start()
    {
        timer = 0;
    }

    public void Update()
    {
        timer += Time.deltaTime;
        isEnd = true;
        AnimTest();
        EffectTest();
        if (isEnd || timer > 3.0f)
        {
            Destroy(gameObject);
        }
    }

    void AnimTest()
    {
        if (anim != null)
        {
            if (timer < anim.clip.length)
            {
                isEnd = false;
            }
            else if (light != null)
            {
                // The light goes off as soon as the clip length has passed.
                light.enabled = false;
            }
        }
    }

    void EffectTest()
    {
        if (effectSystem != null)
        {
            if (effectSystem.isPlaying == true)
            {
                isEnd = false;
            }
        }
    }
}
