/*
 * Contracts for channel-plan template files: a template reports its version, reads a header from a
 * file, reads the rows with that header, and writes a header and rows back. A header gives the
 * channel, row and column counts, and a row lists its column names.
 */
using System;
using System.Collections.Generic;

namespace ALLATIA.Core.Channels
{
    public interface IChannelPlanTemplate
    {
        int Version { get; }

        IChannelPlanTemplateHeader GetFileHeader(string fileName);
        List<IChannelPlanTemplateRow> GetFileRows(string fileName, IChannelPlanTemplateHeader header);
        void WriteFile(string fileName, IChannelPlanTemplateHeader header, List<IChannelPlanTemplateRow> rows);
    }

    public interface IChannelPlanTemplateHeader
    {
        int Version { get; }
        int NumberOfChannels { get; }
        int NumberOfRows { get; }
        int NumberOfColumns { get; }
    }

    public interface IChannelPlanTemplateRow
    {
        int Version { get; }
        List<string> GetColumnNames();
        string GetColumnName(int colPosition);
    }
}
