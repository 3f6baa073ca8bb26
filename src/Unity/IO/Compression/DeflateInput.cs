using System;

namespace Unity.IO.Compression
{
	/// <summary>
	/// The bytes still to be written: Count bytes of Buffer from StartIndex on.
	/// </summary>
	internal class DeflateInput
	{
		public byte[] Buffer { get; set; }

		public int StartIndex { get; set; }

		public int Count { get; set; }

		public void ConsumeBytes(int n)
		{
			this.StartIndex += n;
			this.Count -= n;
		}
	}
}
