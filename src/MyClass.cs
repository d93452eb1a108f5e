using System;
using System.Runtime.InteropServices;
namespace TalkSDK
{
    /// <summary>
    /// Declarations of the native intercom SDK (libintercom); each call returns 0 on success.
    /// </summary>
    public class MyClass
    {
        const string Dll = "intercom";

        /// <summary>
        /// Audio volumes of a device.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct T_AudioVol
        {
            /// <summary>Microphone (input) volume</summary>
            public int MicrophoneVolume;
            /// <summary>Speaker (output) volume</summary>
            public int SpeakerVolume;
        }

        /// <summary>Initialises the SDK</summary>
        [DllImport(Dll)] public static extern int Net_Init();
        /// <summary>Adds a camera; returns its handle, -1 on failure</summary>
        [DllImport(Dll)] public static extern int Net_AddCamera(string ip);
        /// <summary>Connects to the camera, giving up after timeout seconds</summary>
        [DllImport(Dll)] public static extern int Net_ConnCamera(int handle, UInt16 port, int timeout);
        /// <summary>Closes the connection</summary>
        [DllImport(Dll)] public static extern int Net_DisConnCamera(int handle);
        /// <summary>Frees the camera entry</summary>
        [DllImport(Dll)] public static extern int Net_DelCamera(int handle);
        /// <summary>Starts the preview of a stream into hWnd</summary>
        [DllImport(Dll)] public static extern int Net_StartVideo(int handle, int stream, IntPtr hWnd);
        /// <summary>Stops the preview</summary>
        [DllImport(Dll)] public static extern int Net_StopVideo(int handle);
        /// <summary>Starts talk</summary>
        [DllImport(Dll)] public static extern int Net_StartTalk(int handle);
        /// <summary>Stops talk</summary>
        [DllImport(Dll)] public static extern int Net_StopTalk(int handle);
        /// <summary>Starts recording to the file at path</summary>
        [DllImport(Dll)] public static extern int Net_StartRecord(int handle, string path);
        /// <summary>Stops recording</summary>
        [DllImport(Dll)] public static extern int Net_StopRecord(int handle);
        /// <summary>Reads the volumes</summary>
        [DllImport(Dll)] public static extern int Net_QueryAudioVol(int handle, ref T_AudioVol vol);
        /// <summary>Sets the volumes</summary>
        [DllImport(Dll)] public static extern int Net_SetAudioVol(int handle, ref T_AudioVol vol);
    }
}
