/*
 * Declares shared callback delegates and enums for dialogs and link studies, an interface for rows
 * that hold a button color and can refresh, and a static gateway to native routines in
 * VerticalMapperInterface.dll. The native entry points take file names, grid sizes, center
 * coordinates and color arrays, and each returns a raw pointer. VMErr gives a packed sequential
 * layout of two message strings and a number, and ErrEnum numbers error codes. Nothing here holds
 * state, so callers invoke the native functions directly.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;

namespace BraleVio
{
    #region enums and delegates

    /// <remarks/>
    public delegate void CloseDialogDelegate();

    /// <remarks/>
    public delegate void DataReceivedHandler(object sender, DataReceivedEventArgs e);
    /// <remarks/>
    public delegate void SetProgressTextDelegate(string text);
    /// <remarks/>
    public delegate void SetDialogButtonTextDelegate(string dialogTitle, string buttonText);
    /// <remarks/>
    public delegate bool UpdateProgressBarDelegate(int tmp1, int tmp2);

    /// <remarks/>
    public enum ColorDialogTypes { Range, Discrete, StudyDiscrete, CheckedStudyDiscrete }

    /// <remarks/>
    internal enum LocateType { Site, Sector, Link, CPE, Building, Meter }

    #endregion

    #region ALLATIAColorRowI interface

    /// <remarks/>
    public interface ALLATIAColorRowI
    {
        /// <remarks/>
        Color ButtonColor { get; set; }
        /// <remarks/>
        void update();
    }
    #endregion


    #region VerticalMapperConnect class

    /// <summary>
    /// Each extern binds by name to an export of VerticalMapperInterface.dll using cdecl, so the
    /// caller pops the arguments. Strings cross as null-terminated ANSI by default, and the int and
    /// short arrays pass as pointers to their first elements. The library loads on the first call,
    /// and a missing file raises DllNotFoundException at that call.
    /// </summary>
    internal static class VMCalls
    {
        /// <remarks/>
        [DllImport("VerticalMapperInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr VerifyVMDLLs();
        /// <remarks/>
        [DllImport("VerticalMapperInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ReadVMTabWriteALLATIAAscii(string tabFileName, string allatiaFileName, string allatiaAttributeFileName);
        /// <remarks/>
        [DllImport("VerticalMapperInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr WriteVMTabGRCFromList(string tabFileName, int[] rowColArrays, int gridWidth, int gridHeight, double lngCenter, double latCenter, int lngCellsFromCenter, int latCellsFromCenter, double gridSpacingInKM, string legendStr, int numColors, int[] colorArray, short[] colorValArray);
  
        /// <remarks/>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct VMErr
        {
            /// <remarks/>    
            public string errMsg_;
            /// <remarks/>
            public int errNumber_;
            /// <remarks/>
            public string utilsMsg_;
        }

        /// <remarks/>
        public enum ErrEnum
        {
            /// <summary>
            /// Every value is set explicitly, so reordering or inserting members leaves existing
            /// numbers unchanged; 0 is both NoError and the default of an uninitialized ErrEnum.
            /// </summary>
            NoError = 0,
            Exception = 1,
            UserCanceled = 2,
            WarningReprojectAlreadyLatLon = 3,
            FailOpen = 4,
            FailRead = 5,
            FailWrite = 6,
            FailReadGrid = 7,
            FailWriteGrid = 8,
            FailReadDictionary = 9,
            FailWriteDictionary = 10,
            FailCloseGrid = 11,
            FailCellNoSquare = 12,
            FailCoordSysClause = 13,
            FailCreateGrid = 14,
            FailCoordProj = 15,
            FailZUnitType = 16,
            FailALLATIAFileType = 17,
            FailALLATIAProjectType = 18,
            FailNoVMDllsFound = 19,
            FailReproject = 20
        }
    }
    #endregion
}

namespace BraleVio.Studies.Link
{
    #region enums and delegates

    /// <remarks/>
    public delegate void LinkDelegate(string description, List<Object> objList);

    /// <remarks/>
    public enum CurvedFlatDisplay { FLATEARTH, CURVEDEARTH }
    /// <remarks/>
    public enum LinkDialogTypeEnum { LINKSTUDY, PROFILETOPOINT, LIVEPROFILETOPOINT, MESHPROFILE, SMARTGRID }
    /// <remarks/>
    public enum ZoomMoveAddMode
    {
        /// <remarks/>
        NONE,
        /// <remarks/>
        ZOOM2POINTS,
        /// <summary>
        /// With no explicit values, MOVETXRX and ADDMODCLUTTER take 2 and 3 from declaration order,
        /// so a member inserted above them shifts their numbers.
        /// </summary>
        MOVETXRX,
        ADDMODCLUTTER
    }
    /// <remarks/>
    public enum MoveTxRxEnum
    {
        /// <summary>
        /// Numbering follows declaration order: None is 0, ChangeTxHt 1, ChangeRxHt 2, then
        /// MinTxAGL 3, MinRxAGL 4 and AutoAntennaAGL 5.
        /// </summary>
        None, ChangeTxHt, ChangeRxHt,
        /// <remarks/>
        MinTxAGL,
        /// <remarks/>
        MinRxAGL,
        /// <remarks/>
        AutoAntennaAGL
    }

    #endregion
}
