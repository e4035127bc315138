/*
 * Holds two decode settings with defaults: AllowRemoveGA starts false and UseClickMode starts at
 * 1. Both are plain get/set properties with no checks.
 */
using System.Web;
using MySQLPackage;
using MySql.Data.MySqlClient;
using FennoRix.Util;
using FennoRix.Entity;

namespace FennoRix.Operation
{
    public class DecodeOption
    {
        private bool boolRemoveGA = false;
        public bool AllowRemoveGA
        {
            get
            {
                return boolRemoveGA;
            }
            set
            {
                boolRemoveGA = value;
            }
        }
        private int useClickMode = 1;
        public int UseClickMode
        {
            get
            {
                return useClickMode;
            }
            set
            {
                useClickMode = value;
            }
        }
    }
}
