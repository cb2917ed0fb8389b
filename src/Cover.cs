/*
 * Runs the title screen. It plays the Cover tween and sets the music and sound toggles from the
 * saved volumes. Toggle changes write 1 or 0 volumes, the settings panel opens and closes, and
 * buttons start changes to the Help or SceneSelect scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
public class Cover : MonoBehaviour {

	public Toggle music;
	public Toggle sound;
	void Start () {
		UITween.ShowTween ("Cover");
		// Toggles are only switched off here; with a nonzero volume they keep their scene default.
		if (PersistentAudioSettings.MixerVolume == 0) {
			sound.isOn = false;
		}
		if (PersistentAudioSettings.MusicVolume == 0) {
			music.isOn = false;
		}
	}

	/// <summary>
	/// Sound maps to the mixer volume: on writes 1, off writes 0.
	/// </summary>
	public void OnSound(bool ison){
		if (ison) {
			PersistentAudioSettings.MixerVolume = 1;
		} else {
			PersistentAudioSettings.MixerVolume = 0;
		}
	}

	public void OnMusic(bool ison){
		if (ison) {
			PersistentAudioSettings.MusicVolume = 1;
		} else {
			PersistentAudioSettings.MusicVolume = 0;
		}
	}



	private bool isSettingOpen=false;
	/// <summary>
	/// Toggles the settings panel; OnCloseSetting hides it and resets isSettingOpen, so the next
	/// press opens it again.
	/// </summary>
	public void OnSetting(){
		if (!isSettingOpen) {
			isSettingOpen = true;
			UITween.ShowTween ("Setting");
		} else {
			isSettingOpen = false;
			UITween.HideTween ("Setting");
		}


	}

	/// <summary>
	/// Resets the flag as well, so OnSetting's next press opens the panel again.
	/// </summary>
	public void OnCloseSetting(){
		isSettingOpen = false;
		UITween.HideTween ("Setting");

	}
	public void OnHelp(){
		ChangeScene.StartChange ("Help",2f);
	}

	public void OnPlayer(){
		ChangeScene.StartChange ("SceneSelect", 2f);
	}
}
