using System;
using System.Diagnostics.CodeAnalysis;

namespace Unity.IO.Compression
{
	/// <summary>
	/// Writes a stored (uncompressed) deflate block: a 3-bit header, then byte alignment, then LEN
	/// and NLEN, then the raw bytes.
	/// </summary>
	internal class CopyEncoder
	{
		private const int PaddingSize = 5;

		private const int MaxUncompressedBlockSize = 65536;

		public CopyEncoder()
			: base()
		{
		}

		public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
		{
			int num = 0;
			if (input != null)
			{
				// Five bytes are kept for the header and the length fields. The size is capped at
				// 65531, below the 65535 that LEN allows.
				num = Math.Min(input.Count, output.FreeBytes - 5 - output.BitsInBuffer);
				if (num > 65531)
				{
					num = 65531;
				}
			}
			if (isFinal)
			{
				// Header bits: BFINAL in the low bit, and BTYPE 00 for stored.
				output.WriteBits(3, 1u);
			}
			else
			{
				output.WriteBits(3, 0u);
			}
			output.FlushBits();
			// When input is null an empty block (LEN 0) is still written.
			this.WriteLenNLen((ushort)num, output);
			if (input != null && num > 0)
			{
				output.WriteBytes(input.Buffer, input.StartIndex, num);
				input.ConsumeBytes(num);
			}
		}

		private void WriteLenNLen(ushort len, OutputBuffer output)
		{
			output.WriteUInt16(len);
			// NLEN is the one's complement of LEN, for example LEN 5 gives 0xFFFA.
			ushort value = unchecked((ushort)~len);
			output.WriteUInt16(value);
		}
	}
}
