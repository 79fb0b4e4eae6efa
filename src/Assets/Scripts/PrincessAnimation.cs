/*
 * Plays a looping sprite animation on princessImage. Play chooses the frames and delay, Update
 * advances one frame each time the delay passes, and Stop halts playback.
 */
using UnityEngine;

public class PrincessAnimation : MonoBehaviour
{
    public static PrincessAnimation Instance;

    public enum AnimationState
    {
        Stop, Smile
    }
    public AnimationState currentAnimState;
    public Sprite stop;
    public Sprite[] smile;
    private bool isPlay = false;
    private float animStartTime;
    private int currentAnim;
    private float animDelay = 0.5f;
    private int maxAnimCount = 2;
    
    public SpriteRenderer princessImage;

    private Sprite[] animSprite;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Only Smile sets the frames. Any other state keeps the previous animSprite and maxAnimCount,
    /// but still turns playback on from frame 0.
    /// </summary>
    public void Play(AnimationState state)
    {
        isPlay = true;
        currentAnim = 0;
        switch (state)
        {
            case AnimationState.Smile:
                maxAnimCount = smile.Length;
                animSprite = smile;
                animDelay = 0.5f;
                break;
            default:
                break;
        }
        animStartTime = Time.time;
    }

    /// <summary>
    /// Playback always stops, but only the Stop state swaps in the still sprite; otherwise the last
    /// frame stays.
    /// </summary>
    public void Stop(AnimationState state)
    {
        isPlay = false;
        switch (state)
        {
            case AnimationState.Stop:
                princessImage.sprite = stop;
                break;
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        _UpdateAnimation();
    }

    /// <summary>
    /// Example: three smile frames with a 0.5 s delay show 0, 1, 2 and then wrap to 0. The timer
    /// restarts from the current time, so each step takes slightly over 0.5 s.
    /// </summary>
    void _UpdateAnimation()
    {
        if (!isPlay)
            return;
        if(Time.time - animStartTime > animDelay)
        {
            animStartTime = Time.time;
            princessImage.sprite = animSprite[currentAnim];
            if (currentAnim >= maxAnimCount-1)
            {
                currentAnim = 0;
            }
            else
            {
                currentAnim++;
            }
        }
    }
}
