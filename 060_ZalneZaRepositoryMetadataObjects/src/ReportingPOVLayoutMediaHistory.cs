/*
 * Offers a read-only view of one recorded state of a ReportingPOVLayoutMedia. Each getter calls
 * OnAccess before reading RawData with the ObjectDescriptors.ReportingPOVLayoutMedia properties.
 * Only the two raw link IDs are exposed, with no lookup of the linked objects and no empty check.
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
    public class ReportingPOVLayoutMediaHistory : HistoryBase {
    
        /// <summary>
        /// The parent is the live media row, handed on to HistoryBase.
        /// </summary>
        internal ReportingPOVLayoutMediaHistory(DataObjectBase parent) : base(parent) {
        }
    
    
        	/// <summary>
        	/// Gets the value of IDProjectSharedMedia.
        	/// </summary>
        	public ZalneZa.Common.ObjectId IDProjectSharedMedia {
        		get {
        			OnAccess();
        			// Returns the stored ID as it is, possibly null or empty; the live row's
        			// object property would throw in that case.
        			return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingPOVLayoutMedia.Properties.IDProjectSharedMedia);
        		}
        	
    	    }
        	/// <summary>
        	/// Gets the value of IDReportingPOVLayout.
        	/// </summary>
        	public ZalneZa.Common.ObjectId IDReportingPOVLayout {
        		get {
        			OnAccess();
        			// The layout link is exposed under its column-style name, whereas the live row
        			// calls it ReportingPOVLayoutID.
        			return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingPOVLayoutMedia.Properties.IDReportingPOVLayout);
        		}
        	
    	    }
    }
}
