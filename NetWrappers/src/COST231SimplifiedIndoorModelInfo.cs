/*
 * Opaque 80-byte native block, 8-byte aligned by its single long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 80)]
[NativeCppClass]
internal struct COST231SimplifiedIndoorModelInfo
{
	private long data;
}
