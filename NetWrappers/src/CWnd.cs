/*
 * Opaque 216-byte native block, 8-byte aligned by its single long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 216)]
[NativeCppClass]
internal struct CWnd
{
	private long data;
}
