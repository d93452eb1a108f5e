/*
 * Runs one session against a local TCP listener acting as the device: initialise, start the
 * preview with talk and recording on, set volumes and read them back, then stop talk, recording
 * and preview before closing the listener.
 */
using System;
using System.Net;
using System.Net.Sockets;
using TalkSDK;
using static TalkSDK.MyClass;

// The device is a plain stand-in: a listener on 127.0.0.1 at a port the system picks.
var device = new TcpListener(IPAddress.Loopback, 0);
device.Start();
// The port is known only after Start binds the socket, and it is passed to StartVideo so the
// connection reaches this listener.
int port = ((IPEndPoint)device.LocalEndpoint).Port;

Console.WriteLine($"Init: {Talk.Init()}");
int handle = -1;
Console.WriteLine($"StartVideo: {Talk.StartVideo(ref handle, IntPtr.Zero, "127.0.0.1", port, true, true)}, handle {handle}");
var vol = new T_AudioVol { MicrophoneVolume = 5, SpeakerVolume = 8 };
Console.WriteLine($"SetAudioVol: {Talk.SetAudioVol(handle, ref vol)}");
var read = new T_AudioVol();
Console.WriteLine($"QueryAudioVol: {Talk.QueryAudioVol(handle, ref read)}, microphone {read.MicrophoneVolume}, speaker {read.SpeakerVolume}");
Console.WriteLine($"StopTalk: {Talk.StopTalk(handle)}");
Console.WriteLine($"StopRecord: {Talk.StopRecord(handle)}");
Console.WriteLine($"StopVideo: {Talk.StopVideo(handle)}");
device.Stop();
