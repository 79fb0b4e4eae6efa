/*
 * Shows the next floor and its coin price, and covers the build button when coins are short.
 * SetDisableBlock compares coin with the price Set cached, so Set must run first or the price is
 * 0.
 */
using UnityEngine;

public class UIHouseMenu : ObjectBase {

	public static UIHouseMenu Instance;
	
	public TextMesh floorText;
	public TextMesh floorPriceText;
	public Transform gold;
	public Transform buildButton;
	public Transform disableBlock;
	
	private int m_price;
	private int m_stage;
	private int m_floor;
	
	void Awake () {
		Instance = this;
	}
	
	public void Set() {
		m_stage = GameManager.stage;
		m_floor = GameManager.nextFloor;
		m_price = GameManager.nextFloorPrice;
		// Past maxFloors, the texts are cleared and the gold icon and button are hidden.
		if(m_floor <= GameManager.maxFloors) {
			gold.gameObject.SetActive(true);
			buildButton.gameObject.SetActive(true);
			floorText.text = string.Format(I18NTexts.Get(12), GameManager.nextFloor);
			floorPriceText.text = "x" + m_price;
		}
		else {
			floorText.text = string.Empty;
			floorPriceText.text = string.Empty;
			gold.gameObject.SetActive(false);
			buildButton.gameObject.SetActive(false);
		}
	}
	
	public void SetDisableBlock() {
		if(GameManager.coin < m_price) {
			disableBlock.gameObject.SetActive(true);
		}
		else {
			disableBlock.gameObject.SetActive(false);
		}
	}
}
