/*
 * Holds one setting, a doujin path, in a serializable class.
 */
using System;

namespace Touhou_Doujin_Reader.Model.Domain
{
    [Serializable()]
    public class ConfigData
    {
        public String DoujinPath
        {
            get;
            set;
        }
    }
}
