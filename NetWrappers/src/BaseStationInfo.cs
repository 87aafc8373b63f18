/*
 * Opaque 432-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 432)]
[global::System.Runtime.CompilerServices.UnsafeValueType]
internal struct BaseStationInfo
{
	private long data;
}
