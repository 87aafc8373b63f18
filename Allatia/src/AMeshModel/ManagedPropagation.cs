/*
 * Wraps a Propagation model and decides, per query, whether link margins and signals come from the
 * path-loss manager's cache or are computed by the propagation model. Each constructor and
 * ResetManagedPropagation stores the ModelParameters, creates model.pathManager if it is absent or
 * otherwise asks it whether the propagation changed, then calls SetupCacheStatusAndAttenuation.
 * When a change is reported, they clear and reread the in-memory cache. The useCacheAndExternal
 * flag set there is checked first by every margin method except getMarginAndSignalNoCache: with
 * the FromExternal model answers come from the cache, otherwise innerProp computes a margin and a
 * link counts as good only when that margin is above zero.
 */
using System;

using ALLATIA.Core;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
	[System.Serializable]
	public class ManagedPropagation
	{
		public Propagation innerProp;

		private bool    useCache = true;

		/// <summary>
		/// True only when innerProp uses the FromExternal model. It is recomputed by each
		/// SetupCacheStatusAndAttenuation call, so it follows the latest innerProp.
		/// </summary>
		private bool    useCacheAndExternal;

		/// <summary>
		/// Holds pathManager, which lives on the ModelParameters rather than on this instance, so
		/// every ManagedPropagation built on the same model shares one manager and cache.
		/// </summary>
		private ModelParameters model;

		public ManagedPropagation(ModelParameters _model, Propagation p)
		{
			// A null model returns at once and leaves all fields at their defaults.
			if (_model == null)
			{
				return;
			}

			bool PthlsePropChg = false;

			model = _model;

			innerProp = p;

			if (model.pathManager == null)
			{
				model.pathManager = new Pathlossmanager(model, innerProp, false); 
			}
			else
			{
				// The returned flag is kept and used below to decide whether the cache must be
				// cleared and reloaded.
				PthlsePropChg = model.pathManager.ResetPathlossPropagation(innerProp);
			}
			
			SetupCacheStatusAndAttenuation();

			// A cache whose length differs from the transmitter count is treated as stale as well;
			// for example, three transmitters with a two-entry cache force a reload. Only this
			// constructor makes this check.
			if (model.theTxDataList.Count != model.pathManager.theCache.Length)
				PthlsePropChg = true;

			if (PthlsePropChg)
			{
				// The cache is cleared before the reread so that the reread fills a fresh cache.
				model.pathManager.DeleteCacheInMemoryAndReset_theCache();
				model.pathManager.RereadSavedCacheIntoMemory();
			}
		}

		public ManagedPropagation(ModelParameters _model)
		{
			if (_model == null)
			{
				return;
			}

			bool PthlsePropChg = false;

			model = _model;

			// Takes the propagation already stored on the model instead of a passed-in one.
			innerProp = model.propagate;

			if (model.pathManager == null)
			{
				model.pathManager = new Pathlossmanager(model, innerProp, false);
			}
			else
			{
				PthlsePropChg = model.pathManager.ResetPathlossPropagation(innerProp);
			}

			SetupCacheStatusAndAttenuation();

			if (PthlsePropChg)
			{
				model.pathManager.DeleteCacheInMemoryAndReset_theCache();
				model.pathManager.RereadSavedCacheIntoMemory();
			}
		}

		public ManagedPropagation(ModelParameters _model, Propagation p, bool defer)
		{
			bool PthlsePropChg = false;

			if (_model == null)
			{
				return;
			}

			model = _model;

			innerProp = p;
			 
			if (model.pathManager == null)
			{
				model.pathManager = new Pathlossmanager(model, innerProp, defer); 
			
			}
			else
			{
				// if the path manager is already present, see if the propagation model has changed and update it.
				PthlsePropChg = model.pathManager.ResetPathlossPropagation(innerProp);
			}

			SetupCacheStatusAndAttenuation();

			if (PthlsePropChg)
			{
				model.pathManager.DeleteCacheInMemoryAndReset_theCache();
				// With defer set, the cache is only cleared here and no saved cache is read back.
				if (!defer)
					model.pathManager.RereadSavedCacheIntoMemory();
			}
			
		}

		[STAThread]
		internal void ResetManagedPropagation(ModelParameters _model, Propagation p, bool force = false)
		{
			if (_model == null)
			{
				return;
			}

			model = _model;

			// needed for the propagation model caches to work
			bool newpropCache = (p.prop_model == Propagation.propModel.FromExternal);
            bool pnchg = false;

			// Reads the previous innerProp before it is replaced, so this method expects an
			// earlier constructor to have set it. When the old model is FromExternal, only a
			// change of propGroup counts: an old external model with group A followed by any model
			// with group A gives false, while any other group gives true.
			if (innerProp.prop_model == Propagation.propModel.FromExternal)
			{
			
				newpropCache = (innerProp.propGroup != p.propGroup);

			}

			innerProp = p;

			SetupCacheStatusAndAttenuation();
			
			if (model.pathManager == null)
			{
				model.pathManager = new Pathlossmanager(model, innerProp, false);
			}
			else
			{
				pnchg = model.pathManager.ResetPathlossPropagation(innerProp);
			}
			
			// force reloads the cache even when neither the group nor the manager reports a
			// change.
			if (force || newpropCache || pnchg)
			{
				model.pathManager.DeleteCacheInMemoryAndReset_theCache();
				model.pathManager.RereadSavedCacheIntoMemory();
			}

		}

		/// <summary>
		/// Clutter lookups are built at model.frequency from AdvancedMesh.gc_atten, and only when
		/// that table exists and the model asks for them. When these conditions fail, lookups
		/// already on innerProp are left as they are.
		/// </summary>
		internal void SetupCacheStatusAndAttenuation()
		{
            // If we are from external then ( anything at the meter)  
            // we take a signal as is.
            // there is no clutter correction or calculation.

            useCacheAndExternal = innerProp.prop_model == Propagation.propModel.FromExternal;

            if (!useCacheAndExternal)
            {
                if (innerProp.use_clutter_pass_thru() && AdvancedMesh.gc_atten != null)
                {
                    innerProp.gcPassThruLookup = new gcAttenuationLookup(model.frequency);
                    innerProp.gcPassThruLookup.SetupFromPassThru(AdvancedMesh.gc_atten);
                }
                
                if (innerProp.use_clutter() && AdvancedMesh.gc_atten != null)
                {
                    innerProp.gcClutterLookup = new gcAttenuationLookup(model.frequency);
                    innerProp.gcClutterLookup.SetupFromClutter(AdvancedMesh.gc_atten);
                }
            }
            // else is FromExternal - so no clutter is used.

		}

		internal Propagation CloneThePropagation()
		{
			return innerProp.ClonePropagation();
		}

        #region Get Margins and Signals. None of these should Transmit, Path Loss is only calculated.
		internal  bool getMarginAndSignal(TransmitterData td, MeterBase meterPt, out double signal)
		{
            if (useCacheAndExternal)
            {
                return model.pathManager.IsMarginGoodAndReturnSignalFromCache(td, meterPt, out signal);
            }
		
            double margin = innerProp.getMarginAndSignal(td, meterPt, model, out signal);

            // A margin of exactly zero counts as not good.
            return (margin > 0);
            
		}

		internal bool getMarginAndSignalWithAPU(TransmitterData td, MeterBase meterPt, out double signal,AntennaPatternUser apu)
		{
	        // With the external model the cached signal is taken as is, like the sibling methods.
	        if (useCacheAndExternal)
	        {
	            return model.pathManager.IsMarginGoodAndReturnSignalFromCache(td, meterPt, out signal);
	        }
            double margin = innerProp.getMarginAndSignal(td, meterPt, model, out signal);
            // The antenna correction in dB for the bearing from the meter to the transmitter is
            // added to the margin. For example, a margin of -2 with a correction of 3 gives 1,
            // which counts as good. The returned signal itself is not corrected.
            double b = Bearing.getBearing(meterPt, td.latLong);
            double g = apu.getCorrectionDB(meterPt.meterTypeID, b, 0, 0);
            return ((margin+g) > 0 );

		}
              
		internal bool getMarginAndSignal(MeterBase m1, MeterBase m2, out double signal)
		{
            if (useCacheAndExternal)
            {
                // The cache is keyed only by the two meters here; the overloads below also pass a
                // transmitter index and then a cache type. When the model computes the result
                // instead, those extra arguments play no part.
                return model.pathManager.getMarginAndSignalFromCache(m1, m2, out signal);
            }
			
			double unused;

            double margin = innerProp.getMarginAndSignal(m1, m2, model, out signal, out unused);

            return (margin > 0);

		}
        internal bool getMarginAndSignal(MeterBase m1, MeterBase m2, out double signal, int tx)
        {
            if (useCacheAndExternal)
            {
                return model.pathManager.getMarginAndSignalFromCache(tx, m1, m2, out signal);
            }

            double unused;

            double margin = innerProp.getMarginAndSignal(m1, m2, model, out signal, out unused);

            return (margin > 0);
        }

        internal bool getMarginAndSignal(MeterBase m1, MeterBase m2, out double signal, int tx, Pathlossmanager.cacheType ct)
        {
            if (useCacheAndExternal)
            {
                return model.pathManager.getMarginAndSignalFromCache(tx, m1, m2, out signal, ct);
            }

            double unused;

            double margin = innerProp.getMarginAndSignal(m1, m2, model, out signal, out unused);

            return (margin > 0);
        }

		internal bool getMarginAndSignalNoCache(MeterBase m1, MeterBase m2, out double signal)
		{
            // Always goes to the path manager, whatever useCacheAndExternal is.
            return model.pathManager.getMarginAndSignalNoCache(m1, m2, out signal);
        }

		internal bool getCNXAndMarginAndSignal(MeterBase m1, MeterBase m2, out double signal, out double margin,int tx)
		{
            if (useCacheAndExternal)
            {
                return model.pathManager.getCNXAndMarginAndSignalFromCache(m1, m2, out signal, out margin);
            }
			
			// here we do not need to know the 'best CNX' 
			// so we discard that value in the call below
			// and return the supplied value.

			double unused;

            // The uncorrected margin is handed back to the caller as well as being compared with
            // zero.
            margin = innerProp.getMarginAndSignal(m1, m2, model, out signal, out unused);

			return ( margin > 0);
		}

		internal bool getCNXAndMarginAndSignal(MeterBase m1, MeterBase m2, out double signal, out double margin)
		{
            if (useCacheAndExternal)
            {
                return model.pathManager.getCNXAndMarginAndSignalFromCache(m1, m2, out signal, out margin);
            }
			
			// here we do not need to know the 'best CNX' 
			// so we discard that value in the call below
			// and return the supplied value.

			double unused;

            margin = innerProp.getMarginAndSignal(m1, m2, model, out signal, out unused);

			return ( margin > 0);
		}	
        #endregion
	}

	/// <summary>
	/// Exception carrying a numeric ErrorCode and a DemoViolation flag alongside the base message.
	/// </summary>
	[Serializable()]
	class PathLossException : Exception
	{
		internal int ErrorCode;
		internal bool DemoViolation;
		internal void HandleMessageIfDemo()
		{
		}

	}
}
