/*
 * Turns a member lookup request into MdxParams. The result has one axis holding a MembersInfo for
 * each parameter bundle, a second, empty axis, and a calculated member named by StopperMemberName
 * whose value is "0".
 */
using EltaNor.DatabaseInterfaces.MemberInfo;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Parameters
{
    internal class ParamsGenerator
    {
        internal MdxParams GetMemberGetParams(MemberGetParams memberGetParams)
        {
            MdxParams mdxParameters = new MdxParams(memberGetParams.Cube);
            AxisParams axisParams = new AxisParams();

            foreach (MemberReadingParamsBundle paramsBundle in memberGetParams.ParmasBundles)
            {
                MembersInfo info = new MembersInfo(paramsBundle.AdditionalParams, paramsBundle.GetEnumerator());
                axisParams.AddMembersInfo(info);
            }
            
            mdxParameters.AddAxisParams(axisParams);
            mdxParameters.AddAxisParams(new AxisParams());
            // The calculated member is added on every call, even when the request has no bundles.
            mdxParameters.CalculatedMembers.Add(new CalculatedMember(memberGetParams.StopperMemberName, "0"));
            return mdxParameters;
        }
    }
}
