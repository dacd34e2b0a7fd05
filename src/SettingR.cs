/*
 * Holds the sound flag and sensitivity in memory and moves them to and from
 * PreviewLabs.PlayerPrefs under two fixed keys; initSetting loads them with defaults, and
 * saveSetting writes both and flushes.
 */
using UnityEngine;

public class SettingR
{
	public const string SettingRSound = "S.sound";
	public const string SettingRSensitivity = "S.sensitivity";

	public bool 			sound;
	public float            sensitivityValue;


	public bool isSound() {
		return sound;
	}

	public void setSound(bool sound) {
		this.sound = sound;
	}

	public float getSensitivityValue() {
		return sensitivityValue;
	}

	public void setSensitivityValue(float sensitivityValue) {
		this.sensitivityValue = sensitivityValue;
	}



	public void saveSetting(){
		PreviewLabs.PlayerPrefs.SetBool (SettingRSound, sound);
		PreviewLabs.PlayerPrefs.SetFloat (SettingRSensitivity, sensitivityValue);
		// Flush comes after both Set calls so the two values are persisted together.
		PreviewLabs.PlayerPrefs.Flush ();
	}

	public void initSetting()
	{
		sound  = PreviewLabs.PlayerPrefs.GetBool (SettingRSound, true);
		// When a key is absent, sound defaults to on and sensitivity to 0.35.
		sensitivityValue = PreviewLabs.PlayerPrefs.GetFloat (SettingRSensitivity, 0.35F);
	}
}
