/*
 * Opaque 64-byte native block, only 2-byte aligned by its short field, marked for overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 64)]
[global::System.Runtime.CompilerServices.UnsafeValueType]
internal struct _IMAGE_DOS_HEADER
{
	private short data;
}
