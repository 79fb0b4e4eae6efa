/*
 * Base for input-receiving components: every handler is an empty virtual, so subclasses override
 * only what they need.
 */
using UnityEngine;

public class UITouchEventHandler : MonoBehaviour {

	public virtual void OnHover(bool hover) {}
	public virtual void OnPress(bool press, Vector2 startPos) {}
	public virtual void OnClick() {}
	public virtual void OnDrag(Vector3 delta, Vector2 current) {}
	public virtual void OnWheel(float delta) {}
	public virtual void OnZoom(float value) {}
	public virtual void OnMulti(bool hover) {}
}
