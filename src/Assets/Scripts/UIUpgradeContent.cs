/*
 * Shows a character's power and stamina levels and their upgrade prices. Each price is five times
 * the level squared, so power 4 costs 80.
 */
using UnityEngine;

public class UIUpgradeContent : MonoBehaviour {

	public TextMesh powerText;
	public TextMesh powerPriceText;
	public TextMesh staminaText;
	public TextMesh staminaPriceText;
	
	public float powerPrice;
	public float staminaPrice;
	
	public Transform powerDisableBlock;
	public Transform staminaDisableBlock;
	
	public Transform powerUpgradeAlter;
	public Transform staminaUpgradeAlter;
	
	public Transform powerPointer;
	public Transform staminaPointer;
	
	public void Set(CharacterInfo info) {
		powerText.text = "POW" + info.power;
		powerPrice = (info.power * info.power * 5);
		powerPriceText.text = "x" + powerPrice;
		
		staminaText.text = "STA" + info.stamina;
		staminaPrice = (info.stamina * info.stamina * 5);
		staminaPriceText.text = "x" + staminaPrice;

		// Only prices of 10000 or more set a font size: 15, or 12 from 100000 up. Other prices
		// leave fontSize as it was.
		if(powerPrice < 10) { }
		else if(powerPrice >= 100000) { powerPriceText.fontSize = 12; }
		else if(powerPrice >= 10000) { powerPriceText.fontSize = 15; }
		else if(powerPrice >= 1000) { }
		else if(powerPrice >= 100) { }
		else if(powerPrice >= 10) { }
		else powerPriceText.fontSize = 10;
		
		if(staminaPrice < 10) {}
		else if(staminaPrice >= 100000) { staminaPriceText.fontSize = 12; } 
		else if(staminaPrice >= 10000) { staminaPriceText.fontSize = 15; } 
		else if(staminaPrice >= 1000) {}
		else if(staminaPrice >= 100) {}
		else if(staminaPrice >= 10) {}
		else staminaPriceText.fontSize = 10;
	}
}
