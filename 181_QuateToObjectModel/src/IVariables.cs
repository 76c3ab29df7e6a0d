using QuateTo.Tools.Xml;
using System.Collections.Generic;

using AlnoLix.ObjectModel;
using EltaNor.Common;
namespace QuateTo.ObjectModel
{
    /// <summary>
    /// Defines a collection of internal variables. This collection contains all internal variables that shall exist in a specific repository. 
    /// </summary>
    public interface IVariables: INamedRepositoryObjects<IVariable,VariableEventArgs>
    {
       /// <summary>
       /// Adds the internal variable to this collection.
       /// </summary>
       /// <param name="name">Specifies the name of the internal variable to be added.</param>
       /// <param name="value">Specifies the default value of the internal variable to be added.</param>
       /// <returns>Returns a reference to the added internal variable.</returns>
       IVariable Add(string name, string value);

       /// <summary>
       /// Adds the internal variable to this collection.
       /// </summary>
       /// <param name="name">Specifies the name of the internal variable to be added.</param>
       /// <param name="description">Specifies the description of the internal variable to be added.</param>
       /// <param name="value">Specifies the default value of the internal variable to be added.</param>
       /// <returns>Returns a reference to the added internal variable.</returns>
       IVariable Add(string name, string description, string value);

       /// <summary>
       /// Pastes internal variable(s) from the given XML string to this collection.
       /// </summary>
       /// <param name="xmlLoader">An XML string that contains one or more internal variables.</param>
       /// <param name="coManager">An instance of the ContextObjectManager that is to be used to reclaim context objects meant by the internal variables correctly.</param>
       /// <returns>Returns a reference to the added Internal variables.</returns>
       IList<IVariable> Paste(XmlLoader xmlLoader, ContextObjectIDManager coManager, bool createNew);

       /// <summary>
       /// Builds a XML string out of all internal variables that are contained in this collection.
       /// </summary>
       void Copy(XmlBuilder xmlBuilder);

       /// <summary>
       /// Returns a value indicating wheter some of the internal variables is based on the system user variable set.
       /// </summary>
       bool ContainsUserVariable
       {
          // Read-only; this interface gives callers no way to set it.
          get;
       }
    }
}
