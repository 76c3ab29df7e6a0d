/*
 * Concrete job results. UnknownResult is the state every Job starts in. Each FailureResult
 * constructor passes Result.Failure, plus an optional exception, message or format arguments, to
 * the JobResult base.
 */
using System;

namespace ZalneZa.Common.ConsoleTools
{
	internal class UnknownResult : JobResult
	{
		public UnknownResult() : base( Result.Unknown ) { }
		public UnknownResult( string message ) : base( Result.Unknown, message ) { }
	}
    
    public class FailureResult : JobResult
    {
    	public static readonly int Value = 1;
    
    	public FailureResult() : base(Result.Failure) {}
    	public FailureResult( string message ) : base( Result.Failure, message ) { }
    	public FailureResult( string fmt, params object[] args ) : base( Result.Failure, fmt, args ) { }
    	public FailureResult( Exception e ) : base( Result.Failure, e ) { }
    	public FailureResult( Exception e, string message ) : base( Result.Failure, e, message ) { }
    	public FailureResult( Exception e, string fmt, params object[] args ) : base( Result.Failure, e, fmt, args ) { }
    }
}
