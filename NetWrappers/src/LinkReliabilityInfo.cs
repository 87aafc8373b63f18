/*
 * Opaque 216-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[global::System.Runtime.CompilerServices.UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 216)]
internal struct LinkReliabilityInfo
{
	private long data;
}
