/*
 * Opaque 336-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 336)]
[NativeCppClass]
[global::System.Runtime.CompilerServices.UnsafeValueType]
internal struct TxAntennaInfo
{
	private long data;
}
