/*
 * Writes one Deflate stored (uncompressed) block. It writes a 3-bit header whose low bit marks the
 * final block and pads to a byte boundary. Then it writes LEN and its one's complement NLEN as
 * 16-bit values, copies that many raw input bytes, and marks them consumed.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Unity.IO.Compression
{
	internal class CopyEncoder
	{
		private const int PaddingSize = 5;

		private const int MaxUncompressedBlockSize = 65536;

		public CopyEncoder()
		{
		}

		public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
		{
			int count = 0;
			if (input != null)
			{
				// The count is capped by the input left, by the output room after padding and
				// buffered bits, and by 65531; with 70,000 input bytes and ample room, 65531 are
				// copied.
				count = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
				if (count > MaxUncompressedBlockSize - PaddingSize)
				{
					count = MaxUncompressedBlockSize - PaddingSize;
				}
			}
			if (isFinal)
			{
				// With block type 00, the 3-bit header carries only the final flag, so the value
				// is 1 or 0.
				output.WriteBits(3, 1u);
			}
			else
			{
				output.WriteBits(3, 0u);
			}
			output.FlushBits();
			// A null input still gives an empty block with LEN 0 and NLEN 0xFFFF.
			this.WriteLenNLen((ushort)count, output);
			if (input != null && count > 0)
			{
				output.WriteBytes(input.Buffer, input.StartIndex, count);
				input.ConsumeBytes(count);
			}
		}

		private void WriteLenNLen(ushort len, OutputBuffer output)
		{
			output.WriteUInt16(len);
			ushort value = unchecked((ushort)~len);
			output.WriteUInt16(value);
		}
	}
}
