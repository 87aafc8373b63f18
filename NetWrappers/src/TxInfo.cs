/*
 * Opaque 1920-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1920)]
[global::System.Runtime.CompilerServices.UnsafeValueType]
[NativeCppClass]
internal struct TxInfo
{
	private long data;
}
