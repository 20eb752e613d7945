/*
 * Decompresses a gzip stream into a byte array. It returns an empty array for a null stream or for
 * any failure.
 */
using System;
using System.IO;
using Ionic.Zlib;

public class GZipUtil
{
    private static byte[] decompressBuffer = new byte[128 * 1024];
    private const int BufferSize = 128 * 1024;

    /// <summary>
    /// 指定した圧縮データを展開する
    /// </summary>
    public static byte[] Decompress(Stream stream)
    {
        if (stream == null)
        {
            return new byte[0];
        }

        try
        {
            Array.Clear(decompressBuffer, 0, BufferSize);
            using (GZipStream sr = new GZipStream(stream, CompressionMode.Decompress))
            {
            
                byte[] ret = new byte[0];
                stream.Seek(0, System.IO.SeekOrigin.Begin);

                // Reads into the shared 128 KB buffer and grows the result by each read's size
                // until a read returns 0. For example, a 300 KB output takes several reads of at
                // most 128 KB each, then a final read of 0.
                int iReadSize=-1;
                while(iReadSize != 0)
                {
                    iReadSize = sr.Read(decompressBuffer, 0, decompressBuffer.Length);
                    int iLen = ret.Length;
                    Array.Resize(ref ret, iLen + iReadSize);
                    Array.Copy(decompressBuffer, 0, ret, iLen, iReadSize);
                }

                return ret;
            }
        }
        catch
        {
            return new byte[0];
        }
    }
}
