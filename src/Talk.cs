using System;
using static TalkSDK.MyClass;
namespace TalkSDK
{
    /// <summary>
    /// Static wrapper over the native intercom calls; each method returns the native result, where
    /// 0 means success.
    /// </summary>
    public class Talk
    {
        /// <summary>
        /// 对讲SDK初始化
        /// </summary>
        /// <returns>0:成功</returns>
        public static int Init()
        {
            try
            {
                return Net_Init();
            }
            catch(Exception ex)
            {
                // Native failures surface as ArgumentOutOfRangeException carrying only the
                // message; the original exception and its stack are not kept.
                throw new ArgumentOutOfRangeException(ex.Message);
            }
        }

        /// <summary>
        /// 预览
        /// </summary>
        /// <param name="hWnd">图像显示框</param>
        /// <param name="IP">ip地址</param>
        /// <param name="Port">端口号，默认30000</param>
        /// <param name="IsTalk">是否打开对讲</param>
        /// <param name="IsRecord">是否数据录像</param>
        /// <param name="tHandle">设备句柄</param>
        /// <returns>0:成功</returns>
        public static int StartVideo(ref int tHandle, IntPtr hWnd, string IP, int Port = 30000, bool IsTalk = false, bool IsRecord = false)
        {
            int Handle = -1;
            try
            {
                // A return of -1 means the camera could not be added; nothing has been allocated
                // yet, so there is nothing to clean up.
                Handle = Net_AddCamera(IP);
                if (Handle == -1)
                {
                    return Handle;
                }

                // The 10 passed here is forwarded unchanged; Port is cast to UInt16, so values
                // above 65535 wrap, e.g. 65536 becomes 0.
                int iRet = Net_ConnCamera(Handle, (UInt16)Port, 10);
                if (iRet != 0)
                {
                    Net_DelCamera(Handle);
                    return iRet;
                }

                iRet = Net_StartVideo(Handle, 0, hWnd);
                if (iRet != 0)
                {
                    Net_DisConnCamera(Handle);
                    Net_DelCamera(Handle);
                    return iRet;
                }

                if (IsTalk)
                {
                    iRet = Net_StartTalk(Handle);
                    if (iRet != 0)
                    {
                        // Unwinds in reverse of setup: stop video, disconnect, then delete the
                        // camera entry, so no native handle is left behind on failure.
                        Net_StopVideo(Handle);
                        Net_DisConnCamera(Handle);
                        Net_DelCamera(Handle);
                        return iRet;
                    }
                }

                if (IsRecord)
                {
                    // File name is the local time to the second and the device handle, e.g.
                    // 20240102030405_0.avi, so two devices recording in one second get two paths.
                    String file = string.Format("{0}_{1}.avi", DateTime.Now.ToString("yyyyMMddHHmmss"), Handle);
                    String path = string.Format("{0}{1}", AppDomain.CurrentDomain.BaseDirectory, file);
                    iRet = Net_StartRecord(Handle, path);
                    if (iRet != 0)
                    {
                        // Unwinds in reverse of setup: stop talk if it was started, then video,
                        // connection and the camera entry.
                        if (IsTalk)
                        {
                            Net_StopTalk(Handle);
                        }
                        Net_StopVideo(Handle);
                        Net_DisConnCamera(Handle);
                        Net_DelCamera(Handle);
                        return iRet;
                    }
                }

                // tHandle is written only on full success; on any failure it keeps the caller's
                // value, so callers should start it at -1 to make StopVideo skip it.
                tHandle = Handle;

                return 0;
            }
            catch(Exception ex)
            {
                // The camera, if it was added, is torn down as StopVideo does; the failure is then
                // thrown as in the other wrappers, not returned as the -1 of a failed add.
                StopVideo(Handle);
                throw new ArgumentOutOfRangeException(ex.Message);
            }
        }

        /// <summary>
        /// 停止预览
        /// </summary>
        /// <param name="tHandle">设备句柄</param>
        /// <returns>0:成功</returns>
        public static int StopVideo(int tHandle)
        {
            try
            {
                // -1 is treated as "no device"; any other value is torn down in the same order
                // StartVideo unwinds, and the native results are ignored so this returns 0.
                if (tHandle != -1)
                {
                    Net_StopVideo(tHandle);
                    Net_DisConnCamera(tHandle);
                    Net_DelCamera(tHandle);
                }

                return 0;
            }
            catch(Exception ex)
            {
                throw new ArgumentOutOfRangeException(ex.Message);
            }
        }

        /// <summary>
        /// 启动对讲
        /// </summary>
        /// <param name="tHandle">设备句柄</param>
        /// <returns>0:成功</returns>
        public static int StartTalk(int tHandle)
        {
            try
            {
                return Net_StartTalk(tHandle);
            }
            catch (Exception ex)
            {
                throw new ArgumentOutOfRangeException(ex.Message);
            }
        }

        /// <summary>
        /// 停止对讲
        /// </summary>
        /// <param name="tHandle">设备句柄</param>
        /// <returns>0:成功</returns>
        public static int StopTalk(int tHandle)
        {
            try
            {
                return Net_StopTalk(tHandle);
            }
            catch (Exception ex)
            {
                throw new ArgumentOutOfRangeException(ex.Message);
            }
        }

        /// <summary>
        /// 启动录像
        /// </summary>
        /// <param name="tHandle">设备句柄</param>
        /// <param name="Path">录像文件路径</param>
        /// <returns>0:成功</returns>
        public static int StartRecord(int tHandle, String Path)
        {
            try
            {
                return Net_StartRecord(tHandle, Path);
            }
            catch (Exception ex)
            {
                throw new ArgumentOutOfRangeException(ex.Message);
            }
        }

        /// <summary>
        /// 停止录像
        /// </summary>
        /// <param name="tHandle">设备句柄</param>
        /// <returns>0:成功</returns>
        public static int StopRecord(int tHandle)
        {
            try
            {
                return Net_StopRecord(tHandle);
            }
            catch (Exception ex)
            {
                throw new ArgumentOutOfRangeException(ex.Message);
            }
        }

        /// <summary>
        /// 查询音量
        /// </summary>
        /// <param name="tHandle">设备句柄</param>
        /// <param name="tAudioVolInfo">音量信息</param>
        /// <returns>0:成功</returns>
        public static int QueryAudioVol(int tHandle, ref T_AudioVol tAudioVolInfo)
        {
            try
            {
                // Unlike the other wrappers, exceptions here and in SetAudioVol are rethrown
                // unchanged.
                return Net_QueryAudioVol(tHandle, ref tAudioVolInfo);
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 设置音量
        /// </summary>
        /// <param name="tHandle">设备句柄</param>
        /// <param name="tAudioVolInfo">音量信息</param>
        /// <returns>0:成功</returns>
        public static int SetAudioVol(int tHandle, ref T_AudioVol tAudioVolInfo)
        {
            try
            {
                return Net_SetAudioVol(tHandle, ref tAudioVolInfo);
            }
            catch (Exception)
            {
                throw;
            }

        }

    }
}
