/*
 * Public entry point that turns member-get parameters into an MDX query string. A builder matching
 * the database descriptor is created per call, a director from the factory drives it, and the
 * caller's parameters are first converted into the director's form. The factory and parameter
 * generator are created once per instance and reused across calls.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator
{
    #region Using Statements

    using EltaNor.DatabaseInterfaces.MdxGenerator.Directors;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Parameters;
    using EltaNor.DatabaseInterfaces.MemberInfo;

    #endregion

    public class MDXGenerator
    {
        #region Variables

        private readonly DirectorsFactoryCommon _directorFactory;
        private readonly ParamsGenerator _paramsGenerator;

        #endregion

        #region Constructors

        public MDXGenerator()
        {
            _directorFactory = new DirectorsFactoryCommon();
            _paramsGenerator = new ParamsGenerator();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the query and returns only the command text.
        /// </summary>
        public string BuildMemberGetMDX(DatabaseDescriptor dbDescriptor, MemberGetParams memberGetParams)
        {
            IMdxBuilder builder = MdxBuilderFactory.CreateBuilder(dbDescriptor);
            IDirector director = _directorFactory.GetMemberGetParamsDirector();
            MdxParams mdxParams = _paramsGenerator.GetMemberGetParams(memberGetParams);
            MdxCommand command = director.BuildMdx(builder, mdxParams);
            return command.Command;
        }

        #endregion
    }
}
