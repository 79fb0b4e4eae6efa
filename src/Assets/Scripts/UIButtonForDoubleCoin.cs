/*
 * A button that starts the double-coin purchase on press until DoubleCoin is called, which marks
 * it enabled, shows the mask and saves. Awake stores this object in the static Instance, so the
 * last one awakened is kept. Once enabled, presses only keep the button at full scale.
 */
using UnityEngine;

public class UIButtonForDoubleCoin : UIButton 
{
	public static UIButtonForDoubleCoin Instance;
	
	public GameObject mask;
	public bool isEnabled;
	
	void Awake()
	{
		Instance = this;
	}
	
	public override void OnPress(bool press, Vector2 startPos)
	{
		base.OnPress(press, startPos);
		
		if(!isEnabled)
		{
			if(press)
			{
				transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				PaymentManager.purchase(PaymentManager.ItemId.doublecoin);
			}
			else
			{
				transform.localScale = Vector3.one;
			}
		}
		else
		{
			transform.localScale = Vector3.one;
		}
	}
	
	public void DoubleCoin()
	{
		isEnabled = true;
		mask.SetActive(true);
		GameManager.Instance.SaveData();
	}
}
