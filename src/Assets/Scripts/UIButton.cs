/*
 * A base touch button that tracks hover, press and drag state and forwards press and drag events
 * to an optional drag receiver through SendMessage. A click calls the configured method on the
 * event receiver only when the touch did not turn into a drag. OnDrag decides that from the size
 * of the movement or from a second finger. Refresh reacts only to changes in hover or press, and
 * stops any animation playing on the button when a press starts. Subclasses that call the base
 * OnPress keep this state current.
 */
using UnityEngine;

public class UIButton : UITouchEventHandler
{
	/// <summary>
	/// SendPress only takes effect when SendDrag is false. Its branch in OnPress does the same work
	/// as the SendDrag branch.
	/// </summary>
	public bool SendPress;
	
	public bool SendDrag = true; 
	
	
	// Receives messages from the button
	public GameObject eventReceiver;
	
	// Method name to send to the receiver
	public string eventMethodName;
	
	// Receives drag and press messages from the button
	public GameObject dragReceiver;
	
	public GameObject targetCamera;

	// Target to scale
	Transform m_cachedTransform;
	
	bool m_isActHover;
	bool m_isActPress;
	
	public bool isUseHoverAction = true;
	
	// Scale
	Vector3 m_initScale;
	
	// Test if the collider is currently hovered over
	bool m_isHover;
	
	// Test if touching.	
	bool m_isPress; 
	bool m_isDrag;
	
	public int touchId = -1;
	
	
		void Start()
		{
			// The transform and starting scale are cached here. Refresh reads them itself if it
			// runs before Start.
			m_cachedTransform = transform;
			
			m_initScale = m_cachedTransform.localScale;
			
		}
		
	
		/// <summary>
		/// Replaces the scale that OnClick restores, for buttons whose resting scale differs from
		/// their scale at Start.
		/// </summary>
		public void SetInitScale(Vector3 _sacle)
		{
			m_initScale = _sacle;
		}
	
		public override void OnHover(bool hover)
		{
			m_isHover = hover;		
			refresh();
		}
		
		public override void OnPress(bool press, Vector2 startPos)
		{
			m_isPress = press;
			refresh();
			
			if (SendDrag)
			{
				// Releasing clears the drag flag for the next touch.
				if (!press) 
				{
					m_isDrag = false;
				}
			
				if (dragReceiver)
				{
					dragReceiver.SendMessage("OnPress", press, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			else if (SendPress)
			{
				
				if (!press) 
				{
					m_isDrag = false;
				}
			
				if (dragReceiver)
				{
					dragReceiver.SendMessage("OnPress", press, SendMessageOptions.DontRequireReceiver);
				}
			}
			
		}
		
		public override void OnDrag(Vector3 delta, Vector2 current)
		{
			
			base.OnDrag(delta, current);
			
			if (SendDrag)
			{
			
				if (dragReceiver != null)
				{
					dragReceiver.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
				}
				
				// Example: a delta of magnitude 0.03 exceeds 0.024 and marks a drag, as does any
				// movement while two or more fingers touch. Once set, the drag flag blocks
				// OnClick.
				if (delta.magnitude > 0.024f || Input.touchCount > 1)
				{
					m_isDrag = true;
				}
			}
		}
		
		public override void OnClick()
		{
			// All three conditions must hold: a method name is set, no drag happened during this
			// touch, and a receiver exists. The scale is reset before the message is sent so the
			// pressed-down look does not remain.
			if (!string.IsNullOrEmpty(eventMethodName) && !m_isDrag && eventReceiver != null)
			{
				transform.localScale = m_initScale;
				
				eventReceiver.SendMessage(eventMethodName, SendMessageOptions.DontRequireReceiver);
			}
		}
	
	public void refresh()
	{
		// The Act fields hold the last state acted on, so repeated identical hover or press events
		// do nothing.
		if(m_isActPress == m_isPress && m_isActHover == m_isHover) return;
		
		m_isActPress = m_isPress;
		m_isActHover = m_isHover;
		
		if (m_cachedTransform == null )
		{
			m_cachedTransform = transform;
		}
		
		// A zero scale is taken to mean Start has not run yet.
		if (m_initScale == Vector3.zero )
		{
			 m_initScale = transform.localScale; 
		}
		
		// Act based on current state
		if (m_isActPress)
		{  
			
			if (m_cachedTransform.animation != null && m_cachedTransform.animation.isPlaying)
			{
				m_cachedTransform.animation.Stop();
			}
		}
	}
}
