/*
 * Plays the named movie full-screen on black, with full playback controls, whenever the play
 * button is clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayMovie : MonoBehaviour
{
    public GUITexture playButton;

    public string movie_name;

    public PlayMovie()
    {
        this.movie_name = "VIDEO0003.mp4";
    }

    public virtual void Update()
    {
        if (Paladin.Util.Utility.onButtonClicked_check(this.playButton))
        {
            iPhoneUtils.PlayMovie(this.movie_name, Color.black, iPhoneMovieControlMode.Full);
        }
    }
}
