/*
 * Reads the embedded XML in the constructor and turns each ReportSettings element into a
 * ReportSettings object holding its source, type, grain and columns. All of them are collected in
 * AllReportSettings. Regular columns are numbered in document order, and the custom column is kept
 * apart as CustomColumn.
 */
using System.IO;
using System.Reflection;
using System.Xml;

using NorraTor.Entity;

namespace NorraTor.Common.Config
{
    /// <summary>
    /// The column sets of the rule checks, from the embedded AGConditionReportConfig.xml: a ReportSettings
    /// per report source, type and grain, its columns numbered in their order; the CustomCol column is
    /// the template of the custom revenue columns and is not numbered.
    /// </summary>
    public class AGConditionReportConfig
    {
        private ReportSettingsCollection _allReportSettings = new ReportSettingsCollection();

        public AGConditionReportConfig()
        {
            XmlDocument configXml = new XmlDocument();
            // With no resolver, the document does not fetch any external DTD or entity it names.
            configXml.XmlResolver = null;
            // The resource name must match the embedded file's name exactly, folder segments
            // included.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorraTor.Common.Config.AGConditionReportConfig.AGConditionReportConfig.xml"))
            {
                configXml.Load(stream);
            }
            // GetElementsByTagName searches at any depth, so ReportSettings elements anywhere
            // under the root are read, in document order.
            foreach (XmlElement settingsEle in configXml.DocumentElement.GetElementsByTagName("ReportSettings"))
            {
                ReportSettings reportSettings = new ReportSettings();
                reportSettings.ReportSource = settingsEle.GetAttribute("ReportSource");
                reportSettings.ReportType = settingsEle.GetAttribute("ReportType");
                reportSettings.GrainName = settingsEle.GetAttribute("GrainName");
                // Counts only regular columns, so the custom column takes no number of its own.
                int index = 0;
                // Also searches at any depth within this one settings element.
                foreach (XmlElement columnEle in settingsEle.GetElementsByTagName("Column"))
                {
                    Column col = new Column();
                    col.ColumnName = columnEle.GetAttribute("Name");
                    // The custom column gets the index the next regular column will take. Columns
                    // A, custom, B give A 0, custom 1, B 1.
                    col.ColumnIndex = index;
                    // The real index starts equal to the column index.
                    col.ColumnRealIndex = index;
                    if (columnEle.GetAttribute("CustomCol") == "true")
                    {
                        col.IsCustomCol = true;
                        // A later custom column in the same settings replaces an earlier one.
                        reportSettings.CustomColumn = col;
                    }
                    else
                    {
                        reportSettings.Columns.Add(col);
                        index++;
                    }
                }
                this._allReportSettings.Add(reportSettings);
            }
        }

        public ReportSettingsCollection AllReportSettings
        {
            get
            {
                return this._allReportSettings;
            }
        }
    }
}
