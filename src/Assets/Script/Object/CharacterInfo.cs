/*
 * Serializable stat block for a character: equipment type, power, stamina and speed, with numeric
 * stats defaulting to 1.
 */
using UnityEngine;


[System.Serializable]
public class CharacterInfo 
{
	public enum EquipmentType
	{
		Shovel,
		Axe,
		Pickax
	}
	
	public EquipmentType type;
	
	public float power = 1;
	
	public float currentStamina = 1;
	public float stamina = 1;
	public float speed = 1;
}
