using System.Collections.Generic;
using UnityEngine;

namespace ZALVALIX
{
    public enum AudioList
    {
        Star,
        Collect,
        EnemyAttack,
        Death,
        Btn,
        GunShot,
        Slash
    }

    public enum AudioCategory
    {
        SoundEffect
    }

    /// <summary>
    /// Scene object with the clips, named after AudioList keys, and one AudioSource per category.
    /// </summary>
    public class Audio : Singleton<Audio>
    {
        public List<AudioClip> clips;
        public List<AudioSource> sources;

        public static void Play(AudioList key, AudioCategory category)
        {
            instance.sources[(int)category].PlayOneShot(instance.clips.Find(c => c.name == key.ToString()));
        }
    }
}
