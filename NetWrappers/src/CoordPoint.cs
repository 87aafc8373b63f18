/*
 * Opaque 16-byte native block, 8-byte aligned by its single double field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct CoordPoint
{
	private double data;
}
