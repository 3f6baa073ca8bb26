/*
 * Checks the stored (uncompressed) deflate blocks that CopyEncoder writes into an OutputBuffer by
 * inflating them again with DeflateStream. Each test wraps a plain byte array in a DeflateInput
 * and lets GetBlock write into a fixed array. It then checks the header bytes and input
 * consumption that GetBlock leaves behind, and that the bytes inflate back to the input.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Unity.IO.Compression;
using Xunit;

/// <summary>Stored deflate blocks that DeflateStream inflates back.</summary>
public class CopyEncoderTests
{
    /// <summary>
    /// Reads only the first length bytes, so the unused zero tail of the oversized output array
    /// never reaches the inflater.
    /// </summary>
    static byte[] Inflate(byte[] block, int length)
    {
        using (DeflateStream inflater = new DeflateStream(new MemoryStream(block, 0, length), CompressionMode.Decompress))
        using (MemoryStream result = new MemoryStream())
        {
            inflater.CopyTo(result);
            return result.ToArray();
        }
    }

    [Fact]
    public void FinalStoredBlockInflatesBackToTheInput()
    {
        byte[] text = Encoding.ASCII.GetBytes("Two hot dogs and a pink cola, please.");
        DeflateInput input = new DeflateInput { Buffer = text, StartIndex = 0, Count = text.Length };
        byte[] buffer = new byte[100];
        OutputBuffer output = new OutputBuffer();
        output.UpdateBuffer(buffer);

        new CopyEncoder().GetBlock(input, output, true);

        Assert.Equal(0, input.Count);
        // A stored block adds five bytes ahead of the data: one header byte, then a 16-bit length
        // and its complement.
        Assert.Equal(text.Length + 5, output.BytesWritten);
        Assert.Equal(text, Inflate(buffer, output.BytesWritten));
    }

    [Fact]
    public void NonFinalBlockThenEmptyFinalBlockInflateToTheInput()
    {
        byte[] text = Encoding.ASCII.GetBytes("abcdefgh");
        byte[] buffer = new byte[40];
        OutputBuffer output = new OutputBuffer();
        output.UpdateBuffer(buffer);
        CopyEncoder encoder = new CopyEncoder();

        // Six bytes from index 2 (cdefgh) take bytes 0 to 10: five header bytes and six data
        // bytes.
        encoder.GetBlock(new DeflateInput { Buffer = text, StartIndex = 2, Count = 6 }, output, false);
        // A null input still writes a block, an empty one, which is what closes the stream here.
        encoder.GetBlock(null, output, true);

        // The lowest bit of the header byte marks the final block, so it must be clear for the
        // first block.
        Assert.Equal(0, buffer[0] & 1);
        // The empty final block starts at byte 11: header 1 (final, stored), length 0, complement
        // 0xFFFF.
        Assert.Equal(new byte[] { 1, 0, 0, 0xFF, 0xFF }, new[] { buffer[11], buffer[12], buffer[13], buffer[14], buffer[15] });
        Assert.Equal(Encoding.ASCII.GetBytes("cdefgh"), Inflate(buffer, output.BytesWritten));
    }
}
