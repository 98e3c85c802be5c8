// Stand-in for Unity 3's iOS movie player (iPhoneUtils.PlayMovie): there is no screen to play on, so the movie
// played is printed as an engine event.
using UnityEngine;

public enum iPhoneMovieControlMode
{
	Full
}

public static class iPhoneUtils
{
	public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode) { Engine.Event("movie played: " + path); }
}
