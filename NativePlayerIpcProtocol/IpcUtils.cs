/*
 * Converts structures to byte arrays and back by staging them in a temporary unmanaged buffer,
 * using their marshaled layout; FrameInfo is the shape read back.
 */
using System;
using System.Runtime.InteropServices;
namespace NativePlayerIpcProtocol
{
   public class IpcUtils
   {
      [DllImport("kernel32.dll", EntryPoint="CopyMemory")]
      public static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);

      /// <summary>
      /// Size comes from the value's marshaled layout, so a FrameInfo yields 28 bytes, fields in
      /// declaration order.
      /// </summary>
      public static byte[] GetBytes<T>(T str)
      {
         int u32Size = Marshal.SizeOf(str);
         byte[] bytes = new byte[u32Size];
         IntPtr structPtr = Marshal.AllocHGlobal(u32Size);
         Marshal.StructureToPtr(str, structPtr, true);
         Marshal.Copy(structPtr, bytes, 0, u32Size);
         Marshal.FreeHGlobal(structPtr);
         return bytes;
      }

      /// <summary>
      /// Reads the first Marshal.SizeOf(FrameInfo) bytes, 28 for seven uints, so a shorter buffer
      /// makes Marshal.Copy throw; extra bytes are ignored.
      /// </summary>
      public static FrameInfo FromBytes(byte[] buffer)
      {
         FrameInfo str = new FrameInfo();
         int size = Marshal.SizeOf(str);
         IntPtr structPtr = Marshal.AllocHGlobal(size);
         Marshal.Copy(buffer, 0, structPtr, size);
         str = (FrameInfo) Marshal.PtrToStructure(structPtr, str.GetType());
         Marshal.FreeHGlobal(structPtr);
         return str;
      }
   }

   public struct FrameInfo
   {
      public uint FrameWidth;
      public uint FrameHeight;
      public uint dataSize;
      public uint stride;
      public uint width;
      public uint height;
      public uint msTimeStamp;
   }
}
