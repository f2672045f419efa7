/*
 * Plays ambient background sounds on two independent audio channels. Each channel has its own clip
 * list and next-play time, and at each due time it picks a random clip and volume.
 */
using System.Collections.Generic;
using UnityEngine;


public class SoundBackgroundScript : MonoBehaviour
{
    //  Globals

    public AudioSource AS_Sound1;
    public List<AudioClip> Sound1;
    float Sound1_Time;

    public AudioSource AS_Sound2;
    public List<AudioClip> Sound2;
    float Sound2_Time;

    const float SOUND_MIN_TIME = 5f;
    const float SOUND_MAX_TIME = 20f;
    const float SOUND_MIN_VOLUME = 0f;
    const float SOUND_MAX_VOLUME = 0.3f;


    void Awake()
    {
        // The two channels first fire at 2 and 5 seconds of game time.
        Sound1_Time = 2f;
        Sound2_Time = 5f;
    }


    void FixedUpdate()
    {
        int x;
        float GameTime = Time.time;

        if (GameTime > Sound1_Time)
        {
            AS_Sound1.volume = Random.Range(SOUND_MIN_VOLUME, SOUND_MAX_VOLUME);
            x = Random.Range(0, Sound1.Count);
            AS_Sound1.PlayOneShot(Sound1[x]);
            // The next play waits for the clip to finish plus a 5 to 20 s gap: played at 2 s with
            // a 3 s clip and a 10 s gap, the channel next plays after 15 s.
            Sound1_Time = GameTime + Sound1[x].length + Random.Range(SOUND_MIN_TIME, SOUND_MAX_TIME);
        }


        if (GameTime > Sound2_Time)
        {
            AS_Sound2.volume = Random.Range(SOUND_MIN_VOLUME, SOUND_MAX_VOLUME);
            x = Random.Range(0, Sound2.Count);
            AS_Sound2.PlayOneShot(Sound2[x]);
            Sound2_Time = GameTime + Sound2[x].length + Random.Range(SOUND_MIN_TIME, SOUND_MAX_TIME);
        }
    }
}
