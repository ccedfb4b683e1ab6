/*
 * Builds System.Drawing.Imaging.PropertyItem objects for writing metadata tags, mainly ASCII text
 * tags named by TagID. That class has no public constructor, so the nested PropertyItem class
 * takes an instance from an image embedded in the assembly, loaded once and cached, and overwrites
 * its Id, Len, Type and Value. The public CreatePropertyItem encodes the string as ASCII plus a
 * terminating zero byte and passes it through the private overloads, which copy the byte array
 * into the item.
 */
using System;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Runtime.CompilerServices;

namespace VelteRix
{
    public static class Exif
    {
        public enum TagID : short
        {
            // TIFF tags used in Exif
            ImageWidth = 0x100,
            ImageLength = 0x101,
            BitsPerSample = 0x102,
            Compression = 0x103,
            PhotometricInterpretation = 0x106,
            Orientation = 0x112,
            SamplesPerPixel = 0x115,
            PlanarConfiguration = 0x11C,
            YCbCrSubSampling = 0x212,
            YCbCrPositioning = 0x213,
            XResolution = 0x11A,
            YResolution = 0x11B,
            ResolutionUnit = 0x128,
            StripOffsets = 0x111,
            RowsPerStrip = 0x116,
            StripByteCounts = 0x117,
            JPEGInterchangeFormat = 0x201,
            JPEGInterchangeFormatLength = 0x202,
            TransferFunction = 0x12D,
            WhitePoint = 0x13E,
            PrimaryChromaticities = 0x13F,
            YCbCrCoefficients = 0x211,
            ReferenceBlackWhite = 0x214,
            DateTime = 0x132,
            ImageDescription = 0x10E,
            Make = 0x10F,
            Model = 0x110,
            Software = 0x131,
            Artist = 0x13B,
            /// <summary>
            /// 0x8298 is above short.MaxValue, so the unchecked cast is needed and the value is
            /// stored as a negative short.
            /// </summary>
            Copyright = unchecked((short)0x8298),
        }
        /// <summary>
        /// TIFF field type codes as stored in PropertyItem.Type; e.g. Ascii 2 marks zero-terminated
        /// text.
        /// </summary>
        public enum TagType : ushort
        {
            Byte = 1,
            Ascii = 2,
            Short = 3,
            Long = 4,
            Rational = 5,
            Undefined = 7,
            SLong = 9,
            SRational = 10,
        }

        private sealed class PropertyItem
        {
            private static System.Drawing.Image propertyItemImage;

            /// <summary>
            /// Copies the given array so later changes by the caller do not reach the item; null
            /// becomes an empty array.
            /// </summary>
            public PropertyItem(int id, int len, short type, byte[] value)
            {
                this.Id = id;
                this.Len = len;
                this.Type = type;
                if (value != null)
                {
                    this.Value = (byte[])value.Clone();
                }
                else
                {
                    this.Value = new byte[0];
                }
            }

            public int Id { get; private set; }
            public int Len { get; private set; }
            public short Type { get; private set; }
            /// <summary>
            /// The getter also returns a copy, so callers cannot change the stored bytes through
            /// it.
            /// </summary>
            public byte[] Value { get { return (byte[])_Value.Clone(); } private set { _Value = value; } }
            private byte[] _Value;

            /// <summary>
            /// Synchronized on an instance method locks on this instance for the call. The static
            /// GetPropertyItem below locks on the type, so only one thread at a time can load the
            /// embedded image.
            /// </summary>
            [MethodImpl(MethodImplOptions.Synchronized)]
            public System.Drawing.Imaging.PropertyItem ToPropertyItem()
            {
                var pi = PropertyItem.GetPropertyItem();
                pi.Id = this.Id;
                pi.Len = this.Len;
                pi.Type = this.Type;
                pi.Value = this.Value;
                return pi;
            }

            public static PropertyItem FromPropertyItem(System.Drawing.Imaging.PropertyItem pi)
            {
                return new PropertyItem(pi.Id, pi.Len, pi.Type, pi.Value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            private static System.Drawing.Imaging.PropertyItem GetPropertyItem()
            {
                // The embedded image is loaded on first use and kept in the static field for later
                // calls.
                if (propertyItemImage == null)
                {
                    System.IO.Stream propertyItemImageStream =
                        Assembly.GetExecutingAssembly().GetManifestResourceStream(
                            "VelteRix.PropertyItem.png");
                    propertyItemImage =
                            System.Drawing.Image.FromStream(propertyItemImageStream);
                }
                // Indexing [0] needs the embedded image to carry at least one property item. Its
                // fields are reset before the item is returned.
                System.Drawing.Imaging.PropertyItem propertyItem =
                        propertyItemImage.PropertyItems[0];
                propertyItem.Id = 0;
                propertyItem.Len = 0;
                propertyItem.Type = 0;
                propertyItem.Value = new byte[0];
                return propertyItem;
            }
        }

        private static System.Drawing.Imaging.PropertyItem CreatePropertyItem()
        {
            return new PropertyItem(0, 0, 0, new byte[0]).ToPropertyItem();
        }

        private static System.Drawing.Imaging.PropertyItem CreatePropertyItem(short id, TagType type, byte[] data)
        {
            System.Drawing.Imaging.PropertyItem pi = Exif.CreatePropertyItem();
            pi.Id = id;
            pi.Type = (short)type;
            pi.Len = data.Length;
            pi.Value = (byte[])data.Clone();
            return pi;
        }

        public static System.Drawing.Imaging.PropertyItem CreatePropertyItem(TagID id, string value)
        {
            // Appends the zero byte that ASCII tags end with, so "abc" becomes four bytes and Len
            // 4. Encoding.ASCII turns characters outside ASCII into '?'.
            return Exif.CreatePropertyItem((short)id, TagType.Ascii, System.Text.Encoding.ASCII.GetBytes(value + "\0"));
        }
    }
}
