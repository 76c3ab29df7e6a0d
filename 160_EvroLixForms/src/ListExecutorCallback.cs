/*
 * Forwards list calculations to the Calculations object held in the given callbacks; for client
 * lists it first swaps certain sorting type values for others and puts the original back
 * afterwards.
 */
using System;
using System.Collections.Generic;

namespace EvroLix.Forms
{
	public class ListExecutorCallback : QuaneRa.Executor.IListExecutorCallback
	{
		private Application.ManagedCallbacks callbacks;
		public ListExecutorCallback(Application.ManagedCallbacks _callbacks)
		{
			callbacks = _callbacks;
		}

		#region IListExecutorCallback Members
		public EltaNor.DatabaseObjectModel.IMemberDataReader CalculateClientList(QuaneRa.Executor.ListObjectModel.ListModel listModel, QuaneRa.Executor.CalculationParameters parameters, EltaNor.Common.IContextObject context)
		{
			var model = listModel as QuaneRa.Executor.ListObjectModel.ClientListModel;
			// Anything that is not a client list model yields null rather than being forwarded.
			if (null == model)
				return null;

			EltaNor.DatabaseObjectModel.IMemberDataReader result;
			//For some reason, user params are not resolved in sorting type, so we change it if necessary.
			QuaneRa.Executor.ListObjectModel.TypedString back = (QuaneRa.Executor.ListObjectModel.TypedString)model.Sorting.Type.Value;
			bool changed = false;
			try
			{
				// Remapping applies only when the type's kind is Value: "3" becomes "2" and "5"
				// becomes "4"; other values pass through unchanged.
				if (back.Type == QuaneRa.Executor.ListObjectModel.ValueType.Value)
				{
					if (back.Value == "3")
					{
						changed = true;
						model.Sorting.Type = new QuaneRa.Executor.ListObjectModel.TypedString("2");
					}
					else if (back.Value == "5")
					{
						changed = true;
						model.Sorting.Type = new QuaneRa.Executor.ListObjectModel.TypedString("4");
					}
				}
				result = callbacks.Calculations.CalculateClientList(model, parameters, context);
			}
			finally
			{
				// The finally block restores the original sorting type even if the calculation
				// throws, so the caller's model is left as it was.
				if (changed)
					model.Sorting.Type = back;
			}
			return result;
		}



		public EltaNor.DatabaseObjectModel.IMemberDataReader CalculateRelationalList(QuaneRa.Executor.ListObjectModel.ListModel listModel, QuaneRa.Executor.CalculationParameters parameters, EltaNor.Common.IContextObject context)
		{
			return callbacks.Calculations.CalculateRelationalList(listModel, parameters, context);
		}
		#endregion
	}
}
