using System;
using System.ServiceProcess;

namespace AlnoLix.Log.Service
{
    /// <summary>
    /// Windows service hosting the log director.
    /// </summary>
    public class LogService : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// The installer registers this same name as a literal, so the two must be changed
        /// together.
        /// </summary>
        public const string LogServiceName="DorverenRepositoryLogService";
        public const string LogServiceNameDebug="DorverenRepositoryLogService_Debug";
        public const string LogServiceDisplayName="Dorveren10 ION BI Repository Log Service";
        public const string LogServiceDescription="Logs based on preconfigured parameters, then writes the data to a log for Dorveren10 ION Business Intelligence";
        public const string Cap_LogServerStartFailed="failed to start";
        /// <summary>
        /// Built once in the constructor, so every OnStart and OnStop in this process acts on this
        /// one instance.
        /// </summary>
        private Director m_refDirector;

        private System.ServiceProcess.ServiceController	m_ServiceController;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// constructor
        /// </summary>
        public LogService()
        {
            // If the Director constructor throws, Main fails before ServiceBase.Run is reached and
            // no service is dispatched.
            InitializeComponent();
            // instantiate the director first
            m_refDirector=new Director();
        }

        /// <summary>
        /// Main
        /// </summary>
        static void Main()
        {
            System.ServiceProcess.ServiceBase[] ServicesToRun;
        
            ServicesToRun = new System.ServiceProcess.ServiceBase[] { new LogService() };

            // Blocks until the service control manager has stopped every service in the array.
            System.ServiceProcess.ServiceBase.Run(ServicesToRun);
        }

        /// <summary>
        /// Initialize Components I.C.
        /// </summary>
        private void InitializeComponent()
        {
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
            this.CanStop = true;
            this.CanPauseAndContinue = true;
            base.ServiceName = LogServiceName;
            this.m_ServiceController = new System.ServiceProcess.ServiceController();
            // 
            // m_ServiceController
            // 
            try
            {
                this.m_ServiceController.ServiceName = LogServiceName;
            }
            catch (NotImplementedException)
            {
                // Mono's ServiceController has no service control manager to bind the name to.
            }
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
                        m_ServiceController=null;
                    }
                }
            }
            finally
            {
                base.Dispose( disposing );
            }
        }

        /// <summary>
        /// OnStart event handler
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            // An exception from Start is passed on, so the service does not report as
            // started when the director did not start, and the error is logged.
            m_refDirector.Start();
        }
        /// <summary>
        /// OnStop event handler
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                // Exceptions are discarded here too, so the service always reaches the stopped
                // state.
                m_refDirector.Stop();
            }
            catch(System.Exception)
            {
            }
        }
        /// <summary>
        /// Pausing is accepted but leaves the director running.
        /// </summary>
        protected override void OnPause()
        {
        }
        
    }
}
