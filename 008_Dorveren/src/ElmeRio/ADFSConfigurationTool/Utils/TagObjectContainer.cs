/*
 * Holds a string key and an arbitrary data object in two settable properties; the constructor only
 * assigns them and shows any exception in the exception dialog.
 */
using System;

namespace Dorveren.ElmeRio.ADFSConfigurationTool.Utils
{
    public class TagObjectContainer
    {
        public TagObjectContainer(string tagKey, object tagData)
        {
            try
            {
                TagKey = tagKey;
                TagData = tagData;
            }
            catch (Exception excp)
            {
                DorverenException.ShowDorverenException(excp);
            }
        }

        public string TagKey { get; set; }
        public object TagData { get; set; }
    }
}
