/*
 * Checks the vendor lookup by URI scheme, the implicit conversions between vendor objects and
 * numeric codes, and that a frame description keeps its values through the IPC byte round trip.
 */
using System;
using API;
using NativePlayerIpcProtocol;
using Xunit;

namespace Tests.Core
{
    public class VendorTests
    {
        [Theory]
        [InlineData("file", 0)]
        [InlineData("rtsp", 0)]
        [InlineData("file.dahua", 1)]
        [InlineData("stream.hik", 2)]
        [InlineData("stream.sunell", 3)]
        public void SchemeLookupFindsTheVendor(string scheme, int id)
        {
            // The vendor is cast to ushort and then to int. The plain "file" and "rtsp" schemes
            // both map to code 0, and each suffixed scheme maps to its own code from 1 to 3.
            Assert.Equal(id, (int)(ushort)Vendor.GetVendorByUriScheme(scheme));
        }

        [Fact]
        public void SchemeLookupRejectsEmptyAndUnknownSchemes()
        {
            // An empty scheme is rejected as a missing argument. A non-empty scheme outside the
            // table, such as "http", is rejected as out of range.
            Assert.Throws<ArgumentNullException>(() => Vendor.GetVendorByUriScheme(""));
            Assert.Throws<ArgumentOutOfRangeException>(() => Vendor.GetVendorByUriScheme("http"));
        }

        [Fact]
        public void ConversionsRoundTripAndRejectUnknownCodes()
        {
            Vendor dahua = 1L;
            // Assert.Same shows that converting 1L returns the shared static instance, not an
            // equal new object.
            Assert.Same(Vendor.Dahua, dahua);
            Assert.Equal((ushort)2, (ushort)Vendor.HikVision);
            // No vendor has code 4, so the implicit conversion from long throws.
            Assert.Throws<InvalidCastException>(() => { Vendor v = 4L; });
        }
    }

    public class ProtocolTests
    {
        [Fact]
        public void FrameInfoSurvivesBytesRoundTrip()
        {
            var frame = new FrameInfo { FrameWidth = 1920, FrameHeight = 1080, msTimeStamp = 40 };
            var bytes = IpcUtils.GetBytes(frame);
            // The serialized frame is exactly 28 bytes long.
            Assert.Equal(28, bytes.Length);
            var back = IpcUtils.FromBytes(bytes);
            Assert.Equal(1920u, back.FrameWidth);
            Assert.Equal(40u, back.msTimeStamp);
        }
    }
}
