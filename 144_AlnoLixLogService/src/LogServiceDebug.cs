/*
 * Defines a second service class named DorverenRepositoryLogService_Debug, which answers control
 * requests without driving a Director as LogService does. It holds a ServiceController bound to
 * that name and releases it, along with the designer container, on disposal.
 */
using System;
using System.ServiceProcess;

namespace AlnoLix.Log.Service
{
    class LogServiceDebug : System.ServiceProcess.ServiceBase
    {
        // required designer variable.
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set to the same name as ServiceName; unlike in LogService, the assignment has no
        /// NotImplementedException catch, so a throw there fails construction.
        /// </summary>
        private System.ServiceProcess.ServiceController	m_ServiceController;

        /// <summary>
        /// constructor
        /// </summary>
        public LogServiceDebug()
        {
            InitializeComponent();
            return;
        }
        /// <summary>
        /// Initialize components I.C.
        /// </summary>
        private void InitializeComponent()
        {
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
            this.CanStop = true;
            base.ServiceName = "DorverenRepositoryLogService_Debug";
            this.m_ServiceController = new System.ServiceProcess.ServiceController();
            // 
            // m_ServiceController
            // 
            this.m_ServiceController.ServiceName = "DorverenRepositoryLogService_Debug";
        }

        /// <summary>
        /// Clean up any resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            try
            {
                if( disposing )
                {
                    if(components != null)
                    {
                        components.Dispose();
                    }
                    if(m_ServiceController!=null)
                    {
                        m_ServiceController.Dispose();
                        // Nulling the field lets a repeated Dispose call skip the controller
                        // rather than dispose it twice.
                        m_ServiceController=null;
                    }
                }
            }
            finally
            {
                // The finally block runs base disposal even if disposing the container or
                // controller throws.
                base.Dispose( disposing );
            }
        }

        /// <summary>
        /// OnStart event handler
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart( string[] args )
        {
            try
            {
                int nDelay=10;
                nDelay++;
                return;
            }
            catch(System.Exception)
            {
            }
        }
        /// <summary>
        /// OnStop event handler
        /// </summary>
        protected override void OnStop()
        {
            int nDelay=10;
            nDelay++;
            return;
        }
        /// <summary>
        /// Pause event handler
        /// </summary>
        protected override void OnPause()
        {
            return;
        }
        /// <summary>
        /// CanShutdown and CanPauseAndContinue, set in InitializeComponent, make the service
        /// control manager send these requests, which return without action.
        /// </summary>
        protected override void OnShutdown()
        {
            return;
        }
        protected override void OnContinue()
        {
            return;
        }
    }
}
