/*
 * Plays pre-placed effect objects by moving one and restarting its animation. The effects array is
 * indexed by EffectType, so it must list soil, wood and mineral in that order; a repeat call
 * restarts the effect rather than adding a second.
 */
using UnityEngine;

public class EffectManager : ObjectBase
{
	private static EffectManager m_instance;
	public static EffectManager Instance
	{
		get{return m_instance;}
	}
	
	public enum EffectType
	{
		soil,
		wood,
		mineral,
	}
	
	public ObjectBase[] effects;	// by EffectType
	public ObjectBase dust;
	
	void Awake()
	{
		m_instance = this;
	}
	
	public void SetEffect(EffectType type, Vector3 pos, float power)
	{
		Play(effects[(int)type], pos);
	}
	
	public void SetDust()
	{
		Play(dust, dust.cachedTransform.position);
	}
	
	private void Play(ObjectBase effect, Vector3 pos)
	{
		effect.gameObject.SetActive(true);
		effect.cachedTransform.position = pos;
		effect.cachedAnimation.Stop();
		effect.cachedAnimation.Play();
	}
}
