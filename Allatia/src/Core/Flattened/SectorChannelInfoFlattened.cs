/*
 * Wraps one base station and one sector for property-grid editing and writes the edits back into
 * site XML. The downlink included and excluded channel lists are exposed both as whole sets and as
 * 50 numbered text slots each. Every slot read or write goes through a helper that takes a
 * filtered copy of the stored set, edits it and assigns it back. System type is set by name
 * against the shared static SystemNames list and is read back as a list position by GetSystem.
 * UpdateXML finds the matching site and antenna nodes in an existing document, while WriteXML
 * builds fresh XML through TxStudyInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using ALLATIA.Core.Tx;
using System.Drawing.Design;

namespace ALLATIA.Core.Flattened
{
    /// <summary>
    /// Grid view of one sector's downlink channels and system type. It edits the TxInfo it wraps
    /// and writes it back into the site XML.
    /// </summary>
    public class SectorChannelInfoFlattened : ALLATIABaseObject
    {
        /// <summary>
        /// Shared by every instance. The SystemType setter uses each name's position in this list
        /// to work out the stored system number, so the order of the list matters.
        /// </summary>
        public static List<string> SystemNames = new List<string>();

        /// <summary>
        /// Passes straight through to the wrapped TxInfo, so the result belongs to the sector given
        /// to the constructor, or to the empty default TxInfo when a constructor without that
        /// argument was used.
        /// </summary>
        public string GetOriginalName()
        {
            return m_TxInfo.GetOriginalName();
        }

        /// <summary>
        /// Starts as a new BaseStationInfo so an instance built without arguments still has a site
        /// to read. SiteID, GetElevation, UpdateXML and WriteXML all use it, and the two-argument
        /// constructor replaces it.
        /// </summary>
        private BaseStationInfo m_Site = new BaseStationInfo();
        /// <summary>
        /// The sector being edited. Every channel property, SectorID, SystemType, GetSystem and
        /// GetSectorGUID read or change this object, and UpdateXML and WriteXML write it out.
        /// </summary>
        private TxInfo m_TxInfo = new TxInfo();

        public List<string> IncChannelNumbers=new List<string>();  
        public List<string> AllChannelNumbers=new List<string>();  

        /// <summary>
        /// Leaves the site and sector as the empty objects created by the field initializers, and
        /// nothing else in this class replaces them afterwards.
        /// </summary>
        public SectorChannelInfoFlattened()
        {
        }
        /// <summary>
        /// Like the parameterless constructor, this leaves the site and sector as the
        /// field-initializer defaults.
        /// </summary>
        public SectorChannelInfoFlattened(string specialData)
        {
        }

         /// <summary>
         /// The given site and sector replace the defaults, and all later reads, edits and XML
         /// writes go through these two objects.
         /// </summary>
         public SectorChannelInfoFlattened(BaseStationInfo baseInfo, TxInfo txInfo)
        {
            m_Site = baseInfo;
            m_TxInfo = txInfo;
        }

        [DisplayName("Site Name")]
        public string SiteID
        {
            // Get-only, so the grid shows the site name but cannot change it from this view.
            get { return m_Site.Name; }
        }

        [DisplayName("Sector ID")]
        public string SectorID
        {
            // Also get-only. The sector identity shown here comes from TxId, while UpdateXML
            // matches sectors by GUID rather than by this ID.
            get { return m_TxInfo.TxId; }
        }
        /// <summary>
        /// Whole-list view of the included downlink channels. The numbered slot helpers take a copy
        /// from the getter, edit it and hand it back through the setter, so both halves must agree
        /// on which entries count as channels (values of 0 and above).
        /// </summary>
        public ChannelSet IncludedChannelsDownlink
        {
            set
            {
                // When value comes from the slot helpers it holds only channels of 0 and above,
                // because they remove every -1 before assigning.
                ChannelSet workingSet = m_TxInfo.ChannelInfo.ChannelSet;
                // Only non-negative entries are replaced, so any negative entries already in the
                // underlying set are kept, and the new values are added after them.
                workingSet.RemoveAll(p => p >= 0);
                // AddRange keeps the order of value, so the first non-negative channel passed
                // becomes Include Channel #1 the next time the getter runs.
                workingSet.AddRange(value);
            }
            get
            {
                // Returns a new copy holding only the non-negative channels. Adding to or changing
                // the result does not affect the sector until it is assigned back through the
                // setter.
                ChannelSet retSet = new ChannelSet();
                // Stored order is kept, so a stored set of -1, 12, 7 gives a copy of 12, 7, and
                // Include Channel #1 reads 12.
                foreach (var chan in m_TxInfo.ChannelInfo.ChannelSet)
                {
                    // The test chan > -1 admits 0, so channel 0 counts as a real channel and
                    // appears in the slots.
                    if (chan > -1)
                    {
                        retSet.Add(chan);
                    }
                }
                return retSet;
            }
        }
        /// <summary>
        /// Same pattern as IncludedChannelsDownlink but over ExcludedChannels. The two lists are
        /// stored separately, and nothing here compares one with the other.
        /// </summary>
        public ChannelSet ExcludedChannelsDownlink
        {
            set
            {
                ChannelSet workingSet = m_TxInfo.ChannelInfo.ExcludedChannels;
                // Same rule as the included set: only non-negative entries are swapped, and any
                // negative entries are kept.
                workingSet.RemoveAll(p => p >= 0);
                // Appended in the order given, so the first non-negative value becomes Exclude
                // Channel #1 on the next read.
                workingSet.AddRange(value);
            }
            get
            {
                ChannelSet retSet = new ChannelSet();
                // The filter is the same as for the included set: values below zero are skipped
                // and order is kept.
                foreach (var chan in m_TxInfo.ChannelInfo.ExcludedChannels)
                {
                    if (chan > -1)
                    {
                        retSet.Add(chan);
                    }
                }
                return retSet;
            }
        }
        /// <summary>
        /// The 50 numbered include and exclude properties are slots by position in the filtered
        /// channel list. A slot that is past the end of the list shows as an empty string.
        /// </summary>
        [DisplayName("Include Channel #1"),Browsable(true)]
        public string IncludeChannel1
        {
            // Slot indexes are zero-based while the display names count from 1, so #1 uses index 0
            // and #50 uses index 49. Every getter in the block follows this offset.
            get { return GetChannelSet(0); }
            // Each set rebuilds the whole included set through SetChannelSet, so changing or
            // clearing one slot can move the channels shown in later slots.
            set { SetChannelSet(0, value); }
        }
        [DisplayName("Include Channel #2"), Browsable(true)]
        public string IncludeChannel2
        {
            get { return GetChannelSet(1); }
            set { SetChannelSet(1, value); }
        }
        [DisplayName("Include Channel #3"), Browsable(true)]
        public string IncludeChannel3
        {
            get { return GetChannelSet(2); }
            set { SetChannelSet(2, value); }
        }
        [DisplayName("Include Channel #4"), Browsable(true)]
        public string IncludeChannel4
        {
            get { return GetChannelSet(3); }
            set { SetChannelSet(3, value); }
        }
        [DisplayName("Include Channel #5"), Browsable(true)]
        public string IncludeChannel5
        {
            get { return GetChannelSet(4); }
            set {SetChannelSet(4,value);  }
        }
        [DisplayName("Include Channel #6"), Browsable(true)]
        public string IncludeChannel6
        {
           get { return GetChannelSet(5); }
           set { SetChannelSet(5, value); }
        }
        [DisplayName("Include Channel #7"), Browsable(true)]
        public string IncludeChannel7
        {
           get { return GetChannelSet(6); }
           set { SetChannelSet(6, value); }
        }
        [DisplayName("Include Channel #8"), Browsable(true)]
        public string IncludeChannel8
        {
            get { return GetChannelSet(7); }
            set { SetChannelSet(7, value); }
        }
        [DisplayName("Include Channel #9"), Browsable(true)]
        public string IncludeChannel9
        {
           get { return GetChannelSet(8); }
           set { SetChannelSet(8, value); }
        }
        [DisplayName("Include Channel #10"), Browsable(true)]
        public string IncludeChannel10
        {
            get { return GetChannelSet(9); }
            set { SetChannelSet(9, value); }
        }
        [DisplayName("Include Channel #11"), Browsable(true)]
        public string IncludeChannel11
        {
            get { return GetChannelSet(10); }
            set { SetChannelSet(10, value); }
        }
        [DisplayName("Include Channel #12"), Browsable(true)]
        public string IncludeChannel12
        {
           get { return GetChannelSet(11); }
           set { SetChannelSet(11, value); }
        }
        [DisplayName("Include Channel #13"), Browsable(true)]
        public string IncludeChannel13
        {
           get { return GetChannelSet(12); }
           set { SetChannelSet(12, value); }
        }
        [DisplayName("Include Channel #14"), Browsable(true)]
        public string IncludeChannel14
        {
            get { return GetChannelSet(13); }
            set { SetChannelSet(13, value); }
        }
        [DisplayName("Include Channel #15"), Browsable(true)]
        public string IncludeChannel15
        {
            get { return GetChannelSet(14); }
            set { SetChannelSet(14, value); }
        }
        [DisplayName("Include Channel #16"), Browsable(true)]
        public string IncludeChannel16
        {
            get { return GetChannelSet(15); }
            set { SetChannelSet(15, value); }
        }
        [DisplayName("Include Channel #17"), Browsable(true)]
        public string IncludeChannel17
        {
            get { return GetChannelSet(16); }
            set { SetChannelSet(16, value); }
        }
        [DisplayName("Include Channel #18"), Browsable(true)]
        public string IncludeChannel18
        {
            get { return GetChannelSet(17); }
            set { SetChannelSet(17, value); }
        }
        [DisplayName("Include Channel #19"), Browsable(true)]
        public string IncludeChannel19
        {
            get { return GetChannelSet(18); }
            set { SetChannelSet(18, value); }
        }
        [DisplayName("Include Channel #20"), Browsable(true)]
        public string IncludeChannel20
        {
           get { return GetChannelSet(19); }
           set { SetChannelSet(19, value); }
        }
        [DisplayName("Include Channel #21"), Browsable(true)]
        public string IncludeChannel21
        {
           get { return GetChannelSet(20); }
           set { SetChannelSet(20,value); }
        }
        [DisplayName("Include Channel #22"), Browsable(true)]
        public string IncludeChannel22
        {
            get { return GetChannelSet(21); }
            set { SetChannelSet(21, value); }
        }
        [DisplayName("Include Channel #23"), Browsable(true)]
        public string IncludeChannel23
        {
            get { return GetChannelSet(22); }
            set { SetChannelSet(22, value); }
        }
        [DisplayName("Include Channel #24"), Browsable(true)]
        public string IncludeChannel24
        {
            get { return GetChannelSet(23); }
            set { SetChannelSet(23, value); }
        }
        [DisplayName("Include Channel #25"), Browsable(true)]
        public string IncludeChannel25
        {
            get { return GetChannelSet(24); }
            set { SetChannelSet(24, value); }
        }
        [DisplayName("Include Channel #26"), Browsable(true)]
        public string IncludeChannel26
        {
           get { return GetChannelSet(25); }
           set { SetChannelSet(25,value); }
        }
        [DisplayName("Include Channel #27"), Browsable(true)]
        public string IncludeChannel27
        {
           get { return GetChannelSet(26); }
           set { SetChannelSet(26, value); }
        }
        [DisplayName("Include Channel #28"), Browsable(true)]
        public string IncludeChannel28
        {
            get { return GetChannelSet(27); }
            set { SetChannelSet(27, value); }
        }
        [DisplayName("Include Channel #29"), Browsable(true)]
        public string IncludeChannel29
        {
            get { return GetChannelSet(28); }
            set { SetChannelSet(28, value); }
        }
        [DisplayName("Include Channel #30"), Browsable(true)]
        public string IncludeChannel30
        {
           get { return GetChannelSet(29); }
           set { SetChannelSet(29, value); }
        }
        [DisplayName("Include Channel #31"), Browsable(true)]
        public string IncludeChannel31
        {
           get { return GetChannelSet(30); }
           set { SetChannelSet(30, value); }
        }
        [DisplayName("Include Channel #32"), Browsable(true)]
        public string IncludeChannel32
        {
            get { return GetChannelSet(31); }
            set { SetChannelSet(31, value); }
        }
        [DisplayName("Include Channel #33"), Browsable(true)]
        public string IncludeChannel33
        {
            get { return GetChannelSet(32); }
            set { SetChannelSet(32, value); }
        }
        [DisplayName("Include Channel #34"), Browsable(true)]
        public string IncludeChannel34
        {
           get { return GetChannelSet(33); }
           set { SetChannelSet(33, value); }
        }
        [DisplayName("Include Channel #35"), Browsable(true)]
        public string IncludeChannel35
        {
           get { return GetChannelSet(34); }
           set { SetChannelSet(34, value); }
        }
        [DisplayName("Include Channel #36"), Browsable(true)]
        public string IncludeChannel36
        {
            get { return GetChannelSet(35); }
            set { SetChannelSet(35, value); }
        }
        [DisplayName("Include Channel #37"), Browsable(true)]
        public string IncludeChannel37
        {
            get { return GetChannelSet(36); }
            set { SetChannelSet(36, value); }
        }
        [DisplayName("Include Channel #38"), Browsable(true)]
        public string IncludeChannel38
        {
            get { return GetChannelSet(37); }
            set { SetChannelSet(37, value); }
        }
        [DisplayName("Include Channel #39"), Browsable(true)]
        public string IncludeChannel39
        {
            get { return GetChannelSet(38); }
            set { SetChannelSet(38, value); }
        }
        [DisplayName("Include Channel #40"), Browsable(true)]
        public string IncludeChannel40
        {
           get { return GetChannelSet(39); }
           set { SetChannelSet(39, value); }
        }
        [DisplayName("Include Channel #41"), Browsable(true)]
        public string IncludeChannel41
        {
           get { return GetChannelSet(40); }
           set { SetChannelSet(40,value); }
        }
        [DisplayName("Include Channel #42"), Browsable(true)]
        public string IncludeChannel42
        {
            get { return GetChannelSet(41); }
            set { SetChannelSet(41, value); }
        }
        [DisplayName("Include Channel #43"), Browsable(true)]
        public string IncludeChannel43
        {
            get { return GetChannelSet(42); }
            set { SetChannelSet(42, value); }
        }
        [DisplayName("Include Channel #44"), Browsable(true)]
        public string IncludeChannel44
        {
            get { return GetChannelSet(43); }
            set { SetChannelSet(43, value); }
        }
        [DisplayName("Include Channel #45"), Browsable(true)]
        public string IncludeChannel45
        {
            get { return GetChannelSet(44); }
            set { SetChannelSet(44, value); }
        }
        [DisplayName("Include Channel #46"), Browsable(true)]
        public string IncludeChannel46
        {
            get { return GetChannelSet(45); }
            set { SetChannelSet(45, value); }
        }
        [DisplayName("Include Channel #47"), Browsable(true)]
        public string IncludeChannel47
        {
            get { return GetChannelSet(46); }
            set { SetChannelSet(46, value); }
        }
        [DisplayName("Include Channel #48"), Browsable(true)]
        public string IncludeChannel48
        {
            get { return GetChannelSet(47); }
            set { SetChannelSet(47, value); }
        }
        [DisplayName("Include Channel #49"), Browsable(true)]
        public string IncludeChannel49
        {
            get { return GetChannelSet(48); }
            set { SetChannelSet(48, value); }
        }
        [DisplayName("Include Channel #50"), Browsable(true)]
        public string IncludeChannel50
        {
           get { return GetChannelSet(49); }
           set { SetChannelSet(49,value); }
        }
        /// <summary>
        /// The 50 exclude slots work like the include slots but call the excluded helpers, so they
        /// read and change only the excluded list.
        /// </summary>
        [DisplayName("Exclude Channel #1"), Browsable(true)]
        public string ExcludeChannel1
        {
            get { return GetChannelExcluded(0); }
            set { SetChannelExcluded(0, value); }
        }
        [DisplayName("Exclude Channel #2"), Browsable(true)]
        public string ExcludeChannel2
       {
           get { return GetChannelExcluded(1); }
           set { SetChannelExcluded(1,value); }
       }
        [DisplayName("Exclude Channel #3"), Browsable(true)]
        public string ExcludeChannel3
        {
            get { return GetChannelExcluded(2); }
            set { SetChannelExcluded(2, value); }
        }
        [DisplayName("Exclude Channel #4"), Browsable(true)]
        public string ExcludeChannel4
        {
            get { return GetChannelExcluded(3); }
            set { SetChannelExcluded(3, value); }
        }
        [DisplayName("Exclude Channel #5"), Browsable(true)]
        public string ExcludeChannel5
        {
           get { return GetChannelExcluded(4); }
           set { SetChannelExcluded(4,value); }
        }
        [DisplayName("Exclude Channel #6"), Browsable(true)]
        public string ExcludeChannel6
        {
           get { return GetChannelExcluded(5); }
           set { SetChannelExcluded(5, value); }
        }
        [DisplayName("Exclude Channel #7"), Browsable(true)]
        public string ExcludeChannel7
        {
            get { return GetChannelExcluded(6); }
            set { SetChannelExcluded(6, value); }
        }
        [DisplayName("Exclude Channel #8"), Browsable(true)]
        public string ExcludeChannel8
        {
           get { return GetChannelExcluded(7); }
           set { SetChannelExcluded(7, value); }
        }
        [DisplayName("Exclude Channel #9"), Browsable(true)]
        public string ExcludeChannel9
        {
           get { return GetChannelExcluded(8); }
           set { SetChannelExcluded(8, value); }
        }
        [DisplayName("Exclude Channel #10"), Browsable(true)]
        public string ExcludeChannel10
        {
           get { return GetChannelExcluded(9); }
           set { SetChannelExcluded(9, value); }
        }
        [DisplayName("Exclude Channel #11"), Browsable(true)]
        public string ExcludeChannel11
        {
            get { return GetChannelExcluded(10); }
            set { SetChannelExcluded(10, value); }
        }
        [DisplayName("Exclude Channel #12"), Browsable(true)]
        public string ExcludeChannel12
        {
           get { return GetChannelExcluded(11); }
           set { SetChannelExcluded(11, value); }
        }
        [DisplayName("Exclude Channel #13"), Browsable(true)]
        public string ExcludeChannel13
        {
           get { return GetChannelExcluded(12); }
           set { SetChannelExcluded(12, value); }
        }
        [DisplayName("Exclude Channel #14"), Browsable(true)]
        public string ExcludeChannel14
        {
           get { return GetChannelExcluded(13); }
           set { SetChannelExcluded(13, value); }
        }
        [DisplayName("Exclude Channel #15"), Browsable(true)]
        public string ExcludeChannel15
        {
           get { return GetChannelExcluded(14); }
           set { SetChannelExcluded(14, value); }
        }
        [DisplayName("Exclude Channel #16"), Browsable(true)]
        public string ExcludeChannel16
        {
           get { return GetChannelExcluded(15); }
           set { SetChannelExcluded(15, value); }
        }
        [DisplayName("Exclude Channel #17"), Browsable(true)]
        public string ExcludeChannel17
        {
            get { return GetChannelExcluded(16); }
            set { SetChannelExcluded(16, value); }
        }
        [DisplayName("Exclude Channel #18"), Browsable(true)]
        public string ExcludeChannel18
        {
            get { return GetChannelExcluded(17); }
            set { SetChannelExcluded(17, value); }
        }
        [DisplayName("Exclude Channel #19"), Browsable(true)]
        public string ExcludeChannel19
        {
            get { return GetChannelExcluded(18); }
            set { SetChannelExcluded(18, value); }
        }
        [DisplayName("Exclude Channel #20"), Browsable(true)]
        public string ExcludeChannel20
        {
           get { return GetChannelExcluded(19); }
           set { SetChannelExcluded(19, value); }
        }
        [DisplayName("Exclude Channel #21"), Browsable(true)]
        public string ExcludeChannel21
        {
            get { return GetChannelExcluded(20); }
            set { SetChannelExcluded(20, value); }
        }
        [DisplayName("Exclude Channel #22"), Browsable(true)]
        public string ExcludeChannel22
        {
           get { return GetChannelExcluded(21); }
           set { SetChannelExcluded(21, value); }
        }
        [DisplayName("Exclude Channel #23"), Browsable(true)]
        public string ExcludeChannel23
        {
           get { return GetChannelExcluded(22); }
           set { SetChannelExcluded(22, value); }
        }
        [DisplayName("Exclude Channel #24"), Browsable(true)]
        public string ExcludeChannel24
        {
           get { return GetChannelExcluded(23); }
           set { SetChannelExcluded(23, value); }
        }
        [DisplayName("Exclude Channel #25"), Browsable(true)]
        public string ExcludeChannel25
        {
           get { return GetChannelExcluded(24); }
           set { SetChannelExcluded(24, value); }
        }
        [DisplayName("Exclude Channel #26"), Browsable(true)]
        public string ExcludeChannel26
        {
            get { return GetChannelExcluded(25); }
            set { SetChannelExcluded(25, value); }
        }
        [DisplayName("Exclude Channel #27"), Browsable(true)]
        public string ExcludeChannel27
        {
            get { return GetChannelExcluded(26); }
            set { SetChannelExcluded(26, value); }
        }
        [DisplayName("Exclude Channel #28"), Browsable(true)]
        public string ExcludeChannel28
        {
           get { return GetChannelExcluded(27); }
           set { SetChannelExcluded(27, value); }
        }
        [DisplayName("Exclude Channel #29"), Browsable(true)]
        public string ExcludeChannel29
        {
           get { return GetChannelExcluded(28); }
           set { SetChannelExcluded(28, value); }
        }
        [DisplayName("Exclude Channel #30"), Browsable(true)]
        public string ExcludeChannel30
        {
           get { return GetChannelExcluded(29); }
           set { SetChannelExcluded(29, value); }
        }
        [DisplayName("Exclude Channel #31"), Browsable(true)]
        public string ExcludeChannel31
        {
           get { return GetChannelExcluded(30); }
           set { SetChannelExcluded(30, value); }
        }
        [DisplayName("Exclude Channel #32"), Browsable(true)]
        public string ExcludeChannel32
        {
            get { return GetChannelExcluded(31); }
            set { SetChannelExcluded(31, value); }
        }
        [DisplayName("Exclude Channel #33"), Browsable(true)]
        public string ExcludeChannel33
        {
            get { return GetChannelExcluded(32); }
            set { SetChannelExcluded(32, value); }
        }
        [DisplayName("Exclude Channel #34"), Browsable(true)]
        public string ExcludeChannel34
        {
           get { return GetChannelExcluded(33); }
           set { SetChannelExcluded(33, value); }
        }
        [DisplayName("Exclude Channel #35"), Browsable(true)]
        public string ExcludeChannel35
        {
           get { return GetChannelExcluded(34); }
           set { SetChannelExcluded(34, value); }
        }
        [DisplayName("Exclude Channel #36"), Browsable(true)]
        public string ExcludeChannel36
        {
            get { return GetChannelExcluded(35); }
            set { SetChannelExcluded(35, value); }
        }
        [DisplayName("Exclude Channel #37"), Browsable(true)]
        public string ExcludeChannel37
        {
            get { return GetChannelExcluded(36); }
            set { SetChannelExcluded(36, value); }
        }
        [DisplayName("Exclude Channel #38"), Browsable(true)]
        public string ExcludeChannel38
        {
            get { return GetChannelExcluded(37); }
            set { SetChannelExcluded(37, value); }
        }
        [DisplayName("Exclude Channel #39"), Browsable(true)]
        public string ExcludeChannel39
        {
            get { return GetChannelExcluded(38); }
            set { SetChannelExcluded(38, value); }
        }
        [DisplayName("Exclude Channel #40"), Browsable(true)]
        public string ExcludeChannel40
        {
           get { return GetChannelExcluded(39); }
           set { SetChannelExcluded(39, value); }
        }
        [DisplayName("Exclude Channel #41"), Browsable(true)]
        public string ExcludeChannel41
        {
           get { return GetChannelExcluded(40); }
           set { SetChannelExcluded(40, value); }
        }
        [DisplayName("Exclude Channel #42"), Browsable(true)]
        public string ExcludeChannel42
        {
            get { return GetChannelExcluded(41); }
            set { SetChannelExcluded(41, value); }
        }
        [DisplayName("Exclude Channel #43"), Browsable(true)]
        public string ExcludeChannel43
        {
            get { return GetChannelExcluded(42); }
            set { SetChannelExcluded(42, value); }
        }
        [DisplayName("Exclude Channel #44"), Browsable(true)]
        public string ExcludeChannel44
        {
            get { return GetChannelExcluded(43); }
            set { SetChannelExcluded(43, value); }
        }
        [DisplayName("Exclude Channel #45"), Browsable(true)]
        public string ExcludeChannel45
        {
            get { return GetChannelExcluded(44); }
            set{SetChannelExcluded(44,value); }
        }
        [DisplayName("Exclude Channel #46"), Browsable(true)]
        public string ExcludeChannel46
        {
            get { return GetChannelExcluded(45); }
            set { SetChannelExcluded(45, value); }
        }
        [DisplayName("Exclude Channel #47"), Browsable(true)]
        public string ExcludeChannel47
        {
            get { return GetChannelExcluded(46); }
            set { SetChannelExcluded(46, value); }
        }
        [DisplayName("Exclude Channel #48"), Browsable(true)]
        public string ExcludeChannel48
        {
            get { return GetChannelExcluded(47); }
            set { SetChannelExcluded(47, value); }
        }
        [DisplayName("Exclude Channel #49"), Browsable(true)]
        public string ExcludeChannel49
        {
           get { return GetChannelExcluded(48); }
           set { SetChannelExcluded(48, value); }
        }
        [DisplayName("Exclude Channel #50"), Browsable(true)]
        public string ExcludeChannel50
        {
           get { return GetChannelExcluded(49); }
           set { SetChannelExcluded(49, value); }
        }
        /// <summary>
        /// Fetches a fresh filtered copy through IncludedChannelsDownlink on every call. Reading
        /// all 50 slots therefore filters the stored set 50 times, and each slot sees the current
        /// contents.
        /// </summary>
        string GetChannelSet(int loc)
        {
            // The empty string is both what an unused slot shows and what SetChannelSet treats as
            // clearing a slot, so an empty cell reads back as empty.
            string retStr = "";
            var chanSet = this.IncludedChannelsDownlink;
            // The slot is empty when the index is past the end of the list.
            if (chanSet.Count > 0 && chanSet.Count > loc)
            {
                // Channel 0 passes this test and is shown as "0", so only an index beyond the list
                // yields an empty cell.
                if (chanSet[loc] > -1)
                    retStr = chanSet[loc].ToString();

            }
            return retStr;
        }
        /// <summary>
        /// Works on a copy in four steps: pad the copy with -1 up to loc, put the parsed value at
        /// loc, drop every -1, and assign the result back through IncludedChannelsDownlink.
        /// Skipping that final assignment would leave the sector unchanged.
        /// </summary>
        void SetChannelSet(int loc, string value)
        {
            var chanSet = this.IncludedChannelsDownlink;
            // The list is padded with -1 up to the requested slot so that chanSet[loc] can be
            // assigned. For example, with 2 channels and loc 4, three -1 entries are added first.
            int curCount = chanSet.Count(p => p > -1);
           // curCount equals chanSet.Count because the copy holds only non-negative values. The
           // loop therefore adds loc + 1 - Count entries, and adds none when loc already falls
           // inside the list.
           for(int count = curCount;count<loc+1;count++)
            {
                chanSet.Add(-1);
            }

            // An empty value, or text that does not parse as a short, leaves -1, which removes the
            // channel. TryParse writes 0 on failure, so the value is set back to -1 in that case.
            short setVal = -1;
            if (value != null && value.Length >0)
            {
               if (!short.TryParse(value, out setVal))
                   setVal = -1;
            }
            // After padding, the list has at least loc + 1 entries, so this index is in range.
            // Clearing works through the same path: with 10, 20, 30 and an empty value at loc 1,
            // the list becomes 10, -1, 30 and then 10, 30, so #3 turns empty.
            chanSet[loc] = setVal;
            // All -1 placeholders are dropped before writing back, so the remaining channels shift
            // down. Setting slot 5 when only 2 channels exist therefore stores the new channel in
            // slot 3, not slot 5.
            chanSet.RemoveAll(p => p == -1);
            // Assigning back through the property is what changes the stored set, because the
            // getter handed out a copy.
            this.IncludedChannelsDownlink = chanSet;
            // The state is set on every call, including when the text failed to parse or the value
            // did not change.
            ObjectState = ObjectStateType.Updated;
        }
        /// <summary>
        /// Mirrors GetChannelSet over the excluded list, taking a fresh filtered copy through
        /// ExcludedChannelsDownlink for each slot read.
        /// </summary>
        string GetChannelExcluded(int loc)
        {
            string retStr = "";
            var chanSet = this.ExcludedChannelsDownlink;
            // A slot past the end returns the empty string. For example, with two excluded
            // channels, Exclude Channel #3 (loc 2) is empty.
            if (chanSet.Count > 0 && chanSet.Count > loc)
            {
                if (chanSet[loc] > -1)
                    retStr = chanSet[loc].ToString();

            }
            return retStr;
        }
        /// <summary>
        /// Changes only the excluded list, so clearing an exclude slot removes the channel from
        /// that list and does not put it in the included list.
        /// </summary>
        void SetChannelExcluded(int loc, string value)
        {
            var chanSet = this.ExcludedChannelsDownlink;
            // This works the same way as SetChannelSet, but on the excluded set: pad with -1,
            // assign, drop the -1 entries, then write back.
            int curCount = chanSet.Count(p => p > -1);
            // For example, with no excluded channels and loc 2, the loop adds three -1 entries so
            // that index 2 exists.
            for (int count = curCount; count < loc + 1; count++)
            {
                chanSet.Add(-1);
            }

            // Parsing uses short, so text such as abc, or a number above 32767 like 70000, fails
            // and leaves -1. The slot is then cleared instead of set.
            short setVal = -1;
            if (value != null && value.Length > 0)
            {
                if (!short.TryParse(value, out setVal))
                    setVal = -1;
            }
            // The padding loop above guarantees at least loc + 1 entries, so this assignment stays
            // in range for any non-negative loc.
            chanSet[loc] = setVal;
            chanSet.RemoveAll(p => p == -1);
            this.ExcludedChannelsDownlink = chanSet;
            // As in SetChannelSet, the object is marked Updated whether or not the stored list
            // actually changed.
            ObjectState = ObjectStateType.Updated;
        }

        /// <summary>
        /// Comes from the site, not the sector, so every sector wrapped with the same
        /// BaseStationInfo reports the same value.
        /// </summary>
        public double GetElevation()
        {
            return m_Site.Elevation;
        }

        /// <summary>
        /// Has only a setter; the stored value is read back as a list position through GetSystem.
        /// SystemNames must already hold the names, because when the list is empty no value can
        /// match.
        /// </summary>
        [DisplayName("System Type"), Editor(typeof(ListOfStringsEditor), typeof(UITypeEditor))]
        public string SystemType
        {
            set
            {
                // When a name matches, its list position becomes the stored system number, and
                // positions 6 and above are shifted up by 2. For example, position 6 is stored as
                // 8. A name with no match leaves the system unchanged, but the object is still
                // marked Updated.
                for (uint i = 0; i < SystemNames.Count; i++)
                {
                    // String equality here is exact and case-sensitive, and if a name occurs twice
                    // the first position wins because of the break.
                    if (SystemNames[(int)i] == value)
                    {
                        // Positions 0 to 5 are stored unchanged. With an eight-name list, the name
                        // at position 7 is stored as 9.
                        if (i >= 6)
                        {
                            i += 2;
                        }
                        // i is changed just before break, so the loop ends at once and the
                        // adjusted value is used only for this assignment.
                        m_TxInfo.System = i;
                        break;
                    }
                }
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Returns a position in SystemNames rather than a name. Stored values 0 to 5 come back
        /// unchanged, so a stored 3 gives 3, and a stored 9 gives 7.
        /// </summary>
        public uint GetSystem()
        {
            uint retVal = m_TxInfo.System;
            // This is the inverse of the SetSystemType mapping. Stored values 6 and 7 have no list
            // position, so they map to 0. Values above 7 drop by 2, so a stored 8 gives position
            // 6.
            if (retVal == 6 || retVal == 7)
            {
                // Position 0 is also where the first name sits, so a stored 6 or 7 reads back the
                // same as the first entry in SystemNames.
                retVal = 0;
            }
            else if (retVal > 6)
            {
                retVal -= 2;
            }
            return retVal;
        }
        /// <summary>
        /// UpdateXML compares this value with each antenna node's guid attribute to find which node
        /// to overwrite.
        /// </summary>
        public string GetSectorGUID()
        {
            return m_TxInfo.GetGUID();
        }

        /// <summary>
        /// Edits an existing document in place rather than building a new one. It updates the site
        /// part, then searches the antenna nodes for this sector and updates only that node. Any
        /// exception along the way is reported to the user and turned into a false result, so
        /// callers get a simple success flag.
        /// </summary>
        public override bool UpdateXML(XmlNode baseNode)
        {
            try
            {
                // This assumes a fixed layout: the first child holds the site node, whose first
                // child is the base info and whose second child is the antenna list.
                XmlNode txSiteNode = baseNode.FirstChild;
                XmlNode baseInfoNode = txSiteNode.FirstChild;
                // The site part is written before the antenna search, so if a later step throws,
                // the site changes are already in the document even though false is returned.
                m_Site.UpdateXML(baseInfoNode);

                // The second child of the site node is taken as the antenna list. Its
                // no_of_antennas attribute and child nodes drive the search below.
                XmlNode txInfoTxSitesNode = txSiteNode.ChildNodes[1];
                // The no_of_antennas attribute sets the loop bound. If it is larger than the
                // actual number of child nodes, the indexing throws and the catch returns false.
                int numAntennas = int.Parse(txInfoTxSitesNode.Attributes["no_of_antennas"].Value);
                // -1 means no antenna has matched yet, and only a value of 0 or more leads to a
                // sector write.
                int indexToUse = -1;
                for (int i = 0; i < numAntennas; i++)
                {
                    // Each antenna node's first child carries the guid attribute; if that
                    // attribute is absent, reading Value throws and the catch returns false. In
                    // the test below, the || short-circuits, so new Guid parses the string only
                    // when the GUIDs differ and the object is Added. A malformed GUID string then
                    // throws a FormatException into the catch.
                    string thisGUID = txInfoTxSitesNode.ChildNodes[i].FirstChild.Attributes["guid"].Value;
                    // The sector is matched by its GUID. A newly Added sector can also claim the
                    // first antenna that has an empty GUID.
                    if (thisGUID == GetSectorGUID() || ((ObjectState == ObjectStateType.Added) && new Guid(thisGUID) == Guid.Empty))
                    {
                        // The break keeps the first matching antenna, so a GUID that appears twice
                        // updates only the earlier node.
                        indexToUse = i;
                        break;
                    }
                }
                // If no antenna matches, only the site info is updated, and the method still
                // returns true.
                if (indexToUse >= 0)
                {
                    // Only the matched antenna node is passed to the sector, so other sectors in
                    // the same list are left as they were.
                    m_TxInfo.UpdateXML(txInfoTxSitesNode.ChildNodes[indexToUse]);
                }
            }
            catch (Exception e)
            {
                // The error is shown to the user here and not rethrown, so callers only see false
                // and must check the return value to know the write failed.
                MessageBox.Show(e.ToString(), "Data write XML error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // This false covers every exception raised inside the try, including a
                // no_of_antennas value that does not parse and a node that is absent where the
                // layout expects one.
                return false;
            }
            return true;
        }
       
        /// <summary>
        /// Unlike UpdateXML, this method has no search and no try/catch, so the outcome and any
        /// exception come from TxStudyInfo.WriteXML unchanged.
        /// </summary>
        public override bool WriteXML(XmlNode txSiteNode)
        {
            // Writing builds a TxStudyInfo from the current site and sector, and that object
            // produces the XML.
            TxStudyInfo tempInfo = new TxStudyInfo(m_Site, m_TxInfo);
            // Returns whatever TxStudyInfo.WriteXML reports, and the temporary object is not kept
            // after this call.
            return tempInfo.WriteXML(txSiteNode); ;
        }

      
    }
}
