/*
 * Shows the stage-unlocked popup for stages 2 to 4. It plays the unlock sound and switches the two
 * visible text meshes to the saved language's font. It then copies texts from the hidden per-stage
 * meshes and picks the stage's sprite.
 */
using UnityEngine;

public class UIUnlockedScreen : ObjectBase {

	public TextMesh unlockedText;
	public TextMesh unlockedThemeText;
	
	public Sprite[] unlockedStageSprites;
	
	public TextMesh unlockedText2;
	public TextMesh unlockedThemeText2;
	public TextMesh unlockedText3;
	public TextMesh unlockedThemeText3;
	public TextMesh unlockedText4;
	public TextMesh unlockedThemeText4;

    //language
    public Font englishFont;
    public Font koreanFont;
	
	private SpriteRenderer currentUnlockedStage;
	
	public void Set(int stage) {

		AudioManager.Instance.PlaySFX(AudioManager.SFXType.StageUnlock, true);

        // This is the same language switch as the item screen: anything but Korean uses the
        // English font.
        switch ((I18NLanguage)PlayerPrefs.GetInt("Language", (int)I18NLanguage.English))
        {
            case I18NLanguage.English:
                unlockedText.font = englishFont;
                unlockedText.renderer.material = englishFont.material; //layer 맞추기
                unlockedThemeText.font = englishFont;
                unlockedThemeText.renderer.material = englishFont.material; //layer 맞추기
                break;
            case I18NLanguage.Korean:
                unlockedText.font = koreanFont;
                unlockedText.renderer.material = koreanFont.material; //layer 맞추기
                unlockedThemeText.font = koreanFont;
                unlockedThemeText.renderer.material = koreanFont.material; //layer 맞추기
                break;
            default:
                goto case I18NLanguage.English;
        }
		if(stage == 2) {
			unlockedText.text = unlockedText2.text;
			unlockedThemeText.text = unlockedThemeText2.text;
		}
		else if(stage == 3) {
			unlockedText.text = unlockedText3.text;
			unlockedThemeText.text = unlockedThemeText3.text;
		}
		else if(stage == 4) {
			unlockedText.text = unlockedText4.text;
			unlockedThemeText.text = unlockedThemeText4.text;
		}
		// The sprite index is stage - 2, so stage 2 maps to entry 0 and stage must be at least 2.
		// Other stages leave the texts unchanged but still index the array.
		GetComponent<SpriteRenderer>().sprite = unlockedStageSprites[stage - 2];
	}
}
