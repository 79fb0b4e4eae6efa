/*
 * Scene singleton for the princess, whose Smile call starts the smile loop in PrincessAnimation.
 */
using UnityEngine;

public class Princess : ObjectBase {

    public static Princess Instance;
    public Sprite[] princessSprites;
    
    public bool isSmile;

	void Awake () {
        Instance = this;
	}

    public void Smile()
    {
        PrincessAnimation.Instance.Play(PrincessAnimation.AnimationState.Smile);
    }
}
