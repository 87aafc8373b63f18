/*
 * Opaque 52-byte native block, 4-byte aligned by its single int field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 52)]
[NativeCppClass]
internal struct NativeBlock52
{
	private int data;
}
