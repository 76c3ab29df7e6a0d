/*
 * Tracks whether dependent data must be redrawn: each controller keeps a counter that SetNewState
 * bumps, and a dependent controller registers its sources and remembers the last StateID seen from
 * each. NeedsRefresh then reports whether any source has changed since the previous read.
 */
using System.Collections;

namespace QuateTo.Tools.GUI
{
    public class TabRefreshController
    {
        public TabRefreshController()
        {

        }

        public void AddSourceTab(TabRefreshController TabRefreshController)
        {
            m_alstSourceTabs.Add(TabRefreshController);
            // The two lists stay aligned by index, and the remembered ID starts at 0, so a source
            // already past state 0 triggers a refresh on the first read.
            m_alstCurrentSourceTabsID.Add(0L);
        }

        public void SetNewState()
        {
            m_lngStateCounter ++;
        }

        public long StateID
        {
            get
            {
                return m_lngStateCounter;
            }
        }

        public bool NeedsRefresh
        {
            get
            {
                bool blResult = false;

                for (int i = 0; i < m_alstSourceTabs.Count; i++)
                {
                    if ((long)m_alstCurrentSourceTabsID[i] != 
                        ((TabRefreshController)m_alstSourceTabs[i]).StateID)
                    {
                        // Reading consumes the change: a source going from 0 to 1 yields true once
                        // and stores 1, so the next read is false; the loop continues after a
                        // mismatch so every source is updated in one read.
                        m_alstCurrentSourceTabsID[i] = 
                            ((TabRefreshController)m_alstSourceTabs[i]).StateID;
                        blResult = true;
                    }
                }

                return blResult;
            }
        }

        private ArrayList m_alstSourceTabs = new ArrayList();
        private ArrayList m_alstCurrentSourceTabsID = new ArrayList();
        private long m_lngStateCounter;

    }
}
