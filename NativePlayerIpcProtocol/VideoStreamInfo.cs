/*
 * Holds five uint stream figures and a codec name marshaled inline as a fixed 32-character field.
 */
using System.Runtime.InteropServices;
namespace NativePlayerIpcProtocol
{
   public struct VideoStreamInfo
   {
      public uint FrameWidth;
      public uint FrameHeight;
      public uint Fps;
      public uint Bitrate;
      public uint Bitratetype;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
      public string CodecName;
   }
}
