using System.ServiceProcess;
using OPI;
using DRADEZA;

namespace OBSOpenApiService
{
  static class Program
  {
    /// <summary>
    /// Point d'entrée principal de l'application : le service qui répond aux panneaux des MFP.
    /// </summary>
    static void Main()
    {
      Utility.InitLog();

      ServiceBase[] ServicesToRun;
      ServicesToRun = new ServiceBase[]
      {
        new OBSOpenApiService()
      };
      ServiceBase.Run(ServicesToRun);
    }
  }
}
