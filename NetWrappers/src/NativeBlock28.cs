/*
 * Opaque 28-byte native block, 4-byte aligned by its single int field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeBlock28
{
	private int data;
}
