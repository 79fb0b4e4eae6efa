/*
 * Picks one of the two fonts held by the LanguageSetter singleton: rondaSeven for titles,
 * nanumGodic for everything else.
 */
using UnityEngine;

public class FontHelper {
	public static Font Get(bool isTitle) {
		return isTitle ? LanguageSetter.Instance.rondaSeven : LanguageSetter.Instance.nanumGodic;
	}
}
