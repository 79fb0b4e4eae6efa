/*
 * Localizes a fixed set of scene TextMesh labels that are assigned in the Inspector. SetLanguage
 * writes each label's string, fetched from I18NTexts by numeric ID, and array groups take
 * consecutive IDs from a base. Most labels first pass through the static SetFont, which swaps in a
 * FontHelper font but keeps the label's existing material. The method ends by calling the instance
 * SetFont, which for Korean or English overrides the font, material and some sizes of selected
 * labels. The language comes from the "Language" PlayerPrefs key, read with English as the
 * default.
 */
using UnityEngine;

public class LanguageSetter : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it stays null until an instance has woken; an instance that wakes later
	/// replaces an earlier one.
	/// </summary>
	static LanguageSetter m_Instance;
	public static LanguageSetter Instance{ get{return m_Instance;}}

	/// <summary>
	/// In SetLanguage, entry i gets text ID 1 + i, so three entries would read IDs 1, 2 and 3.
	/// </summary>
	public TextMesh[] settingsMenu;

	public TextMesh[] upgradeButtons;

	/// <summary>
	/// These three labels get text in SetLanguage without passing through the static SetFont. Their
	/// font and material change only in the instance SetFont, so under a language other than Korean
	/// or English they keep their scene settings.
	/// </summary>
	public TextMesh buildMessage;
	public TextMesh buildButton;
	public TextMesh stageButton;
	public TextMesh[] stageNames;

	public TextMesh[] coinBonusLabel;

	public TextMesh itemCongrats;
	public TextMesh[] itemInfoHelmet;
	public TextMesh[] itemInfoGenie;
	public TextMesh[] itemInfoBoots;
	public TextMesh[] itemHelmetWin;
	public TextMesh[] itemGenieWin;
	public TextMesh[] itemBootsWin;

	public TextMesh enterStageText;
	public TextMesh[] stage2Unlcoked;
	public TextMesh[] stage3Unlcoked;
	public TextMesh[] stage4Unlcoked;

	public TextMesh adsInfoSupportOn;
	public TextMesh adsInfoSupportOff;


	public TextMesh digPointerText;
	public TextMesh[] coinSwipeTutorial;
	public TextMesh[] feverPressTutorial;
	public TextMesh[] feverModeTutorial;
	public TextMesh feverOKText;
	public TextMesh[] typesTutorial;
	public TextMesh tapText;
	public TextMesh[] hurdleTutorial;
	public TextMesh[] staminaTutorial;
	public TextMesh staminaOKText;
	public TextMesh upgradePointerText;
	public TextMesh[] upgradeTutorial;
	public TextMesh[] quickUpgradeTutorial;
	public TextMesh quickOKText;
	public TextMesh buildPointerText;
	public TextMesh[] buildTutorial;
	public TextMesh[] bonusCoinTutorial;
	public TextMesh[] itemTutorial;
	public TextMesh itemOKText;
	public TextMesh[] endingTutorial;
	/// <summary>
	/// Korean and English give these labels language-specific fonts and materials in SetFont().
	/// </summary>
	public TextMesh[] speechMesh;

	public TextMesh rewardTitleText;
	public TextMesh[] rewardItemsText;

	public TextMesh tipTitleText;
	public TextMesh[] tipTexts;

	public TextMesh[] storyText;

	public TextMesh[] review;
	public TextMesh[] reviewUI;
	public TextMesh[] nonReviewUI;

	public TextMesh restoreText;

	public TextMesh quitTitleText;
	public TextMesh quitText;
	public TextMesh quitYesText;
	public TextMesh quitNoText;
	public TextMesh reviewYesText;
	public TextMesh reviewNoText;

	public TextMesh[] freeGameBtnText;

	public TextMesh watchingAdsText;
	public TextMesh watchingRewardText;
	public TextMesh thanksCalnotixText;
	public TextMesh thanksCalnotixRewardText;

	public TextMesh noCoinTitleText;
	public TextMesh noCoinThanksText;

	public TextMesh[] coinSaveText;

	/// <summary>
	/// Its material becomes the renderer material of each label listed in the Korean branch of
	/// SetFont().
	/// </summary>
	public Font nanumGodic;
	/// <summary>
	/// Its material becomes the renderer material of each label listed in the English branch of
	/// SetFont().
	/// </summary>
	public Font rondaSeven;



	/// <summary>
	/// Registers this component as the shared Instance. Objects that read Instance in their own
	/// Awake may still see null, depending on the order in which Unity wakes scripts.
	/// </summary>
	void Awake(){
		m_Instance = this;
	}


	/// <summary>
	/// Applies language-specific fonts, materials and sizes to a chosen subset of labels. Korean
	/// uses FontHelper.Get(false) with nanumGodic's material, and English uses FontHelper.Get(true)
	/// with rondaSeven's material. Any other stored language value matches neither branch, so
	/// nothing changes. SetLanguage calls this last, so these choices win over the ones the static
	/// overload made just before.
	/// </summary>
	public void SetFont()
	{
		// The stored int is compared against the enum value; when the key is unset, it reads as
		// English.
		if(PlayerPrefs.GetInt("Language", (int)I18NLanguage.English) == (int)I18NLanguage.Korean)
		{
			for(int i = 0 ; i < speechMesh.Length ; i++){
				speechMesh[i].font = FontHelper.Get(false);
				speechMesh[i].renderer.material = nanumGodic.material;
			}

			for(int i = 0 ; i < rewardItemsText.Length ; i++){
				rewardItemsText[i].font = FontHelper.Get(false);
				rewardItemsText[i].renderer.material = nanumGodic.material;
			}

			// Story text is sized 50 for Korean and 40 for English.
			for(int i = 0 ; i < storyText.Length ; i++){
				storyText[i].font = FontHelper.Get(false);
				storyText[i].fontSize = 50;
				storyText[i].renderer.material = nanumGodic.material;
			}


			// In the Korean branch every build tutorial entry gets size 22. The English branch
			// leaves entry 0 at its scene size and sets the others to 16.
			for(int i = 0 ; i < buildTutorial.Length ; i++) {
				buildTutorial[i].fontSize = 22;
			}

			for(int i = 0 ; i < review.Length ; i++)
			{
				review[i].font = FontHelper.Get(false);
				review[i].renderer.material = nanumGodic.material;
			}

			for(int i = 0 ; i < reviewUI.Length ; i++)
			{
				reviewUI[i].font = FontHelper.Get(false);
				reviewUI[i].renderer.material = nanumGodic.material;
			}

			for(int i = 0 ; i < nonReviewUI.Length ; i++)
			{
				nonReviewUI[i].font = FontHelper.Get(false);
				nonReviewUI[i].renderer.material = nanumGodic.material;
			}

			for(int i = 0 ; i < freeGameBtnText.Length ; i++)
			{
				freeGameBtnText[i].font = FontHelper.Get(false);
				freeGameBtnText[i].renderer.material = nanumGodic.material;
			}

			for(int i = 0 ; i < coinSaveText.Length ; i++)
			{
				coinSaveText[i].font = FontHelper.Get(false);
				coinSaveText[i].renderer.material = nanumGodic.material;
			}



			// Single labels follow the same pattern. Each field must be assigned in the scene: a
			// null field throws here and stops every assignment after it.
			buildMessage.font = FontHelper.Get(false);
			buildMessage.renderer.material = nanumGodic.material;

			buildButton.font = FontHelper.Get(false);
			buildButton.renderer.material = nanumGodic.material;

			stageButton.font = FontHelper.Get(false);
			stageButton.renderer.material = nanumGodic.material;

			itemCongrats.font = FontHelper.Get(false);
			itemCongrats.renderer.material = nanumGodic.material;

			enterStageText.font = FontHelper.Get(false);
			enterStageText.renderer.material = nanumGodic.material;

			adsInfoSupportOn.font = FontHelper.Get(false);
			adsInfoSupportOn.renderer.material = nanumGodic.material;

			adsInfoSupportOff.font = FontHelper.Get(false);
			adsInfoSupportOff.renderer.material = nanumGodic.material;

			digPointerText.font = FontHelper.Get(false);
			digPointerText.renderer.material = nanumGodic.material;

			feverOKText.font = FontHelper.Get(false);
			feverOKText.renderer.material = nanumGodic.material;


			tapText.font = FontHelper.Get(false);
			tapText.renderer.material = nanumGodic.material;
			
			staminaOKText.font = FontHelper.Get(false);
			staminaOKText.renderer.material = nanumGodic.material;
			
			upgradePointerText.font = FontHelper.Get(false);
			upgradePointerText.renderer.material = nanumGodic.material;
			
			quickOKText.font = FontHelper.Get(false);
			quickOKText.renderer.material = nanumGodic.material;
			
			buildPointerText.font = FontHelper.Get(false);
			buildPointerText.renderer.material = nanumGodic.material;

			itemOKText.font = FontHelper.Get(false);
			itemOKText.renderer.material = nanumGodic.material;

			rewardTitleText.font = FontHelper.Get(false);
			rewardTitleText.renderer.material = nanumGodic.material;

			tipTitleText.font = FontHelper.Get(false);
			tipTitleText.renderer.material = nanumGodic.material;

			// Restore text is sized 20 here and 15 in the English branch.
			restoreText.font = FontHelper.Get(false);
			restoreText.fontSize = 20;
			restoreText.renderer.material = nanumGodic.material;

			quitTitleText.font = FontHelper.Get(false);
			quitTitleText.renderer.material = nanumGodic.material;

			quitYesText.font = FontHelper.Get(false);
			quitYesText.renderer.material = nanumGodic.material;
			
			quitNoText.font = FontHelper.Get(false);
			quitNoText.renderer.material = nanumGodic.material;

			reviewYesText.font = FontHelper.Get(false);
			reviewYesText.renderer.material = nanumGodic.material;

			reviewNoText.font = FontHelper.Get(false);
			reviewNoText.renderer.material = nanumGodic.material;

			watchingAdsText.font = FontHelper.Get(false);
			watchingAdsText.renderer.material = nanumGodic.material;

			watchingRewardText.font = FontHelper.Get(false);
			watchingRewardText.renderer.material = nanumGodic.material;
	
			thanksCalnotixText.font = FontHelper.Get(false);
			thanksCalnotixText.renderer.material = nanumGodic.material;

			thanksCalnotixRewardText.font = FontHelper.Get(false);
			thanksCalnotixRewardText.renderer.material = nanumGodic.material;

			noCoinTitleText.font = FontHelper.Get(false);
			noCoinTitleText.renderer.material = nanumGodic.material;

			noCoinThanksText.font = FontHelper.Get(false);
			noCoinThanksText.renderer.material = nanumGodic.material;
		}
		else if(PlayerPrefs.GetInt("Language", (int)I18NLanguage.English) == (int)I18NLanguage.English)
		{
			for(int i = 0 ; i < speechMesh.Length ; i++){
				speechMesh[i].font = FontHelper.Get(true);
				speechMesh[i].renderer.material = rondaSeven.material;
			}
			
			for(int i = 0 ; i < rewardItemsText.Length ; i++){
				rewardItemsText[i].font = FontHelper.Get(true);
				rewardItemsText[i].renderer.material = rondaSeven.material;
			}
			
			for(int i = 0 ; i < storyText.Length ; i++){
				storyText[i].font = FontHelper.Get(true);
				storyText[i].fontSize = 40;
				storyText[i].renderer.material = rondaSeven.material;
			}


			// Entry 0 is skipped and keeps whatever size it already had; only entries 1 and up
			// become 16.
			for(int i = 0 ; i < buildTutorial.Length ; i++) {
				if(i != 0)
					buildTutorial[i].fontSize = 16;
			}

			for(int i = 0 ; i < review.Length ; i++)
			{
				review[i].font = FontHelper.Get(true);
				review[i].renderer.material = rondaSeven.material;
			}
			
			for(int i = 0 ; i < reviewUI.Length ; i++)
			{
				reviewUI[i].font = FontHelper.Get(true);
				reviewUI[i].renderer.material = rondaSeven.material;
			}
			
			for(int i = 0 ; i < nonReviewUI.Length ; i++)
			{
				nonReviewUI[i].font = FontHelper.Get(true);
				nonReviewUI[i].renderer.material = rondaSeven.material;
			}
			
			for(int i = 0 ; i < freeGameBtnText.Length ; i++)
			{
				freeGameBtnText[i].font = FontHelper.Get(true);
				freeGameBtnText[i].renderer.material = rondaSeven.material;
			}
			
			for(int i = 0 ; i < coinSaveText.Length ; i++)
			{
				coinSaveText[i].font = FontHelper.Get(true);
				coinSaveText[i].renderer.material = rondaSeven.material;
			}
			
			buildMessage.font = FontHelper.Get(true);
			buildMessage.renderer.material = rondaSeven.material;
			
			buildButton.font = FontHelper.Get(true);
			buildButton.renderer.material = rondaSeven.material;
			
			stageButton.font = FontHelper.Get(true);
			stageButton.renderer.material = rondaSeven.material;
			
			itemCongrats.font = FontHelper.Get(true);
			itemCongrats.renderer.material = rondaSeven.material;
			
			enterStageText.font = FontHelper.Get(true);
			enterStageText.renderer.material = rondaSeven.material;
			
			adsInfoSupportOn.font = FontHelper.Get(true);
			adsInfoSupportOn.renderer.material = rondaSeven.material;
			
			adsInfoSupportOff.font = FontHelper.Get(true);
			adsInfoSupportOff.renderer.material = rondaSeven.material;
			
			digPointerText.font = FontHelper.Get(true);
			digPointerText.renderer.material = rondaSeven.material;
			
			feverOKText.font = FontHelper.Get(true);
			feverOKText.renderer.material = rondaSeven.material;

			tapText.font = FontHelper.Get(true);
			tapText.renderer.material = rondaSeven.material;
			
			staminaOKText.font = FontHelper.Get(true);
			staminaOKText.renderer.material = rondaSeven.material;
			
			upgradePointerText.font = FontHelper.Get(true);
			upgradePointerText.renderer.material = rondaSeven.material;
			
			quickOKText.font = FontHelper.Get(true);
			quickOKText.renderer.material = rondaSeven.material;
			
			buildPointerText.font = FontHelper.Get(true);
			buildPointerText.renderer.material = rondaSeven.material;
			
			itemOKText.font = FontHelper.Get(true);
			itemOKText.renderer.material = rondaSeven.material;
			
			rewardTitleText.font = FontHelper.Get(true);
			rewardTitleText.renderer.material = rondaSeven.material;
			
			tipTitleText.font = FontHelper.Get(true);
			tipTitleText.renderer.material = rondaSeven.material;

			restoreText.font = FontHelper.Get(true);
			restoreText.renderer.material = rondaSeven.material;
			restoreText.fontSize = 15;

			quitTitleText.font = FontHelper.Get(true);
			quitTitleText.renderer.material = rondaSeven.material;

			quitYesText.font = FontHelper.Get(true);
			quitYesText.renderer.material = rondaSeven.material;
			
			quitNoText.font = FontHelper.Get(true);
			quitNoText.renderer.material = rondaSeven.material;
			
			reviewYesText.font = FontHelper.Get(true);
			reviewYesText.renderer.material = rondaSeven.material;
			
			reviewNoText.font = FontHelper.Get(true);
			reviewNoText.renderer.material = rondaSeven.material;

			watchingAdsText.font = FontHelper.Get(true);
			watchingAdsText.renderer.material = rondaSeven.material;

			watchingRewardText.font = FontHelper.Get(true);
			watchingRewardText.renderer.material = rondaSeven.material;

			thanksCalnotixText.font = FontHelper.Get(true);
			thanksCalnotixText.renderer.material = rondaSeven.material;

			thanksCalnotixRewardText.font = FontHelper.Get(true);
			thanksCalnotixRewardText.renderer.material = rondaSeven.material;

			noCoinTitleText.font = FontHelper.Get(true);
			noCoinTitleText.renderer.material = rondaSeven.material;

			noCoinThanksText.font = FontHelper.Get(true);
			noCoinThanksText.renderer.material = rondaSeven.material;
		}
	}

	/// <summary>
	/// Swaps a label to the font from FontHelper.Get(isTitle) and keeps its current renderer
	/// material. Only that material's main texture is replaced with the new font's texture, and the
	/// material is then assigned back. The material's other properties stay as they were, while the
	/// glyphs sample the new font. The label is returned so callers can chain a .text assignment.
	/// </summary>
	public static TextMesh SetFont(TextMesh label, bool isTitle = false){
		// Reading Renderer.material gives a per-renderer material instance, so changing its
		// texture below leaves the shared material asset untouched.
		var before = label.renderer.material;
		label.font = FontHelper.Get(isTitle);
		// Without this copy, the mesh would be laid out with the new font's glyphs but would still
		// sample the previous font's texture.
		before.mainTexture = label.font.material.mainTexture;
		label.renderer.material = before;
		
		// Only English resets the style; for other languages any bold or italic set in the scene
		// stays.
		if(PlayerPrefs.GetInt("Language", (int)I18NLanguage.English) == (int)I18NLanguage.English)
		{
			label.fontStyle = FontStyle.Normal;
		}
		
		return label;
	}

	/// <summary>
	/// Fills every label with its localized string, then reapplies the language fonts. Arrays take
	/// consecutive IDs, so an array's Inspector length decides how many IDs it uses, and
	/// neighbouring groups sit right next to each other. For example, coinBonusLabel uses 19 + i
	/// and itemInfoHelmet starts at 21, so a third coinBonusLabel entry would read ID 21. Texts are
	/// set only here, so labels keep their old language until this runs again.
	/// </summary>
	public void SetLanguage()
	{
		for(int i = 0; i < settingsMenu.Length; i++)
		{
			// The static SetFont returns the label it was given, which lets the text assignment
			// chain onto the call.
			SetFont(settingsMenu[i]).text = I18NTexts.Get(1 + i);
		}

		for(int i = 0; i < upgradeButtons.Length; i++)
		{
			// Every upgrade button receives the same string, ID 11.
			SetFont(upgradeButtons[i]).text = I18NTexts.Get(11);
		}

		// GameManager.nextFloor is formatted into the string as it stands at this moment; later
		// changes show only after SetLanguage runs again.
		buildMessage.text = string.Format(I18NTexts.Get(12), GameManager.nextFloor);
		buildButton.text = I18NTexts.Get(13);

		stageButton.text = I18NTexts.Get(14);

		// Entry i gets 15 + i, and the range stops below coinBonusLabel's base of 19.
		for(int i = 0; i < stageNames.Length; i++)
		{
			SetFont(stageNames[i]).text = I18NTexts.Get(15 + i);
		}
	
		for(int i = 0; i < coinBonusLabel.Length; i++)
		{
			SetFont(coinBonusLabel[i]).text = I18NTexts.Get(19 + i);
		}

		for(int i = 0; i < itemInfoHelmet.Length; i++)
		{
			SetFont(itemInfoHelmet[i]).text = I18NTexts.Get(21 + i);
		}

		for(int i = 0; i < itemInfoGenie.Length; i++)
		{
			SetFont(itemInfoGenie[i]).text = I18NTexts.Get(24 + i);
		}

		for(int i = 0; i < itemInfoBoots.Length; i++)
		{
			SetFont(itemInfoBoots[i]).text = I18NTexts.Get(27 + i);
		}

		// This single label takes 31, between the itemInfoBoots range that starts at 27 and the
		// itemHelmetWin range that starts at 32.
		SetFont(itemCongrats).text = I18NTexts.Get(31);

		for(int i = 0; i < itemHelmetWin.Length; i++)
		{
			SetFont(itemHelmetWin[i]).text = I18NTexts.Get(32 + i);
		}

		for(int i = 0; i < itemGenieWin.Length; i++)
		{
			SetFont(itemGenieWin[i]).text = I18NTexts.Get(36 + i);
		}

		for(int i = 0; i < itemBootsWin.Length; i++)
		{
			SetFont(itemBootsWin[i]).text = I18NTexts.Get(40 + i);
		}

		SetFont(enterStageText).text = I18NTexts.Get(44);

		for(int i = 0; i < stage2Unlcoked.Length; i++)
		{
			SetFont(stage2Unlcoked[i]).text = I18NTexts.Get(45 + i);
		}

		for(int i = 0; i < stage3Unlcoked.Length; i++)
		{
			SetFont(stage3Unlcoked[i]).text = I18NTexts.Get(47 + i);
		}

		for(int i = 0; i < stage4Unlcoked.Length; i++)
		{
			SetFont(stage4Unlcoked[i]).text = I18NTexts.Get(49 + i);
		}

		// Both ads-info labels receive the same string, ID 52.
		SetFont(adsInfoSupportOn).text = I18NTexts.Get(52);
		SetFont(adsInfoSupportOff).text = I18NTexts.Get(52);

		// Tutorial strings begin at 101, and from here on groups again take consecutive ranges.
		SetFont(digPointerText).text = I18NTexts.Get(101);

		for(int i = 0; i < coinSwipeTutorial.Length; i++)
		{
			SetFont(coinSwipeTutorial[i]).text = I18NTexts.Get(102 + i);
		}

		for(int i = 0; i < feverPressTutorial.Length; i++)
		{
			SetFont(feverPressTutorial[i]).text = I18NTexts.Get(104 + i);
		}

		for(int i = 0; i < feverModeTutorial.Length; i++)
		{
			SetFont(feverModeTutorial[i]).text = I18NTexts.Get(106 + i);
		}

		SetFont(feverOKText).text = I18NTexts.Get(109);

		for(int i = 0; i < typesTutorial.Length; i++)
		{
			SetFont(typesTutorial[i]).text = I18NTexts.Get(110 + i);
		}

		SetFont(tapText).text = I18NTexts.Get(114);

		for(int i = 0; i < hurdleTutorial.Length; i++)
		{
			SetFont(hurdleTutorial[i]).text = I18NTexts.Get(115 + i);
		}

		for(int i = 0; i < staminaTutorial.Length; i++)
		{
			SetFont(staminaTutorial[i]).text = I18NTexts.Get(120 + i);
		}

		SetFont(staminaOKText).text = I18NTexts.Get(123);

		SetFont(upgradePointerText).text = I18NTexts.Get(124);

		for(int i = 0; i < upgradeTutorial.Length; i++)
		{
			SetFont(upgradeTutorial[i]).text = I18NTexts.Get(125 + i);
		}

		for(int i = 0; i < quickUpgradeTutorial.Length; i++)
		{
			SetFont(quickUpgradeTutorial[i]).text = I18NTexts.Get(130 + i);
		}

		SetFont(quickOKText).text = I18NTexts.Get(136);
		SetFont(buildPointerText).text = I18NTexts.Get(137);

		// Uses 138 + i. The instance SetFont later changes these labels' sizes but not their font.
		for(int i = 0; i < buildTutorial.Length; i++)
		{
			SetFont(buildTutorial[i]).text = I18NTexts.Get(138 + i);
		}

		for(int i = 0; i < bonusCoinTutorial.Length; i++)
		{
			SetFont(bonusCoinTutorial[i]).text = I18NTexts.Get(148 + i);
		}

		for(int i = 0; i < itemTutorial.Length; i++)
		{
			SetFont(itemTutorial[i]).text = I18NTexts.Get(154 + i);
		}

		SetFont(itemOKText).text = I18NTexts.Get(159);

		for(int i = 0; i < endingTutorial.Length; i++)
		{
			SetFont(endingTutorial[i]).text = I18NTexts.Get(160 + i);
		}

		// Reward, story and review strings use IDs from 541 upward.
		SetFont(rewardTitleText).text = I18NTexts.Get(541);

		for(int i = 0; i < rewardItemsText.Length; i++)
		{
			SetFont(rewardItemsText[i]).text = I18NTexts.Get(542 + i);
		}

		// Here storyText gets the non-title font. SetFont() at the end replaces it with the
		// language font and size.
		for(int i = 0; i < storyText.Length; i++)
		{
			SetFont(storyText[i]).text = I18NTexts.Get(576 + i);
		}

		for(int i = 0; i < review.Length; i++)
		{
			SetFont(review[i]).text = I18NTexts.Get(598 + i);
		}

		// nonReviewUI comes before reviewUI in ID order: 602 + i versus 604 + i.
		for(int i = 0; i < nonReviewUI.Length; i++)
		{
			SetFont(nonReviewUI[i]).text = I18NTexts.Get(602 + i);
		}

		for(int i = 0; i < reviewUI.Length; i++)
		{
			SetFont(reviewUI[i]).text = I18NTexts.Get(604 + i);
		}

		SetFont(restoreText).text = I18NTexts.Get(607);
		
		SetFont(quitTitleText).text = I18NTexts.Get(613);
		SetFont(quitText).text = I18NTexts.Get(614);
		SetFont(quitYesText).text = I18NTexts.Get(615);
		SetFont(quitNoText).text = I18NTexts.Get(616);
		// The review yes/no labels reuse the quit dialog's strings, IDs 615 and 616.
		SetFont(reviewYesText).text = I18NTexts.Get(615);
		SetFont(reviewNoText).text = I18NTexts.Get(616);

		SetFont(watchingAdsText).text = I18NTexts.Get(619);
		SetFont(watchingRewardText).text = I18NTexts.Get(620);

		SetFont(thanksCalnotixText).text = I18NTexts.Get(621);
		// This label reuses ID 620, the same string as watchingRewardText.
		SetFont(thanksCalnotixRewardText).text = I18NTexts.Get(620);

		SetFont(noCoinTitleText).text = I18NTexts.Get(622);
		SetFont(noCoinThanksText).text = I18NTexts.Get(623);

		// coinSaveText uses 629 + i.
		for(int i = 0; i < coinSaveText.Length; i++)
		{
			SetFont(coinSaveText[i]).text = I18NTexts.Get(629 + i);
		}

		// freeGameBtnText starts at 617, two below watchingAdsText's 619, so a third entry would
		// read 619.
		for(int i = 0; i < freeGameBtnText.Length; i++)
		{
			SetFont(freeGameBtnText[i]).text = I18NTexts.Get(617 + i);
		}

		// SetFont() must run after all the static SetFont calls above, or they would overwrite its
		// choices for the labels they share. The condition mirrors SetFont()'s own two branches,
		// so other languages skip the call.
		if(PlayerPrefs.GetInt("Language", (int)I18NLanguage.English) == (int)I18NLanguage.Korean ||
		   PlayerPrefs.GetInt("Language", (int)I18NLanguage.English) == (int)I18NLanguage.English)
		{
			SetFont();
		}
	}
}
