/*
 * Fills the item panel with the reward for the highest unlocked stage. Set first switches the four
 * visible text meshes to the font for the saved language. It then copies name, target and effect
 * texts from the hidden per-item meshes and picks the matching sprite.
 */
using UnityEngine;

public class UIItemScreen : ObjectBase {
		
	public Sprite[]		itemSprites;
	public SpriteRenderer	itemImage;

	public TextMesh		itemName;
	public TextMesh		itemTarget;
	public TextMesh		itemEffect;
	public TextMesh		itemEffect2;
	
	public TextMesh		itemNameHelmet;
	public TextMesh		itemTargetHelmet;
	public TextMesh		itemEffectHelmet;
	public TextMesh		itemEffcet2Helmet;
	
	public TextMesh		itemNameGenie;
	public TextMesh		itemTargetGenie;
	public TextMesh		itemEffectGenie;
	public TextMesh		itemEffcet2Genie;
	
	public TextMesh		itemNameBoots;
	public TextMesh		itemTargetBoots;
	public TextMesh		itemEffectBoots;
	public TextMesh		itemEffcet2Boots;

    //language
    public Font englishFont;
    public Font koreanFont;
	
	public void Set() {

        // Any language other than Korean falls back to English through the default case, and
        // English is also used when no Language key is saved.
        switch ((I18NLanguage)PlayerPrefs.GetInt("Language", (int)I18NLanguage.English))
        {
            case I18NLanguage.English:
                itemName.font = englishFont;
                // Font and material are swapped together because a TextMesh draws its glyphs
                // through its renderer's material, so keeping the old material would show the old
                // font's texture.
                itemName.renderer.material = englishFont.material; //layer 맞추기
                itemTarget.font = englishFont;
                itemTarget.renderer.material = englishFont.material; //layer 맞추기
                itemEffect.font = englishFont;
                itemEffect.renderer.material = englishFont.material; //layer 맞추기
                itemEffect2.font = englishFont;
                itemEffect2.renderer.material = englishFont.material; //layer 맞추기
                break;
            case I18NLanguage.Korean:
                itemName.font = koreanFont;
                itemName.renderer.material = koreanFont.material; //layer 맞추기
                itemTarget.font = koreanFont;
                itemTarget.renderer.material = koreanFont.material; //layer 맞추기
                itemEffect.font = koreanFont;
                itemEffect.renderer.material = koreanFont.material; //layer 맞추기
                itemEffect2.font = koreanFont;
                itemEffect2.renderer.material = koreanFont.material; //layer 맞추기
                break;
            default:
                goto case I18NLanguage.English;
        }
		// Checks run from index 2 down, so with all three stages unlocked the boots item wins.
		// unlockedStages needs at least three entries, and if none is unlocked the previous sprite
		// and texts stay.
		if(GameManager.unlockedStages[2]) {
			itemImage.sprite	= itemSprites[2];
			itemName.text		= itemNameBoots.text;
			itemTarget.text		= itemTargetBoots.text;
			itemEffect.text		= itemEffectBoots.text;
			itemEffect2.text	= itemEffcet2Boots.text;
		}
		else if(GameManager.unlockedStages[1]) {
			itemImage.sprite	= itemSprites[1];
			itemName.text		= itemNameGenie.text;
			itemTarget.text		= itemTargetGenie.text;
			itemEffect.text		= itemEffectGenie.text;
			itemEffect2.text	= itemEffcet2Genie.text;
		}
		else if(GameManager.unlockedStages[0]) {
			itemImage.sprite	= itemSprites[0];
			itemName.text		= itemNameHelmet.text;
			itemTarget.text		= itemTargetHelmet.text;
			itemEffect.text		= itemEffectHelmet.text;
			itemEffect2.text	= itemEffcet2Helmet.text;
		}
	}
}
