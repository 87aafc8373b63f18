/*
 * Opaque 152-byte native block, 8-byte aligned by its single long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 152)]
[NativeCppClass]
internal struct ReceiverInfo
{
	private long data;
}
