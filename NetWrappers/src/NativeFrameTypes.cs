// Placeholders for native C++ classes of the frame (ALLATIAFrame.dll, not in this repository) that
// the wrapper modules take by pointer or by value, in the manner of the MDL wrapper's placeholders
// (AmplifierData and the like). They stay internal to NetWrappers so they never shadow the managed
// ALLATIA.Core classes of the same names.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// A map document's MDI child window; managed code only passes it on as a CWnd.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 216)]
[NativeCppClass]
internal struct MDIChild
{
	private long data;
}

/// <summary>
/// The native map file: the path (a native ANSI string) of the map document it was read from.
/// </summary>
[NativeCppClass]
internal struct MapFile
{
	internal System.IntPtr Path;
}

/// <summary>
/// The native font: the LOGFONT fields that the style queries read.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
[NativeCppClass]
internal struct Font
{
	internal int lfHeight;
	internal int lfWeight;
	internal byte lfItalic;
	internal byte lfUnderline;
	internal byte lfStrikeOut;
}

[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct ProjectedCoordinateSystem
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct CustomerTerminalDataList
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct CPEGroups
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct LinkInfoList
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct LinkGroups
{
	private long data;
}

/// <summary>
/// The native frame wrapper module; the managed code uses only its enum.
/// </summary>
internal struct NetWrapper4Frame
{
	internal enum DetailsGridTypeEnum
	{
		Tx,
		TxWithGroups,
		TxWithGroupsNoPreselection
	}
}

/// <summary>
/// The native building (MDL) wrapper module; the managed code uses only its quick-study enum.
/// </summary>
internal struct NetWrapper4MDL
{
	internal enum QSTUDYTYPES
	{
		None,
		WiFi,
		Fire
	}

	private long data;
}

namespace std
{
	/// <summary>
	/// A native vector of strings: Count pointers to native ANSI strings.
	/// </summary>
	internal unsafe struct StringLayout
	{
		internal System.IntPtr* Items;
		internal int Count;

		internal string[] ToArray()
		{
			string[] result = new string[Count];
			for (int i = 0; i < Count; i++)
			{
				result[i] = Marshal.PtrToStringAnsi(Items[i]);
			}
			return result;
		}
	}
}
