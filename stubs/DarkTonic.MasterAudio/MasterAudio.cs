// Replacement for the MasterAudio package (no sound device here): playlists by name with their
// state, sounds, and the persistent volumes kept for the process. It logs what it would play.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaylistController
    {
        public enum PlaylistStates { Stopped, Playing }
        public PlaylistStates PlaylistState = PlaylistStates.Stopped;
        public string PlaylistName = "";
    }

    public static class PersistentAudioSettings
    {
        public static float MixerVolume = 1;
        public static float MusicVolume = 1;
    }

    public static class MasterAudio
    {
        public static readonly PlaylistController OnlyPlaylistController = new PlaylistController();

        public static void StartPlaylist(string playlistName)
        {
            OnlyPlaylistController.PlaylistName = playlistName;
            OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
            if (PersistentAudioSettings.MusicVolume > 0) Debug.Log("Music: " + playlistName);
        }

        public static void StopAllPlaylists() { OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Stopped; }

        public static void PlaySound(string sType, float volumePercentage = 1)
        {
            if (PersistentAudioSettings.MixerVolume * volumePercentage > 0) Debug.Log("Sound: " + sType);
        }
    }
}
