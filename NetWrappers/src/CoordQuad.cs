/*
 * Opaque 64-byte native block, 8-byte aligned by its single double field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct CoordQuad
{
	private double data;
}
