/*
 * Builds an in-memory list of report layouts from an XML resource embedded in this assembly, once,
 * at construction. GetXmlElementByID loads the resource and picks a root element.
 * GetAllReportSettingsFromConfig then walks that element's children, turning each qualifying
 * ReportSettings element into a ReportSettings object and each of its Column children into a
 * Column. AllReportSettings exposes the result. A missing resource or root leaves the collection
 * empty. A qualifying element that lacks a required attribute throws NullReferenceException out of
 * the constructor, since nothing here catches it.
 */
using System;

using System.IO;
using System.Reflection;
using System.Xml;

using NorraTor.Common;
using NorraTor.Function;
using NorraTor.Entity;

namespace NorraTor.Common.Config
{
    public class ReportConfig
    {
        /// <summary>
        /// Holds the last loaded document; it is rebuilt on every GetXmlElementByID call.
        /// </summary>
        private XmlDocument _configXml = null;
        private ReportSettingsCollection _allReportSettings = new ReportSettingsCollection();
        #region 构造函数
        public ReportConfig()
        {
            // Loading happens eagerly here, so each new ReportConfig rereads and reparses the
            // embedded XML.
            this.GetAllReportSettingsFromConfig();
        }
        #endregion

        #region 属性
        public ReportSettingsCollection AllReportSettings
        {
            get
            {
                // Returns the live collection, so callers that modify it change this instance's
                // settings.
                return this._allReportSettings;
            }
        }
        #endregion

