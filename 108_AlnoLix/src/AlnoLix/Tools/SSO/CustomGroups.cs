using System;
using System.Collections;

namespace AlnoLix.Tools.SSO
{
    /// <summary>
    ///     ArrayList of CustomGroup objects
    /// </summary>
    [Serializable]
    public class CustomGroups : ArrayListCollectionBase
    {
        /// <summary>
		/// Default constructor
        /// </summary>
        public CustomGroups()
        {
        }

        #region Additional
        /// <summary>
        ///     Adds custom group to the list
        /// </summary>
        /// <param name="custgroup">CustomGroup object</param>
        public void Add(CustomGroup custgroup)
        {
            // Duplicates are allowed; no check is made.
            m_refArrayList.Add(custgroup);
        }


        /// <summary>
        ///     Removes custom group from list
        /// </summary>
        /// <param name="custgroup">CustomGroup object</param>
        public void Remove(CustomGroup custgroup)
        {
            // Removes only the first matching entry; an entry not in the list is ignored.
            m_refArrayList.Remove(custgroup);
        }


        /// <summary>
        ///     Converts list of names into string[]
        /// </summary>
        public string[] NamesToStringArray()
        {
            // The array length matches the count, so every slot is filled in list order.
            string[] names = new string[m_refArrayList.Count];
            CustomGroup cust = null;
            int i = 0;
            foreach (object obj in m_refArrayList)
            {
                // Throws InvalidCastException if a non-CustomGroup item ever got into the
                // underlying list.
                cust = (CustomGroup)obj;
                names[i++] = cust.Name;
            }
            return names;
        }

        #endregion
        /// <summary>
        ///     Gets CustomGroup object from list
        /// </summary>
        public new CustomGroup this[int index]
        {
            // Index outside 0..Count-1 throws ArgumentOutOfRangeException.
            get { return (CustomGroup)m_refArrayList[index]; }
        }
    }
}
