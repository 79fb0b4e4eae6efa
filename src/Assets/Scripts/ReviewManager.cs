/*
 * Drives the star-rating review popup. CountCheck highlights the chosen stars, and GiveMoney
 * grants a coin reward from starNumber when G.AdRuleReviewReward equals 1, then saves.
 */
using UnityEngine;

public class ReviewManager : MonoBehaviour {
    static ReviewManager m_Instance = null;

    public static ReviewManager Instance { get { return m_Instance; } }

    public UIButtonForStarButton[] starUIButton;

    public int starCount = 0;
    public int starNumber = 0;

    public TextMesh coinText;


	// Use this for initialization
	void Awake () {
        m_Instance = this;
	}

    /// <summary>
    /// Stars with an index up to id turn white and the rest turn black. For id 2, stars 0, 1 and 2
    /// light up.
    /// </summary>
    public void CountCheck(int id)
    {

        for (int i = 0; i < starUIButton.Length; i++)
        {
            if(i<=id)
            {
                starUIButton[i].star.color = Color.white;
            }
            else
            {
                starUIButton[i].star.color =Color.black;
            }
        }    
        starCount = id;
    }

    public void UIPopUp()
    { 
        GameManager.Instance.currentPlayType = GameManager.PlayType.UI;
    }

    /// <summary>
    /// The reward is 350 per star above one: starNumber 2, 3 and 4 give 350, 700 and 1050, and
    /// other values add nothing. SaveData runs whether or not coins were added.
    /// </summary>
    public void GiveMoney()
    {
        if (G.AdRuleReviewReward == 1)
        {
            switch (starNumber)
            {
                case 2:
                    GameManager.coin += 350;
                    IngameUIManager.Instance.SetCoin(GameManager.coin);
                    break;
                case 3:
                    GameManager.coin += 700;
                    IngameUIManager.Instance.SetCoin(GameManager.coin);
                    break;
                case 4:
                    GameManager.coin += 1050;
                    IngameUIManager.Instance.SetCoin(GameManager.coin);
                    break;
            }
        }
        GameManager.Instance.SaveData();
    }
}
