/*
 * Describes a request to read members of one hierarchy in a cube, as a list of reading-parameter
 * bundles. IsEmpty and IsSingleValueRead summarise those bundles. StopperMemberName builds a fixed
 * member name under the hierarchy, which ParamsGenerator adds as a calculated member.
 */
using System.Collections.Generic;

namespace EltaNor.DatabaseInterfaces.MemberInfo
{
    public class MemberGetParams
    {        
        private readonly string _cube;
        private readonly string _hierarchy;

        /// <summary>
        /// ParmasBundles returns this live list, so bundles can be added through it as well as
        /// through AddMemberReadingParamsBundle.
        /// </summary>
        private List<MemberReadingParamsBundle> _parmasBundles;

        public MemberGetParams(string cube, string hierarchy)
        {
            _cube = cube;
            _hierarchy = hierarchy;
            _parmasBundles = new List<MemberReadingParamsBundle>(1);
        }

        public string Cube
        {
            get { return _cube; }
        }

        public string Hierarchy
        {
            get { return _hierarchy; }
        }

        public string StopperMemberName
        {
            // Example: hierarchy "[Time]" gives "[Time].[TORVODEX_STOP_MEMBER]".
            get { return _hierarchy + ".[TORVODEX_STOP_MEMBER]"; }
        }

        /// <summary>
        /// True when there are no bundles or when every bundle reports empty; a single non-empty
        /// bundle makes it false.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (_parmasBundles.Count == 0)
                {
                    return true;
                }

                foreach (MemberReadingParamsBundle paramsBundle in _parmasBundles)
                {
                    if (!paramsBundle.IsEmpty)
                    {
                        return false;
                    }
                }
                
                return true;
            }
        }

        public bool IsSingleValueRead
        {
            get
            {
                // Needs exactly one bundle: two bundles that each read one value still give false.
                // With exactly one bundle, the answer comes from that bundle.
                if (_parmasBundles.Count != 1)
                {
                    return false;
                }
                return _parmasBundles[0].IsSingleValueRead;
            }
        }

        public IList<MemberReadingParamsBundle> ParmasBundles
        {
            get { return _parmasBundles; }
        }

        public void AddMemberReadingParamsBundle(MemberReadingParamsBundle paramsBundle)
        {
            _parmasBundles.Add(paramsBundle);
        }
    }
}
