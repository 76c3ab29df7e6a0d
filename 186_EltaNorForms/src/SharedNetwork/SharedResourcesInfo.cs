using System;

namespace SharedNetwork
{
    /// <summary>
    /// One share returned by NetShareEnum, shown with a readable type name.
    /// </summary>
    public class SharedResourcesInfo
    {
        private string netName;
        private int type;
        private string comment;

        public SharedResourcesInfo(string name, int type, string comment)
        {
            netName = name;
            this.type = type;
            this.comment = comment;
        }

        public string SharedName
        {
            get
            {
                return netName;
            }
        }

        public string Comment
        {
            get
            {
                return comment;
            }
        }

        public string Type
        {
            get
            {
                // Compares the whole type value, so a type that carries extra flag bits on top of
                // these values falls to Invalid.
                switch (type)
                {
                    case 0:
                        return EltaNor.Forms.Resources.Strings.UIOpenSave_SharedItems_Disk;
                    case 1:
                        return EltaNor.Forms.Resources.Strings.UIOpenSave_SharedItems_Print;
                    case 2:
                        return EltaNor.Forms.Resources.Strings.UIOpenSave_SharedItems_CharDevice;
                    case 3:
                        return EltaNor.Forms.Resources.Strings.UIOpenSave_SharedItems_IPC;
                    default:
                        return EltaNor.Forms.Resources.Strings.UIOpenSave_SharedItems_Invalid;
                }
            }
        }
    }
}
