/*
 * Makes a one-second 8x8 red WebM with ffmpeg and plays it through SharpTest. It then checks the
 * pixel colour, the volume recorded on the last played sound, and that playback ends with that
 * sound stopped.
 */
#:package xunit.v3@3.2.2
#:project ../src
using System.Diagnostics;
using Sharplibsimplewebm;
using Xunit;

public class SharpTestTests
{
    [Fact]
    public void PlaysMovieIntoTextureWithSound()
    {
        string path = Path.GetTempPath() + "red.webm";
        Process.Start("ffmpeg", "-y -v error -f lavfi -i color=red:s=8x8:r=10 -t 1 " + path).WaitForExit();
        using SharpTest movie = new SharpTest(path);
        movie.Update(5F);
        // For a red video, byte 0 must read low and byte 2 high, so red is expected in the third
        // byte of each pixel.
        Assert.True(movie.tex.pixels[0] < 30 && movie.tex.pixels[2] > 200);
        movie.SetAudioVolume(0.5F);
        Assert.Equal(0.5F, kmySound.Sound.played[^1].volume);
        movie.Update(0.5F);
        Assert.False(movie.IsEndPlaying());
        movie.Update(0.1F);
        Assert.True(movie.IsEndPlaying());
        Assert.True(kmySound.Sound.played[^1].stopped);
    }
}
