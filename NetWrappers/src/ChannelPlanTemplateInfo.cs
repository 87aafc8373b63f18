/*
 * Opaque 152-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[global::System.Runtime.CompilerServices.UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 152)]
internal struct ChannelPlanTemplateInfo
{
	private long data;
}
