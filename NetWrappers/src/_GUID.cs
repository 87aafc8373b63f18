/*
 * Opaque 16-byte native block, 4-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[global::System.Runtime.CompilerServices.UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID
{
	private int data;
}
