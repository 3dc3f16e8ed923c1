/*
 * Represents camera manufacturers as shared instances, each a private nested subclass supplying a
 * numeric id and two URI scheme strings. A vendor is found from a URI scheme through
 * GetVendorByUriScheme, from a number through the implicit conversion from long, and turned back
 * into a number through the implicit conversion to ushort. The ids in the subclasses match the
 * cases of the long conversion, so converting a vendor to ushort and back returns the same
 * instance.
 */
using System;

namespace API
{
    /// <summary>
    /// Производители видеокамер
    /// </summary>
    public abstract class Vendor
    {
        /// <summary>
        /// Неопределенный производитель
        /// </summary>
        public static Vendor Unknown = new VendorUnknown();
        /// <summary>
        /// Устройства производитель Dahua
        /// </summary>
        public static Vendor Dahua = new VendorDahua();
        /// <summary>
        /// Устройства производитель HikVision
        /// </summary>
        public static Vendor HikVision = new VendorHikVision();
        /// <summary>
        /// Устройства производитель Sunell
        /// </summary>
        public static Vendor Sunell = new VendorSunell();
        public abstract ushort Id { get; }
        public abstract string FileScheme { get; }
        public abstract string StreamScheme { get; }
        /// <summary>
        /// Accepts either the file or the stream scheme of a vendor. string.Equals here is ordinal
        /// and case-sensitive, so "stream.hik" gives HikVision and "file" gives Unknown, but "FILE"
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static Vendor GetVendorByUriScheme(string uriScheme)
        {
            // A null or empty scheme throws before any comparison.
            if (String.IsNullOrEmpty(uriScheme)) throw new ArgumentNullException();
            if (Vendor.Unknown.FileScheme.Equals(uriScheme) || Vendor.Unknown.StreamScheme.Equals(uriScheme)) return Vendor.Unknown;
            if (Vendor.Dahua.FileScheme.Equals(uriScheme) || Vendor.Dahua.StreamScheme.Equals(uriScheme)) return Vendor.Dahua;
            if (Vendor.HikVision.FileScheme.Equals(uriScheme) || Vendor.HikVision.StreamScheme.Equals(uriScheme)) return Vendor.HikVision;
            if (Vendor.Sunell.FileScheme.Equals(uriScheme) || Vendor.Sunell.StreamScheme.Equals(uriScheme)) return Vendor.Sunell;
            throw new ArgumentOutOfRangeException("uriScheme");
        }
        /// <summary>
        /// Maps 0 to Unknown, 1 to Dahua, 2 to HikVision and 3 to Sunell. Any other value, for
        /// example 4 or -1, throws InvalidCastException.
        /// </summary>
        public static implicit operator Vendor(long value)
        {
            switch (value)
            {
                case 0:
                    return Unknown;
                case 1:
                    return Dahua;
                case 2:
                    return HikVision;
                case 3:
                    return Sunell;
                default:
                    throw new InvalidCastException("Невозможно привести значение к типу Vendor");
            }
        }
        /// <summary>
        /// Reads Id from the instance, so the vendor must not be null.
        /// </summary>
        public static implicit operator ushort(Vendor vendor)
        {
            return vendor.Id;
        }
        /// <summary>
        /// The protected constructor allows instances to be created only through derived classes,
        /// such as the nested ones below.
        /// </summary>
        protected Vendor() { }
        #region Подклассы
        private class VendorUnknown : Vendor
        {
            public override ushort Id { get { return 0; } }
            /// <summary>
            /// Unknown uses the plain "file" and "rtsp" schemes, while each named vendor's schemes
            /// carry a vendor suffix.
            /// </summary>
            public override string FileScheme { get { return "file"; } }
            public override string StreamScheme { get { return "rtsp"; } }
        }
        private class VendorDahua : Vendor
        {
            public override ushort Id { get { return 1; } }
            public override string FileScheme { get { return "file.dahua"; } }
            public override string StreamScheme { get { return "stream.dahua"; } }
        }
        private class VendorHikVision : Vendor
        {
            public override ushort Id { get { return 2; } }
            public override string FileScheme { get { return "file.hik"; } }
            public override string StreamScheme { get { return "stream.hik"; } }
        }
        private class VendorSunell : Vendor
        {
            public override ushort Id { get { return 3; } }
            public override string FileScheme { get { return "file.sunell"; } }
            public override string StreamScheme { get { return "stream.sunell"; } }
        }
        #endregion
    }
}
