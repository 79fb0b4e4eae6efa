/*
 * On Awake, shows the bg sprite picked by Util.Rand on this object and on each direct child. For
 * results 1 to 3, it also mirrors child 1 horizontally and sets its local x offset.
 */
using UnityEngine;

public class MainScreenBg : ObjectBase {

	public Sprite[] bg;

	void Awake()
	{
		int rand = Util.Rand(0, 3);
		cachedSpriteRenderer.sprite = bg[rand];

		foreach(Transform t in transform)
		{
			// Every direct child needs a SpriteRenderer.
			t.GetComponent<SpriteRenderer>().sprite = bg[rand];
		}
		
		if(rand == 0)
		{
			
		}
		else if(rand == 1)
		{
			Transform trEnvironments = transform.GetChild(1);
			trEnvironments.localScale = new Vector3(-1,1,1);
			trEnvironments.localPosition = new Vector3(5.71593f,0,0);
		}
		else if(rand == 2)
		{
			Transform trEnvironments = transform.GetChild(1);
			trEnvironments.localScale = new Vector3(-1,1,1);
			trEnvironments.localPosition = new Vector3(5.71593f,0,0);
		}
		else if(rand == 3)
		{
			Transform trEnvironments = transform.GetChild(1);
			trEnvironments.localScale = new Vector3(-1,1,1);
			trEnvironments.localPosition = new Vector3(5.757359f,0,0);
		}
	}
}
