using System;
using EltaNor.ObjectModel;

namespace EltaNor.Panes
{
	#region interface IPaneObjectAccessor

	/// <summary>
	/// Accessor to hold <see cref="PaneObject{TDocument,TCommand}"/>
	///	as well registered <typeparamref name="TCommand"/>
	///	in accessed <see cref="QuaneRaControls.TreeNodeExt"/>
	/// </summary>
	/// <typeparam name="TCommand"></typeparam>
	public interface IPaneObjectAccessor<TCommand>
		where TCommand : struct
	{
		/// <summary>
		/// Plain Enum, so each pane can use its own object type enum.
		/// </summary>
		Enum Type { get; }

		/// <summary>
		/// The document type must match the same TCommand as the accessor.
		/// </summary>
		TPaneObject PaneObject<TPaneObject, TDocument>()
			where TPaneObject : PaneObject<TDocument, TCommand>
			where TDocument : PaneDocument<TCommand>;

		/// <summary>
		/// Restricted to reference types.
		/// </summary>
		TInnerObject InnerObject<TInnerObject>()
			where TInnerObject : class;
	}

	#endregion
}
