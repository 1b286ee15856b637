using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved form of an NpcInitInfo: start position, looks, name, age, gender, mental values,
/// skills and traits. Colonist patterns store these too.
/// </summary>
[Serializable]
public class SaveNpcInitInfo
{
	public Vector3 StartPosition;
	public Color ColorSkin;
	public Color ColorSkinDiseased;
	public Color ColorSkinDead;
	public Color ColorHeadHair;
	public int NpcHairSetID;
	public int NpcFaceSetID;
	public SaveNpcClothesSetInitInfo SaveNpcClothesSetInitInfo;
	public string FirstName;
	public string LastName;
	public float Age;
	public Creature.GENDER Gender;
	public int[] MentalValues;
	public SaveNpcSkillSetInfo[] SSkillValues;
	public List<int> Traits = new List<int>();
}
