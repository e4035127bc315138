/*
 * Turns an object into GZip-compressed bytes and back. getZipData serializes with BinaryFormatter
 * and then compresses; UnzipData reverses this, decompressing first and deserializing second, so
 * its input is expected in getZipData's format. The class holds no state between calls.
 */
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace FennoRix.Operation
{
    public class ZipOperator
    {
        /// <summary>
        /// 解压缩
        /// </summary>
        public object UnzipData(byte[] zipResult)
        {
            MemoryStream strZip = new MemoryStream();
            strZip.Write(zipResult, 0, zipResult.Length);
            // Write leaves the position at the end of the stream, so it is reset to 0; otherwise
            // the GZipStream would find no bytes to decompress.
            strZip.Position = 0;
            // leaveOpen is true, so closing stmCompressed below does not close strZip, which is
            // closed on its own afterwards.
            GZipStream stmCompressed = new GZipStream(strZip, CompressionMode.Decompress, true);
            MemoryStream strResult = new MemoryStream();
            byte[] read = new byte[4096];

            int i = -1;
            i = stmCompressed.Read(read, 0, read.Length);

            // Reads in 4096-byte chunks until Read returns 0, which marks the end of the
            // decompressed data; each chunk writes only the i bytes actually read.
            while (i > 0)
            {
                strResult.Write(read, 0, i);

                i = stmCompressed.Read(read, 0, read.Length);
            }

            stmCompressed.Close();
            byte[] result = strResult.ToArray();
            strResult.Close();
            strZip.Close();



            MemoryStream ms = new MemoryStream(result);
            BinaryFormatter formatter = new BinaryFormatter();
            // The decompressed bytes must be a BinaryFormatter payload, as getZipData produces;
            // other bytes make Deserialize throw.
            object robj = formatter.Deserialize(ms);
            return robj;
        }

        /// <summary>
        /// 压缩数据
        /// </summary>
        public byte[] getZipData(object obj)
        {
            BinaryFormatter serializer = new BinaryFormatter();
            MemoryStream memStream = new MemoryStream();

            serializer.Serialize(memStream, obj);
            byte[] rawResult = memStream.ToArray();
            int rawLength = rawResult.Length;

            MemoryStream strZip = new MemoryStream();
            GZipStream stmCompressed = new GZipStream(strZip, CompressionMode.Compress, true);
            stmCompressed.Write(rawResult, 0, rawLength);
            // Closing the GZipStream flushes the last compressed block and the GZip footer into
            // strZip; ToArray before this would return incomplete data.
            stmCompressed.Close();
            memStream.Close();
            strZip.Close();

            // MemoryStream.ToArray still returns the contents after the stream is closed.
            byte[] result = strZip.ToArray();

            return result;
        }



    }
}
