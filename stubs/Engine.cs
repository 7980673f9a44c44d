// Stands in for the engine's SharpKmyGfx and kmySound, which draw and play nothing here.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using kmySound;

namespace SharpKmyGfx
{
    public class Texture
    {
        public byte[] pixels;

        public void Release()
        {
        }
    }
}

namespace kmySound
{
    public struct WaveSound
    {
    }

    public struct MovieSound
    {
    }

    public class Sound
    {
        public static readonly List<Sound> played = new();

        public float volume = 1;

        public bool stopped;
    }
}

internal static unsafe partial class Module1
{
    public static List<Sound> wl()
    {
        return Sound.played;
    }

    public static uint wc(List<Sound> manager, WaveSound* sound)
    {
        manager.Add(new Sound());
        return (uint)manager.Count - 1;
    }

    public static void wh(List<Sound> manager, uint id, float fade)
    {
        manager[(int)id].stopped = true;
    }

    public static Sound we(List<Sound> manager, uint id)
    {
        return manager[(int)id];
    }

    public static void wf(Sound sound, float volume, int fade)
    {
        sound.volume = volume;
    }

    public static void wo(WaveSound* sound)
    {
        NativeMemory.Free(sound);
    }
}
