/*
 * Pools hurdle objects. Awake makes 20 clones of hurdleGameObject, places them at (999, 999, 999)
 * under this object and keeps their HurdleObject components. GetHurdle hands out the first
 * inactive one, and Clear puts active ones back to inactive.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 장애물 매니저.
/// </summary>
public class HurdleManager : ObjectBase 
{
	/// <summary>
	/// 장애물 타입.
	/// </summary>
	public enum HurdleType
	{
		Slow,
		Weak,
		Normal,
		Strong
	};
	
	private static HurdleManager m_instance;
	public static HurdleManager Instance
	{
		get{ return m_instance; }
	}

	public GameObject hurdleGameObject;
	
	public List<HurdleObject> hurdleObjects = new List<HurdleObject>();
	
	void Awake()
	{
		m_instance = this;
		
		for(int i=1;i<=20;i++)
		{
			GameObject clone = Instantiate(hurdleGameObject,new Vector3(999,999,999),Quaternion.identity) as GameObject;
			// Clones are named hurdle1 to hurdle20.
			clone.name = "hurdle"+i;
			clone.transform.parent = cachedTransform;
			hurdleObjects.Add(clone.GetComponent<HurdleObject>());
		}
	}

	/// <summary>
	/// 배치
	/// </summary>
	/// <param name="pos">Position.</param>
	public void Set(Vector3 pos)
	{
		
	}
	
	/// <summary>
	/// Gets the hurdle.
	/// </summary>
	/// <returns>The hurdle.</returns>
	public HurdleObject GetHurdle()
	{
		HurdleObject ho = null;
		
		for(int i=0;i<hurdleObjects.Count;i++)
		{
			if(hurdleObjects[i].currentState == ObjectState.Inactive)
			{
				ho = hurdleObjects[i];
				break;
			}
		}

		// Returns null when no pooled hurdle is Inactive, so callers must check for null.
		return ho;
	}

	public void Clear()
	{
		for(int i=0;i<hurdleObjects.Count;i++)
		{
			// Only Active hurdles are reset, and any other state is left as it is.
			if(hurdleObjects[i].currentState == ObjectState.Active)
			{
				hurdleObjects[i].SetState(ObjectState.Inactive);
			}
		}
	}
}
