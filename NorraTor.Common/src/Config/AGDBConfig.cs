/*
 * Loads a database schema description from an embedded XML resource at construction and uses it to
 * create SQLite databases, tables and indexes. The resource lists databases, each database lists
 * tables, and each table lists indexes. They are kept in a dictionary keyed by lower-cased
 * database name, with tables keyed by lower-cased table name. The create methods open a database
 * with Const.DB_PASSWORD, add only the tables and indexes that are missing, and close it again.
 * Tables flagged BranchedByAccid or BranchedMonthly act as templates: CreateAGDataDB skips them,
 * and CreateAGTable builds them under a concrete name, using the template that GetAGTableConfig
 * can look up.
 */
using NorraTor.Entity;
using NorraTor.Function;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace NorraTor.Common.Config
{
    public class AGDBConfig
    {
        /// <summary>
        /// Null when the embedded resource cannot be found; every method that enumerates or indexes
        /// it then throws.
        /// </summary>
        private Dictionary<string, AGDataBase> agDBs = null;

        public AGDBConfig()
        {
            agDBs = getAGDBConfig();
        }

        public Dictionary<string, AGDataBase> AGDBs
        {
            get { return agDBs; }
            set { agDBs = value; }
        }

        public void CreateAGDataDB()
        {
            SQLite.SQLite sqlite = new SQLite.SQLite();
            // The four keys are the lower-cased DBName attributes from the resource. A missing key
            // throws KeyNotFoundException.
            createDataDB(Const.DB_AGDATA, sqlite, agDBs["agdata"]);
            createDataDB(Const.DB_AGREPORTDATA, sqlite, agDBs["agreportdata"]);
            createDataDB(Const.DB_AGTRACKINGDATA, sqlite, agDBs["agtrackingdata"]);
            createDataDB(Const.DB_AGBIDDINGRANKDATA, sqlite, agDBs["agbiddingrankdata"]);
        }

        private void createDataDB(string datasource, SQLite.SQLite sqlite, AGDataBase agDB)
        {
            sqlite.OpenDB(datasource,Const.DB_PASSWORD);
            foreach (AGDataTable agTable in agDB.Tables.Values)
            {
                // Templated tables have no fixed name yet, so they are left for CreateAGTable.
                if (agTable.BranchedByAccid || agTable.BranchedMonthly)
                {
                    continue;
                }
                createTable(sqlite, agTable.Name, agTable.SQLText);
                foreach (AGDB index in agTable.Indexs)
                {
                    createIndex(sqlite, index.Name, index.SQLText);
                }
            }
            sqlite.CloseDB(datasource,Const.DB_PASSWORD);
        }

        public void CreateAGSettingDB()
        {
            SQLite.SQLite sqlite = new SQLite.SQLite();
            foreach (AGDataBase agDB in agDBs.Values)
            {
                // Only base databases go into the settings file. If the settings file already
                // exists, the method returns at once and leaves its contents untouched.
                if (!agDB.IsBaseDB) continue;
                if (File.Exists(Const.DB_AGSETTING)) return;
                sqlite.OpenDB(Const.DB_AGSETTING,Const.DB_PASSWORD);
                foreach (AGDataTable agTable in agDB.Tables.Values)
                {
                    createTable(sqlite, agTable.Name, agTable.SQLText);
                    foreach (AGDB index in agTable.Indexs)
                    {
                        createIndex(sqlite, index.Name, index.SQLText);
                    }
                }
                sqlite.CloseDB(Const.DB_AGSETTING,Const.DB_PASSWORD);
            }
        }

        public AGDataTable GetAGTableConfig(string dbName, string baseTableName)
        {
            // Only the file name is compared: dir\agdata_7.db becomes agdata_7.db, which matches a
            // database whose DBName is agdata because the name starts with agdata_. The first
            // matching database that holds the table wins, and null means no match.
            dbName = Path.GetFileName(dbName).ToLower();
            baseTableName = baseTableName.ToLower().Trim();
            foreach (AGDataBase agdb in agDBs.Values)
            {
                if (!dbName.StartsWith(agdb.DBName + "_", StringComparison.CurrentCultureIgnoreCase)) continue;
                if (agdb.Tables.ContainsKey(baseTableName))
                {
                    return agdb.Tables[baseTableName];
                }
            }
            return null;
        }

        public void CreateAGTable(string datasource, string tableName, SQLite.SQLite sqlite, AGDataTable agTable)
        {
            sqlite.OpenDB(datasource,Const.DB_PASSWORD);
            if (!sqlite.IsTableExisted(tableName))
            {
                // The SQL and index texts are format strings. In the table SQL and in the index
                // name, {0} is the concrete table name; the index SQL takes the index name as {0}
                // and the table name as {1}. For example, index name idx_{0} for table kw_7
                // becomes idx_kw_7. Indexes are added only when the table is newly created here.
                string sql = string.Format(agTable.SQLText, tableName);
                createTable(sqlite, tableName, sql);
                foreach (AGDB index in agTable.Indexs)
                {
                    string indexName = string.Format(index.Name, tableName);
                    string indexSQL = string.Format(index.SQLText, indexName, tableName);
                    createIndex(sqlite, indexName, indexSQL);
                }
            }
            sqlite.CloseDB(datasource,Const.DB_PASSWORD);
        }

        //读取数据库配置信息
        private Dictionary<string, AGDataBase> getAGDBConfig()
        {
            XmlDocument doc = new XmlDocument();
            // The resource name must match the embedded file's name exactly, or
            // GetManifestResourceStream returns null and the whole configuration stays null.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorraTor.Common.Config.AGDBConfig.AGDB.xml");
            if (stream == null)
            {
                return null;
            }
            Dictionary<string, AGDataBase> agDBs = new Dictionary<string, AGDataBase>();
            doc.Load(stream);
            XmlNode root = doc.SelectSingleNode("AGDB");
            foreach (XmlNode node in root.ChildNodes)
            {
                // Database and table nodes are cast straight to XmlElement, so a comment or text
                // node at those levels throws. Only index nodes are filtered with an is check.
                XmlElement xmlElement = (XmlElement)node;
                AGDataBase agDB = new AGDataBase();

                agDB.DBName = xmlElement.GetAttribute("DBName");
                agDB.IsBaseDB = xmlElement.GetAttribute("IsBaseDB").ToUpper().Trim() == "TRUE";
                // Dictionary.Add throws on a repeated database name, and the same holds for a
                // repeated table name below. IsBaseDB and the branch flags are true only for the
                // text "true" in any letter case, and an absent flag leaves the property at its
                // default.
                agDBs.Add(agDB.DBName.ToLower().Trim(), agDB);

                foreach (XmlNode tabNodel in node.ChildNodes)
                {
                    xmlElement = (XmlElement)tabNodel;
                    AGDataTable agTable = new AGDataTable();
                    agTable.Name = xmlElement.GetAttribute("TableName");
                    agTable.SQLText = xmlElement.GetAttribute("SQL");
                    if (xmlElement.HasAttribute("BranchedByAccid"))
                    {
                        agTable.BranchedByAccid = xmlElement.GetAttribute("BranchedByAccid").ToUpper().Trim() == "TRUE";
                    }
                    if (xmlElement.HasAttribute("BranchedMonthly"))
                    {
                        agTable.BranchedMonthly = xmlElement.GetAttribute("BranchedMonthly").ToUpper().Trim() == "TRUE";
                    }
                    agDB.Tables.Add(agTable.Name.ToLower().Trim(), agTable);

                    foreach (XmlNode indxNode in tabNodel.ChildNodes)
                    {
                        if (indxNode is XmlElement)
                        {
                            xmlElement = (XmlElement)indxNode;
                            AGDB index = new AGDB();
                            index.Name = xmlElement.GetAttribute("IndexName");
                            index.SQLText = xmlElement.GetAttribute("SQL");
                            agTable.Indexs.Add(index);
                        }
                    }
                }
            }
            return agDBs;
        }

        //创建数据表，如果数据库中不存在该表则创建该表
        private void createTable(SQLite.SQLite sqlite, string tableName, string sql)
        {
            if (!sqlite.IsTableExisted(tableName))
            {
                sqlite.ExecuteNonQuery(sql);
            }
        }

        //创建索引，如果数据库中不存在索引则创建索引
        private void createIndex(SQLite.SQLite sqlite, string indexName, string sql)
        {
            if (!sqlite.IsIndexExisted(indexName))
            {
                sqlite.ExecuteNonQuery(sql);
            }
        }
    }
}
