/*
 * Opaque 16-byte native block, 4-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[global::System.Runtime.CompilerServices.UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct __s_GUID
{
	private int data;
}
