/*
 * Opaque 40-byte native block, 8-byte aligned by its single long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal struct ModifiedShortRangeHata
{
	private long data;
}
