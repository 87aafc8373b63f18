using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;

using ALLATIA.Core.SmartGrid;
using ALLATIA.Util;
using Mapping;

namespace AMeshModel
{
    public class GroundCoverToMeterTypeMapping
    {
        string GcToMtMappingFilePath = DataPath.GetSmartGridDir() + @"\GroundCoverToMeterTypeMapping.xml";
        ModelParameters model;

        public GroundCoverToMeterTypeMapping(ModelParameters model)
        {
            this.model = model;
        }

        internal void RunMappingDlg()
        {
            // defaults
            Mapping<GCWrapper, MTWrapper> mapping = GetDefaultMapping();

            // read in existing, from file
            Mapping<GCWrapper, MTWrapper> readMapping;
            if (Mapping<GCWrapper, MTWrapper>.ReadXML(GcToMtMappingFilePath, out readMapping))
            {
                mapping.ReadExisting(readMapping);
            }

            // Run dialog
            ApplyMappingDlg<GCWrapper, MTWrapper> d = new ApplyMappingDlg<GCWrapper, MTWrapper>(mapping, this.ApplyMapping, "Ground Cover to Meter Type");
            // The mapping is saved only when the dialog closes with OK. A cancelled dialog leaves
            // the file unchanged.
            if (d.ShowDialog() == DialogResult.OK)
            {
                mapping.WriteXML(GcToMtMappingFilePath);
            }
        }

        // Return true if mapping was applied successfully.
        private Boolean ApplyMapping(Mapping<GCWrapper, MTWrapper> mapping, out string message)
        {
            message = "";

            // read meters file
            List<ALLATIA.Core.SmartGrid.MeterPt> meters;
            if (!model.getRawPtsFromFile(out meters))
            {
                message = "Error loading meters file: " + this.model.getRawPointsFilePath();
                return false;
            }

            Boolean success = true;

            // for each meter, look up ground cover, produce Meter Type, set it
            foreach (ALLATIA.Core.SmartGrid.MeterPt rp in meters)
            {
                double lat = rp.latitude;
                double lng = rp.longitude;
                int clutterCode;
                int clutterHeight;
                bool bGotGC = allatia.groundCover.Singleton.GetGroundcover(lat, lng, out clutterCode, out clutterHeight);

                if (bGotGC)
                {
                    // get mapped target
                    var assignment = mapping.Assignments.FirstOrDefault(x => x.Source.gce.code == clutterCode);

                    if (assignment != null)
                    {
                        // we found a mapping, set the meter type
                        rp.meterTypeID = assignment.Target.mt.meterTypeID;
                    }
                    else
                    {
                        message = "Clutter code " + clutterCode + " not found in mapping.";
                        success = false;
                    }

                }
                else
                {
                    message = "Error accessing clutter at (lat, lng) = (" + lat + ", " + lng + ").";
                    success = false;
                }
            }

            // One unmapped code or unreadable location blocks saving for all meters.
            if (success)
            {
                // write modified meters back to file
                if (model.saveRawPtsToFile(meters))
                {
                    message = "Mapping of ground cover to meter type successful.";
                }
                else
                {
                    message = "Error saving raw points file.";
                    success = false;
                }
            }

            // Redraws on every outcome, including failure.
            ModelParameters.RedrawMapWindow();
            return success;
        }

        // Construct the default mapping - this will be used if the XML is missing or is broken.
        internal Mapping<GCWrapper, MTWrapper> GetDefaultMapping()
        {
            GC_Attenuation gc_atten = AdvancedMesh.gc_atten;

            Mapping<GCWrapper, MTWrapper> defaultMapping = new Mapping<GCWrapper, MTWrapper>();
            BindingList<Assignment<GCWrapper, MTWrapper>> assignments = new BindingList<Assignment<GCWrapper, MTWrapper>>();

            // ---------- Construct target list from our Meter Types
            MeterTypeList mtList = MeterTypeList.GetMeterTypesFromFile(model);
            List<MTWrapper> MTWlist = new List<MTWrapper>();
            foreach (MeterType mt in mtList.Types)
            {
                MTWrapper w = new MTWrapper(mt);
                MTWlist.Add(w);
            }

            // ---------- Construct source list from Groundcovers
            // ---------- Construct a good initial mapping: 
            // The targets are reused if we have more sources than targets.
            {
                int count = 0;
                foreach (KeyValuePair<int, GroundcoverEssentials> item in gc_atten.codeToInfo)
                {
                    GroundcoverEssentials gce = item.Value;

                    MTWrapper mtw = MTWlist[count % MTWlist.Count];

                    GCWrapper gcw = new GCWrapper(gce);
                    Assignment<GCWrapper, MTWrapper> assignment = new Assignment<GCWrapper, MTWrapper>(gcw, mtw);

                    assignments.Add(assignment);
                    count++;
                }
            }

            // ---------- Initialize our mapping
            defaultMapping.Assignments = assignments;
            // The target list holds every meter type, even those no default assignment uses, so
            // the dialog can offer them.
            defaultMapping.Targets = MTWlist;

            // return it
            return defaultMapping;
        }


    }   // end of class GroundCoverToMeterTypeMapping


    // ---------- Wrapper classes used to encapsulate each mapping item
    public class GCWrapper : Mapping.MappingElement
    {
        public GroundcoverEssentials gce;

        public GCWrapper() { gce = new GroundcoverEssentials(); }
        public GCWrapper(GroundcoverEssentials gce)
        {
            this.gce = gce;
        }

        public override String Description
        {
            get { return gce.code.ToString() + "  " + gce.label + ", Ht: " + gce.height; }
        }

        /// <summary>
        /// Identity is the ground-cover code only; label and height are ignored.
        /// </summary>
        public bool Equals(GCWrapper other)
        {
            if (this.gce.code == other.gce.code)
                return true;
            return false;
        }

        // Overriden to compare the types
        public override bool Equals(Mapping.MappingElement other)
        {
            //ISO and inspection recommend same implementation as Equals(Object), plus being strongly typed
            GCWrapper otherw = other as GCWrapper;
            if (otherw == null)
                return false;
            return otherw.Equals(this);
        }

    }   // end of class GCWrapper


    public class MTWrapper : Mapping.MappingElement
    {
        public MeterType mt;

        /// <summary>
        /// Placeholder with ID -1 that no real meter type is expected to share.
        /// </summary>
        public MTWrapper()
        {
            mt = new MeterType();
            mt.meterTypeID = -1;
            mt.description = "Invalid";
        }
        public MTWrapper(MeterType mt)
        {
            this.mt = mt;
        }

        public override String Description
        {
            get { return "Meter type " + mt.meterTypeID + ", " + mt.description; }
        }

        public MTWrapper This { get { return this; } }

        /// <summary>
        /// Identity is meterTypeID only; the description is ignored.
        /// </summary>
        public bool Equals(MTWrapper other)
        {
            if (this.mt.meterTypeID == other.mt.meterTypeID)
                return true;
            return false;
        }

        // Overriden to compare the types
        public override bool Equals(Mapping.MappingElement other)
        {
            //ISO and inspection recommend same implementation as Equals(Object), plus being strongly typed
            MTWrapper otherw = other as MTWrapper;
            if (otherw == null)
                return false;
            return otherw.Equals(this);
        }

    }   // end of class MTWrapper

} // end of namespace AMeshModel
