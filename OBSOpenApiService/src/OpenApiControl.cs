using System;
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;

namespace OBSOpenApiService
{
  /// <summary>
  /// One control of a workflow's index screen as the service remembers it between panel requests,
  /// so that each validation can build the screen again (with the lists' sub-levels).
  /// </summary>
  public class OpenApiControl
  {
    /// <summary>A text, number or list control.</summary>
    public OpenApiControl(InputControlType typeControl, bool hiddenControl, int couterControl, string idControl,
                          int idDb, string nameControl, string message, int minLength, int maxLength,
                          string valueControl, int numIcon, string listButtonName, List<OpenApiControl> subListControl,
                          bool includeSublists, bool fixedDepthList, EditType editType)
    {
      TypeControl = typeControl;
      HiddenControl = hiddenControl;
      CouterControl = couterControl;
      IdControl = idControl;
      IdDb = idDb;
      NameControl = nameControl;
      Message = message;
      MinLength = minLength;
      MaxLength = maxLength;
      ValueControl = valueControl;
      NumIcon = numIcon;
      ListButtonName = listButtonName;
      SubListControl = subListControl;
      IncludeSublists = includeSublists;
      FixedDepthList = fixedDepthList;
      EditType = editType;
    }

    /// <summary>A date control, with the date it shows.</summary>
    public OpenApiControl(InputControlType typeControl, int couterControl, string idControl, int idDb,
                          string nameControl, EditType editType, string message, int numIcon,
                          int day, int month, int year)
    {
      TypeControl = typeControl;
      CouterControl = couterControl;
      IdControl = idControl;
      IdDb = idDb;
      NameControl = nameControl;
      EditType = editType;
      Message = message;
      NumIcon = numIcon;
      Day = day;
      Month = month;
      Year = year;
      ValueControl = new DateTime(year, month, day).ToString("dd/MM/yyyy");
      ListButtonName = string.Empty;
    }

    public InputControlType TypeControl { get; set; }
    public bool HiddenControl { get; set; }
    /// <summary>Position of the control on the screen.</summary>
    public int CouterControl { get; set; }
    public string IdControl { get; set; }
    /// <summary>ID of the list (lists DB) a list control takes its items from.</summary>
    public int IdDb { get; set; }
    public string NameControl { get; set; }
    public string Message { get; set; }
    public int MinLength { get; set; }
    public int MaxLength { get; set; }
    public string ValueControl { get; set; }
    public int NumIcon { get; set; }
    public string ListButtonName { get; set; }
    /// <summary>The sub-list levels shown under a list control (null for other controls).</summary>
    public List<OpenApiControl> SubListControl { get; set; }
    /// <summary>Selecting an item adds the item's sub-list as a further control.</summary>
    public bool IncludeSublists { get; set; }
    /// <summary>The list's levels are fixed by the workflow (SubListIndex indexes).</summary>
    public bool FixedDepthList { get; set; }
    public EditType EditType { get; set; }
    public int Day { get; set; }
    public int Month { get; set; }
    public int Year { get; set; }
  }
}
