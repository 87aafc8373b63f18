/*
 * Opaque 60-byte native block, 4-byte aligned by its single int field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 60)]
[NativeCppClass]
internal struct NativeBlock60
{
	private int data;
}
