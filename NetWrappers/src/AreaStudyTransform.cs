/*
 * Opaque 8-byte native value, filled exactly by its one long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AreaStudyTransform
{
	private long data;
}
