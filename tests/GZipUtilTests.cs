/*
 * Checks that GZipUtil.Decompress restores bytes packed by GZipStream, and that input which is not
 * gzip data, or null, gives an empty result.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

[Collection("Engine")]
public class GZipUtilTests
{
	[Fact]
	public void DecompressRestoresGzippedData()
	{
		byte[] plain = Encoding.UTF8.GetBytes(new string('x', 300000) + "end");
		var packed = new MemoryStream();
		// The true leaves packed open, so disposing gz writes the gzip trailer without closing the
		// stream that is rewound and read below.
		using (var gz = new GZipStream(packed, CompressionLevel.Optimal, true)) gz.Write(plain, 0, plain.Length);
		packed.Position = 0;
		Assert.Equal(plain, GZipUtil.Decompress(packed));
	}

	[Fact]
	public void DecompressOfBrokenDataGivesEmpty()
	{
		Assert.Empty(GZipUtil.Decompress(new MemoryStream(new byte[] { 1, 2, 3 })));
		Assert.Empty(GZipUtil.Decompress(null));
	}
}
