/*
 * Opaque 48-byte native block, 8-byte aligned by its single long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct TxSiteInfoList
{
	private long data;
}
