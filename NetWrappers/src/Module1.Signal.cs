/*
 * Exposes path-profile, simulation and propagation-model singletons as flat static entry points
 * that take raw pointers, for callers outside .NET. Each entry point reads its arguments through
 * the pointers and turns integer flags into bools, where nonzero means true. It turns integer
 * codes into enums, calls the matching singleton and writes any results back through the pointers.
 * Most entry points first clear exceptionWasThrown, then on failure set it (and nerr where
 * present) to 1 and pass the exception and the getCompilerInfo text to
 * NotifyAndLog.ReportException; a few show a message box instead. The count and item readers read
 * the same path-profile singleton that ALLATIA_PATHPROFILE_NEW passes its parameters to.
 */
using System;

partial class Module1
{
    /// <summary>
    /// Shows the getCompilerInfo text in an information dialog; it takes no arguments and reports
    /// no status.
    /// </summary>
    internal static void WRAPCSSIGNAL_SHOW_COMPILE_INFO()
    {
        {
            global::System.Windows.Forms.MessageBox.Show(getCompilerInfo(), "WrapCsSignal: Version Information", global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
            return;
        }
    }

    /// <summary>
    /// Writes the getCompilerInfo text into the caller's buffer of strLength bytes through
    /// CopyToFortranString. A failure is only shown in a message box, because the caller gets no
    /// error flag from this method.
    /// </summary>
    internal static unsafe void WRAPCSSIGNAL_GET_COMPILE_INFO_STR(sbyte* aString, int strLength)
    {
        try
        {
            CopyToFortranString(getCompilerInfo(), aString, strLength);
        }
        catch (global::System.Exception ex)
        {
            global::System.Windows.Forms.MessageBox.Show(ex.Message, "NetWrapped4AllatiaCsSignal::WRAPCSSIGNAL_GET_COMPILE_INFO_STR.", global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Hand);
            return;
        }
    }

    /// <summary>
    /// Checks that the support assembly can be loaded, and sets *nerr to 0 when it can and to 1
    /// otherwise. *exceptionWasThrown is cleared first, so the caller can test it after every call.
    /// </summary>
    internal static unsafe void EDXCSSIGNAL_LOAD(int* nerr, int* exceptionWasThrown)
    {
        *exceptionWasThrown = 0;
        try
        {
            int num;
            // Assembly.Load throws when the assembly cannot be found, so the catch block is the
            // usual failure path; the null branch only covers a null return.
            if (global::System.Reflection.Assembly.Load("AllatiaCsSignal") != null)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            *nerr = num;
        }
        catch (global::System.Exception)
        {
            *nerr = 1;
            *exceptionWasThrown = 1;
        }
        // The check comes after the try/catch, so the same message appears whether the load
        // returned null or threw.
        if (*nerr != 0)
        {
            global::System.Windows.Forms.MessageBox.Show("Can not find the required support file AllatiaCsSignal.exe", "NetWrapped4AllatiaCsSignal::EDXCSSIGNAL_LOAD.", global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// A failure from HelloWorld.Show is shown in a message box and not passed back to the caller.
    /// </summary>
    internal static void WRAPCSSIGNAL_HELLO_WORLD_SHOW()
    {
        try
        {
			allatia.projectUtils.HelloWorld.Show();
        }
        catch (global::System.Exception ex)
        {
            global::System.Windows.Forms.MessageBox.Show(ex.Message, "NetWrapped4AllatiaCsSignal::WRAPCSSIGNAL_HELLO_WORLD_SHOW.", global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Hand);
            return;
        }
    }

    /// <summary>
    /// Builds a path profile from a start point, bearing, length and step, then returns the point
    /// count. *nerr is 1 on an exception, and also when the count is above 10000. For example, a
    /// count of 10001 is still written to *count but sets *nerr to 1, while a count of 10000 gives
    /// *nerr 0.
    /// </summary>
    unsafe internal static void ALLATIA_PATHPROFILE_NEW(double* xlat_from, double* xlon_from, double* xpath_bear, double* xpath_len_km, double* dx_increment_km, int* includeFractionalTerminalPoint_ZeroIsFalse, int* ky_use_tern, int* l_use_gcvr, int* ky_use_strt, int* ky_use_margins, int* count, int* nerr, int* exceptionWasThrown)
    {
        *exceptionWasThrown = 0;
        // The error report ends in this number: 0 means reading or converting the arguments
        // failed, 1 means New_PathProfile failed and 2 means reading Count failed.
        var blockPosition = 0;
        try
        {
            // Each integer flag becomes a bool that is true for any nonzero value, so 1, -1 and 2
            // all mean true.
            var includeFractionalTerminalPoint = *includeFractionalTerminalPoint_ZeroIsFalse != 0;
            var ky_use_tern_2 = *ky_use_tern != 0;
            var l_use_gcvr_2 = *l_use_gcvr != 0;
            var ky_use_strt_2 = *ky_use_strt != 0;
            var ky_use_margins_2 = *ky_use_margins != 0;

            blockPosition = 1;

            allatia.pathProfile.Singleton.New_PathProfile(*xlat_from, *xlon_from, *xpath_bear, *xpath_len_km, *dx_increment_km, includeFractionalTerminalPoint, ky_use_tern_2, l_use_gcvr_2, ky_use_strt_2, ky_use_margins_2);
            blockPosition = 2;

            var _Cnt = allatia.pathProfile.Singleton.Count;
            *count = _Cnt;
            *nerr = (_Cnt > 10000) ? 1 : 0;
        }
        catch (Exception exception)
        {
            *exceptionWasThrown = 1;
            *nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PATHPROFILE_NEW: " + blockPosition, exception, getCompilerInfo());
        }
    }

	/// <summary>
	/// On an exception *isInitialized is left as the caller set it, so the caller should check
	/// *exceptionWasThrown before using it.
	/// </summary>
	unsafe internal static void ALLATIA_PATHPROFILE_IS_INITIALIZED(int* isInitialized, int* exceptionWasThrown)
	{
        *exceptionWasThrown = 0;
        try
        {
            *isInitialized = (allatia.pathProfile.Singleton.IsInitialized) ? 1 : 0;
        }
        catch (Exception exception)
        {
            *exceptionWasThrown = 1;
			allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PATHPROFILE_IS_INITIALIZED.", exception, getCompilerInfo());
        }
	}

	/// <summary>
	/// Unlike the pointer-taking entry points, this one gives the caller no failure flag; an
	/// exception is only reported.
	/// </summary>
	internal static void ALLATIA_PATHPROFILE_STATUS_DISPLAY()
	{
        try
        {
            allatia.pathProfile.Singleton.StatusDisplay();
        }
        catch (Exception exception)
        {
			allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PATHPROFILE_STATUS_DISPLAY.", exception, getCompilerInfo());
        }
	}

    /// <summary>
    /// *count is written only when reading Count succeeds; otherwise it keeps the caller's value.
    /// </summary>
    unsafe internal static void ALLATIA_PATHPROFILE_COUNT(int* count, int* exceptionWasThrown)
    {
        *exceptionWasThrown = 0;
        try
        {
            *count = allatia.pathProfile.Singleton.Count;
        }
        catch (Exception exception)
        {
            *exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PATHPROFILE_COUNT", exception, getCompilerInfo());
        }
    }

	/// <summary>
	/// Copies one profile point's fields into the caller's variables. The point type enum goes out
	/// as its integer value.
	/// </summary>
	unsafe internal static void ALLATIA_PATHPROFILE_GET_ITEM(int* index, double* dxx, int* ky_trn, int* kel, double* trn_ht, int* kgcvr_p, int* kclut_height, int* ky_atn, double* bld_ht, double* margin, int* idflx, int* ktheta, int* ppType, int* nerr, int* exceptionWasThrown)
    {
        *exceptionWasThrown = 0;
        allatia.pathProfile.ProfilePoint pp;
		var blockPosition = 0;
    	try
    	{
    		// The caller's index goes to GetItem unchanged, with no range check here.
    		pp = allatia.pathProfile.Singleton.GetItem(*index);
			// blockPosition becomes 1 only after GetItem returns, so a report ending in 0 means the index
			// lookup failed and 1 means copying a field failed.
			blockPosition = 1;
    		*dxx = pp.Dst_2Tx_Km;
			*kel = pp.kel;
			*ky_trn = pp.Trn_db_type;
			*trn_ht = pp.Trn_elev;
			*kgcvr_p = pp.Clutter_id;
    		*kclut_height = pp.Kclut_ht;
			*ky_atn = pp.Bld_id;
			*bld_ht = pp.Bld_ht;
			*margin = pp.Margin;
    		*idflx = pp.idflx;
			*ktheta = pp.Ktheta;
			*ppType = (int)pp.PptType;
			*nerr = 0;
    	}
    	catch (Exception exception)
    	{
    		*exceptionWasThrown = 1;
    		*nerr = 1;
    		allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PATHPROFILE_GET_ITEM: " + blockPosition, exception, getCompilerInfo());
    	}
    }

    /// <summary>
    /// Reads a file name of strLength bytes from the caller's buffer and asks the path-profile
    /// singleton to write the primary crossing descriptions to it.
    /// </summary>
    unsafe internal static void ALLATIA_PATHPROFILE_WRITE_CROSSING(sbyte* filename, int strLength, int* nerr, int* exceptionWasThrown)
    {
        *exceptionWasThrown = 0;
        // The report joins "." and this number directly: 0 means building the string failed and 1
        // means the write failed.
        var where_i_am = 0;
        try
        {
            *nerr = 0;
            // Exactly strLength bytes are taken with no trimming, so any trailing padding in the
            // caller's buffer stays in the name.
            var filenameStr = new string(filename, 0, strLength);
            where_i_am = 1;
            allatia.pathProfile.Singleton.WritePrimaryCrossingDescs(filenameStr);
        }
        catch (Exception exception)
        {
            *exceptionWasThrown = 1;
            *nerr = 1;
            allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PATHPROFILE_WRITE_CROSSING." + where_i_am, exception, getCompilerInfo());
        }
    }
    
	/// <summary>
	/// Passes the transmitter position, search radius and options to the simulation singleton's
	/// InitSingleton. The two integer flags become bools, and the stage number in the report tells
	/// which step failed.
	/// </summary>
	unsafe internal static void ALLATIA_ESIM_NEW(double* txLat_WGS84, double* txLng_WGS84, double* txElev_m, double* searchRadius_m, int* includeCornerDiffraction_ZeroIsFalse, double* horizontalSurfaceCollapseThreshold_m, int* forceRebuild_ZeroIsFalse, int* exceptionWasThrown)
    {
        *exceptionWasThrown = 0;
        var blockPosition = 0;
        try
        {
            var includeCornerDiffraction = *includeCornerDiffraction_ZeroIsFalse != 0;
            blockPosition = 1;
            var forceRebuild = *forceRebuild_ZeroIsFalse != 0;
            blockPosition = 2;

            allatia.esim.Singleton.InitSingleton(*txLat_WGS84, *txLng_WGS84, *txElev_m, *searchRadius_m, includeCornerDiffraction, *horizontalSurfaceCollapseThreshold_m, forceRebuild);
        }
        catch (Exception exception)
        {
            *exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_ESIM_NEW: " + blockPosition, exception, getCompilerInfo());
        }
    }

	/// <summary>
	/// On an exception *isInitialized keeps its earlier value; only *exceptionWasThrown shows the
	/// failure.
	/// </summary>
	unsafe internal static void ALLATIA_ESIM_IS_INITIALIZED(int* isInitialized, int* exceptionWasThrown)
	{
        *exceptionWasThrown = 0;
        try
        {
            *isInitialized = (allatia.esim.Singleton.IsInitialized) ? 1 : 0;
        }
        catch (Exception exception)
        {
            *exceptionWasThrown = 1;
			allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_ESIM_IS_INITIALIZED.", exception, getCompilerInfo());
        }
	}

	internal static void ALLATIA_ESIM_STATUS_DISPLAY()
	{
        try
        {
            allatia.esim.Singleton.StatusDisplay();
        }
        catch (Exception exception)
        {
			allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_ESIM_STATUS_DISPLAY.", exception, getCompilerInfo());
        }
	}

	/// <summary>
	/// Clears the propagation-group singleton; failure is signalled only through
	/// *exceptionWasThrown.
	/// </summary>
	unsafe internal static void ALLATIA_PROPGROUP_CLEAR(int* exceptionWasThrown)
    {
        *exceptionWasThrown = 0;
        try
        {
            allatia.propModel.Singleton_PropGroup.Clear();
        }
        catch (Exception exception)
        {
            *exceptionWasThrown = 1;
            allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PROPGROUP_CLEAR.", exception, getCompilerInfo());
        }
    }

    internal static void ALLATIA_PROPGROUP_STATUS_DISPLAY()
	{
        try
        {
            allatia.propModel.Singleton_PropGroup.StatusDisplay();
        }
        catch (Exception exception)
        {
			allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PROPGROUP_STATUS_DISPLAY.", exception, getCompilerInfo());
        }
    }

    internal static void ALLATIA_PROPMODEL_STATUS_DISPLAY()
	{
        try
        {
            allatia.propModel.Singleton.StatusDisplay();
        }
        catch (Exception exception)
        {
			allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PROPMODEL_STATUS_DISPLAY.", exception, getCompilerInfo());
        }
    }

    /// <summary>
    /// Passes the extra model parameters to Init_Walfisch_Ikegami_Extras. The integer environment
    /// code is cast to EnvironType, and a C# enum cast does not check range, so an unknown code
    /// goes through as an undefined enum value.
    /// </summary>
    unsafe internal static void ALLATIA_PROPMODEL_INIT_PROP_WALFISCH_IKEGAMI_EXTRAPARAMS(double* wi_ht_buildings, double* wi_road_width, double* wi_building_sep, double* wi_road_orientation, int* ky_wi_environ, int* exceptionWasThrown)
    {
		*exceptionWasThrown = 0;
		var blockPosition = 0;
        try
        {
			allatia.propModel.Singleton.Init_Walfisch_Ikegami_Extras(*wi_ht_buildings, *wi_road_width, *wi_building_sep, *wi_road_orientation, (allatia.propModel.modelers.Walfisch_Ikegami.EnvironType)(*ky_wi_environ));
			// The error report always shows 0 here, because blockPosition is set only after the call that
			// could throw.
			blockPosition = 1;
        }
        catch (Exception exception)
        {
            *exceptionWasThrown = 1;
			allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PROPMODEL_INIT_PROP_WALFISCH_IKEGAMI_EXTRAPARAMS: " + blockPosition, exception, getCompilerInfo());
        }
    }

	/// <summary>
	/// Builds a string of strLength bytes from the caller's buffer and uses it to set up the
	/// path-loss surface model. The stage is 0 if building the string failed and 1 if the model
	/// call failed.
	/// </summary>
	unsafe internal static void ALLATIA_PROPMODEL_INIT_PROP_PATHLOSS_SURFACE_MODEL(sbyte* siteidx_in, int strLength, int* exceptionWasThrown)
    {
		*exceptionWasThrown = 0;
		var blockPosition = 0;
        try
        {
			var siteidx_inStr = new string(siteidx_in, 0, strLength);
			blockPosition = 1;
			allatia.propModel.Singleton.Init_Prop_PathlossSurfaceModel(siteidx_inStr);
        }
        catch (Exception exception)
        {
            *exceptionWasThrown = 1;
			allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PROPMODEL_INIT_PROP_PATHLOSS_SURFACE_MODEL: " + blockPosition, exception, getCompilerInfo());
        }
    }


    /// <summary>
    /// Calls dstc with the model, curve and height arguments, and treats erp, fs and dst_Km as
    /// in/out values. The integer codes are cast to PropModelType, DstcType and HataEnvironmentType
    /// without range checks.
    /// </summary>
    unsafe internal static void ALLATIA_PROPMODEL_DSTC(int* propModelType, int* dstcType, double* freqMhz, int* icrv, double* haatTx, double* erp, double* fs, double* dst_Km, int* icrv2, double* delta_h, int* hataEnvironmentType, double* rxHt, int* ky_itur_curve, double* sdc, double* rcvr_height_db, int* ky_r6602_table, int* exceptionWasThrown)
    {
		*exceptionWasThrown = 0;
		// blockPosition is never changed, so error reports from this method always end in 0.
		var blockPosition = 0;
        // The in/out values are copied into locals for the ref call, and are written back only
        // after dstc returns. If dstc throws, the caller's erp, fs and dst_Km keep their input
        // values.
        double erpOut, fsOut, dst_KmOut;
        erpOut = *erp;
		fsOut = *fs;
 		dst_KmOut = *dst_Km;
        try
        {
            allatia.propModel.modelers.Utils_Fcc_Ccir_Hata.dstc((allatia.propBasics.PropModelType)(*propModelType), (allatia.propModel.DstcType)(*dstcType), *freqMhz, *icrv, *haatTx, *ky_r6602_table, *rcvr_height_db, ref erpOut, ref fsOut, ref dst_KmOut, *icrv2, *delta_h, (allatia.propModel.HataEnvironmentType)(*hataEnvironmentType), *rxHt, *ky_itur_curve, *sdc);
            *erp = erpOut;
            *fs = fsOut;
            *dst_Km = dst_KmOut;
        }
        catch (Exception exception)
        {
            *exceptionWasThrown = 1;
			allatia.projectUtils.NotifyAndLog.ReportException("NetWrapped4AllatiaCsSignal::ALLATIA_PROPMODEL_DSTC: " + blockPosition, exception, getCompilerInfo());
        }
    }

    /// <summary>
    /// Builds a fixed identification string from constant build, runtime-version, configuration and
    /// bit-mode text. The other methods pass it to error reports and show it in the version dialog.
    /// </summary>
    internal static string getCompilerInfo()
    {
        var m1 = "WrapCsSignal: " + "Created " + "Jul 26 2017" + " @ " + "12:24:23" + ", " + "CLR_VER: " + 40601055 + ",  ";
        var m3 = "Config: Release" + ", " + "BitMode: Win64";
        return m1 + m3;
    }
} // --- Module1
