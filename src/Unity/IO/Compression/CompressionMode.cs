/*
 * Declares internal block kinds (uncompressed, static, dynamic) and a public
 * compress-or-decompress mode.
 */
using UnityEngine;

namespace Unity.IO.Compression
{
	internal enum BlockType { Uncompressed = 0, Static = 1, Dynamic = 2 }
	public enum CompressionMode { Decompress, Compress }
}
