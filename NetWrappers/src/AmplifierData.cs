/*
 * Opaque 56-byte native block, 8-byte aligned by its single long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 56)]
[NativeCppClass]
internal struct AmplifierData
{
	private long data;
}
