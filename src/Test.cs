/*
 * Backs the video decoder with external tools: ffprobe reports width, height and frame rate, and
 * ffmpeg streams raw BGRA frames on standard output. Each Test block lives in native memory, and
 * its address is the key for its ffmpeg process in decoders. The frames field counts reads so that
 * wj can give the decoded time.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Test
{
    public int frames;

    public float fps;
}

internal static unsafe partial class Module1
{
    private static readonly Dictionary<nint, Process> decoders = new();

    public static Test* wk(string path, out int width, out int height)
    {
        // Output such as 1920,1080,30000/1001 splits into four parts, giving an fps of 30000/1001,
        // about 29.97.
        string[] info = Run("ffprobe", "-v error -select_streams v -show_entries stream=width,height,r_frame_rate -of csv=p=0 \"" + path + "\"").StandardOutput.ReadToEnd().Split(',', '/');
        width = int.Parse(info[0]);
        height = int.Parse(info[1]);
        Test* test = (Test*)NativeMemory.AllocZeroed((nuint)sizeof(Test));
        test->fps = float.Parse(info[2]) / float.Parse(info[3]);
        decoders[(nint)test] = Run("ffmpeg", "-v error -i \"" + path + "\" -f rawvideo -pix_fmt bgra -");
        return test;
    }

    private static Process Run(string file, string arguments)
    {
        return Process.Start(new ProcessStartInfo(file, arguments) { RedirectStandardOutput = true });
    }

    public static double wj(Test* test)
    {
        return test->frames / test->fps;
    }

    public static bool wi(Test* test, byte[] pixels)
    {
        test->frames++;
        // This returns true only when a whole frame filled the buffer.
        return decoders[(nint)test].StandardOutput.BaseStream.ReadAtLeast(pixels, pixels.Length, false) == pixels.Length;
    }

    public static void wg(Test* test)
    {
        decoders[(nint)test].Kill();
    }
}
