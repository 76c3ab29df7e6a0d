/*
 * Declares a disposable store for cube model definitions keyed by model name, plus the model kinds
 * it can report.
 */
using System;

namespace Ixritra.PM.Olap
{
  public interface ICubeDefStorage : IDisposable
  {
	
	void Write(CubeDefModelData modelDefinition);
	
	CubeDefModelData Read(string modelName);
	
	ModelType GetModelType(string modelName);
	
	void DeleteCubeDefinition(string modelName, bool doSilently);
  }

  public enum ModelType
  {
	Unknown,
	MpcAS,
	StrategyManagement,
	Planning,
	Analytical, FinancialConsolidation, Perform, Metaphor, MetaphorReporting, Bpa,
	eForecasting, Dimensional, MPCModel, DirectFromModel, Alea,
	/// <summary>
	/// These aliases share the values of StrategyManagement and Bpa.
	/// </summary>
	StrategyManager = StrategyManagement, BPA = Bpa
  }
}
