// Stand-in for the Unity engine: sprites, text and sound. Nothing is drawn or heard; the engine's
// text renderer (Engine.Show) lists what would be.
namespace UnityEngine
{
    // A blank placeholder: only its name tells one from another.
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize = 13;
    }

    public class AudioClip : Object
    {
    }

    // Stands in for the sound device: what it plays reaches the speaker at the end of the frame,
    // unless stopped before then, and the renderer lists it.
    public class AudioSource : Component
    {
        // Played when a copy of the object is made, as the engine does on waking.
        public AudioClip clip;

        internal void Wake()
        {
            if(clip != null)
                Engine.playing.Add((this, clip));
        }

        public void Stop() => Engine.playing.RemoveAll(p => p.source == this);

        public void PlayOneShot(AudioClip clip, float volumeScale) => Engine.playing.Add((this, clip));
    }
}
