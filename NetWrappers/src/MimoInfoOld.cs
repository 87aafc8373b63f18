/*
 * Opaque 152-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 152)]
[NativeCppClass]
[global::System.Runtime.CompilerServices.UnsafeValueType]
internal struct MimoInfoOld
{
	private long data;
}
