/*
 * Plain data holder for one summoner skill; the constructor copies its six arguments into the
 * public fields unchanged.
 */
using UnityEngine;

public class SummonerSkill {

	public int skillID;

	public string skillNamge;

	public int skillLV;
	public int skillValue;

	public float duration;
	public float coolDown;


	public SummonerSkill (int id, string name, int lv, int value, float dur, float cool) {

		skillID = id;
		skillNamge = name;
		skillLV = lv;
		skillValue = value;

		duration = dur;
		coolDown = cool;

	}

}
