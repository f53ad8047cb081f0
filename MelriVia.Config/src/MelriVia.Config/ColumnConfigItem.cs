/*
 * Holds four lists of column names, for contacts, companies, groups and opps, which
 * ColumnConfigManager saves to and loads from JSON.
 */
using System.Collections.Generic;

namespace MelriVia.Config
{
    public class ColumnConfigItem
    {
        public List<string> ContactColumns { get; set; }
        public List<string> CompanyColumns { get; set; }
        public List<string> GroupColumns { get; set; }
        public List<string> OppColumns { get; set; }

        /// <summary>
        /// 初始化配置
        /// </summary>
        public ColumnConfigItem()
        {
            // Starting each list empty means a new item has no null lists, and JSON that omits a
            // list leaves it empty.
            ContactColumns = new List<string>();
            CompanyColumns = new List<string>();
            GroupColumns = new List<string>();
            OppColumns = new List<string>();
        }
    }
}
