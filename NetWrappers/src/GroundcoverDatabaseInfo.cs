/*
 * Opaque 384-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 384)]
[global::System.Runtime.CompilerServices.UnsafeValueType]
internal struct GroundcoverDatabaseInfo
{
	private long data;
}
