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


        }
    }
}
