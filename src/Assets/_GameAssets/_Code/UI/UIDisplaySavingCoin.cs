/*
 * Singleton display for the saving coin counter and its limit upgrade; Instance stays null until
 * Awake runs.
 */
using UnityEngine;

public class UIDisplaySavingCoin : MonoBehaviour
{
	private static UIDisplaySavingCoin m_Instance;

	public TextMesh savingCoinText;

	public TextMesh saveCoinLimitUpgradeText;

	public SpriteRenderer saveCoinUpgradeSprite;

	public SpriteRenderer coinCollectionSprite;

	public static UIDisplaySavingCoin Instance
	{
		get
		{
			return m_Instance;
		}
	}

	private void Awake()
	{
		m_Instance = this;
	}

	public void SetCoin(int coin)
	{
		// Shows the passed value against the limit, while the sprite checks below read
		// GameManager.savingCoin and the crystal count directly.
		savingCoinText.text = coin + "/" + GameManager.saveCoinLimit;
		savingCoinText.animation.Play("EatCoin");
		saveCoinLimitUpgradeText.text = "x " + (GameManager.saveCoinLimit * 0.01f).ToString();
		if (GameManager.savingCoin > 0)
		{
			coinCollectionSprite.gameObject.SetActive(false);
		}
		else
		{
			coinCollectionSprite.gameObject.SetActive(true);
		}
		// The upgrade sprite is shown while crystals fall short of 1% of the limit, the same cost
		// the upgrade button charges.
		if (GameManager.crystal >= GameManager.saveCoinLimit * 0.01f)
		{
			saveCoinUpgradeSprite.gameObject.SetActive(false);
		}
		else
		{
			saveCoinUpgradeSprite.gameObject.SetActive(true);
		}
	}
}
