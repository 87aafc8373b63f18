/*
 * Opaque 312-byte native block, 8-byte aligned by its single long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 312)]
[NativeCppClass]
internal struct ChannelInfo
{
	private long data;
}
