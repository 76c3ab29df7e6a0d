/*
 * Offers a read-only view of one recorded state of a ReportingPOVLayout. Every getter calls
 * OnAccess before reading RawData. Values are read with the properties of
 * ObjectDescriptors.ReportingPOVLayout, the same slots the live object uses. No property has a
 * setter, so history values cannot be changed through this type, and linked objects are exposed
 * only as raw IDs.
 */
using ZalneZa.Service.Common;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.View;
using System.ComponentModel.DataAnnotations;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingPOVLayoutHistory : HistoryBase {
    
        /// <summary>
        /// The parent passed here is the live object whose history this entry describes, handed on
        /// to HistoryBase.
        /// </summary>
        internal ReportingPOVLayoutHistory(DataObjectBase parent) : base(parent) {
        }
    
    
        	/// <summary>
        	/// Gets the value of Name.
        	/// </summary>
        	public string Name {
        		get {
        			// OnAccess runs before each read, so the RawData used by the getters is
        			// reached only through it.
        			OnAccess();
        			return RawData.GetValue<string>(ObjectDescriptors.ReportingPOVLayout.Properties.Name);
        		}
        	
        	}
        	/// <summary>
        	/// Gets the value of Description.
        	/// </summary>
        	public string Description {
        		get {
        			OnAccess();
        			return RawData.GetValue<string>(ObjectDescriptors.ReportingPOVLayout.Properties.Description);
        		}
        	
        	}
        	/// <summary>
        	/// Gets the value of IDReporting.
        	/// </summary>
        	public ZalneZa.Common.ObjectId IDReporting {
        		get {
        			OnAccess();
        			// Only the raw IDReporting is exposed; unlike the live object, no Reporting
        			// object is resolved from it.
        			return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingPOVLayout.Properties.IDReporting);
        		}
        	
    	    }
        	/// <summary>
        	/// Gets the value of Stream.
        	/// </summary>
        	public byte[] Stream {
        		get {
        			OnAccess();
        			// Returns the stored byte array as GetValue yields it, with no validation on
        			// the history side.
        			return RawData.GetValue<byte[]>(ObjectDescriptors.ReportingPOVLayout.Properties.Stream);
        		}
        	
        	}
    }
}
