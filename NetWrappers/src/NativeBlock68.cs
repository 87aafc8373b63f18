/*
 * Opaque 68-byte native block, 4-byte aligned by its single int field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 68)]
[NativeCppClass]
internal struct NativeBlock68
{
	private int data;
}
