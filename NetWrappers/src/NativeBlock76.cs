/*
 * Opaque 76-byte native block, 4-byte aligned by its single int field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 76)]
internal struct NativeBlock76
{
	private int data;
}
