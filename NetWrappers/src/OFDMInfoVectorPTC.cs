/*
 * Opaque 112-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 112)]
[global::System.Runtime.CompilerServices.UnsafeValueType]
[NativeCppClass]
internal struct OFDMInfoVectorPTC
{
	private long data;
}
