/*
 * Base for scene objects: it caches common components on first use and hides inactive objects by
 * moving them far away. Each cached getter looks up its component only while its field is null. A
 * missing or destroyed component therefore compares equal to null and is searched for again on
 * every read. Setters let callers supply a reference directly. SetState records the new state and
 * moves the object to inactivePos for Inactive. Active moves nothing, so callers must place the
 * object themselves.
 */
using UnityEngine;

public class ObjectBase : MonoBehaviour {

	//inner Cache
	SpriteRenderer m_cachedSpriteRenderer = null;
	Renderer m_cachedRenderer = null;
	Transform m_cachedTransform = null;
	Rigidbody2D m_cachedRigidbody2D = null;
	Collider2D m_cachedCollider2D = null;
	Animation m_cachedAnimation = null;
	TextMesh m_cachedTextMesh = null;

	public SpriteRenderer cachedSpriteRenderer
	{
		get {
			if (m_cachedSpriteRenderer == null) {
				m_cachedSpriteRenderer = GetComponent<SpriteRenderer> ();
			}
			return m_cachedSpriteRenderer;
		}
		set {
			m_cachedSpriteRenderer = value;
		}
	}

	public Renderer cachedRenderer
	{
		get {
			if (m_cachedRenderer == null) {
				m_cachedRenderer = renderer;
			}
			return m_cachedRenderer;
		}
		set {
			m_cachedRenderer = value;
		}
	}

	public Transform cachedTransform
	{
		get {
			if (m_cachedTransform == null) {
				m_cachedTransform = transform;
			}
			return m_cachedTransform;
		}
		set {
			m_cachedTransform = value;
		}
	}
	
	public Rigidbody2D cachedRigidbody2D
	{
		get {
			if (m_cachedRigidbody2D == null) {
				m_cachedRigidbody2D = rigidbody2D;
			}
			return m_cachedRigidbody2D;
		}
		set {
			m_cachedRigidbody2D = value;
		}
	}

	public Collider2D cachedCollider2D {
		get {
			if (m_cachedCollider2D == null) {
				// Only BoxCollider2D and CircleCollider2D are looked for, box first. Any other
				// kind of 2D collider leaves this null.
				if(GetComponent<BoxCollider2D>() != null){
					m_cachedCollider2D = GetComponent<BoxCollider2D> ();
				}else if(GetComponent<CircleCollider2D>() != null){
					m_cachedCollider2D = GetComponent<CircleCollider2D> ();
				}
			}

			return m_cachedCollider2D;
		}
		set {
			m_cachedCollider2D = value;
		}
	}

	public Animation cachedAnimation
	{
		get {
			if (m_cachedAnimation == null) {
				m_cachedAnimation = animation;
			}
			return m_cachedAnimation;
		}
		set {
			m_cachedAnimation = value;
		}
	}

	public TextMesh cachedTextMesh
	{
		get {
			if (m_cachedTextMesh == null) {
				// This goes through the setter, which fills m_cachedTextMesh before it is
				// returned.
				cachedTextMesh = GetComponent<TextMesh>();
			}
			return m_cachedTextMesh;
		}
		set {
			m_cachedTextMesh = value;
		}
	}

	public enum ObjectState
	{
		Active,
		Inactive,
	}
	/// <summary>
	/// The object starts Inactive, but its position does not change until SetState is called.
	/// </summary>
	public ObjectState currentState = ObjectState.Inactive;

	// change object position to hide
	Vector3 inactivePos = new Vector3(9999,9999,9999);

	// Change ObjectState
	public virtual void SetState(ObjectState state)
	{
		currentState = state;

		switch (state) {
		case ObjectState.Active:
			break;

		case ObjectState.Inactive:
		default:
			cachedTransform.localPosition = inactivePos;
			break;
		}
	}
}
