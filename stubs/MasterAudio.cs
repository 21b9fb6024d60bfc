// Stand-in for Master Audio: prints each sound and playlist that it would play.
namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
		static bool muted;

		public static void PlaySoundAndForget(string sType) => Play("sound " + sType);

		/// <summary>
		/// sourceTrans is ignored here, unlike Master Audio.
		/// </summary>
		public static void PlaySound3DAndForget(string sType, UnityEngine.Transform sourceTrans) => Play("sound " + sType);

		public static void StartPlaylist(string playlistName) => Play("playlist " + playlistName);

		public static void MuteEverything() => muted = true;

		public static void UnmuteEverything() => muted = false;

		static void Play(string what)
		{
			if (!muted) Console.WriteLine(what);
		}
	}
}
