using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// The report settings of every report, found by source, report type and grain.
    /// </summary>
    public class ReportSettingsCollection : List<ReportSettings>
    {
        public ReportSettings this[string reportSource, string reportType, string grainName]
        {
            get
            {
                foreach (ReportSettings settings in this)
                {
                    if (settings.ReportSource == reportSource && settings.ReportType == reportType && settings.GrainName == grainName)
                        return settings;
                }
                return null;
            }
        }
    }
}
