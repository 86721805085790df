using System.Collections.Generic;
using DRADEZA;

namespace OBSOpenApiService
{
  /// <summary>
  /// What the service keeps for one panel session (key: the session ID the MFP sent): the
  /// workflows offered to that MFP, the one chosen, and the controls of its index screen.
  /// </summary>
  public class SessionData
  {
    public SessionData()
    {
      Workflows = new List<Workflow>();
      ListOpenApiControls = new List<OpenApiControl>();
      SubListInfos = new Dictionary<string, int>();
      ListAdvancedIndex = new List<string>();
      ListDecimalIndex = new List<string>();
    }

    /// <summary>Address of the MFP that opened the session.</summary>
    public string Address { get; set; }

    /// <summary>The OpenAPI workflows whose MFP list holds the caller's address (one job ticket each).</summary>
    public List<Workflow> Workflows { get; set; }

    /// <summary>The workflow whose index screen is shown (chosen by its job ticket).</summary>
    public Workflow CurrentWf { get; set; }

    /// <summary>The controls of the index screen, as built for the panel.</summary>
    public List<OpenApiControl> ListOpenApiControls { get; set; }

    /// <summary>Control ID of a sub-list level → ID of the list its items come from.</summary>
    public Dictionary<string, int> SubListInfos { get; set; }

    /// <summary>Formatted indexes: "controlId;mask;name;mandatory".</summary>
    public List<string> ListAdvancedIndex { get; set; }

    /// <summary>Decimal indexes: "controlId;name;mandatory".</summary>
    public List<string> ListDecimalIndex { get; set; }
  }
}
