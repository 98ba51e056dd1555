/*
 * Keeps the first instance as a static access point and plays one of four clips chosen by
 * situation name. PlayOneShot lets sounds overlap without cutting each other off, and nothing
 * plays while the effects option is off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    AudioSource AudioPlayer;
    public AudioClip Jump;
    public AudioClip ColWithWall;
    public AudioClip Lazershoot;
    public AudioClip ColWithLazer;



    public static SoundManager instance = null;
    // Use this for initialization
    void Awake()
    {
        // Later instances leave the static reference unchanged.
        if (instance == null)
            instance = this;
    }
    void Start()
    {
        AudioPlayer = GetComponent<AudioSource>();

    }
    public void PlayAudio(string sSituation)
    {
        if (!STD.I.OPTION_FX)
            return;

        // A name that matches none of the four plays nothing.
        if (sSituation == "Dead")
            AudioPlayer.PlayOneShot(ColWithWall);
        if (sSituation == "LazerBoom")
            AudioPlayer.PlayOneShot(ColWithLazer);
        if (sSituation == "Jump")
            AudioPlayer.PlayOneShot(Jump);
        if (sSituation == "Lazer")
            AudioPlayer.PlayOneShot(Lazershoot);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
