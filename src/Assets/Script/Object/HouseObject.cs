/*
 * Holds a house's floor objects and plays the build effect: the house shakes, the new floor rises
 * and dust is spawned.
 */
using UnityEngine;
using System.Collections;

public class HouseObject : ObjectBase 
{
	public GameObject[] floorObjects;

	/// <summary>
	/// Plays the build floor.
	/// </summary>
	/// <param name="floor">Floor.</param>
	public void PlayBuildFloor(int floor)
	{
		animation.Play("Shake");

		// floor is 1-based, so floor 1 animates the first child of floorObjects[0]. Stopping first
		// makes Rise restart from the beginning.
		floorObjects[floor - 1].transform.GetChild(0).animation.Stop();
		floorObjects[floor - 1].transform.GetChild(0).animation.Play("Rise");

		// Restarting the coroutine makes the shake stop 2 seconds after the latest call.
		StopCoroutine("StopShake");
		StartCoroutine("StopShake");
		EffectManager.Instance.SetDust();
	}

	IEnumerator StopShake()
	{
		yield return new WaitForSeconds(2f);
		animation.Stop();
	}

	public void Clear()
	{
		for(int i=0; i<floorObjects.Length; i++)
		{
			floorObjects[i].gameObject.SetActive(false);
		}
	}
}
