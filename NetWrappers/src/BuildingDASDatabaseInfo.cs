/*
 * Opaque 88-byte native block, 8-byte aligned, marked for stack overrun checks.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[global::System.Runtime.CompilerServices.UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 88)]
internal struct BuildingDASDatabaseInfo
{
	private long data;

	/// <summary>
	/// The nested 48-byte block adds no bytes to the outer struct and is not CLS-compliant.
	/// </summary>
	[global::System.Runtime.CompilerServices.UnsafeValueType]
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	[CLSCompliant(false)]
	public struct SimpleMDLFileList
	{
		private long data;
	}
}
