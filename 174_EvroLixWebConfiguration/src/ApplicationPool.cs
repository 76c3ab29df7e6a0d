using System;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using System.Collections;

namespace EvroLix.WebConfiguration
{
    /// <summary>
    /// The ApplicationPool class wraps a DirectoryEntry with the path: IIS://localhost/W3SVC/AppPools/oV(siteName).
    /// It provides properties to access an application pool in the IIS, hiding the knowledge from the owner about
    /// how the property is stored (MetaBase or registry).
    /// </summary>
    public sealed class ApplicationPool
    {
        /// <summary>
        /// The entry is supplied by the caller. This class never disposes or replaces it, so the
        /// caller keeps ownership.
        /// </summary>
        private DirectoryEntry m_refDirectoryEntry; // with path: IIS://localhost/W3SVC/AppPools/oV(siteName)

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="directoryEntry">The DirectoryEntry corresponding to the application pool.</param>
        public ApplicationPool(DirectoryEntry directoryEntry)
        {
            m_refDirectoryEntry = directoryEntry;
        }

        #region Recycling

        /// <summary>
        /// Indicates whether the Worker Process recycling is enabled or not.
        /// </summary>
        public bool Recycle_EnableRecylceWorkerProcess
        {
            get
            {
                // Each getter reads the first value and unboxes it as int. A missing value, or one
                // stored as another type, makes the getter throw instead of returning a default.
                int periodicRestartTime = (int)m_refDirectoryEntry.Properties["PeriodicRestartTime"][0];
                // Zero is treated as "recycling off". Any positive interval, e.g. 1740 minutes,
                // counts as enabled.
                return (periodicRestartTime > 0);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Recycle_EnableRecylceWorkerProcess property.
        /// </summary>
        public WSPropertyInfo Recycle_EnableRecylceWorkerProcessInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Recycle_RecylceWorkerProcess");
                // True/false are shown through localized constants, not bool.ToString(), so the
                // displayed word follows the resource language.
                string strValue = (Recycle_EnableRecylceWorkerProcess ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False"));

                // Every Info property pairs a localized label with a display string. The value is
                // always formatted text, never the raw number.
                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the time interval in minutes that must elapse between processes created under the application pool that
        /// is defined in enableRecylceWorkerProcess.
        /// </summary>
        public int Recycle_WorkerProcessMinutes
        {
            get
            {
                int periodicRestartTime = (int)m_refDirectoryEntry.Properties["PeriodicRestartTime"][0];
                return (periodicRestartTime);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Recycle_WorkerProcessMinutes property.
        /// </summary>
        public WSPropertyInfo Recycle_WorkerProcessMinutesInfo
        {
            get
            {
                // The minutes entry uses the same label resource as the enable flag, so both rows
                // show the same description.
                string strDescription = Strings.Singleton.GetStringByID("IIS_Recycle_RecylceWorkerProcess");
                string strValue = Recycle_WorkerProcessMinutes.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }


        /// <summary>
        /// Indicates whether the Worker Process recycling, by the number of requests, is enabled or not.
        /// </summary>
        public bool Recycle_EnableRecylceWorkerProcessNumberOfRequests
        {
            get
            {
                int periodicRestartRequests = (int)m_refDirectoryEntry.Properties["PeriodicRestartRequests"][0];
                // Zero means no request-count limit. Any positive count, e.g. 35000, counts as
                // enabled.
                return (periodicRestartRequests > 0);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Recycle_EnableRecylceWorkerProcessNumberOfRequests property.
        /// </summary>
        public WSPropertyInfo Recycle_EnableRecylceWorkerProcessNumberOfRequestsInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Recycle_WorkerProcessNumberOfRequests");
                string strValue = (Recycle_EnableRecylceWorkerProcessNumberOfRequests ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False"));

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the number of requests to be processed before a worker process is replaced by a new one.
        /// </summary>
        public int Recycle_WorkerProcessNumberOfRequests
        {
            get
            {
                int periodicRestartRequests = (int)m_refDirectoryEntry.Properties["PeriodicRestartRequests"][0];
                return (periodicRestartRequests);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Recycle_WorkerProcessNumberOfRequests property.
        /// </summary>
        public WSPropertyInfo Recycle_WorkerProcessNumberOfRequestsInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Recycle_WorkerProcessNumberOfRequests");
                string strValue = Recycle_WorkerProcessNumberOfRequests.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Indicates whether the Worker Process recycling, by time of day, is enabled or not.
        /// </summary>
        public bool Recycle_EnableRecycleTimes
        {
            get
            {
                PropertyValueCollection periodicRestartSchedules = m_refDirectoryEntry.Properties["PeriodicRestartSchedule"];
                // The schedule is a multi-valued property. It counts as enabled when at least one
                // time is listed, whatever the times are.
                return (periodicRestartSchedules.Count > 0);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Recycle_EnableRecycleTimes property.
        /// </summary>
        public WSPropertyInfo Recycle_EnableRecycleTimesInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Recycle_RecycleTimes");
                string strValue = (Recycle_EnableRecycleTimes ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False"));

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the daily times a worker process recycle is scheduled to occur.
        /// Times are to be specified in a 24-hour format (e.g. "5:00", "18:00").
        /// NOTE: this is multistring property as in EnableRecycleTimes.
        /// </summary>
        public string[] Recycle_RecycleTimes
        {
            get
            {
                PropertyValueCollection periodicRestartSchedules = m_refDirectoryEntry.Properties["PeriodicRestartSchedule"];
                ArrayList list = new ArrayList();
                // Values are converted with Convert.ToString, so non-string entries are still
                // returned as text rather than throwing.
                foreach (object objValue in periodicRestartSchedules)
                {
                    list.Add(Convert.ToString(objValue));
                }

                return (string [])list.ToArray(typeof(string));
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Recycle_RecycleTimes property.
        /// </summary>
        public WSPropertyInfo Recycle_RecycleTimesInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Recycle_RecycleTimes");
                string strValue = "";
                // Each access of Recycle_RecycleTimes rebuilds the array from the directory entry.
                // This getter reads it once for the length check and once for the loop.
                if (Recycle_RecycleTimes.Length > 0)
                {
                    foreach (string strRecycleTime in Recycle_RecycleTimes)
                    {
                        // The times are joined with commas, e.g. {"5:00", "18:00"} becomes
                        // "5:00,18:00,", and the trailing comma is trimmed below.
                        strValue += (strRecycleTime + ",");
                    }

                    // The length guard above is required. On an empty list strValue is "", and
                    // Substring(0, -1) would throw, so no schedule yields an empty string.
                    strValue = strValue.Substring(0, strValue.Length - 1);
                }

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Indicates whether the maximum virtual memory is enabled or not.
        /// This setting is used to monitor the virtual memory usage of the worker process (W3wp.exe) that is running in this
        /// application pool.
        /// </summary>
        public bool Recycle_EnableMaximumVirtualMemory
        {
            get
            {
                int periodicRestartMemory = (int)m_refDirectoryEntry.Properties["PeriodicRestartMemory"][0];
                // Zero means virtual memory is not monitored. A positive kilobyte limit, e.g.
                // 512000, counts as enabled.
                return (periodicRestartMemory > 0);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Recycle_EnableMaximumVirtualMemory property.
        /// </summary>
        public WSPropertyInfo Recycle_EnableMaximumVirtualMemoryInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Recycle_MaximumVirtualMemory");
                string strValue = (Recycle_EnableMaximumVirtualMemory ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False"));

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the maximum allowable virtual memory in kilobytes that a worker process may consume before
        /// a scheduled worker process recycle occurs.
        /// </summary>
        public int Recycle_MaximumVirtualMemoryInKilobytes
        {
            get
            {
                int periodicRestartMemory = (int)m_refDirectoryEntry.Properties["PeriodicRestartMemory"][0];
                return (periodicRestartMemory);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Recycle_MaximumVirtualMemoryInKilobytes property.
        /// </summary>
        public WSPropertyInfo Recycle_MaximumVirtualMemoryInKilobytesInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Recycle_MaximumVirtualMemory");
                string strValue = Recycle_MaximumVirtualMemoryInKilobytes.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Indicates whether the maximum used memory is enabled or not.
        /// This setting is used to monitor the physical memory usage of the worker process (W3wp.exe) that is running in
        /// this application pool.
        /// </summary>
        public bool Recycle_EnableMaximumUsedMemory
        {
            get
            {
                int periodicRestartPrivateMemory = (int)m_refDirectoryEntry.Properties["PeriodicRestartPrivateMemory"][0];
                // Same rule as virtual memory, but it uses the private-memory property. Zero
                // disables the check.
                return (periodicRestartPrivateMemory > 0);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Recycle_EnableMaximumUsedMemory property.
        /// </summary>
        public WSPropertyInfo Recycle_EnableMaximumUsedMemoryInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Recycle_MaximumUsedMemory");
                string strValue = (Recycle_EnableMaximumUsedMemory ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False"));

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }
        
        /// <summary>
        /// Returns the maximum allowable memory in kilobytes that a worker process may consume before
        /// a scheduled worker process recycle occurs.
        /// NOTE: (in IIS) PrivateMemory
        /// </summary>
        public int Recycle_MaximumUsedMemoryInKilobytes
        {
            get
            {
                int periodicRestartPrivateMemory = (int)m_refDirectoryEntry.Properties["PeriodicRestartPrivateMemory"][0];
                return (periodicRestartPrivateMemory);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Recycle_MaximumUsedMemoryInKilobytes property.
        /// </summary>
        public WSPropertyInfo Recycle_MaximumUsedMemoryInKilobytesInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Recycle_MaximumUsedMemory");
                string strValue = Recycle_MaximumUsedMemoryInKilobytes.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        #endregion

        #region Performance

        /// <summary>
        /// Indicates whether the shutdown of worker processes after being idle for a time period is enabled or not.
        /// This setting specifies that IIS should shutdown inactive worker processes to conserve memory resources.
        /// The application pool setting 'Idle Timeout' can be used to specify how long a process may be idle before being
        /// shutdown (NOTE: If Idle Timeout is zero, then EnableIdleTimeout is false).
        /// </summary>
        /// <remarks>
        /// When the worker process is shutdown down due to an idle time-out, a new worker process will be started the
        /// next time a worker process is required to process requests for the application pool.
        /// </remarks>
        public bool Performance_EnableIdleTimeout
        {
            get
            {
                int idleTimeout = (int)m_refDirectoryEntry.Properties["IdleTimeout"][0];
                // Zero disables idle shutdown, so the flag and Performance_IdleTimeoutInMinutes
                // always agree on a zero value.
                return (idleTimeout > 0);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Performance_EnableIdleTimeout property.
        /// </summary>
        public WSPropertyInfo Performance_EnableIdleTimeoutInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Performance_IdleTimeout");
                string strValue = (Performance_EnableIdleTimeout ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False"));

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the time period in minutes that a worker process may be idle before it is shutdown.
        /// Set to zero to disable idle worker process shutdown.
        /// </summary>
        public int Performance_IdleTimeoutInMinutes
        {
            get
            {
                int idleTimeout = (int)m_refDirectoryEntry.Properties["IdleTimeout"][0];
                return (idleTimeout);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Performance_IdleTimeoutInMinutes property.
        /// </summary>
        public WSPropertyInfo Performance_IdleTimeoutInMinutesInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Performance_IdleTimeout");
                string strValue = Performance_IdleTimeoutInMinutes.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Indicates whether the limiting of HTTP queued requests for an application pool is enabled or not.
        /// This setting specifies that IIS should limit the number of HTTP requests which get queued for an application
        /// pool.
        /// Requests are queued in the HTTP Protocol Stack (from HTTP.SYS) for an application pool after the requests have
        /// been received from one of the HTTP listeners but before an appropriate worker process is available to handle
        /// the request. The queue length settings are used in Web Gardening scenario's, in which multiple worker processes
        /// are associated with an application pool that service HTTP requests received for the application pool. In this
        /// scenario, queuing HTTP requests is necessary until a worker process idles and is able to accept queued requests.
        /// By default, a limit is placed on the maximum number of requests that can be queued for a single application pool.
        /// The application pool setting ‘Queue Length’ can be used to modify the queue length limit based on specific
        /// requirements (NOTE: If the Queue Length setting is below 65535, then EnableRequestQueueLimit is true).
        /// </summary>
        /// <remarks>
        /// If the request queue limit is exceeded, any new incoming HTTP requests are rejected. Existing HTTP requests in
        /// the queue will eventually timeout based on the Connection Timeout setting providing an opportunity for the HTTP
        /// requests currently being processed to complete in the meantime.
        /// </remarks>
        public bool Performance_EnableRequestQueueLimit
        {
            get
            {
                // 0 <= AppPoolQueueLength <= 65535, default=1000
                int appPoolQueueLength = (int)m_refDirectoryEntry.Properties["AppPoolQueueLength"][0];
                // 65535 is the top of the allowed range and is treated as "no limit". Any lower
                // value, including the default 1000, reports the limit as enabled.
                return (appPoolQueueLength < 65535);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Performance_EnableRequestQueueLimit property.
        /// </summary>
        public WSPropertyInfo Performance_EnableRequestQueueLimitInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Performance_RequestQueueLimit");
                string strValue = (Performance_EnableRequestQueueLimit ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False"));

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the maximum number of HTTP requests with a single application pool that will be queued by the HTTP
        /// Protocol Stack (HTTP.SYS).
        /// When this limit is exceeded HTTP.SYS will reject additional HTTP requests returning a 503 resource unavailable.
        /// </summary>
        public int Performance_RequestQueueLimit
        {
            get
            {
                // 0 <= AppPoolQueueLength <= 65535, default=1000
                int appPoolQueueLength = (int)m_refDirectoryEntry.Properties["AppPoolQueueLength"][0];
                // The value is returned unchanged, so a queue length of 65535 still shows as a
                // number even though the flag reports no limit.
                return (appPoolQueueLength);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Performance_RequestQueueLimit property.
        /// </summary>
        public WSPropertyInfo Performance_RequestQueueLimitInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Performance_RequestQueueLimit");
                string strValue = Performance_RequestQueueLimit.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Indicates whether the CPU Monitoring is enabled or not
        /// This setting specifies IIS should monitor CPU usage and take detection actions when the CPU usage of the
        /// application pool exceeds the thresholds specified. This may be useful in situations where multiple application
        /// pools are associated with worker processes on a server and the CPU usage for the process(es) associated with
        /// specific application pools needs to be monitored and limited during runtime operation.
        /// </summary>
        public bool Performance_EnableCPUMonitoring
        {
            get
            {
                int cpuLimit = (int)m_refDirectoryEntry.Properties["CPULimit"][0];
                // Zero disables CPU monitoring. Any positive limit enables it, however small.
                return (cpuLimit > 0); // CPU-LIMIT COUNTERS
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Performance_EnableCPUMonitoring property.
        /// </summary>
        public WSPropertyInfo Performance_EnableCPUMonitoringInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Performance_CPUMonitoring");
                string strValue = (Performance_EnableCPUMonitoring ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False"));

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the maximum percentage of CPU usage, allowed for an application pool processes, that once exceeded IIS
        /// will take a configured action over the time period specified in the Refresh CPU usage setting.
        /// </summary>
        public int Performance_MaximumCPUUsagePercentage
        {
            get
            {
                int cpuLimit = (int)m_refDirectoryEntry.Properties["CPULimit"][0]; // CPU-LIMIT COUNTERS
                // The stored limit is in thousandths of a percent, and integer division truncates:
                // 50000 gives 50, 1500 gives 1. Any value below 1000 gives 0 even though
                // Performance_EnableCPUMonitoring reports true.
                return (cpuLimit / 1000); // 1,000ths of a percent
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Performance_MaximumCPUUsagePercentage property.
        /// </summary>
        public WSPropertyInfo Performance_MaximumCPUUsagePercentageInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Performance_MaximumCPUUsagePercentage");
                string strValue = Performance_MaximumCPUUsagePercentage.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the resetting time period in minutes that specifies how long IIS will take to reset the CPU usage
        /// counters associated with an application pool that has exceeded the specified CPU usage and has performed the
        /// desired action.
        /// </summary>
        public int Performance_RefreshCPUUsage
        {
            get
            {
                int cpuResetInterval = (int)m_refDirectoryEntry.Properties["CPUResetInterval"][0]; // CPU-LIMIT COUNTERS
                return (cpuResetInterval);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Performance_RefreshCPUUsage property.
        /// </summary>
        public WSPropertyInfo Performance_RefreshCPUUsageInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Performance_RefreshCPUUsage");
                string strValue = Performance_RefreshCPUUsage.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the actions IIS should take when the application pool CPU usage exceeds the maximum CPU usage
        /// percentage.
        /// When the application pool's overall CPU usage reaches the configured CPU limit, 2 options are available:
        /// - No action (just log an event)
        /// - Shutdown the application pool after the configured number of reset periods
        /// </summary>
        public CPUUsageActionsTypes Performance_CPUUsageActions
        {
            get
            {
			    int cpuAction = (int)m_refDirectoryEntry.Properties["CPUAction"][0]; // CPU-LIMIT COUNTERS
                // Only zero maps to NoAction. Every other stored value, including ones not named
                // elsewhere, is reported as Shutdown.
                if (cpuAction == 0)
			    {
				    return CPUUsageActionsTypes.NoAction;
			    }
			    return CPUUsageActionsTypes.Shutdown;
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Performance_CPUUsageActions property.
        /// </summary>
        public WSPropertyInfo Performance_CPUUsageActionsInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Performance_CPUUsageActions");
                // The initial empty string stays as the displayed value if the action matches
                // neither case.
                string strValue = "";
                switch (Performance_CPUUsageActions)
                {
                    case CPUUsageActionsTypes.NoAction:
                        strValue = Strings.Singleton.GetStringByID("IIS_Performance_CPUUsageActions_NoAction");
                        break;

                    case CPUUsageActionsTypes.Shutdown:
                        strValue = Strings.Singleton.GetStringByID("IIS_Performance_CPUUsageActions_Shutdown");
                        break;
                }

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the maximum amount of worker processes that IIS can start to service requests for the application pool
        /// when web gardening is in use
        /// </summary>
        public int Performance_WebGardenMaximumWorkProcessCount
        {
            get
            {
                // The count is passed through unchanged; a value of 1 means a single worker
                // process.
                int maxProcesses = (int)m_refDirectoryEntry.Properties["MaxProcesses"][0]; // WEB GARDEN
                return (maxProcesses);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Performance_WebGardenMaximumWorkProcessCount property.
        /// </summary>
        public WSPropertyInfo Performance_WebGardenMaximumWorkProcessCountInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Performance_WebGardenMaximumWorkProcessCount");
                string strValue = Performance_WebGardenMaximumWorkProcessCount.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        #endregion

        #region Health

        /// <summary>
        /// Indicates whether the health pinging of the worker process is enabled.
        /// </summary>
        /// <remarks>
        /// Healthy worker processes are defined as those worker processes that regularly send response messages back to
        /// the HTTP Protocol Stack (HTTP.SYS) at a frequency that is shorter than the Time interval (in seconds) for rapid-fail
        /// protection property of the application pool. If the worker process fails to respond to the request within the
        /// configured time limit then the worker process will be considered unhealthy.
        /// </remarks>
        public bool Health_EnableHealthPinging
        {
            get
            {
                // "PingingEnabled", Type="bool", Value="True"
                string propertyValue = Convert.ToString(m_refDirectoryEntry.Properties["PingingEnabled"][0]); 
                // A boxed bool converts to "True" or "False". The case-insensitive compare also
                // accepts "true" as stored text. Anything else, including an empty value, gives
                // false.
                if (string.Compare(propertyValue, "True", true) == 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Health_EnableHealthPinging property.
        /// </summary>
        public WSPropertyInfo Health_EnableHealthPingingInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Health_HealthPinging");
                string strValue = (Health_EnableHealthPinging ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False"));

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the frequency in seconds for health pinging of worker processes associated with the application pool.
        /// Worker processes that do not respond within the configured time will be terminated with access denied responses
        /// returned to any IIS requests currently queued or attempted during the termination cycle.
        /// </summary>
        /// <remarks>Range: 0 - 3600 seconds, or the PingInterval property can be infinite.</remarks>
        public int Health_WorkerProcessPingingFrequencyInSeconds
        {
            get
            {
                // "PingInterval", Type="int", Value="30"
                int pingInterval = (int)m_refDirectoryEntry.Properties["PingInterval"][0]; 
                // The interval is returned as stored, in seconds. It is not converted, and a zero
                // value is not treated specially.
                return (pingInterval);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Health_WorkerProcessPingingFrequencyInSeconds property.
        /// </summary>
        public WSPropertyInfo Health_WorkerProcessPingingFrequencyInSecondsInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Health_HealthPinging");
                string strValue = Health_WorkerProcessPingingFrequencyInSeconds.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }


        /// <summary>
        /// Indicates whether the rapid fail protection is enabled or not.
        /// This setting specifies that IIS will count any worker process crashes over a defined 'Time interval (in minutes)'
        /// period for use by the rapid-fail protection, which will shutdown the worker process and disable the application
        /// pool in the event of too many crashes.
        /// If the worker process stops responding for a time period that exceeds the configured value, the HTTP Protocol
        /// Stack (HTTP.SYS) will increment the crash counter.
        /// If the crash counter exceeds the configured value within the designated time interval, then the application pool
        /// is disabled by shutting down the worker process and requests will be rejected with HTTP response code 503 Service
        /// Unavailable.
        /// </summary>
        public bool Health_EnableRapidFailProtection
        {
            get
            {
                // This is read as text and compared the same way as PingingEnabled, so the
                // property may be stored either as a bool or as a string.
                string propertyValue = Convert.ToString(m_refDirectoryEntry.Properties["RapidFailProtection"][0]); // RAPID-FAIL PROTECTION
                if (string.Compare(propertyValue, "True", true) == 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Health_EnableRapidFailProtection property.
        /// </summary>
        public WSPropertyInfo Health_EnableRapidFailProtectionInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Health_RapidFailProtection");
                string strValue = (Health_EnableRapidFailProtection ? Strings.Singleton.GetStringByID("Const_True") : Strings.Singleton.GetStringByID("Const_False"));

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the maximum number of crashes that can occur in the rapid fail protection counter over a period of time
        /// defined in the Time interval (in minutes) property, that defines the maximum number of worker process failures
        /// that are allowed before IIS shuts down (disables) the application pool.
        /// </summary>
        public int Health_RapidFailProtectionCount
        {
            get
            {
                int rapidFailProtectionMaxCrashes = (int)m_refDirectoryEntry.Properties["RapidFailProtectionMaxCrashes"][0]; // RAPID-FAIL PROTECTION
                return (rapidFailProtectionMaxCrashes);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Health_RapidFailProtectionCount property.
        /// </summary>
        public WSPropertyInfo Health_RapidFailProtectionCountInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Health_RapidFailProtection_Failures");
                string strValue = Health_RapidFailProtectionCount.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the time period, in minutes, during which the rapid fail protection counters are maintained as part of
        /// the rapid fail protection feature.
        /// If the Maximum failures property is exceeded within this time period, the Rapid Fail Protection feature
        /// disables the application pool.
        /// </summary>
        public int Health_RapidFailProtectionTime
        {
            get
            {
                int rapidFailProtectionInterval = (int)m_refDirectoryEntry.Properties["RapidFailProtectionInterval"][0];
                return (rapidFailProtectionInterval);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Health_RapidFailProtectionTime property.
        /// </summary>
        public WSPropertyInfo Health_RapidFailProtectionTimeInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Health_RapidFailProtection_TimePeriod");
                string strValue = Health_RapidFailProtectionTime.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the worker process startup time limit in seconds, that is the maximum time that IIS will wait for a
        /// worker process to startup.
        /// If the started worker process is unresponsive during the startup period then it will be automatically terminated
        /// during the start up phase. Valid range for this value is 0 - 3600 seconds.
        /// </summary>
        public int Health_WorkerProcessStartupTimeLimitInSeconds
        {
            get
            {
                int startupTimeLimit = (int)m_refDirectoryEntry.Properties["StartupTimeLimit"][0];
                return (startupTimeLimit);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Health_WorkerProcessStartupTimeLimitInSeconds property.
        /// </summary>
        public WSPropertyInfo Health_WorkerProcessStartupTimeLimitInSecondsInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Health_WorkerProcessStartupTimeLimitInSeconds");
                string strValue = Health_WorkerProcessStartupTimeLimitInSeconds.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the worker process shutdown time limit, in seconds, that is the maximum amount of time that IIS will
        /// wait for the worker process to shutdown in a graceful manner.
        /// If the process fails to shutdown within the time specified in the configuration file, the process will be terminated.
        /// Valid range for this value is 0 - 3600 seconds.
        /// </summary>
        public int Health_WorkerProcessShutdownTimeLimitInSeconds
        {
            get
            {
                int shutdownTimeLimit = (int)m_refDirectoryEntry.Properties["ShutdownTimeLimit"][0];
                return (shutdownTimeLimit);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Health_WorkerProcessShutdownTimeLimitInSeconds property.
        /// </summary>
        public WSPropertyInfo Health_WorkerProcessShutdownTimeLimitInSecondsInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Health_WorkerProcessShutdownTimeLimitInSeconds");
                string strValue = Health_WorkerProcessShutdownTimeLimitInSeconds.ToString();

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        #endregion

        #region Identity

        /// <summary>
        /// Returns the identity of the application pool.
        /// These setting is used to specify the application pool identity used for both the WWW service and the application
        /// pool process.
        /// </summary>
        public ApplicationPoolIdentityTypes Identity_ApplicationPoolIdentity
        {
            get
            {
                int identityType = (int)m_refDirectoryEntry.Properties["AppPoolIdentityType"][0];
                // The integer is cast to the enum without a range check. An undefined identity
                // value is returned as is, and the Info switch then leaves the display text empty.
                return (ApplicationPoolIdentityTypes)identityType;
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Identity_ApplicationPoolIdentity property.
        /// </summary>
        public WSPropertyInfo Identity_ApplicationPoolIdentityInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Identity_ApplicationPoolIdentity");
                string strValue = "";
                // Only the four named identity types produce text. Any other value leaves strValue
                // as "".
                switch (Identity_ApplicationPoolIdentity)
                {
                    case ApplicationPoolIdentityTypes.LocalSystem:
                        strValue = Strings.Singleton.GetStringByID("IIS_Identity_ApplicationPoolIdentity_LocalSystem");
                        break;

                    case ApplicationPoolIdentityTypes.LocalService:
                        strValue = Strings.Singleton.GetStringByID("IIS_Identity_ApplicationPoolIdentity_LocalService");
                        break;

                    case ApplicationPoolIdentityTypes.NetworkService:
                        strValue = Strings.Singleton.GetStringByID("IIS_Identity_ApplicationPoolIdentity_NetworkService");
                        break;

                    case ApplicationPoolIdentityTypes.Configurable:
                        strValue = Strings.Singleton.GetStringByID("IIS_Identity_ApplicationPoolIdentity_Configurable");
                        break;
                }

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the username for the account that will perform work for the application pool, if the identity is Configurable.
        /// These setting is used to specify the application pool identity used for both the WWW service and the application
        /// pool process.
        /// </summary>
        public string Identity_ApplicationPoolIdentityUserName
        {
            get
            {
                // This is a direct cast rather than Convert.ToString, so a non-string stored value
                // makes the getter throw.
                string wamUserName = (string)m_refDirectoryEntry.Properties["WAMUserName"][0];
                return (wamUserName);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Identity_ApplicationPoolIdentityUserName property.
        /// </summary>
        public WSPropertyInfo Identity_ApplicationPoolIdentityUserNameInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Identity_ApplicationPoolIdentity_UserName");
                // The user name is shown whatever the identity type, even when it is not
                // Configurable.
                string strValue = Identity_ApplicationPoolIdentityUserName;

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        /// <summary>
        /// Returns the password for worker process accounts.
        /// These setting is used to specify the application pool identity used for both the WWW service and the application
        /// pool process.
        /// </summary>
        public string Identity_ApplicationPoolIdentityPassword
        {
            get
            {
                string wamUserPass = (string)m_refDirectoryEntry.Properties["WAMUserPass"][0];
                return (wamUserPass);
            }
        }

        /// <summary>
        /// Returns the description, in WSPropertyInfo-format, of the Identity_ApplicationPoolIdentityPassword property.
        /// </summary>
        public WSPropertyInfo Identity_ApplicationPoolIdentityPasswordInfo
        {
            get
            {
                string strDescription = Strings.Singleton.GetStringByID("IIS_Identity_ApplicationPoolIdentity_UserPassword");
                string strValue = (string.IsNullOrEmpty(Identity_ApplicationPoolIdentityPassword) ? "" : "********");

                return new WSPropertyInfo(strDescription, strValue, WSPropertyInfoValueType.Info, null);
            }
        }

        #endregion
    }
}
