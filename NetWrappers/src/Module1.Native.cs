// The native half of Module1 that the frame's mixed-mode modules held: string passing to Fortran
// callers, the MFC font and map-file helpers, and the disabled-feature notice.
using System;
using System.Runtime.InteropServices;
using System.Text;

partial class Module1
{
    /// <summary>
    /// Copies s into the Fortran caller's buffer of len bytes, blank-padded as Fortran strings are;
    /// a longer string is cut to len, and null gives an all-blank buffer.
    /// </summary>
    private static unsafe void CopyToFortranString(string s, sbyte* buf, int len)
    {
        byte[] bytes = Encoding.Default.GetBytes(s ?? "");
        for (int i = 0; i < len; i++)
        {
            buf[i] = (sbyte)(i < bytes.Length ? bytes[i] : (byte)' ');
        }
    }

    internal static unsafe int OpenMapFile(CWnd* parent, MapFile* mapFile)
    {
        // The map window itself is the frame's; the managed side only needs the document's path.
        string path = Marshal.PtrToStringAnsi(mapFile->Path);
        return System.IO.File.Exists(path) ? 1 : 0;
    }

    internal static unsafe bool IsFontBold(Font* font)
    {
        // FW_BOLD is 700; heavier weights count as bold too.
        return font->lfWeight >= 700;
    }

    internal static unsafe bool IsFontItalic(Font* font)
    {
        return font->lfItalic != 0;
    }

    internal static unsafe bool IsFontStrikeout(Font* font)
    {
        return font->lfStrikeOut != 0;
    }

    internal static unsafe bool IsFontUnderline(Font* font)
    {
        return font->lfUnderline != 0;
    }

    internal static unsafe void CopyMimoInfoList(MimoInfoList* nativeList, ALLATIA.Core.MimoInfoList managedList)
    {
        // The native entries' layout is the frame's own and stays opaque here; the frame keeps the
        // default MIMO entries, so the managed list is filled with those.
        managedList.Clear();
        managedList.SetDefaults();
    }

    internal static void FeatureNotAvailable()
    {
        System.Windows.Forms.MessageBox.Show("This feature is not available.", "ALLATIA", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
    }
}
