/*
 * Sends each character's info to the content panel at its type index, then converts the two speeds
 * to levels for the speed panel.
 */
using UnityEngine;

public class UIUpgradeMenu : ObjectBase {

	public UIUpgradeContent[] contentUI;
	public UIUpgradeSpeed speedUI;
	
	public void SetUI() {
		for(int i = 0; i < CharacterManager.Instance.characters.Length; i++) {
			CharacterInfo info = CharacterManager.Instance.characters[i].info;
			contentUI[(int)(info.type)].Set(info);
		}
		// changeSpeed 4.0 gives (40 - 35) / 5 = 1, and moveSpeed 30 gives level 1.
		speedUI.Set(((int)(CharacterManager.Instance.changeSpeed * 10f) - 35) / 5, CharacterManager.Instance.moveSpeed - 29);
	}
}
