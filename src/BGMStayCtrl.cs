/*
 * Shortly after start, starts the MusicName playlist if the single playlist controller is not
 * playing or is on another playlist, so this scene's music keeps running.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
public class BGMStayCtrl : MonoBehaviour {

	public string MusicName="Cover";
	void Start () {
		Invoke ("PlayBGM",0.1f);
	}


	private void PlayBGM(){
		if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing) {
			MasterAudio.StartPlaylist (MusicName);
		}
		if (MasterAudio.OnlyPlaylistController.PlaylistName != MusicName) {
			MasterAudio.StartPlaylist (MusicName);
		}
	}
}
