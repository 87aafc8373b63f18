/*
 * Public opaque 32-byte native block, 8-byte aligned, marked for overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
[global::System.Runtime.CompilerServices.UnsafeValueType]
public struct BuildingSymbol
{
	private long data;
}