        #region 方法
        private void GetAllReportSettingsFromConfig()
        {
            XmlElement parentEle = this.GetXmlElementByID("AGRoot");
            if (parentEle != null && parentEle.ChildNodes != null)
            {
                for (int i = 0; i < parentEle.ChildNodes.Count; i++)
                {
                    // Only ReportSettings elements (name compared case-insensitively) whose
                    // ReportSource is exactly "AG" are taken. Comment and text nodes fail the name
                    // test before Attributes is touched, but a ReportSettings element without
                    // ReportSource throws.
                    if (parentEle.ChildNodes[i].Name.ToUpper() == "ReportSettings".ToUpper() && parentEle.ChildNodes[i].Attributes["ReportSource"].Value == "AG")
                    {
                        ReportSettings reportSettings = new ReportSettings();
                        reportSettings.ReportSource = parentEle.ChildNodes[i].Attributes["ReportSource"].Value;
                        reportSettings.GrainName = parentEle.ChildNodes[i].Attributes["GrainName"].Value;
                        reportSettings.ReportType = parentEle.ChildNodes[i].Attributes["ReportType"].Value;
                        // ClickCol, ImpressCol and AVGRankCol must be present but may be blank: a
                        // blank value leaves the property unset, while a non-numeric one makes
                        // int.Parse throw FormatException.
                        if (parentEle.ChildNodes[i].Attributes["ClickCol"].Value.Trim() != string.Empty)
                        {
                            reportSettings.ClickCol = int.Parse(parentEle.ChildNodes[i].Attributes["ClickCol"].Value.ToString());
                        }
                        if (parentEle.ChildNodes[i].Attributes["ImpressCol"].Value.Trim() != string.Empty)
                        {
                            reportSettings.ImpressCol = int.Parse(parentEle.ChildNodes[i].Attributes["ImpressCol"].Value.ToString());
                        }
                        if (parentEle.ChildNodes[i].Attributes["AVGRankCol"].Value.Trim() != string.Empty)
                        {
                            reportSettings.AVGRankCol = int.Parse(parentEle.ChildNodes[i].Attributes["AVGRankCol"].Value.ToString());
                        }
                        // Added before its columns are read; the same object is filled in below,
                        // so the collection sees the columns too.
                        this._allReportSettings.Add(reportSettings);
                        // index counts visible columns and becomes ColumnIndex; index1 counts
                        // columns actually placed in Columns and becomes ColumnRealIndex. Example:
                        // visible A, hidden B, visible C give ColumnRealIndex 0, 1, 2 and
                        // ColumnIndex 0, unset, 1.
                        int index = 0;
                        int index1 = 0;
                        for (int j = 0; j < parentEle.ChildNodes[i].ChildNodes.Count; j++)
                        {
                            XmlNode childNode = parentEle.ChildNodes[i].ChildNodes[j];
                            if (childNode.Name.ToUpper() == "Column".ToUpper())
                            {
                                Column col = new Column();
                                col.ColumnRealIndex = index1;
                                col.ColumnName = childNode.Attributes["Name"].Value.ToString();
                                col.DefaultItem = childNode.Attributes["DefaultItem"].Value.ToUpper().Trim() == "TRUE";
                                // A column is hidden only when Visible reads FALSE; any other
                                // value, including empty, leaves it shown.
                                col.Hidden = childNode.Attributes["Visible"].Value.ToUpper().Trim() == "FALSE";
                                col.Const = childNode.Attributes["Const"].Value.ToUpper().Trim() == "TRUE";
                                col.AllowGroup = childNode.Attributes["AllowGroup"].Value.ToUpper().Trim() == "TRUE";
                                // The cast succeeds because only element nodes carry the name
                                // Column; text and comment nodes are named #text and #comment.
                                if ((childNode as XmlElement).HasAttribute("RevenueCol"))
                                {
                                    col.RevenueCol = childNode.Attributes["RevenueCol"].Value.ToUpper().Trim() == "TRUE";
                                }
                                double result = 12;
                                double.TryParse(childNode.Attributes["ColumnWidth"].Value, out result);
                                col.ColumnWidth = result;
                                // The formula is stored upper-cased and trimmed, while Format
                                // keeps its case and is only trimmed.
                                col.CalculateFormula = childNode.Attributes["CalculateFormula"].Value.ToUpper().Trim();
                                col.Format = childNode.Attributes["Format"].Value.Trim();
                                if ((childNode as XmlElement).HasAttribute("Special"))
                                {
                                    int specialVal = -1;
                                    int.TryParse(childNode.Attributes["Special"].Value, out specialVal);
                                    col.SpecialIndex = specialVal;
                                }
                                if ((childNode as XmlElement).HasAttribute("TimesValue"))
                                {
                                    float timesVal = 1;
                                    float.TryParse(childNode.Attributes["TimesValue"].Value, out timesVal);
                                    col.TimesValue = timesVal;
                                }
                                // Only visible columns consume a ColumnIndex number; hidden ones
                                // keep the Column default.
                                if (!col.Hidden)
                                {
                                    col.ColumnIndex = index;
                                    index++;
                                }
                                if ((childNode as XmlElement).HasAttribute("type"))
                                {
                                    col.ColumnType = childNode.Attributes["type"].Value.Trim().ToLower();
                                }
                                // A CustomCol or EidCol column is kept out of Columns. It is
                                // stored on its own property and does not advance index1. For a
                                // visible one, index is stepped back so the next visible column
                                // reuses its ColumnIndex. CustomCol wins when both attributes are
                                // present.
                                if ((childNode as XmlElement).HasAttribute("CustomCol"))
                                {
                                    col.IsCustomCol = childNode.Attributes["CustomCol"].Value.ToUpper().Trim() == "TRUE";
                                    reportSettings.CustomColumn = col;
                                    index--;
                                }
                                else if ((childNode as XmlElement).HasAttribute("EidCol"))
                                {
                                    col.IsEidCol = childNode.Attributes["EidCol"].Value.ToUpper().Trim() == "TRUE";
                                    reportSettings.EidColumn = col;
                                    index--;
                                }
                                else
                                {
                                    reportSettings.Columns.Add(col);
                                    index1++;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ID is passed as the namespace URI to GetElementsByTagName with local name "*", so the
        /// first element in that namespace, in document order, is returned. Null comes back when
        /// the resource or such an element is missing.
        /// </summary>
        private XmlElement GetXmlElementByID(string ID)
        {
            this._configXml = new XmlDocument();
            // A null XmlResolver stops the loader from fetching external DTDs or entities
            // referenced by the resource.
            this._configXml.XmlResolver = null;
            // The manifest resource name must match the embedded file's full name, including its
            // namespace prefix; GetManifestResourceStream returns null otherwise.
            Stream assemblyStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorraTor.Common.Config.ReportConfig.AGReportConfig.xml");
            if (assemblyStream == null)
            {
                return null;
            }
            this._configXml.Load(assemblyStream);
            XmlNodeList nodes = this._configXml.GetElementsByTagName("*", ID);
            if (nodes != null && nodes.Count > 0)
            {
                if (nodes[0].NodeType == XmlNodeType.Element) return nodes[0] as XmlElement;
            }

            return null;
        }
        #endregion
    }
}
