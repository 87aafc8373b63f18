/*
 * Opaque 256-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 256)]
[global::System.Runtime.CompilerServices.UnsafeValueType]
[NativeCppClass]
internal struct MapPrefInfo
{
	private long data;
}
