/*
 * Checks Talk against a TCP listener; xUnit builds a new instance for each test, so every test
 * gets its own listener and an Init call. The tests check return codes, the handle passed by ref,
 * recording files and a volume round trip, and stop each preview they start.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TalkSDK;
using Xunit;
using static TalkSDK.MyClass;

// One class: the stand-in SDK keeps its camera table across calls. The device is a listener on
// 127.0.0.1 at a port the system picks.
public class TalkTests : IDisposable
{
    readonly TcpListener device = new TcpListener(IPAddress.Loopback, 0);
    readonly int port;

    public TalkTests()
    {
        device.Start();
        port = ((IPEndPoint)device.LocalEndpoint).Port;
        // The result is ignored here, but InitReturnsZero then calls Init a second time and
        // expects 0, so a repeated Init must succeed.
        Talk.Init();
    }

    public void Dispose() => device.Stop();

    /// <summary>
    /// A nonzero result fails the calling test here, before any step that relies on the handle.
    /// </summary>
    int Start(bool talk = false, bool record = false)
    {
        int handle = -1;
        Assert.Equal(0, Talk.StartVideo(ref handle, IntPtr.Zero, "127.0.0.1", port, talk, record));
        return handle;
    }

    [Fact]
    public void InitReturnsZero()
    {
        Assert.Equal(0, Talk.Init());
    }

    [Fact]
    public void PreviewWithTalkAndRecordStartsAndStops()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        // This is a snapshot of the existing .avi files, so Except leaves only files created by
        // this start with recording on.
        var before = Directory.GetFiles(dir, "*.avi");
        int handle = Start(true, true);
        Assert.NotEqual(-1, handle);
        Assert.NotEmpty(Directory.GetFiles(dir, "*.avi").Except(before));
        Assert.Equal(0, Talk.StopVideo(handle));
    }

    [Fact]
    public void PreviewFailuresKeepTheHandle()
    {
        int handle = -1;
        // With an empty IP and no port, the call must return -1 and leave the handle at -1.
        Assert.Equal(-1, Talk.StartVideo(ref handle, IntPtr.Zero, ""));
        Assert.Equal(-1, handle);

        // Binding and then releasing a listener yields a port with nothing listening, so the
        // connect must fail.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        Assert.NotEqual(0, Talk.StartVideo(ref handle, IntPtr.Zero, "127.0.0.1", closedPort));
        Assert.Equal(-1, handle);
    }

    [Fact]
    public void TalkStartsAndStopsOnlyOnAStartedHandle()
    {
        int handle = Start();
        Assert.Equal(0, Talk.StartTalk(handle));
        Assert.Equal(0, Talk.StopTalk(handle));
        Talk.StopVideo(handle);
        // -1 is the failure value of a handle, so starting talk on it must not return 0.
        Assert.NotEqual(0, Talk.StartTalk(-1));
    }

    [Fact]
    public void RecordingWritesTheFileAndFailsInAMissingFolder()
    {
        int handle = Start();
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".avi");
        Assert.Equal(0, Talk.StartRecord(handle, path));
        Assert.True(File.Exists(path));
        Assert.Equal(0, Talk.StopRecord(handle));
        // The folder path + ".missing" does not exist, so StartRecord must fail there.
        Assert.NotEqual(0, Talk.StartRecord(handle, Path.Combine(path + ".missing", "a.avi")));
        Talk.StopVideo(handle);
        File.Delete(path);
    }

    [Fact]
    public void VolumeSetIsReadBack()
    {
        int handle = Start();
        var set = new T_AudioVol { MicrophoneVolume = 3, SpeakerVolume = 7 };
        Assert.Equal(0, Talk.SetAudioVol(handle, ref set));
        var read = new T_AudioVol();
        Assert.Equal(0, Talk.QueryAudioVol(handle, ref read));
        Assert.Equal((3, 7), (read.MicrophoneVolume, read.SpeakerVolume));
        Talk.StopVideo(handle);
    }
}
