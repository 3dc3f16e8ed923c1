/*
 * Defines the ushort message codes of the player IPC protocol: load, init, frame and data
 * transfer, playback control, stream info, sound and speed settings, then close codes at 255 and
 * 256 and an error code at 666.
 */
namespace NativePlayerIpcProtocol
{
   /// <summary>
   /// Being const, each value is copied into calling code at build time, so changing a code means
   /// rebuilding both sides.
   /// </summary>
   public static class IpcMessage
   {
      public const ushort MSG_ERR = 666; //错误消息
      public const ushort MSG_LOAD_OK = 1; //播放器加载成功
      public const ushort MSG_LOAD_ERR = 2; //播放器加载失败
      
      public const ushort MSG_INIT_OK = 3; //播放器初始化成功
      public const ushort MSG_INIT_ERR = 4; //播放器初始化失败

      public const ushort MSG_FRAME = 5; //视频帧
      public const ushort MSG_DATA = 6; //数据传递

      public const ushort MSG_PLAY = 7; //播放
      public const ushort MSG_PAUSE = 8; //暂停
      public const ushort MSG_RESIZE = 9; //调整窗口大小
      public const ushort MSG_REFRESH = 10; //刷新显示
      public const ushort MSG_ALIVE = 11; //保活消息

      public const ushort MSG_GET_STREAM_INFO = 12; //获取码流信息
      public const ushort MSG_STREAM_INFO = 13; //码流信息

      public const ushort MSG_SOUND_SWITCH_ON = 14; //声音开
      public const ushort MSG_SOUND_SWITCH_OFF = 15; //声音关
      public const ushort MSG_SET_VOLUME = 16; //调节音量
      public const ushort MSG_SAVE_SNAPSHOOT = 17; //快照

      public const ushort MSG_FAST_PLAYBACK = 18; //x2
      public const ushort MSG_SLOW_PLAYBACK = 19; //1/2
      public const ushort MSG_SET_STRETCHMODE = 20; //拉伸模式

      public const ushort MSG_CLOSE = 255; //关闭播放器
      public const ushort MSG_CLOSE_OK = 256; //关闭播放器确认
   }
}
