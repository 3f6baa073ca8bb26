/*
 * Packs deflate output into a byte array supplied by the caller. WriteBits collects bits in bitBuf
 * and stores each byte as soon as it fills, and FlushBits pads the last partial byte. WriteUInt16
 * and WriteBytes write whole bytes at pos without touching the held bits, so FlushBits must come
 * first.
 */
using System;

namespace Unity.IO.Compression
{
	/// <summary>
	/// Writes deflate output into a byte array: bits least significant first, 16-bit values
	/// little-endian.
	/// </summary>
	internal class OutputBuffer
	{
		private byte[] byteBuffer;

		private int pos;

		private uint bitBuf;

		private int bitCount;

		public void UpdateBuffer(byte[] output)
		{
			this.byteBuffer = output;
			// Only the position resets; unflushed bits carry over into the new array.
			this.pos = 0;
		}

		public int BytesWritten
		{
			get { return this.pos; }
		}

		public int FreeBytes
		{
			get { return this.byteBuffer.Length - this.pos; }
		}

		public int BitsInBuffer
		{
			get { return this.bitCount; }
		}

		public void WriteBits(int n, uint bits)
		{
			// New bits go above the bits already held: with 3 held, they start at bit 3. Any set
			// bit above n would corrupt the next write.
			this.bitBuf |= bits << this.bitCount;
			this.bitCount += n;
			while (this.bitCount >= 8)
			{
				this.byteBuffer[this.pos++] = (byte)this.bitBuf;
				this.bitBuf >>= 8;
				this.bitCount -= 8;
			}
		}

		// Pads the last partial byte with zero bits.
		public void FlushBits()
		{
			if (this.bitCount > 0)
			{
				this.byteBuffer[this.pos++] = (byte)this.bitBuf;
			}
			this.bitBuf = 0;
			this.bitCount = 0;
		}

		public void WriteUInt16(ushort value)
		{
			this.byteBuffer[this.pos++] = (byte)value;
			this.byteBuffer[this.pos++] = (byte)(value >> 8);
		}

		public void WriteBytes(byte[] byteArray, int offset, int count)
		{
			Array.Copy(byteArray, offset, this.byteBuffer, this.pos, count);
			this.pos += count;
		}
	}
}
