/*
 * Opaque 84-byte native block, 4-byte aligned by its single int field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 84)]
internal struct NativeBlock84
{
	private int data;
}
