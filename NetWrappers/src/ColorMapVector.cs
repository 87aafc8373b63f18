/*
 * Opaque 128-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[global::System.Runtime.CompilerServices.UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 128)]
[NativeCppClass]
internal struct ColorMapVector
{
	private long data;
}
