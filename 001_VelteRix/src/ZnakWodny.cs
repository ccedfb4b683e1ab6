using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace VelteRix
{
    /// <summary>
    /// The watermark kept at the end of the resizer's own file; both programs compile this part.
    /// </summary>
    partial class Program
    {
        // -----------------------------------------------------------------------------------------------
        internal static Bitmap OdczytZnakuWodnego(string file)
        {
            // This reads this program's own executable. A watermark image may be appended to its
            // end, followed by a 7-byte trailer: the ASCII characters "SNS" and then an Int32
            // with the image length. The file must fit in this fixed buffer.
            Bitmap watermark = null;
            byte[] buffer = new byte[10383360];
            int pos;

            using (BinaryReader blob = new BinaryReader(File.OpenRead(file)))
            {
                pos = (int)blob.BaseStream.Length;

                blob.Read(buffer, 0, pos);
            }

            using (MemoryStream stream = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // The trailer occupies the last 7 bytes. Without the "SNS" marker, null is
                    // returned and no watermark is used.
                    reader.BaseStream.Seek(pos - 7, SeekOrigin.Begin);

                    if (reader.ReadChar() == 'S' && reader.ReadChar() == 'N' && reader.ReadChar() == 'S')
                    {
                        int watermarkImageLength = reader.ReadInt32();

                        // The image bytes lie directly before the trailer, starting at pos -
                        // length - 7.
                        reader.BaseStream.Seek(pos - watermarkImageLength - 7, SeekOrigin.Begin);

                        byte[] imageBytes = new byte[watermarkImageLength];

                        using (MemoryStream stream2 = new MemoryStream(imageBytes))
                        {
                            stream2.Write(buffer, pos - watermarkImageLength - 7, watermarkImageLength);

                            stream2.Seek(0, SeekOrigin.Begin);
                            watermark = new Bitmap(stream2);
                        }
                    }
                }
            }

            return watermark;
        }

        // -----------------------------------------------------------------------------------------------
        internal static void ZapisZnakuWodnego(string file, Bitmap bitmap)
        {
            // Writes the trailer that OdczytZnakuWodnego reads: the image as PNG, "SNS" and the
            // image length. A trailer already in the file (File.Copy brings it along) is cut off
            // first, so a null bitmap only removes it.
            using (FileStream blob = new FileStream(file, FileMode.Open, FileAccess.ReadWrite))
            {
                BinaryReader reader = new BinaryReader(blob);
                BinaryWriter writer = new BinaryWriter(blob);

                if (blob.Length > 7)
                {
                    blob.Seek(-7, SeekOrigin.End);

                    if (reader.ReadChar() == 'S' && reader.ReadChar() == 'N' && reader.ReadChar() == 'S')
                        blob.SetLength(blob.Length - 7 - reader.ReadInt32());
                }

                if (bitmap != null)
                    using (MemoryStream stream = new MemoryStream())
                    {
                        bitmap.Save(stream, ImageFormat.Png);

                        blob.Seek(0, SeekOrigin.End);
                        writer.Write(stream.ToArray());
                        writer.Write('S');
                        writer.Write('N');
                        writer.Write('S');
                        writer.Write((int)stream.Length);
                        writer.Flush();
                    }
            }
        }
    }
}
