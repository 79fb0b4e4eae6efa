/*
 * Shows the review popup's coin reward objects only while G.AdRuleReviewReward equals 1, by
 * polling that value each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReviewUI : MonoBehaviour
{
    private int rewardState = 0;
    public List<GameObject> rewardObjects;

    // Use this for initialization
    void Awake()
    {
        // Collects the children of the first child that are named Coin or CoinText, then hides
        // them at start.
        foreach (Transform child in transform.GetChild(0))
        {
            if (child.name == "Coin" || child.name == "CoinText")
            {
                rewardObjects.Add(child.gameObject);
            }
        }
        foreach (GameObject rewardObject in rewardObjects)
        {
            rewardObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // rewardState starts at 0, so the objects stay hidden until the rule value changes; each
        // change re-applies visibility once.
        if (rewardState != G.AdRuleReviewReward)
        {
            rewardState = G.AdRuleReviewReward;
            foreach (GameObject rewardObject in rewardObjects)
            {
                rewardObject.SetActive(rewardState == 1);
            }
        }
    }
}
