/*
 * Models report criteria whose concrete subclass is chosen by an XML Type attribute. Load reads
 * that attribute, builds the matching subclass, and then reads the shared CaseSensitive element
 * and the subclass fields through LoadInternal. Save writes the same data inside a Criterion
 * element. Evaluation needs Init first: it gets an executor for the criterion's type from a
 * caller-supplied factory, and Comply hands work to that executor.
 */
using System;

using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Reports
{
	public abstract class ReportCriterion
	{
		/// <summary>
		/// Stays null until Init runs, and also when the factory returns null.
		/// </summary>
		ReportCriterionExecutor executor;

		protected abstract ReportCriterionType Type { get; }

		protected ReportCriterion()
		{
		}

		public void Init(Func<ReportCriterionType, ReportCriterionExecutor> executorFactory)
		{
			executor = executorFactory(Type);
		}

		/// <summary>
		/// Returns false when there is no executor. Otherwise the executor gets this criterion and
		/// the argument and returns the result.
		/// </summary>
		public bool Comply(object arg)
		{
			if (executor == null)
			{
				return false;
			}

			return executor(this, arg);
		}

		public bool CaseSensitive { get; set; }

		internal static ReportCriterion Load(XmlLoader loader)
		{
			ReportCriterion criterion = null;

			ReportCriterionType type;
			loader.ReadAttribute<ReportCriterionType>("Type", out type);

			switch (type)
			{
				case ReportCriterionType.Variable:
					criterion = new ReportVariableExistenceCriterion();
					break;
				case ReportCriterionType.VariableValue:
					criterion = new ReportVariableValueCriterion();
					break;
				// An unrecognized Type yields null, so callers of Load must handle a null
				// criterion.
				default:
					return null;
			}

			loader.ReadElement<bool>("CaseSensitive", value => criterion.CaseSensitive = value);
			criterion.LoadInternal(loader);

			return criterion;
		}

		protected abstract void LoadInternal(XmlLoader loader);

		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement<ReportCriterionType>("Criterion", "Type", Type);
			builder.AddElement("CaseSensitive", CaseSensitive);
			SaveInternal(builder);
			builder.EndElement();
		}

		protected abstract void SaveInternal(XmlBuilder builder);
	}

	public class ReportVariableExistenceCriterion : ReportCriterion
	{
		public string VariableUniqueName { get; set; }

		protected override ReportCriterionType Type { get { return ReportCriterionType.Variable; } }

		protected override void LoadInternal(XmlLoader loader)
		{
			loader.ReadElement<string>("VariableUniqueName", value => VariableUniqueName = value);
		}

		protected override void SaveInternal(XmlBuilder builder)
		{
			builder.AddElement("VariableUniqueName", VariableUniqueName);
		}
	}

	/// <summary>
	/// Inherits VariableUniqueName, so its load and save call the base version first and then
	/// handle VariableValue.
	/// </summary>
	public class ReportVariableValueCriterion : ReportVariableExistenceCriterion
	{
		public string VariableValue { get; set; }

		protected override ReportCriterionType Type { get { return ReportCriterionType.VariableValue; } }

		protected override void LoadInternal(XmlLoader loader)
		{
			base.LoadInternal(loader);
			loader.ReadElement<string>("VariableValue", value => VariableValue = value);
		}

		protected override void SaveInternal(XmlBuilder builder)
		{
			base.SaveInternal(builder);
			builder.AddElement("VariableValue", VariableValue);
		}
	}
}
