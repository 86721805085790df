using System.ServiceProcess;
using OPI;
using DRADEZA;

namespace ObsWELDERIAService
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        static void Main()
        {
            Utility.InitLog(); 
            

            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new ServiceOBS() 
			};
            ServiceBase.Run(ServicesToRun);
            // Run returns once the service is stopped. The queue connections MSMQsender opened keep
            // threads of their own alive, so the process is ended once its host has returned.
            new System.Threading.Thread(() => { System.Threading.Thread.Sleep(1000); System.Environment.Exit(0); }) { IsBackground = true }.Start();

        }
    }
}
