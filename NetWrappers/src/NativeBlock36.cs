/*
 * Opaque 36-byte native block, 4-byte aligned by its single int field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct NativeBlock36
{
	private int data;
}
