/*
 * Plays the SleepEffect animation clip, and Reset restores the scale to baseScale.
 */
using UnityEngine;

public class SleepEffectObject : ObjectBase
{
    public Vector3 baseScale;

    public void Play()
    {
        cachedAnimation.Play("SleepEffect");
    }

    public void Reset()
    {
        cachedTransform.localScale = baseScale;
    }
}
