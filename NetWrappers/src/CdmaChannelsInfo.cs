/*
 * Opaque 88-byte native block, 8-byte aligned by its single long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 88)]
internal struct CdmaChannelsInfo
{
	private long data;
}
