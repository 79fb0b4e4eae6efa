/*
 * Shows or hides the sprite by state: only Active enables the renderer, and nothing changes when
 * the state is already current.
 */
using UnityEngine;

public class SpriteTextObject : ObjectBase
{

    public void SetState(ObjectState state)
    {
        if (currentState != state)
        {
            currentState = state;
            switch (state)
            {
                case ObjectState.Active:
                    cachedSpriteRenderer.enabled = true;
                    break;
                default:
                    cachedSpriteRenderer.enabled = false;
                    break;
            }
        }
    }
}
