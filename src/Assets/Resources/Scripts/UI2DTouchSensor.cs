/*
 * Turns raw touches into per-finger press, hold and release events on 2D colliders under the
 * attached camera. Awake folds the layer numbers into a bitmask. Each Update first syncs one
 * TouchType record per fingerId from Input, then hit-tests each held or released record at its
 * world position and calls UIButton hover, press, drag and click. One finger at a time claims a
 * button through the button's touchId, where -1 means free. The record keeps the claimed button in
 * link so it can be released even if the finger lifts elsewhere. Records marked released are
 * dropped at the end of the same frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI2DTouchSensor : MonoBehaviour
{
	private Camera			uiCamera;
	public Vector2 			touchScreenPosition;
    public bool 			isMask;
	public int[] 			layerMaskArr;
	private List<TouchType> touchType = new List<TouchType>();
    /// <summary>
    /// Bitmask built from layerMaskArr. It stays 0 when the array is empty and is used only when
    /// isMask is set.
    /// </summary>
    private int layerMask;
	
	void Awake ()
	{
		uiCamera = GetComponent<Camera>();
		
		// Each layer number sets one bit. For example, {8, 9} gives 1<<8 | 1<<9 = 256 + 512 = 768.
		for (int i = 0; i < layerMaskArr.Length; i++)
		{
			if (i == 0)
			{
                layerMask = 1 << layerMaskArr[i];
			}
			else
			{
                layerMask = layerMask | 1 << layerMaskArr[i];
			}
		}
	}
	
	void Update()
	{
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
                bool isNew = true;
				
				// Matching by fingerId lets a finger keep the same record, and so its claimed
				// button, across frames.
				for (int  j = 0; j < touchType.Count; j++)
				{
					if (touchType[j].touchId == touch.fingerId)
					{
                        touchType[j].pressDown = touch.phase == TouchPhase.Began;
                        touchType[j].pressUp 	= touch.phase == TouchPhase.Ended;
                        touchType[j].touchPoint = touch.position;
                        isNew = false;
                        break;
					}
				}
				
				// A finger seen for the first time is treated as pressed even when its phase is
				// not Began, so it can claim a button this frame.
				if (isNew)
				{
                    TouchType t = new TouchType();
                    t.pressDown  = true;
                    t.pressUp   = touch.phase == TouchPhase.Ended;
                    t.touchPoint= touch.position;
                    t.touchId   = touch.fingerId;
                    touchType.Add(t);
				}
			}
		} else {
			// With no touches left, every record is marked released so the release pass below
			// frees any claimed button this frame.
			for (int i = 0; i < touchType.Count; i++)
			{
                touchType[i].pressDown = false;
                touchType[i].pressUp = true;
			}
            touchScreenPosition = Vector2.zero;
		}
		
		if (touchType.Count > 0)
		{
			for (int i = 0; i < touchType.Count; i++)
			{
                TouchType t = touchType[i];
                // pressMove latches on at press and off at release, so a held finger keeps being
                // hit-tested in the frames between.
                if (t.pressDown)
				{
                    t.pressMove = true;
                }
                else if (t.pressUp)
				{
                    t.pressMove = false;
				}
				
                if (t.pressMove)
				{
                    // Get the position of the touch
                    Vector3 worldPos = uiCamera.ScreenToWorldPoint(t.touchPoint);
                    touchScreenPosition = new Vector2(worldPos.x, worldPos.y);
					
                    // Touched point
                    Collider2D hit = null;
                    
                    if (isMask)
                    {
                        hit = Physics2D.OverlapPoint(touchScreenPosition, layerMask);
                    }
                    else
                    {
                        hit = Physics2D.OverlapPoint(touchScreenPosition);
                    }

					if (hit != null)
					{
                        UIButton uiButton = hit.GetComponent<UIButton>();
						
						if (uiButton != null)
						{
                            uiButton.OnHover(true);
							if (t.pressDown)
							{
                                // Only a free button can be claimed, and only by a finger that
                                // holds no other. A second finger pressing an owned button gets no
                                // press event.
                                if (uiButton.touchId == -1 && t.link == null)
								{
                                    t.link = uiButton;
                                   	uiButton.touchId = t.touchId;
                                    uiButton.OnPress(true, touchScreenPosition);
								}
								else if (t.touchId == uiButton.touchId)
								{
                                    uiButton.OnPress(true, touchScreenPosition);
								}
							}
							else
							{
                                // The drag delta passed here is always zero; only the current
                                // position carries movement.
                                Vector3 drag = Vector3.zero;
                                if (t.touchId == uiButton.touchId)
								{
                                    uiButton.OnDrag(drag ,touchScreenPosition);
								}
							}
						}
					}
                }
				if (t.pressUp)
				{
                    // Get the position of the touch
                    Vector3 worldPos = uiCamera.ScreenToWorldPoint(t.touchPoint);
                    touchScreenPosition = new Vector2(worldPos.x, worldPos.y);
					
                    // Touched point
                    Collider2D hit = null;
					
                    if (isMask)
					{
                        hit = Physics2D.OverlapPoint(touchScreenPosition, layerMask);
					}
					else
					{
                        hit = Physics2D.OverlapPoint(touchScreenPosition);
					}
					
					if (hit != null)
					{
                        UIButton uiButton = hit.GetComponent<UIButton>();
						
						if (uiButton != null)
						{
                            // A click fires only when the finger lifts over the same button it
                            // claimed. Any other lift just releases and frees the linked button.
                            if (uiButton.touchId != -1)
							{
                                if (t.touchId == uiButton.touchId)
								{
                                    uiButton.OnPress(false, Vector2.zero);
                                    uiButton.touchId = -1;
                                    uiButton.OnClick();
								}
								else if (t.link != null)
								{
                                    t.link.OnPress(false, Vector2.zero);
                                    t.link.touchId = -1;
								}
							}
							else if (t.link != null)
							{
                                t.link.OnPress(false, Vector2.zero);
                                t.link.touchId = -1;
							}
						} else {
                            if (t.link != null)
							{
                                t.link.OnPress(false, Vector2.zero);
                                t.link.touchId = -1;
							}
						}
					} else {
                        if (t.link != null)
						{
                            t.link.OnPress(false, Vector2.zero);
                            t.link.touchId = -1;
						}
					}
				}
			}
			// Removal runs backwards so RemoveAt does not shift records still waiting to be
			// checked.
			for(int i = touchType.Count - 1; i >= 0; i--)
			{
				if(touchType[i].pressUp)
				{
					touchType.RemoveAt(i);
				}
			}
		}
		else
		{
			touchScreenPosition = Vector2.zero;
		}
	}
}

/// <summary>
/// Per-finger state that UI2DTouchSensor keeps across frames. link is the button this finger has
/// claimed, or null.
/// </summary>
public class TouchType
{
	public int touchId;
	public Vector2 touchPoint;
	public bool pressDown;
	public bool pressUp;
	public bool pressMove;
	public UIButton link;
}
