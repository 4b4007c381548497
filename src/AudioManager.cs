using UnityEngine;

// Plays the game's sounds: one-shot clips, loops that follow an emitter, and music
public class AudioManager : MonoBehaviour
{
    // The clip plays once; its object goes when the clip ends
    public void Play(AudioClip clip, float volume)
    {
        AudioSource source = CreateSource(clip, transform, volume, false);
        Destroy(source.gameObject, clip.length);
    }

    public AudioSource PlayLoop(AudioClip clip, Transform emitter, float volume)
    {
        return CreateSource(clip, emitter, volume, true);
    }

    public AudioSource PlayMusic(AudioClip clip, float volume)
    {
        return CreateSource(clip, transform, volume, true);
    }

    AudioSource CreateSource(AudioClip clip, Transform parent, float volume, bool loop)
    {
        GameObject go = new GameObject(clip.name, typeof(AudioSource));
        go.transform.position = parent.position;
        go.transform.parent = parent;

        AudioSource source = go.GetComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.loop = loop;
        source.Play();
        return source;
    }
}
