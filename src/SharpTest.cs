/*
 * Plays a video by reading raw frames from a Test decoder (Module1.wk) into the pixel buffer of a
 * texture, paced by a clock that Update advances. The constructor sizes the buffer at 4 bytes per
 * pixel, one frame's worth, and sets playing. Update reads frames until decoded time catches up
 * with the clock and calls Stop when the stream runs short. Stop runs its body once and kills the
 * decoder, and Dispose stops playback before freeing.
 */
using System;
using System.Runtime.InteropServices;

namespace Sharplibsimplewebm
{
    public partial class SharpTest : IDisposable
    {
        public unsafe SharpTest(string path)
        {
            test = Module1.wk(path, out movieWidth, out movieHeight);
            tex = new SharpKmyGfx.Texture { pixels = new byte[movieWidth * movieHeight * 4] };
            snd = (kmySound.MovieSound*)NativeMemory.Alloc((nuint)sizeof(kmySound.MovieSound));
            soundPlayId = (int)Module1.wc(Module1.wl(), (kmySound.WaveSound*)snd);
            playing = true;
        }

        private unsafe void DisposeImpl()
        {
            this.Stop();
            Module1.wo((kmySound.WaveSound*)this.snd);
            this.tex.Release();
            this.tex = null;
            GC.KeepAlive(this);
        }

        public unsafe void Update(float deltaTime)
        {
            // Clamping to half a second caps how far one call can move the clock after a stall.
            if (deltaTime > .5)
            {
                deltaTime = .5F;
            }
            this.elapsed += deltaTime;
            while (true)
            {
                // This is frames divided by fps: at 30 fps with elapsed 0.11, reads happen at 0,
                // 0.033, 0.067 and 0.1, then 4/30 = 0.133 ends the loop.
                double newTime = Module1.wj(this.test);
                if (newTime >= this.elapsed) break;
                if (!UpdateImpl()) break;
            }
            GC.KeepAlive(this);
        }

        private unsafe bool UpdateImpl()
        {
            // This is false when fewer bytes than a full frame arrived, meaning the decoder's
            // output has ended.
            if (Module1.wi(test, tex.pixels)) return true;
            Stop();
            return false;
        }

        public unsafe void Stop()
        {
            // The guard makes repeated calls, such as one at end of stream and another from
            // Dispose, do nothing.
            if (playing)
            {
                Module1.wh(Module1.wl(), (uint)soundPlayId, 0.0F);
                playing = false;
                Module1.wg(this.test);
                GC.KeepAlive(this);
            }
        }

        public bool IsEndPlaying()
        {
            return !playing;
        }

        public unsafe void SetAudioVolume(float volume)
        {
            if (soundPlayId < 0) return;
            Module1.wf(Module1.we(Module1.wl(), (uint)soundPlayId), volume, 0);
            GC.KeepAlive(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DisposeImpl();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public SharpKmyGfx.Texture tex;

        private unsafe Test* test;

        private int lastWidth;

        private int lastHeight;

        private float elapsed;

        private bool playing;

        private int soundPlayId;

        public unsafe kmySound.MovieSound* snd;

        public int movieWidth;

        public int movieHeight;
    }
}
