/*
 * Runs as a Windows service that hosts a ScanServer for device panel requests and builds scan job
 * screens from workflow files. When a session begins, it loads the .wf workflows whose first
 * plugin is an OpenAPI one and whose checked device aliases resolve to the caller's IP. It keeps
 * them in a SessionData stored in _sessions under the SDK session ID. Job tickets list those
 * workflows, the panel screen request picks CurrentWf by ticket index, and the custom setting
 * request turns each workflow index into an SDK input control, mirrored as an OpenApiControl in
 * the session. Every later input update, list page request and validation reads that mirrored
 * state back, so these handlers depend on that order and on the session entry existing. A timer
 * forces a garbage collection every two seconds while the service runs.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.ScanSettings;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens;
using OPI;
using DRADEZA;
using System.Linq;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using System.IO;
using System.Timers;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace OBSOpenApiService
{
  /// <summary>
  /// Holds the state that every SDK handler shares: the session map, a counter for de-duplicating
  /// generated list control ids, and the list-editability flag read from preferences. None of these
  /// fields is scoped to a single session except the map entries themselves.
  /// </summary>
  public class OBSOpenApiService : ServiceBase
  {
    #region deleg
    /// <summary>
    /// A System.Timers.Timer (System.Threading is not imported, so the name resolves there). It is
    /// created stopped in the constructor, started in OnStart and stopped in OnStop, and its only
    /// work is calling FreeMemory.
    /// </summary>
    private Timer timer;
    #endregion

    #region Variables
    /// <summary>
    /// Per-session state keyed by the SDK session ID. An entry is added only in
    /// gServer_SessionBegin, and only when at least one workflow matches the device;
    /// gServer_SessionEnd removes it. Every other handler indexes this map directly, so a request
    /// for a session that was refused or already ended throws, and that handler's catch logs the
    /// error.
    /// </summary>
    private Dictionary<string, SessionData> _sessions;
    /// <summary>
    /// Suffix counter used when a generated list control id already exists in the session: the id
    /// becomes id + "-" + counter and the counter then grows by one.
    /// gServer_CustomSettingScreenItemsRequest sets it to 1 and any session end resets it to 0, so
    /// all sessions share it.
    /// </summary>
    private int _cptIdList;
    /// <summary>
    /// Parsed from the IsNotListEditable preference each time a list index is built. When false,
    /// list indexes become DynamicSelectionControl and search values must match a list item name.
    /// When true, StringSelectionControl is used and typed search text is kept as is. A failed
    /// parse leaves the previous value, which then carries over to later sessions.
    /// </summary>
    private bool _isEditable;
    /// <summary>
    /// Page size for list paging: no response carries more than this many selections, and a result
    /// with fewer items than this is reported as ended.
    /// </summary>
    private const int MaxNumber = 100;
    #endregion

    #region Constructor
    /// <summary>
    /// Loads preferences and culture, creates the session map and wires the timer. Any exception is
    /// only logged, so the instance is still created with whatever fields were set before the
    /// failure, and later members catch and log what that causes.
    /// </summary>
    public OBSOpenApiService()
    {
      try
      {
        LogFileManager.Info("Begin constructeur OBSOpenApiService", GetType(), null);
        InitializeComponent();
        OBSPreferences.init();
        LogFileManager.Info("Preference file: " + OBSConst.PREFENRENCE_FILE, GetType(), null);

        // Reads CURRENT_CULTURE through PreferencesManager, so it comes after the preference
        // initialization above. It changes only the constructing thread's culture.
        GetConfig();

        // Created empty here and filled only by gServer_SessionBegin.
        _sessions = new Dictionary<string, SessionData>();

        // Interval is 2000 ms and AutoReset keeps its default of true. The timer stays stopped
        // until OnStart, and the Elapsed handler is attached after Stop so nothing fires before
        // wiring.
        timer = new Timer();
        timer.Interval = 2000;
        timer.Stop();
        timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        LogFileManager.Info("End constructeur OBSOpenApiService", GetType(), null);
      }
      catch (Exception err)
      {
        LogFileManager.Error("PRB constructeur service", GetType(), err);
      }
    }
    #endregion

    #region BaseClass

    /// <summary>
    /// Order matters: the GC timer starts, then the listener is configured and started, then one
    /// collection runs immediately. Exceptions are logged and not rethrown, so the service still
    /// reports as started even if listening failed.
    /// </summary>
    protected override void OnStart(string[] args)
    {
      try
      {
        LogFileManager.Info("service démarré", GetType(), null);
        LogFileManager.Info("@IP :" + Utils.getLocalIP(), GetType(), null);
        timer.Start();
        BeginListening();
        FreeMemory();
      }
      catch (Exception err)
      {
        LogFileManager.Error("PRB démarrage service", GetType(), err);
      }
    }

    /// <summary>
    /// Initializes I18n with the CURRENT_CULTURE preference, FR-FR as the other culture argument,
    /// the i18n file, the product name and the IsZalriRoPro flag. It then sets the current thread
    /// culture to the language I18n settled on. Other threads keep their own culture, which matters
    /// for culture-sensitive parsing such as DateTime.Parse in gServer_InputControlValidate.
    /// </summary>
    private void GetConfig()
    {
      try
      {
        I18n.Init(PreferencesManager.GetValueOfAttribute("CURRENT_CULTURE"), "FR-FR", OBSConst.I18N_FILE, OBSConst.PRODUCT_NAME, OBSConst.IsZalriRoPro);
        // The false argument makes CultureInfo ignore user overrides of the regional settings, so
        // parsing follows the culture's standard formats.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(I18n.ApplicationLang, false);
      }
      catch (Exception err)
      {
        LogFileManager.Error("", GetType(), err);
      }
    }

    /// <summary>
    /// Stops only the GC timer. The ScanServer exists only as a local inside BeginListening, so
    /// nothing here stops or releases it.
    /// </summary>
    protected override void OnStop()
    {
      try
      {
        LogFileManager.Info("service arrété", GetType(), null);
        timer.Stop();
      }
      catch (Exception err)
      {
        LogFileManager.Error("", GetType(), err);
      }
    }
    #endregion

    #region Timer
    /// <summary>
    /// Stopping the timer around the collection keeps elapsed events from piling up.
    /// System.Timers.Timer with AutoReset raises Elapsed on pool threads, even while an earlier
    /// handler is still running.
    /// </summary>
    private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
      try
      {
        timer.Stop();
        FreeMemory();
        timer.Start();
      }
      catch (Exception err)
      {
        LogFileManager.Error("", GetType(), err);
      }
    }

    #endregion

    #region FreeMemory
    /// <summary>
    /// Forces a full blocking garbage collection. It is called once at start and then on every
    /// timer tick. A failure is logged and otherwise ignored.
    /// </summary>
    private void FreeMemory()
    {
      try
      {
        GC.Collect();
      }
      catch (Exception err)
      {
        LogFileManager.Error("", GetType(), err);
      }
    }
    #endregion

    #region BeginListening
    /// <summary>
    /// Builds and configures a ScanServer, then attaches every handler before StartService so they
    /// are in place when the first request is served. After this method returns, no field refers to
    /// the server.
    /// </summary>
    private void BeginListening()
    {
      try
      {
        ScanServer gServer = new ScanServer();

        // SDK-wide settings are set before the server starts: logging goes to the product log
        // folder at DEBUG level, and the server receive, keep-alive and client request timeouts
        // are all set to 30000.
        KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Log.OutputDirectory = OBSConst.LOG_FOLDER;
        KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Log.LogLevel = KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKLogLevel.DEBUG;
        KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Server.ReceiveTimeout = 30000;
        KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Server.KeepAliveTimeout = 30000;
        KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade.SDKServicePointManager.Client.RequestTimeout = 30000;
        try
        {
          // Port resolution: a stored OPEN_API_PORT is parsed. A missing one is first written as
          // 50002 and then read back and parsed. GetValueOfAttribute is called once for the test
          // and again for the value.
          if (PreferencesManager.GetValueOfAttribute("OPEN_API_PORT") != null)
            gServer.Port = int.Parse(PreferencesManager.GetValueOfAttribute("OPEN_API_PORT"));
          else
          {
            PreferencesManager.SetAttributeValue("OPEN_API_PORT", "50002");
            gServer.Port = int.Parse(PreferencesManager.GetValueOfAttribute("OPEN_API_PORT"));

          }
        }
        catch (Exception e)
        {
          // Any failure above, for example a stored value such as "abc" that int.Parse rejects,
          // resets both the server port and the stored preference to 50002. The next start
          // therefore reads a valid value.
          gServer.Port = 50002;
          PreferencesManager.SetAttributeValue("OPEN_API_PORT", "50002");

          LogFileManager.Error("Impossible de lire la valeur, veuillez mettre un numéro de port OPENAPI valide, Port 50002 remis", typeof(OBSOpenApiService), e);
        }
        LogFileManager.Info("Port d'écoute OpenApi :" + gServer.Port, GetType(), null);

        // bool.Parse accepts only "true" or "false" in any letter case, with surrounding
        // whitespace allowed. A missing key throws (bool.Parse of null raises
        // ArgumentNullException), and so does any other text; both fall back to false with a
        // warning.
        bool IsSSLEnabled;
        try
        {
          IsSSLEnabled = bool.Parse(PreferencesManager.GetValueOfAttribute("SSL_MFP"));
        }
        catch (Exception ex)
        {
          LogFileManager.Warn("SSL_MFPkey not exists in PreferenceFile", GetType(), ex);
          IsSSLEnabled = false;

        }
        LogFileManager.Info("SSL configuration = " + IsSSLEnabled.ToString(), GetType(), null);
        gServer.Ssl = IsSSLEnabled;

        // The certificate path is used exactly as stored under SSL_MFP_CERTIFICATE_FILE, with no
        // check that the file exists. The path is only read when SSL is on.
        if (IsSSLEnabled)
        {
          string CertificateFile = PreferencesManager.GetValueOfAttribute("SSL_MFP_CERTIFICATE_FILE");
          gServer.CertificateFilePath = CertificateFile;
          LogFileManager.Info("Certificate file used : " + CertificateFile, GetType(), null);
        }
        // Dependency between handlers: SessionBegin creates the session entry that the others
        // index. JobTicketScreenItems lists workflows by index, and PanelScreen turns the chosen
        // index into CurrentWf. CustomSettingScreenItems builds the controls and rules that
        // InputControlValidate, the two list requests and the two Validate handlers read.
        // SessionEnd removes the entry.
        gServer.SessionBegin += new SessionBeginEventHandler(gServer_SessionBegin);
        gServer.ApplicationAuthenticate += new ApplicationAuthenticateEventHandler(gServer_ApplicationAuthenticate);
        gServer.ImageTransferSettingRequest += new ImageTransferSettingRequestEventHandler(gServer_ImageTransferSettingRequest);
        gServer.InitialPanelScreenRequest += new InitialPanelScreenRequestEventHandler(gServer_InitialPanelScreenRequest);
        gServer.JobTicketScreenItemsRequest += new JobTicketScreenItemsRequestEventHandler(gServer_JobTicketScreenItemsRequest);
        gServer.PanelScreenRequest += new PanelScreenRequestEventHandler(gServer_PanelScreenRequest);
        gServer.CustomSettingScreenItemsRequest +=
        new CustomSettingScreenItemsRequestEventHandler(gServer_CustomSettingScreenItemsRequest);
        gServer.InputControlValidate += new InputControlValidateEventHandler(gServer_InputControlValidate);
        gServer.SearchSelectionListItemsRequest += new SearchSelectionListItemsRequestEventHandler(gServer_SearchSelectionListItemsRequest);
        gServer.SelectionListItemsRequest += new SelectionListItemsRequestEventHandler(gServer_SelectionListItemsRequest);
        gServer.CustomSettingValidate += new CustomSettingValidateEventArgsEventHandler(gServer_CustomSettingValidate);
        gServer.PanelScreenValidate += new PanelScreenValidateEventHandler(gServer_PanelScreenValidate);
        gServer.SessionEnd += new SessionEndEventHandler(gServer_SessionEnd);

        try
        {
          // A failure here is logged and not rethrown, so the service keeps running without a
          // listener. BeginListening still logs its end.
          gServer.StartService();
          LogFileManager.Info("gserver started", GetType(), null);
        }
        catch (Exception e)
        {
          LogFileManager.Error(" Unable to start Listening on port 50002", GetType(), e);
        }

        LogFileManager.Info("End BeginListening", GetType(), null);
      }
      catch (Exception err)
      {
        LogFileManager.Error("", GetType(), err);
      }
    }
    #endregion

    #region gServer Event

    /// <summary>
    /// Drops the session entry if present, reading the session ID through a cast of the report to
    /// ScanDevReport. The shared _cptIdList is reset to 0 even when other sessions are still open.
    /// </summary>
    private void gServer_SessionEnd(object sender, SessionEndEventArgs e)
    {
      try
      {
        // The ContainsKey test lets an end for an unknown or refused session pass without error.
        // Dictionary.Remove on its own would not throw on a missing key either.
        if (_sessions.ContainsKey(((ScanDevReport)e.Report).SessionID))
        {
          _sessions.Remove(((ScanDevReport)e.Report).SessionID);
        }
        _cptIdList = 0;
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
      }
    }

    /// <summary>
    /// Rebuilds the whole custom setting screen whenever the device reports an input change. For
    /// every control stored in the session, it adds a new SDK control to the response, seeded with
    /// the value the device sent. For list controls, it also updates the sublist chain,
    /// SubListInfos and the hidden VALUELIST control that carries the chosen path. controlId is the
    /// control whose input triggered the request. The list cases compare it with their own id and
    /// their sublist ids to decide what to reset.
    /// </summary>
    private void gServer_InputControlValidate(object sender, InputControlValidateEventArgs e)
    {
      try
      {
        // Result starts true and no branch sets it false. Parse failures and unreadable lists are
        // only logged, and the affected control may be missing from the response.
        e.Response.Result = true;

        string controlId = e.Request.ControlID;
        e.Response.DisplayControlID = controlId;
        LogFileManager.Info("SessionID : " + e.Request.SessionID, GetType(), null);

        // Walks the session's controls in the order gServer_CustomSettingScreenItemsRequest stored
        // them. The list cases replace or extend ctrl.SubListControl but never change this outer
        // list, so the foreach stays valid. Each case has its own try, so a failure in one control
        // only affects that control and the ones it would have added.
        foreach (OpenApiControl ctrl in _sessions[e.Request.SessionID].ListOpenApiControls)
        {

          InputControlType type = ctrl.TypeControl;
          switch (type)
          {
            case InputControlType.String:
              try
              {
                StringControl strControl;
                // Hidden string controls are rebuilt from their stored value only. These are the
                // WorkflowName carrier and the VALUELIST holder of a fixed-depth list. Visible
                // ones keep their name, edit type, message, length limits and icon.
                if (ctrl.HiddenControl)
                {
                  strControl =
                    NewHiddenStringControl(ctrl.CouterControl, ctrl.IdControl, ctrl.ValueControl);
                }
                else
                {
                  strControl = NewStringControl(ctrl.CouterControl, ctrl.IdControl, ctrl.NameControl,
                                                ctrl.EditType, ctrl.Message, ctrl.MinLength, ctrl.MaxLength,
                                                ctrl.ValueControl, ctrl.NumIcon);
                }
                // The device's current value replaces the stored default. For the VALUELIST
                // holder, the list case further down overwrites this text with the recomputed
                // path.
                strControl.Text = e.Request.InputControlValues[ctrl.IdControl].Value;
                e.Response.InputControls.Add(strControl);
              }
              catch (Exception bex)
              {
                LogFileManager.Error("Error in InputControlType.String", GetType(), bex);
              }
              break;

            // The stored ValueControl, "0" for numeric indexes, gives the initial value, which the
            // device value then replaces. Non-numeric text makes int.Parse throw FormatException,
            // and the catch logs it.
            case InputControlType.Numeric:
              try
              {
                NumericControl nControl = NewNumericControl(ctrl.CouterControl, ctrl.IdControl, ctrl.NameControl,
                                                            ctrl.EditType, ctrl.Message, int.Parse(ctrl.ValueControl),
                                                            ctrl.MaxLength, ctrl.NumIcon);
                nControl.Value = int.Parse(e.Request.InputControlValues[ctrl.IdControl].Value);
                e.Response.InputControls.Add(nControl);
              }
              catch (Exception bex)
              {
                LogFileManager.Error("Error in InputControlType.Numeric", GetType(), bex);
              }
              break;

            case InputControlType.DateAndTime:
              try
              {
                // The device value is parsed with the current thread culture, and only day, month
                // and year are kept. The rebuilt control gets those, not the defaults stored when
                // the screen was first built.
                DateTime selectedDate = DateTime.Parse(e.Request.InputControlValues[ctrl.IdControl].Value);
                int day = selectedDate.Day;
                int month = selectedDate.Month;
                int year = selectedDate.Year;

                DateAndTimeControl dateControl = NewDateAndTimeControl(ctrl.CouterControl, ctrl.IdControl, ctrl.NameControl,
                                                                       ctrl.EditType, ctrl.Message, day, month, year,
                                                                       ctrl.NumIcon);
                e.Response.InputControls.Add(dateControl);
              }
              catch (Exception bex)
              {
                LogFileManager.Error("Error in InputControlType.DateAndTime", GetType(), bex);
              }
              break;

            // Editable lists (_isEditable true). Values are item names compared by NAME.
            // parentListValues gathers the non-empty chosen names of the top control and each
            // sublist, joined with OBSConst.VALUE_SEPARATOR, and ends in the hidden VALUELIST
            // control.
            case InputControlType.StringSelection:
              {
              string parentListValues = string.Empty;
              try
              {
                // Variable-depth lists: sublist controls are discovered one level at a time while
                // the user picks items with IncludeSublists on. They are kept in
                // ctrl.SubListControl across requests.
                if (ctrl.FixedDepthList == false)
                {
                  // A change on the top control discards every discovered sublist, so the chain is
                  // rebuilt from the new selection only.
                  if (ctrl.IdControl == controlId)
                  {
                    ctrl.SubListControl.Clear();
                  }
                  // there is a corner bug where ControlName will load all index values on page 2. This code will remove this from the list of subc ctrl
                  int j = 0;
                  bool done = false;
                  List<OpenApiControl> Clist = new List<OpenApiControl>();
                  // Keeps the sublists up to and including the one that triggered this request and
                  // drops those after it. If no sublist triggered it, all are kept. Example:
                  // sublists [L1, L2, L3] with controlId equal to L2's id leave [L1, L2], and L2's
                  // child is then rediscovered below.
                  while (j < ctrl.SubListControl.Count && ctrl.SubListControl.Count > 0)
                  {
                    if (!done)
                    {
                      if (ctrl.SubListControl[j].IdControl == controlId)
                      {
                        Clist.Add(ctrl.SubListControl[j]);
                        done = true;

                      }
                      else
                      {
                        Clist.Add(ctrl.SubListControl[j]);
                      }
                    }
                    j = j + 1;
                  }
                  // Clist is only empty when there were no sublists, so this test leaves an empty
                  // chain untouched.
                  if (Clist.Count > 0)
                  {
                    ctrl.SubListControl = Clist;
                  }
                  StringSelectionControl stringSelectionControl = NewStringSelectionControl(ctrl.CouterControl,
                                                                                            ctrl.IdControl,
                                                                                            ctrl.NameControl,
                                                                                            ctrl.EditType, ctrl.Message,
                                                                                            ctrl.ListButtonName,
                                                                                            ctrl.MaxLength, ctrl.ValueControl,
                                                                                            ctrl.NumIcon);
                  // If the list cannot be read, the error is logged and the control is still
                  // returned, with no selections.
                  List<DBITEM> listItems = new List<DBITEM>();
                  try
                  {
                    listItems = LISTDB.GetItemsOfList(ctrl.IdDb);
                    foreach (DBITEM item in listItems)
                    {
                      stringSelectionControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                    }
                  }
                  catch (Exception ex)
                  {
                    LogFileManager.Error("Liste inacessible", typeof(OBSOpenApiService), ex);
                  }
                  e.Response.InputControls.Add(stringSelectionControl);
                  stringSelectionControl.Text = e.Request.InputControlValues[ctrl.IdControl].Value;
                  // An empty top value leaves parentListValues empty. Any sublist value appended
                  // later then starts after a leading separator.
                  if (e.Request.InputControlValues[ctrl.IdControl].Value != "")
                  {
                    parentListValues = e.Request.InputControlValues[ctrl.IdControl].Value;
                  }
                  // Set when the triggering control is one of this list's sublists, not the top
                  // control.
                  System.Boolean subCtrlisEqual = false;
                  foreach (OpenApiControl subCtrl in ctrl.SubListControl)
                  {
                    if (subCtrl.IdControl == controlId) { subCtrlisEqual = true; }

                  }



                  // When this list or one of its sublists triggered the request, sublists are
                  // re-emitted and, with IncludeSublists, the next child list is discovered.
                  // Otherwise the known sublists are only re-emitted with the device's values.
                  if (ctrl.IdControl == controlId || subCtrlisEqual)
                  {
                    if (ctrl.SubListControl.Count > 0)
                    {
                      foreach (OpenApiControl openApiControl in ctrl.SubListControl)
                      {
                        StringSelectionControl subListControl = NewStringSelectionControl(openApiControl.CouterControl,
                                                                                          openApiControl.IdControl,
                                                                                          openApiControl.NameControl,
                                                                                          openApiControl.EditType,
                                                                                          openApiControl.Message,
                                                                                          openApiControl.ListButtonName,
                                                                                          openApiControl.MaxLength, openApiControl.ValueControl,
                                                                                          openApiControl.NumIcon);
                        // listItems is replaced on each pass, so after the loop it holds the last
                        // sublist's items. The IncludeSublists step below searches that list.
                        listItems = LISTDB.GetItemsOfList(openApiControl.IdDb);
                        try
                        {
                          foreach (DBITEM item in listItems)
                          {
                            subListControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                          }
                        }
                        catch (Exception ex)
                        {
                          LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                        }
                        subListControl.Text = e.Request.InputControlValues[openApiControl.IdControl].Value;
                        e.Response.InputControls.Add(subListControl);
                        if (e.Request.InputControlValues[openApiControl.IdControl].Value != "")
                        {
                          parentListValues = parentListValues + OBSConst.VALUE_SEPARATOR +
                                             e.Request.InputControlValues[openApiControl.IdControl].Value;
                        }
                      }
                    }
                    // At this point listItems is the triggering control's own list. That is the
                    // top list when the top triggered (its sublists were cleared, so the loop did
                    // not run), or the last sublist, which the trimming above made the triggering
                    // one.
                    if (ctrl.IncludeSublists)
                    {
                      string selectedItem = e.Request.InputControlValues[controlId].Value;
                      // The selection is matched by displayed NAME. No match leaves the chain as
                      // is. Two items with the same name make SingleOrDefault throw; the case's
                      // catch logs it, and the controls already added stay in the response.
                      DBITEM itemSelected = listItems.SingleOrDefault(element => element.NAME == selectedItem);
                      if (itemSelected != null)
                      {
                        // The child list of the selected item is found through GetIdSubList and
                        // GetListById. A null list leaves the chain unchanged.
                        DBLIST listById = LISTDB.GetListById(LISTDB.GetIdSubList(itemSelected.ID));
                        if (listById != null)
                        {
                          List<DBITEM> listSubListItems = LISTDB.GetItemsOfList(listById.ID);
                          try
                          {
                            // An empty child list adds no control, so the chain stops at the
                            // selected item.
                            if (listSubListItems.Count > 0)
                            {
                              // The id is IDLIST plus the list id. If any control in the session
                              // already uses it, the shared counter is appended. Example: IDLIST +
                              // "12" already present with _cptIdList at 3 gives IDLIST + "12-3",
                              // and the counter becomes 4. gServer_SelectionListItemsRequest later
                              // strips the "-3" to find list 12.
                              string idControlForSubList = OBSConst.IDLIST + listById.ID;
                              if (ControlIdExists(idControlForSubList, e.Request.SessionID))
                              {
                                idControlForSubList = idControlForSubList + "-" + _cptIdList;
                                _cptIdList++;
                              }
                              // The new sublist starts empty and takes the parent's edit type,
                              // message, length and button text.
                              StringSelectionControl subListIndex = NewStringSelectionControl(0, idControlForSubList,
                                                                                              listById.NAME,
                                                                                              ctrl.EditType,
                                                                                              ctrl.Message,
                                                                                              ctrl.ListButtonName,
                                                                                              ctrl.MaxLength, "",
                                                                                              ctrl.NumIcon);
                              foreach (DBITEM item in listSubListItems)
                              {
                                subListIndex.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                              }
                              e.Response.InputControls.Add(subListIndex);
                              // Recorded in the session so that later requests re-emit it and
                              // ControlIdExists sees its id. It carries the parent's
                              // IncludeSublists value, so picking in it can discover the next
                              // level.
                              ctrl.SubListControl.Add(new OpenApiControl(InputControlType.StringSelection,
                                                                         false, ctrl.CouterControl,
                                                                         idControlForSubList, listById.ID,
                                                                         listById.NAME,
                                                                         ctrl.Message, ctrl.MinLength,
                                                                         ctrl.MaxLength, "", ctrl.NumIcon, ctrl.ListButtonName, null,
                                                                         ctrl.IncludeSublists, false, ctrl.EditType));
                            }
                          }
                          catch (Exception ex)
                          {
                            LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                          }
                        }
                      }
                    }
                  }
                  else
                  {
                    // Another control triggered the request. Each known sublist is re-emitted with
                    // the device's value, and non-empty values are appended to the path.
                    foreach (OpenApiControl openApiControl in ctrl.SubListControl)
                    {
                      StringSelectionControl subListControl = NewStringSelectionControl(openApiControl.CouterControl,
                                                                                        openApiControl.IdControl,
                                                                                        openApiControl.NameControl,
                                                                                        openApiControl.EditType,
                                                                                        openApiControl.Message,
                                                                                        openApiControl.ListButtonName,
                                                                                        openApiControl.MaxLength, openApiControl.ValueControl,
                                                                                        openApiControl.NumIcon);
                      listItems = LISTDB.GetItemsOfList(openApiControl.IdDb);
                      try
                      {
                        foreach (DBITEM item in listItems)
                        {
                          subListControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                        }
                      }
                      catch (Exception ex)
                      {
                        LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                      }

                      e.Response.InputControls.Add(subListControl);
                      subListControl.Text = e.Request.InputControlValues[openApiControl.IdControl].Value;
                      if (subListControl.Text != "")
                      {
                        parentListValues = parentListValues + OBSConst.VALUE_SEPARATOR + subListControl.Text;
                      }
                    }
                  }
                  // The hidden control id is VALUELIST plus the top list id, and its text is the
                  // joined path. Example: top "A" and sublist "B" give "A" + VALUE_SEPARATOR +
                  // "B"; an empty sublist adds nothing.
                  StringControl hiddenListItemValue = NewHiddenStringControl(0,OBSConst.VALUELIST + ctrl.IdDb,
                                                                             parentListValues);
                  e.Response.InputControls.Add(hiddenListItemValue);
                }
                else
                {
                  // Fixed-depth lists: the level controls (id + "Level" + n) were all created up
                  // front by gServer_CustomSettingScreenItemsRequest. Here their list ids are
                  // recomputed from the current selections and stored in SubListInfos for the list
                  // item requests. Levels after a changed one are emptied and locked.
                  StringSelectionControl FixedDepthList = NewStringSelectionControl(ctrl.CouterControl,
                                                                                          ctrl.IdControl,
                                                                                          ctrl.NameControl,
                                                                                          ctrl.EditType, ctrl.Message,
                                                                                          ctrl.ListButtonName,
                                                                                          ctrl.MaxLength, ctrl.ValueControl,
                                                                                          ctrl.NumIcon);

                  // This list read is not inside the try, so a failure here goes straight to the
                  // case's catch.
                  List<DBITEM> listItems = LISTDB.GetItemsOfList(ctrl.IdDb);
                  try
                  {
                    foreach (DBITEM item in listItems)
                    {
                      FixedDepthList.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                    }
                  }
                  catch (Exception ex)
                  {
                    LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                  }

                  // The name the user chose in the top control drives the whole chain below.
                  FixedDepthList.Text = e.Request.InputControlValues[ctrl.IdControl].Value;
                  e.Response.InputControls.Add(FixedDepthList);
                  string selectedItem = FixedDepthList.Text;

                  // Levels are re-emitted with the device values. The loop below reads and
                  // rewrites them through the response's InputControls.
                  foreach (OpenApiControl subCtrl in ctrl.SubListControl)
                  {
                    StringSelectionControl SubListControl = NewStringSelectionControl(subCtrl.CouterControl,
                                                                                              subCtrl.IdControl,
                                                                                              subCtrl.NameControl,
                                                                                              subCtrl.EditType,
                                                                                              subCtrl.Message,
                                                                                              subCtrl.ListButtonName,
                                                                                              subCtrl.MaxLength,
                                                                                              subCtrl.ValueControl,
                                                                                              subCtrl.NumIcon);
                    e.Response.InputControls.Add(SubListControl);
                    SubListControl.Text = e.Request.InputControlValues[subCtrl.IdControl].Value;
                  }


                  

                  // subListId tracks the list that the next level draws from. It stays 0 when the
                  // top value matches no item.
                  int subListId = 0;



                  // Stores the first level's list under that level's control id.
                  // gServer_SelectionListItemsRequest reads SubListInfos for any id containing
                  // "Level".
                  if (listItems.Exists(db => db.NAME == selectedItem))
                  {
                    subListId = LISTDB.GetIdSubList(listItems.Find(db => db.NAME == selectedItem).ID);
                    if (_sessions[e.Request.SessionID].SubListInfos.ContainsKey(ctrl.SubListControl[0].IdControl))
                    {
                      _sessions[e.Request.SessionID].SubListInfos[ctrl.SubListControl[0].IdControl] = subListId;
                      }
                    else
                    {
                      _sessions[e.Request.SessionID].SubListInfos.Add(ctrl.SubListControl[0].IdControl, subListId);
                      }
                    }

                  // Walks the levels in order. At i == 0, a change on the top control empties and
                  // locks every level, then unlocks level 0 if a top item is chosen. At i > 0, a
                  // level is unlocked and its list recomputed only when the previous level has a
                  // value. Example: top "A" and level 0 "B" unlock level 1 and point it at the
                  // child list of "B".
                  for (int i = 0; i < ctrl.SubListControl.Count; i++)
                  {

                    if (i == 0)
                    {
                      if (ctrl.IdControl == controlId)
                      {
                        foreach (OpenApiControl subCtrl in ctrl.SubListControl)
                        {
                          // Stored state is cleared together with the response control, so the old
                          // values are not re-emitted on the next request.
                          subCtrl.ValueControl = string.Empty;
                          subCtrl.EditType = EditType.READONLY;
                          ((StringSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[subCtrl.IdControl]).Text =
                            subCtrl.ValueControl;
                          ((CustomSettingScreenItemsResponse)e.Response).InputControls[subCtrl.IdControl].EditType =
                            subCtrl.EditType;
                        }

                        // Level 0 takes the top control's edit type, for example MANDATORY, only
                        // when a top item is chosen. Without one, it stays READONLY.
                        if (!string.IsNullOrEmpty(selectedItem))
                        {
                          ctrl.SubListControl[0].EditType = ctrl.EditType;
                          ((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[0].IdControl].EditType =
                            ctrl.EditType;
                        }
                      }
                    }

                    else if (i > 0 && ctrl.SubListControl[i - 1].ValueControl != "")
                    {
                      //get all the items of the sublist from the selected item in the previous list
                      listItems = LISTDB.GetItemsOfList(subListId);
                      // The previous level's chosen name is looked up in the list that level draws
                      // from, held in subListId, and its child list becomes this level's list.
                      if (listItems.Exists(db => db.NAME == ctrl.SubListControl[i - 1].ValueControl))
                      {

                        subListId =
                          LISTDB.GetIdSubList(listItems.Find(db => db.NAME == ctrl.SubListControl[i - 1].ValueControl).ID);
                        ctrl.SubListControl[i].IdDb = subListId;
                        if (_sessions[e.Request.SessionID].SubListInfos.ContainsKey(ctrl.SubListControl[i].IdControl))
                        {
                          _sessions[e.Request.SessionID].SubListInfos[ctrl.SubListControl[i].IdControl] = subListId;
                        }
                        else
                        {
                          _sessions[e.Request.SessionID].SubListInfos.Add(ctrl.SubListControl[i].IdControl, subListId);
                        }
                      }

                      // A level whose predecessor has a value becomes editable with the top
                      // control's edit type, even when its own list could not be resolved.
                      ctrl.SubListControl[i].EditType = ctrl.EditType;

                      ((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl].EditType = ctrl.EditType;
                    }
                    // Reads the level's value back after any clearing above. The next pass
                    // therefore tests the previous level's current value, and a level cleared here
                    // blocks the ones after it.
                    ctrl.SubListControl[i].ValueControl = ((StringSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl]).Text;

                    // we need to empty up  the sublist items in the sublist when the parent is changed so you dont have mismatched values
                    if (ctrl.SubListControl[i].IdControl == controlId)
                    {
                      // parent sublist has changed - clear all subvalues of this list
                      List<string> lstnames = new List<string>();
                      // Collects the ids of every level after the changed one. Example: levels
                      // [L0, L1, L2] with L0 changed empty and lock L1 and L2.
                      for (int j = i + 1; j < ctrl.SubListControl.Count; j++)
                      {
                        lstnames.Add(ctrl.SubListControl[j].IdControl);
                      }
                      foreach (string strname in lstnames)
                      {
                        ((CustomSettingScreenItemsResponse)e.Response).InputControls[strname].EditType = EditType.READONLY;
                        ((StringSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[strname]).Text = "";
                      }

                    }

                  }
                  // Path: top text, then each non-empty level text, each preceded by
                  // VALUE_SEPARATOR. Empty levels are skipped, so top "A" with levels "B" and ""
                  // gives "A" + separator + "B".
                  parentListValues = ((StringSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.IdControl]).Text;
                  if (ctrl.SubListControl.Count > 0)
                  {
                    parentListValues =
                      ctrl.SubListControl.Select(
                        openApiControl =>
                        (StringSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[
                          openApiControl.IdControl]).Where(
                            currentCtrl => currentCtrl.Text != "")
                            .Aggregate(parentListValues,
                                       (current, currentCtrl) => current + OBSConst.VALUE_SEPARATOR + currentCtrl.Text);
                  }
                  // This relies on order: gServer_CustomSettingScreenItemsRequest stores the
                  // hidden VALUELIST control before the list control. The String case above has
                  // therefore already added it to the response, with the same VALUELIST + list id
                  // key, by the time this list is handled.
                  StringControl hiddenListItemValue = (StringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[OBSConst.VALUELIST + ctrl.IdDb];
                  if (hiddenListItemValue != null)
                  {
                    hiddenListItemValue.Text = parentListValues;
                  }

                }

              }
              catch (Exception bex)
              {
                LogFileManager.Error("Error in InputControlType.StringSelection", GetType(), bex);
              }
              break;
              }
            // Same flow as StringSelection, for lists that are not editable. Values are item IDs
            // as strings, "UNSELECTED" marks no choice, and the path is built from names resolved
            // through LISTDB.GetNameItemById.
            case InputControlType.DynamicSelection:
              {

                string parentListValues = string.Empty;
                try
                {
                  DynamicSelectionControl dynSelControl;
                  if (ctrl.FixedDepthList == false)
                  {

                    // A change on the top control drops all discovered sublists so the chain
                    // restarts from the new ID.
                    if (ctrl.IdControl == controlId)
                    {
                      ctrl.SubListControl.Clear();
                    }
                    // there is a corner bug where ControlName will load all index values on page 2. This code will remove this from the list of subc ctrl
                    int j = 0;
                    bool done = false;
                    List<OpenApiControl> Clist = new List<OpenApiControl>();
                    // Same trimming as for string selections: sublists after the triggering one
                    // are dropped, and all are kept when none triggered.
                    while (j < ctrl.SubListControl.Count && ctrl.SubListControl.Count > 0)
                    {
                      if (!done)
                      {
                        if (ctrl.SubListControl[j].IdControl == controlId)
                        {
                          Clist.Add(ctrl.SubListControl[j]);
                          done = true;
                        }
                        else
                        {
                          Clist.Add(ctrl.SubListControl[j]);
                        }
                      }
                      j = j + 1;
                    }
                    if (Clist.Count > 0)
                    {
                      ctrl.SubListControl = Clist;
                    }
                    dynSelControl = NewDynamicSelectionControl(ctrl.CouterControl,
                                                                     ctrl.IdControl,
                                                                     ctrl.NameControl,
                                                                     ctrl.EditType, ctrl.Message,
                                                                     ctrl.ListButtonName, ctrl.NumIcon);
                    List<DBITEM> listItems = LISTDB.GetItemsOfList(ctrl.IdDb);
                    try
                    {
                      foreach (DBITEM item in listItems)
                      {
                        dynSelControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                      }
                    }
                    catch (Exception ex)
                    {
                      LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                    }
                    e.Response.InputControls.Add(dynSelControl);
                    // DefaultID carries the selected item ID. "UNSELECTED" is the placeholder that
                    // NewDynamicSelectionControl adds to every control.
                    dynSelControl.DefaultID = e.Request.InputControlValues[ctrl.IdControl].Value;
                    // Any other value must be a numeric ID. Int32.Parse throws on anything else,
                    // and the case's catch logs it.
                    if (e.Request.InputControlValues[ctrl.IdControl].Value != "UNSELECTED")
                    {
                      parentListValues =
                        LISTDB.GetNameItemById(listItems, Int32.Parse(e.Request.InputControlValues[ctrl.IdControl].Value));
                    }
                    System.Boolean subCtrlisEqual = false;
                    foreach (OpenApiControl subCtrl in ctrl.SubListControl)
                    {
                      if (subCtrl.IdControl == controlId) { subCtrlisEqual = true; }
                    }
                    // Same split as for string selections: rediscover when this list or a sublist
                    // triggered, and only re-emit otherwise.
                    if (ctrl.IdControl == controlId || subCtrlisEqual)
                    {
                      if (ctrl.SubListControl.Count > 0)
                      {
                        foreach (OpenApiControl openApiControl in ctrl.SubListControl)
                        {

                          DynamicSelectionControl subListControl = NewDynamicSelectionControl(openApiControl.CouterControl,
                                                                                              openApiControl.IdControl,
                                                                                              openApiControl.NameControl,
                                                                                              openApiControl.EditType,
                                                                                              openApiControl.Message,
                                                                                              openApiControl.ListButtonName,
                                                                                              openApiControl.NumIcon);
                          // listItems ends up holding the last sublist's items. Here it is only
                          // used to resolve names for the path, because the child lookup below
                          // goes straight from the ID.
                          listItems = LISTDB.GetItemsOfList(openApiControl.IdDb);
                          try
                          {
                            foreach (DBITEM item in listItems)
                            {
                              subListControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                            }
                          }
                          catch (Exception ex)
                          {
                            LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                          }
                          subListControl.DefaultID = e.Request.InputControlValues[openApiControl.IdControl].Value;
                          e.Response.InputControls.Add(subListControl);
                          if (e.Request.InputControlValues[openApiControl.IdControl].Value != "UNSELECTED")
                          {
                            parentListValues = parentListValues + OBSConst.VALUE_SEPARATOR +
                                               LISTDB.GetNameItemById(listItems, Int32.Parse(e.Request.InputControlValues[openApiControl.IdControl].Value));
                          }
                        }
                      }
                      if (ctrl.IncludeSublists)
                      {
                        string selectedItem = e.Request.InputControlValues[controlId].Value;
                        // The chosen ID's child list is looked up directly from that ID, with no
                        // check that the ID belongs to the current list.
                        if (selectedItem != "UNSELECTED")
                        {
                          DBLIST listById = LISTDB.GetListById(LISTDB.GetIdSubList(Int32.Parse(selectedItem)));
                          if (listById != null)
                          {
                            List<DBITEM> listSubListItems = LISTDB.GetItemsOfList(listById.ID);
                            try
                            {
                              if (listSubListItems.Count > 0)
                              {
                                // Same de-duplication as for string selections: an id already used
                                // in the session gets "-" plus the shared counter.
                                string idControlForSubList = OBSConst.IDLIST + listById.ID;
                                if (ControlIdExists(idControlForSubList, e.Request.SessionID))
                                {
                                  idControlForSubList = idControlForSubList + "-" + _cptIdList;
                                  _cptIdList++;
                                }
                                DynamicSelectionControl subListIndex = NewDynamicSelectionControl(0,
                                                                                                  idControlForSubList,
                                                                                                  listById.NAME,
                                                                                                  ctrl.EditType, ctrl.Message,
                                                                                                  ctrl.ListButtonName, ctrl.NumIcon);

                                foreach (DBITEM item in listSubListItems)
                                {
                                  subListIndex.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                                }
                                e.Response.InputControls.Add(subListIndex);
                                // Stored as a DynamicSelection sublist with the parent's
                                // IncludeSublists, so choosing in it can add the next level.
                                ctrl.SubListControl.Add(new OpenApiControl(InputControlType.DynamicSelection,
                                                                           false, ctrl.CouterControl,
                                                                           idControlForSubList, listById.ID,
                                                                           listById.NAME,
                                                                           ctrl.Message, ctrl.MinLength,
                                                                           ctrl.MaxLength, "", ctrl.NumIcon, ctrl.ListButtonName, null,
                                                                           ctrl.IncludeSublists, false, ctrl.EditType));
                              }
                            }
                            catch (Exception ex)
                            {
                              LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                            }
                          }
                        }
                      }
                    }
                    else
                    {
                      // Another control triggered the request: known sublists are re-emitted, and
                      // chosen IDs are turned into names for the path.
                      foreach (OpenApiControl openApiControl in ctrl.SubListControl)
                      {
                        DynamicSelectionControl subListControl = NewDynamicSelectionControl(openApiControl.CouterControl,
                                                                                            openApiControl.IdControl,
                                                                                            openApiControl.NameControl,
                                                                                            openApiControl.EditType,
                                                                                            openApiControl.Message,
                                                                                            openApiControl.ListButtonName,
                                                                                            openApiControl.NumIcon);
                        listItems = LISTDB.GetItemsOfList(openApiControl.IdDb);
                        try
                        {
                          foreach (DBITEM item in listItems)
                          {
                            subListControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                          }
                        }
                        catch (Exception ex)
                        {
                          LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                        }

                        subListControl.DefaultID = e.Request.InputControlValues[openApiControl.IdControl].Value;
                        e.Response.InputControls.Add(subListControl);
                        if (subListControl.DefaultID != "UNSELECTED")
                        {
                          parentListValues = parentListValues + OBSConst.VALUE_SEPARATOR +
                                             LISTDB.GetNameItemById(listItems, Int32.Parse(e.Request.InputControlValues[openApiControl.IdControl].Value));
                        }
                      }
                    }
                    // The hidden VALUELIST text is the joined path of names, the same format as
                    // for string selections.
                    StringControl hiddenListItemValue =
                    NewHiddenStringControl(0, OBSConst.VALUELIST + ctrl.IdDb,
                                           parentListValues);
                    e.Response.InputControls.Add(hiddenListItemValue);
                  }

                  else
                  {
                    // Fixed-depth non-editable list: levels were created up front and are driven
                    // by item IDs.
                    dynSelControl = NewDynamicSelectionControl(ctrl.CouterControl,
                                                                     ctrl.IdControl,
                                                                     ctrl.NameControl,
                                                                     ctrl.EditType, ctrl.Message,
                                                                     ctrl.ListButtonName, ctrl.NumIcon);
                    List<DBITEM> listItems = LISTDB.GetItemsOfList(ctrl.IdDb);
                    try
                    {
                      foreach (DBITEM item in listItems)
                      {
                        dynSelControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                      }
                    }
                    catch (Exception ex)
                    {
                      LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                    }
                    // The top control keeps the ID the device sent, and selectedItem below is that
                    // ID string.
                    dynSelControl.DefaultID = e.Request.InputControlValues[ctrl.IdControl].Value;
                    e.Response.InputControls.Add(dynSelControl);
                    string selectedItem = dynSelControl.DefaultID;
                    int subListId = 0;
                    // The && short-circuits, so Int32.Parse never receives the "UNSELECTED"
                    // placeholder.
                    if (selectedItem != "UNSELECTED" && listItems.Exists(db => db.ID == Int32.Parse(selectedItem)))
                    {
                      subListId = LISTDB.GetIdSubList(listItems.Find(db => db.ID == Int32.Parse(selectedItem)).ID);
                      if (_sessions[e.Request.SessionID].SubListInfos.ContainsKey(ctrl.SubListControl[0].IdControl))
                      {
                        _sessions[e.Request.SessionID].SubListInfos[ctrl.SubListControl[0].IdControl] = subListId;
                      }
                      else
                      {
                        _sessions[e.Request.SessionID].SubListInfos.Add(ctrl.SubListControl[0].IdControl, subListId);
                      }
                      // Level 0's IdDb is also set to the resolved child list. The rebuild loop
                      // below fills its selections from it.
                      ctrl.SubListControl[0].IdDb = subListId;
                    }

                    // Each level is rebuilt. A level with IdDb -1 gets only the placeholder and
                    // stays unselected. Otherwise it is filled from its list and keeps the device
                    // ID only if that ID is in the list, so an ID left over from a previous parent
                    // falls back to "UNSELECTED".
                    foreach (OpenApiControl control in ctrl.SubListControl) {
                       DynamicSelectionControl subListControl = NewDynamicSelectionControl(control.CouterControl,
                                                                                         control.IdControl,
                                                                                         control.NameControl,
                                                                                         control.EditType,
                                                                                         control.Message,
                                                                                         control.ListButtonName,
                                                                                         control.NumIcon);
                       e.Response.InputControls.Add(subListControl);
                       if (control.IdDb != -1) 
                       { 
                       listItems = LISTDB.GetItemsOfList(control.IdDb);
                       foreach (DBITEM item in listItems)
                       {
                         subListControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                       }
                       if (e.Request.InputControlValues[control.IdControl].Value != "UNSELECTED" && listItems.Exists(db => db.ID == Int32.Parse(e.Request.InputControlValues[control.IdControl].Value)))
                       {
                            subListControl.DefaultID = e.Request.InputControlValues[control.IdControl].Value;
                        } }
                       else 
                       {
                       subListControl.Selections.Add(new Selection("UNSELECTED", I18n._("SolleLor.msg.Select")));
                          subListControl.DefaultID = "UNSELECTED";

                        }
                    }


                    // This code picks the list structure up from the loaded workflow and then builds the dropdown list
                    for (int i = 0; i < ctrl.SubListControl.Count; i++)
                    {

                      if (i == 0)
                      {
                        if (ctrl.IdControl == controlId)
                        {
                          // ValueControl is set to "UNSELECTED" just before the IsNullOrEmpty
                          // test, so that test always passes and every level is reset to the
                          // placeholder and locked.
                          foreach (OpenApiControl subCtrl in ctrl.SubListControl)
                          {
                            subCtrl.ValueControl = "UNSELECTED";
                            subCtrl.EditType = EditType.READONLY;
                            if (!string.IsNullOrEmpty(subCtrl.ValueControl))
                            {
                              ((DynamicSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[subCtrl.IdControl]).DefaultID =
                                subCtrl.ValueControl;
                              ((CustomSettingScreenItemsResponse)e.Response).InputControls[subCtrl.IdControl].EditType =
                                subCtrl.EditType;
                            }
                          }
                          // Level 0 is unlocked with the top control's edit type only when a top
                          // item is chosen.
                          if (selectedItem != "UNSELECTED")
                          {
                            ctrl.SubListControl[0].EditType = ctrl.EditType;
                            ((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[0].IdControl].EditType =
                              ctrl.EditType;
                          }
                        }
                      }

                      else if (i > 0 && ctrl.SubListControl[i - 1].ValueControl != "UNSELECTED")
                      {
                        //get all the items of the sublist from the selected item in the previous list
                        listItems = LISTDB.GetItemsOfList(subListId);
                        // The previous level's value is an item ID. It is looked up in the list
                        // that level draws from, and that item's child list becomes this level's
                        // list and SubListInfos entry.
                        if (listItems.Exists(db => db.ID == Int32.Parse(ctrl.SubListControl[i - 1].ValueControl)))
                        {
                          subListId =
                            LISTDB.GetIdSubList(
                              listItems.Find(db => db.ID == Int32.Parse(ctrl.SubListControl[i - 1].ValueControl)).ID);
                          ctrl.SubListControl[i].IdDb = subListId;
                          if (_sessions[e.Request.SessionID].SubListInfos.ContainsKey(ctrl.SubListControl[i].IdControl))
                          {
                            _sessions[e.Request.SessionID].SubListInfos[ctrl.SubListControl[i].IdControl] = subListId;
                          }
                          else
                          {
                            _sessions[e.Request.SessionID].SubListInfos.Add(ctrl.SubListControl[i].IdControl, subListId);
                          }

                        }
                        // As with string selections, a level whose predecessor is chosen becomes
                        // editable even if its list could not be resolved.
                        ctrl.SubListControl[i].EditType = ctrl.EditType;
                        ((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl].EditType = ctrl.EditType;
                      }
                      // Reads the level's ID back after any reset, so the next pass tests the
                      // previous level's current choice.
                      ctrl.SubListControl[i].ValueControl = ((DynamicSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl]).DefaultID;


                      // When a level changes, every level after it is locked and reset to the
                      // placeholder.
                      if (ctrl.SubListControl[i].IdControl == controlId)
                      {
                        // parent sublist has changed - clear all subvalues of this list
                        List<string> lstnames = new List<string>();
                        for (int j = i + 1; j < ctrl.SubListControl.Count; j++)
                        {
                          lstnames.Add(ctrl.SubListControl[j].IdControl);
                        }
                        foreach (string strname in lstnames)
                        {
                          ((CustomSettingScreenItemsResponse)e.Response).InputControls[strname].EditType = EditType.READONLY;
                          ((DynamicSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[strname]).DefaultID = "UNSELECTED";
                        }
                      }
                    }
                    // The top name comes from the ID through the single-argument GetNameItemById.
                    // The placeholder gives an empty start for the path.
                    if (((DynamicSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.IdControl]).DefaultID != "UNSELECTED")
                    {
                      parentListValues =
                        LISTDB.GetNameItemById(Int32.Parse(((DynamicSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.IdControl]).DefaultID));
                    }
                    else
                    {
                      parentListValues = "";
                    }
                    if (ctrl.SubListControl.Count > 0)
                    {
                      // Appends the name of every level that has a real ID, each preceded by
                      // VALUE_SEPARATOR. Levels left at "UNSELECTED" are skipped.
                      parentListValues =
                        ctrl.SubListControl.Select(
                          openApiControl =>
                          (DynamicSelectionControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[
                            openApiControl.IdControl]).Where(
                              currentCtrl => currentCtrl.DefaultID != "UNSELECTED")
                              .Aggregate(parentListValues,
                                         (current, currentCtrl) => current + OBSConst.VALUE_SEPARATOR + LISTDB.GetNameItemById(Int32.Parse(currentCtrl.DefaultID)));

                    }

                    // Found because the hidden VALUELIST control precedes this list in the session
                    // list and the String case already added it to the response.
                    StringControl hiddenListItemValue = (StringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[OBSConst.VALUELIST + ctrl.IdDb];
                    if (hiddenListItemValue != null)
                    {
                      hiddenListItemValue.Text = parentListValues;
                    }
                  }
                }
                catch (Exception ex)
                {
                  LogFileManager.Error("Error in InputControlType.DynamicSelection", GetType(), ex);
                }
                break;
              }

            // Search lists, used when the PREF_FIND_ITEMLIST_ON_MFP preference is on. Values are
            // item names the user picked from search results or typed. When _isEditable is false,
            // a value must equal an item NAME or it is cleared. When true, any text except the
            // localized no-item-found message is kept.
            case (InputControlType.SearchString):
              {
                SearchStringControl searchControl;

                string parentListValues = string.Empty;
                string currentListValue = string.Empty;
                try
                {

                  if (ctrl.FixedDepthList == false)
                  {


                    // A change on the top control drops all discovered sublists.
                    if (ctrl.IdControl == controlId)
                    {
                      ctrl.SubListControl.Clear();
                    }

                    // there is a corner bug where ControlName will load all index values on page 2. This code will remove this from the list of subc ctrl

                    int j = 0;
                    bool done = false;
                    List<OpenApiControl> Clist = new List<OpenApiControl>();
                    // Same trimming as the other list cases: sublists after the triggering one are
                    // dropped.
                    while (j < ctrl.SubListControl.Count && ctrl.SubListControl.Count > 0)
                    {
                      if (!done)
                      {
                        if (ctrl.SubListControl[j].IdControl == controlId)
                        {
                          Clist.Add(ctrl.SubListControl[j]);
                          done = true;

                        }
                        else
                        {
                          Clist.Add(ctrl.SubListControl[j]);
                        }
                      }
                      j = j + 1;

                    }
                    if (Clist.Count > 0)
                    {
                      ctrl.SubListControl = Clist;
                    }
                    
                    
                    searchControl = NewSearchStringControl(ctrl.CouterControl,
                                                           ctrl.IdControl,
                                                           ctrl.NameControl,
                                                           ctrl.EditType, ctrl.Message,
                                                           ctrl.ListButtonName,
                                                           ctrl.NumIcon);
                    List<DBITEM> listItems = LISTDB.GetItemsOfList(ctrl.IdDb);
                    try
                    {
                      foreach (DBITEM item in listItems)
                      {
                        searchControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                      }
                    }
                    catch (Exception ex)
                    {
                      LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                    }
                    e.Response.InputControls.Add(searchControl);
                    // Non-editable mode accepts only names present in the top list, and anything
                    // else becomes empty text.
                    if (!(_isEditable))
                    {
                      if (listItems.Exists(db => db.NAME == e.Request.InputControlValues[ctrl.IdControl].Value))
                      {
                        currentListValue = listItems.Find(db => db.NAME == e.Request.InputControlValues[ctrl.IdControl].Value).NAME;
                        searchControl.Text = e.Request.InputControlValues[ctrl.IdControl].Value;
                      }
                      else
                      {
                        searchControl.Text = "";
                        currentListValue = "";
                      }
                    }
                    else
                    {
                      // The localized no-item-found text is the single selection
                      // gServer_SearchSelectionListItemsRequest returns when nothing matches.
                      // Picking it is therefore treated as an empty value.
                      if (e.Request.InputControlValues[ctrl.IdControl].Value != I18n._("SolleLor.msg.NoItemFound"))
                      {
                        currentListValue = searchControl.Text = e.Request.InputControlValues[ctrl.IdControl].Value;
                      }
                      else
                      {
                        currentListValue = searchControl.Text = "";
                      }

                    }
                    // Only a real value starts the path, and an empty or no-item-found value
                    // leaves it empty.
                    if (!string.IsNullOrEmpty(e.Request.InputControlValues[ctrl.IdControl].Value) && e.Request.InputControlValues[ctrl.IdControl].Value != I18n._("SolleLor.msg.NoItemFound"))
                    {

                      parentListValues = currentListValue;
                    }
                    System.Boolean subCtrlisEqual = false;
                    foreach (OpenApiControl subCtrl in ctrl.SubListControl)
                    {
                      if (subCtrl.IdControl == controlId) { subCtrlisEqual = true; }

                    }
                    // Same split as the other list cases: rediscover when this list or a sublist
                    // triggered, and only re-emit otherwise.
                    if (ctrl.IdControl == controlId || subCtrlisEqual)
                    {
                      if (ctrl.SubListControl.Count > 0)
                      {
                        foreach (OpenApiControl openApiControl in ctrl.SubListControl)
                        {

                          SearchStringControl subListControl = NewSearchStringControl(openApiControl.CouterControl,
                                                                 openApiControl.IdControl,
                                                                 openApiControl.NameControl,
                                                                 openApiControl.EditType,
                                                                 openApiControl.Message,
                                                                 openApiControl.ListButtonName,
                                                                 openApiControl.NumIcon);
                          listItems = LISTDB.GetItemsOfList(openApiControl.IdDb);
                          try
                          {
                            foreach (DBITEM item in listItems)
                            {
                              subListControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                            }
                          }
                          catch (Exception ex)
                          {
                            LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                          }
                          // Each sublist value is checked against that sublist's own list in
                          // non-editable mode, and cleared when absent.
                          if (!(_isEditable))
                          {
                            if (listItems.Exists(db => db.NAME == e.Request.InputControlValues[openApiControl.IdControl].Value))
                            {
                              currentListValue = listItems.Find(db => db.NAME == e.Request.InputControlValues[openApiControl.IdControl].Value).NAME;
                              subListControl.Text = currentListValue;

                            }
                            else
                            {
                              subListControl.Text = "";
                              currentListValue = "";

                            }
                          }
                          else
                          {
                            // In editable mode, the sublist keeps whatever text the device sent.
                            currentListValue = subListControl.Text = e.Request.InputControlValues[openApiControl.IdControl].Value;
                          }
                          e.Response.InputControls.Add(subListControl);
                          if (!string.IsNullOrEmpty(e.Request.InputControlValues[openApiControl.IdControl].Value) && e.Request.InputControlValues[openApiControl.IdControl].Value != I18n._("SolleLor.msg.NoItemFound"))
                          {
                            parentListValues = parentListValues + OBSConst.VALUE_SEPARATOR +
                                               currentListValue;
                          }
                        }
                      }
                      // listItems holds the triggering control's list here, for the same reason as
                      // in the string selection case.
                      if (ctrl.IncludeSublists)
                      {
                        string selectedItem = e.Request.InputControlValues[controlId].Value;
                        // The child lookup is skipped for an empty selection or a name not in that
                        // list, so nothing new is added.
                        if (selectedItem != "" &&
                            listItems.Exists(db => db.NAME == selectedItem))
                        {
                          DBLIST listById =
                            LISTDB.GetListById(
                              LISTDB.GetIdSubList(
                                listItems.Find(db => db.NAME == selectedItem).ID));
                          if (listById != null)
                          {
                            List<DBITEM> listSubListItems = LISTDB.GetItemsOfList(listById.ID);
                            try
                            {
                              if (listSubListItems.Count > 0)
                              {
                                string idControlForSubList = OBSConst.IDLIST + listById.ID;
                                if (ControlIdExists(idControlForSubList, e.Request.SessionID))
                                {
                                  idControlForSubList = idControlForSubList + "-" + _cptIdList;
                                  _cptIdList++;
                                }
                                SearchStringControl subListIndex = NewSearchStringControl(0,
                                                                                          idControlForSubList,
                                                                                          listById.NAME,
                                                                                          ctrl.EditType,
                                                                                          ctrl.Message,
                                                                                          ctrl.ListButtonName,
                                                                                          ctrl.NumIcon);

                                foreach (DBITEM item in listSubListItems)
                                {
                                  subListIndex.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                                }
                                e.Response.InputControls.Add(subListIndex);
                                ctrl.SubListControl.Add(new OpenApiControl(InputControlType.SearchString,
                                                                           false, ctrl.CouterControl,
                                                                           idControlForSubList, listById.ID,
                                                                           listById.NAME,
                                                                           ctrl.Message, ctrl.MinLength,
                                                                           ctrl.MaxLength, "", ctrl.NumIcon, ctrl.ListButtonName, null,
                                                                           ctrl.IncludeSublists, false, ctrl.EditType));
                              }
                            }
                            catch (Exception ex)
                            {
                              LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                            }
                          }
                        }
                      }
                    }
                    else
                    {
                      // Another control triggered the request: sublists are re-emitted with the
                      // raw device text, and only empty and no-item-found values are left out of
                      // the path.
                      foreach (OpenApiControl openApiControl in ctrl.SubListControl)
                      {
                        SearchStringControl subListControl = NewSearchStringControl(openApiControl.CouterControl,
                                                                                    openApiControl.IdControl,
                                                                                    openApiControl.NameControl,
                                                                                    openApiControl.EditType,
                                                                                    openApiControl.Message,
                                                                                    openApiControl.ListButtonName,
                                                                                    openApiControl.NumIcon);
                        listItems = LISTDB.GetItemsOfList(openApiControl.IdDb);
                        try
                        {
                          foreach (DBITEM item in listItems)
                          {
                            subListControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                          }
                        }
                        catch (Exception ex)
                        {
                          LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                        }

                        subListControl.Text = e.Request.InputControlValues[openApiControl.IdControl].Value;
                        e.Response.InputControls.Add(subListControl);
                        if (!string.IsNullOrEmpty(subListControl.Text) && subListControl.Text != I18n._("SolleLor.msg.NoItemFound"))
                        {
                          parentListValues = parentListValues + OBSConst.VALUE_SEPARATOR +
                                             e.Request.InputControlValues[openApiControl.IdControl].Value;
                        }
                      }
                    }
                    // Carries the joined path of names in the same format as the other list cases.
                    StringControl hiddenListItemValue = NewHiddenStringControl(0, OBSConst.VALUELIST + ctrl.IdDb,
                                                                             parentListValues);
                    e.Response.InputControls.Add(hiddenListItemValue);
                  }
                  
                  else{
                    // Fixed-depth search list: levels were created up front, and values are names.
                    searchControl = NewSearchStringControl(ctrl.CouterControl,ctrl.IdControl, ctrl.NameControl, ctrl.EditType, ctrl.Message,ctrl.ListButtonName, ctrl.NumIcon);
                    List<DBITEM> listItems = LISTDB.GetItemsOfList(ctrl.IdDb);
                    try
                    {
                      foreach (DBITEM item in listItems)
                      {
                        searchControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                      }
                    }
                    catch (Exception ex)
                    {
                      LogFileManager.Error("Liste auto inaccessible", typeof(OBSOpenApiService), ex);
                    }

                    // The no-item-found text is mapped to empty before anything else uses the
                    // value.
                    currentListValue = (e.Request.InputControlValues[ctrl.IdControl].Value != I18n._("SolleLor.msg.NoItemFound")) ? e.Request.InputControlValues[ctrl.IdControl].Value : string.Empty;
                    System.String newtext = string.Empty;
                    // In non-editable mode, text that matches no item name in the top list is
                    // cleared.
                    if (!(_isEditable))
                    {
                      if (listItems.Exists(item => item.NAME == currentListValue))
                      {
                        newtext = listItems.First(item => item.NAME == currentListValue).NAME;
                      }
                      searchControl.Text = newtext;
                    }
                    else 
                    {
                      searchControl.Text = currentListValue;
                    }
                      e.Response.InputControls.Add(searchControl);
                      System.String selectedItem = searchControl.Text;
                      // Levels are re-emitted with the raw device values, and the loop below
                      // validates and locks them.
                      foreach (OpenApiControl subCtrl in ctrl.SubListControl)
                      {
                        SearchStringControl subListControl = NewSearchStringControl(subCtrl.CouterControl,subCtrl.IdControl,subCtrl.NameControl,subCtrl.EditType,subCtrl.Message,subCtrl.ListButtonName,subCtrl.NumIcon); 
                        e.Response.InputControls.Add(subListControl);
                        subListControl.Text = e.Request.InputControlValues[subCtrl.IdControl].Value;
                      }
                    int subListId = 0;
                    // An unmatched top value leaves subListId at 0 and does not touch
                    // SubListInfos.
                    if (listItems.Exists(db => db.NAME == selectedItem))
                    {
                      subListId = LISTDB.GetIdSubList(listItems.Find(db => db.NAME == selectedItem).ID);
                      if (_sessions[e.Request.SessionID].SubListInfos.ContainsKey(ctrl.SubListControl[0].IdControl))
                      {
                        _sessions[e.Request.SessionID].SubListInfos[ctrl.SubListControl[0].IdControl] = subListId;
                      }
                      else
                      {
                        _sessions[e.Request.SessionID].SubListInfos.Add(ctrl.SubListControl[0].IdControl, subListId);
                      }
                    }


                    // This code picks the list structure up from the loaded workflow and then builds the dropdown list
                    for (int i = 0; i < ctrl.SubListControl.Count; i++)
                    {

                      // Same walk as for string selections: a top change empties and locks every
                      // level, then unlocks level 0 if a top name is chosen.
                      if (i == 0)
                      {
                        if (ctrl.IdControl == controlId)
                        {
                          foreach (OpenApiControl subCtrl in ctrl.SubListControl)
                          {
                            subCtrl.ValueControl = string.Empty;
                            subCtrl.EditType = EditType.READONLY;
                            ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[subCtrl.IdControl]).Text =
                              subCtrl.ValueControl;
                            ((CustomSettingScreenItemsResponse)e.Response).InputControls[subCtrl.IdControl].EditType =
                              subCtrl.EditType;
                          }

                          // selectedItem is the possibly cleared top text, so a rejected name does
                          // not unlock level 0.
                          if (!string.IsNullOrEmpty(selectedItem))
                          {
                            ctrl.SubListControl[0].EditType = ctrl.EditType;

                            ((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[0].IdControl].EditType =
                              ctrl.EditType;
                          }
                        }
                      }

                      else if (i > 0 && ctrl.SubListControl[i - 1].ValueControl != "")
                      {
                        //get all the items of the sublist from the selected item in the previous list
                        listItems = LISTDB.GetItemsOfList(subListId);
                        // The previous level's name is looked up in that level's list, loaded from
                        // subListId, and its child list becomes this level's list.
                        if (listItems.Exists(db => db.NAME == ctrl.SubListControl[i - 1].ValueControl))
                        {

                          subListId =
                            LISTDB.GetIdSubList(listItems.Find(db => db.NAME == ctrl.SubListControl[i - 1].ValueControl).ID);
                          ctrl.SubListControl[i].IdDb = subListId;
                          if (_sessions[e.Request.SessionID].SubListInfos.ContainsKey(ctrl.SubListControl[i].IdControl))
                          {
                            _sessions[e.Request.SessionID].SubListInfos[ctrl.SubListControl[i].IdControl] = subListId;
                          }
                          else
                          {
                            _sessions[e.Request.SessionID].SubListInfos.Add(ctrl.SubListControl[i].IdControl,
                                                                          subListId);
                          }

                        }

                        // The level becomes editable with the top control's edit type once its
                        // predecessor has a value.
                        ctrl.SubListControl[i].EditType = ctrl.EditType;
                        ((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl].EditType = ctrl.EditType;
                      }
                      // Reads the level's text back so the next pass tests the current value.
                      ctrl.SubListControl[i].ValueControl = ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl]).Text;

                      if (ctrl.SubListControl[i].IdControl == controlId)
                      {
                          // parent sublist has changed - clear all subvalues of this list
                          List<string> lstnames = new List<string>();
                          // Collects the ids of every level after the changed one, so they can be
                          // emptied and locked.
                          for (int j = i + 1; j < ctrl.SubListControl.Count; j++)
                        {
                            lstnames.Add(ctrl.SubListControl[j].IdControl);
                          }
                        foreach (string strname in lstnames)
                          {
                            ((CustomSettingScreenItemsResponse)e.Response).InputControls[strname].EditType = EditType.READONLY;
                            ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[strname]).Text = "";
                          }
                          // The changed level's own text, kept to check against its parent's child
                          // list below.
                          string subListctrlValue = ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl]).Text;

                          // No editton in workstation-need to check if the item is actually in the rightlist from the parent.
                          if (_isEditable == false)
                          {
                            // In non-editable mode the changed level's value must be an item of
                            // the child list of its parent's chosen item; otherwise it is cleared
                            // both in the response and in the stored state.
                            System.String valueParentItem = System.String.Empty;
                            // For level 0 the parent is the top control, whose item is found in
                            // the top list still held in listItems. For a later level, the parent
                            // is the previous level, whose item is found in the list the step
                            // above loaded for it.
                            if (controlId == ctrl.SubListControl[0].IdControl)
                            {
                              valueParentItem = ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.IdControl]).Text;
                              listItems = LISTDB.GetItemsOfList(LISTDB.GetIdSubList(listItems.Find(db => db.NAME == valueParentItem).ID));
                              if (!listItems.Exists(item => item.NAME == subListctrlValue))
                              {
                                ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl]).Text = "";
                                ctrl.SubListControl[i].ValueControl = "";
                              }
                              else
                              {
                                ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl]).Text = subListctrlValue;
                              }
                            }
                            else
                            {
                              valueParentItem = ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i - 1].IdControl]).Text;
                              listItems = LISTDB.GetItemsOfList(LISTDB.GetIdSubList(listItems.Find(db => db.NAME == valueParentItem).ID));
                              if (!listItems.Exists(item => item.NAME == subListctrlValue))
                              {
                                ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl]).Text = "";
                                ctrl.SubListControl[i].ValueControl = "";
                              }
                              else
                              {
                                ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.SubListControl[i].IdControl]).Text = subListctrlValue;
                              }
                            }
                          }
                        }
                      }
                    // Path: top text, then each non-empty level text, each preceded by
                    // VALUE_SEPARATOR.
                    parentListValues = ((SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[ctrl.IdControl]).Text;
                    if (ctrl.SubListControl.Count > 0)
                    {
                      parentListValues =
                        ctrl.SubListControl.Select(
                          openApiControl =>
                          (SearchStringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[
                            openApiControl.IdControl]).Where(currentCtrl => currentCtrl.Text != "")
                            .Aggregate(parentListValues,
                                       (current, currentCtrl) => current + OBSConst.VALUE_SEPARATOR + currentCtrl.Text);
                    }

                    // Present because the VALUELIST holder came earlier in the session list and
                    // was added to the response by the String case.
                    StringControl hiddenListItemValue = (StringControl)((CustomSettingScreenItemsResponse)e.Response).InputControls[OBSConst.VALUELIST + ctrl.IdDb];
                    if (hiddenListItemValue != null)
                    {
                      hiddenListItemValue.Text = parentListValues;
                    }

                  }
                }
                catch (Exception ex)
                {
                  LogFileManager.Error("Error in InputControlType.SearchString", GetType(), ex);
                }

                break;
              }
          }

        }
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
      }
    }

    /// <summary>
    /// Checks the values submitted from the custom setting screen against the rules recorded by
    /// gServer_CustomSettingScreenItemsRequest. Each failed rule sets Result false and overwrites
    /// ErrorMessage, so only the last failing index is reported.
    /// </summary>
    private void gServer_CustomSettingValidate(object sender, CustomSettingValidateEventArgs e)
    {
      try
      {
        e.Response.Result = true;

        // ListAdvancedIndex entries are "id;format;name;mandatory". Each is matched against the
        // submitted values by control id.
        foreach (string advancedIndex in _sessions[e.Request.SessionID].ListAdvancedIndex)
        {
          foreach (InputControlValue item in e.Request.CustomSetting.InputControlValues)
          {

            if (item.ControlID == advancedIndex.Split(';')[0])
            {
              // A value is checked when the index is mandatory or the value is non-empty. An empty
              // optional field therefore passes, and an empty mandatory field fails unless its
              // format accepts the empty string.
              if (advancedIndex.Split(';')[3] != "false" || item.Value != "")
              {

                // Example: format "AN(3)" accepts one letter followed by up to three digits, such
                // as "B12", and rejects "12B".
                if (!VerifyMask(item.Value, advancedIndex.Split(';')[1]))
                {
                  e.Response.Result = false;
                  e.Response.ErrorMessage = I18n._("SolleLor.msg.ErrorOccuredinIndex") + " \"" + advancedIndex.Split(';')[2] +
                                            "\".\n" + I18n._("SolleLor.msg.Verifyformatplease");
                }
              }
            }
          }
        }
        // ListDecimalIndex entries are "id;name;mandatory", with the same rule that empty optional
        // values are skipped.
        foreach (string decimalIndex in _sessions[e.Request.SessionID].ListDecimalIndex)
        {
          foreach (InputControlValue item in e.Request.CustomSetting.InputControlValues)
          {
            if (item.ControlID == decimalIndex.Split(';')[0])
            {
              if (decimalIndex.Split(';')[2] != "false" || item.Value != "")
              {
                decimal d;
                // Spaces are removed first. Parsing uses invariant culture and
                // NumberStyles.Number, so "1 234.5" is accepted as 1234.5 and "abc" fails.
                if (!Decimal.TryParse(item.Value.Replace(" ", ""), System.Globalization.NumberStyles.Number,
                                      System.Globalization.CultureInfo.InvariantCulture, out d))
                {
                  e.Response.Result = false;
                  e.Response.ErrorMessage = I18n._("SolleLor.msg.ErrorOccuredinIndex") + " \"" +
                                            decimalIndex.Split(';')[1] + "\".\n" + I18n._("SolleLor.msg.VerifyDecimal");
                }
              }
            }
          }
        }
        // Rejects when a mandatory top dynamic or string selection, or one of its mandatory
        // levels, still shows the localized Select text or "UNSELECTED". Levels are created
        // READONLY and only become MANDATORY when gServer_InputControlValidate unlocks them with
        // the top control's edit type, so locked levels are not required.
        if (
          _sessions[e.Request.SessionID].ListOpenApiControls.Where(
            ctrl =>
            (ctrl.TypeControl == InputControlType.DynamicSelection ||
             ctrl.TypeControl == InputControlType.StringSelection) && ctrl.EditType == EditType.MANDATORY)
            .Any(ctrl => e.Request.CustomSetting.InputControlValues[ctrl.IdControl].Value == I18n._("SolleLor.msg.Select") || e.Request.CustomSetting.InputControlValues[ctrl.IdControl].Value == "UNSELECTED"|| ctrl.SubListControl.Any(subCtrl => subCtrl.EditType == EditType.MANDATORY && (e.Request.CustomSetting.InputControlValues[subCtrl.IdControl].Value == I18n._("SolleLor.msg.Select") || e.Request.CustomSetting.InputControlValues[subCtrl.IdControl].Value == "UNSELECTED"))))
        {
          e.Response.Result = false;
          e.Response.ErrorMessage = I18n._("SolleLor.msg.FillMandatoryFields");
        }
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
      }
    }

    /// <summary>
    /// Runs the same three checks as gServer_CustomSettingValidate, reading the panel screen's
    /// InputControlValues directly instead of the custom setting's.
    /// </summary>
    private void gServer_PanelScreenValidate(object sender, PanelScreenValidateEventArgs e)
    {
      try
      {
        e.Response.Result = true;

        foreach (string advancedIndex in _sessions[e.Request.SessionID].ListAdvancedIndex)
        {
          foreach (InputControlValue item in e.Request.InputControlValues)
          {

            if (item.ControlID == advancedIndex.Split(';')[0])
            {
              if (advancedIndex.Split(';')[3] != "false" || item.Value != "")
              {

                if (!VerifyMask(item.Value, advancedIndex.Split(';')[1]))
                {
                  e.Response.Result = false;
                  e.Response.ErrorMessage = I18n._("SolleLor.msg.ErrorOccuredinIndex") + " \"" + advancedIndex.Split(';')[2] +
                                            "\".\n" + I18n._("SolleLor.msg.Verifyformatplease");
                }
              }
            }
          }
        }
        foreach (string decimalIndex in _sessions[e.Request.SessionID].ListDecimalIndex)
        {
          foreach (InputControlValue item in e.Request.InputControlValues)
          {
            if (item.ControlID == decimalIndex.Split(';')[0])
            {
              if (decimalIndex.Split(';')[2] != "false" || item.Value != "")
              {
                decimal d;
                if (!Decimal.TryParse(item.Value.Replace(" ", ""), System.Globalization.NumberStyles.Number,
                                      System.Globalization.CultureInfo.InvariantCulture, out d))
                {
                  e.Response.Result = false;
                  e.Response.ErrorMessage = I18n._("SolleLor.msg.ErrorOccuredinIndex") + " \"" +
                                            decimalIndex.Split(';')[1] + "\".\n" + I18n._("SolleLor.msg.VerifyDecimal");
                }
              }
            }
          }
        }
        if (
          _sessions[e.Request.SessionID].ListOpenApiControls.Where(
            ctrl =>
            (ctrl.TypeControl == InputControlType.DynamicSelection ||
             ctrl.TypeControl == InputControlType.StringSelection) && ctrl.EditType == EditType.MANDATORY)
            .Any(ctrl => e.Request.InputControlValues[ctrl.IdControl].Value == I18n._("SolleLor.msg.Select") || e.Request.InputControlValues[ctrl.IdControl].Value == "UNSELECTED" || ctrl.SubListControl.Any(subCtrl => subCtrl.EditType == EditType.MANDATORY && (e.Request.InputControlValues[subCtrl.IdControl].Value == I18n._("SolleLor.msg.Select") || e.Request.InputControlValues[subCtrl.IdControl].Value == "UNSELECTED"))))
        {
          e.Response.Result = false;
          e.Response.ErrorMessage = I18n._("SolleLor.msg.FillMandatoryFields");
        }
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
      }
    }

    /// <summary>
    /// Works out which list the device is opening from the control ID, then returns one page of it
    /// through LoadListItems.
    /// </summary>
    void gServer_SelectionListItemsRequest(object sender, SelectionListItemsRequestEventArgs e)
    {
      try
      {
        e.Response.Result = true;
        List<DBITEM> listItems = new List<DBITEM>();

        // ID forms: IDLIST + listId gives listId, and IDLIST + listId + "-n" also gives listId
        // after cutting at the last '-'. Example: IDLIST + "7-2" gives "7".
        string id = e.Request.EventSource.ControlID;
        if (id.StartsWith(OBSConst.IDLIST))
        {
          id = id.Replace(OBSConst.IDLIST, "");
        }
        if (id.Contains("-"))
        {
          id = id.Remove(id.LastIndexOf("-"));
        }
        // A fixed-depth level id, IDLIST + listId + "Level" + n, still contains "Level", so its
        // list comes from SubListInfos under the full control id, which
        // gServer_InputControlValidate keeps current.
        if (id.Contains("Level"))
        {
          id = _sessions[e.Request.SessionID].SubListInfos[e.Request.EventSource.ControlID].ToString();
        }
        try
        {
          // A non-numeric id makes Int32.Parse throw. The error is logged and listItems stays
          // empty, so the response has Result true and no selections.
          listItems = LISTDB.GetItemsOfList(Int32.Parse(id));
          LogFileManager.Info("nb listItems " + listItems.Count, GetType(), null);
        }
        catch (Exception ex)
        {

          LogFileManager.Error("Liste non accessible", typeof(OBSOpenApiService), ex);
        }

        // An empty list skips LoadListItems, so TotalLength and Ended stay at whatever the
        // response already holds.
        if (listItems != null && listItems.Count > 0)
        {
          LoadListItems(listItems, e);
        }
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
      }
    }

    /// <summary>
    /// Uses the same id resolution as gServer_SelectionListItemsRequest, then keeps only items that
    /// start with the typed keyword and pages them by MaxNumber.
    /// </summary>
    private void gServer_SearchSelectionListItemsRequest(object sender, SearchSelectionListItemsRequestEventArgs e)
    {
      try
      {
        e.Response.Result = true;
        List<DBITEM> listItems = new List<DBITEM>();

        LogFileManager.Info("SessionID : " + e.Request.SessionID, GetType(), null);

        string id = e.Request.EventSource.ControlID;
        if (id.StartsWith(OBSConst.IDLIST))
        {
          id = id.Replace(OBSConst.IDLIST, "");
        }
        if (id.Contains("-"))
        {
          id = id.Remove(id.LastIndexOf("-"));
        }
        if (id.Contains("Level"))
        {
          id = _sessions[e.Request.SessionID].SubListInfos[e.Request.EventSource.ControlID].ToString();
        }
        try
        {
          // Items are filtered by GetItemsOfListStartWith with the keyword. A failure is logged
          // and leaves the list empty.
          listItems = LISTDB.GetItemsOfListStartWith(Int32.Parse(id), e.Request.Keyword);
        }
        catch (Exception ex)
        {

          LogFileManager.Error("Liste non accessible", typeof(OBSOpenApiService), ex);
        }

        // No match returns a single placeholder selection with the localized no-item-found text
        // and TotalLength 1. gServer_InputControlValidate treats that text as empty.
        if (listItems.Count == 0)
        {
          e.Response.TotalLength = 1;
          e.Response.Selections.Add(new Selection("UNSELECTED", I18n._("SolleLor.msg.NoItemFound")));
          return;
        }

        // Ended is true only when the whole result has fewer than MaxNumber items. The count is
        // then capped at MaxNumber.
        int numItemsLoadIncrement = listItems.Count;
        e.Response.Ended = numItemsLoadIncrement < MaxNumber;
        if (numItemsLoadIncrement > MaxNumber)
          numItemsLoadIncrement = MaxNumber;          

        // Near the end, the count is cut to what remains after StartIndex. Example: 250 items with
        // StartIndex 200 gives 200 + 100 > 250, so 50 items, indexes 200 to 249, are returned.
        if (e.Request.StartIndex + MaxNumber > listItems.Count)
          numItemsLoadIncrement = listItems.Count - e.Request.StartIndex;

        // TotalLength is the full filtered count, not the page size.
        e.Response.TotalLength = listItems.Count;
        for (int i = 0; i < numItemsLoadIncrement; i++)
        {
          DBITEM item = listItems.ElementAt(i + e.Request.StartIndex);
          e.Response.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
        }
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);

      }
    }

    /// <summary>
    /// Builds the index entry screen for the workflow chosen in gServer_PanelScreenRequest, so it
    /// needs CurrentWf set. It clears the session's controls, SubListInfos and rules, and adds a
    /// hidden WorkflowName control. It then adds one control per workflow index according to its
    /// type, mirroring each as an OpenApiControl and recording format and decimal rules for the
    /// validate handlers.
    /// </summary>
    void gServer_CustomSettingScreenItemsRequest(object sender, CustomSettingScreenItemsRequestEventArgs e)
    {
      try
      {
        LogFileManager.Info("gServer_CustomSettingScreenItemsRequest", GetType(), null);
        LogFileManager.Info("SessionID : " + e.Request.SessionID, GetType(), null);

        e.Response.Result = true;

        // The shared counter restarts at 1 for each screen build.
        _cptIdList = 1;
        // Clearing first makes a repeated request rebuild the screen from scratch instead of
        // appending duplicates.
        _sessions[e.Request.SessionID].ListOpenApiControls.Clear();
        _sessions[e.Request.SessionID].SubListInfos.Clear();
        _sessions[e.Request.SessionID].ListAdvancedIndex.Clear();
        _sessions[e.Request.SessionID].ListDecimalIndex.Clear();

        int counter;


        String startingIndexlabelTxt = I18n._("SolleLor.msg.IndexValues");
        
          // The counter starts at the number of indexes: WorkflowName takes that value and each
          // index control takes the next. Example: 3 indexes give 3 for WorkflowName and 4, 5, 6
          // for the indexes, with ids "_4", "_5", "_6", unless list levels take counters in
          // between.
          counter = _sessions[e.Request.SessionID].CurrentWf.WorkflowConfiguration.ListIndex.Count;
          
          // Carries the workflow name as a hidden value. It is stored as a hidden String control,
          // which gServer_InputControlValidate re-emits on every update.
          StringControl workflowName = NewHiddenStringControl(counter, "WorkflowName", _sessions[e.Request.SessionID].CurrentWf.Name);
          e.Response.InputControls.Add(workflowName);
            _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.String, true, counter, "WorkflowName",
                    0, "", "", 0, 0, _sessions[e.Request.SessionID].CurrentWf.Name, 0, "", null, false, false, EditType.HIDDEN));
            counter++;
          
          // 64 is the text length limit for text and formatted indexes, and the exponent passed to
          // ReturnMaxNumber for numeric ones.
          int indexNumberLength = 0x40;
        foreach (DRADEZA.Index index in _sessions[e.Request.SessionID].CurrentWf.WorkflowConfiguration.ListIndex)
        {
          String CustomName = index.Name;
          // Indexes whose PluginProducer is "lad manager", in any case and trimmed, get no
          // control. Types not handled in the switch, such as "SubListIndex", add nothing directly
          // and are only used as levels of their parent list.
          if (!(index.PluginProducer.ToLower().Trim() == "lad manager"))
          {
            string customControlId = "_" + counter;
            EditType editType = index.IsMandatory ? EditType.MANDATORY : EditType.NOEDIT;
            string controlIdForList = String.Empty;
            string indexType = index.Type;
            switch (indexType)
            {
              case "text":
                {
                  StringControl customStringControl = NewStringControl(counter, customControlId, CustomName,
                                                                       editType,
                                                                       startingIndexlabelTxt,
                                                                       0x00, indexNumberLength, "", 2);
                  e.Response.InputControls.Add(customStringControl);


                  _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.String, false, counter, customControlId,
                              0, CustomName, startingIndexlabelTxt, 0, indexNumberLength, "", 2, "", null, false, false, editType));
                  counter++;
                  LogFileManager.Debug("Index text : Name --> " + index.Name + " actualcounter --> " + counter, GetType(), null);

                }
                break;
              case "numeric":
                {
                  // The ReturnMaxNumber result is passed as the control's MaxLength and stored as
                  // the OpenApiControl's MaxLength. The stored ValueControl "0" is what
                  // gServer_InputControlValidate parses as the initial value.
                  int maxNumberIndex = ReturnMaxNumber(indexNumberLength);
                  NumericControl customNumericControl = NewNumericControl(counter, customControlId, CustomName, editType,
                                                                          startingIndexlabelTxt, 0x00, maxNumberIndex,
                                                                          5);
                  e.Response.InputControls.Add(customNumericControl);

                  _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.Numeric, false, counter, customControlId,
                              0, CustomName, startingIndexlabelTxt, 0, maxNumberIndex, "0", 5, "", null, false, false, editType));
                  counter++;

                }
                break;
              // Decimal indexes are entered as free text and only checked at validation, through
              // the ListDecimalIndex rule added here.
              case "decimal":
                if (index.IsMandatory)
                {
                  _sessions[e.Request.SessionID].ListDecimalIndex.Add(customControlId + ";" + CustomName + ";true");
                }
                else
                {
                  _sessions[e.Request.SessionID].ListDecimalIndex.Add(customControlId + ";" + CustomName + ";false");
                }
                StringControl strDecimalControl = NewStringControl(counter, customControlId, CustomName, editType,
                                                                   startingIndexlabelTxt, 0x00, 0x40, "", 6);

                e.Response.InputControls.Add(strDecimalControl);


                _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.String, false, counter, customControlId,
                            0, CustomName, startingIndexlabelTxt, 0, 0x40, "", 6, "", null, false, false, editType));
                counter++;

                break;
              case "date":
                // Defaults to today's date. The stored OpenApiControl uses a separate constructor
                // that takes the control's day, month and year.
                DateAndTimeControl customDateControl = NewDateAndTimeControl(counter, customControlId, CustomName,
                                                                             editType, startingIndexlabelTxt,
                                                                             DateTime.Now.Day, DateTime.Now.Month,
                                                                             DateTime.Now.Year, 3);
                e.Response.InputControls.Add(customDateControl);

                _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.DateAndTime, counter, customControlId,
                                 0, CustomName, editType, startingIndexlabelTxt, 3, customDateControl.Day, customDateControl.Month, customDateControl.Year));


                counter++;
                LogFileManager.Debug("Index text : Name --> " + index.Name + " actualcounter --> " + counter, GetType(), null);
                break;

              // Builds one list control and records it. The kind depends on two preferences, and
              // fixed-depth lists also get a hidden path holder and one level control per
              // SubListIndex entry.
              case "list":
                List<DBITEM> listItems = new List<DBITEM>();

                try
                {
                  // _isEditable is a field, so this read affects every list built afterwards and
                  // every later gServer_InputControlValidate call. A missing or unparsable value
                  // keeps the previous setting.
                  _isEditable = bool.Parse(PreferencesManager.GetValueOfAttribute("IsNotListEditable"));
                }
                catch (Exception ex)
                {
                  LogFileManager.Info("Autoriser l'édition de liste n'a jamais été initialisé", typeof(OBSOpenApiService), ex);
                }

                bool FindItemListEnableSocket;

                try
                {
                  // A missing or unparsable search preference falls back to ordinary selection
                  // lists.
                  FindItemListEnableSocket = bool.Parse(PreferencesManager.GetValueOfAttribute(OBSConst.PREF_FIND_ITEMLIST_ON_MFP));
                }
                catch (Exception ex)
                {
                  LogFileManager.Info("None Searchable List", GetType(), ex);
                  FindItemListEnableSocket = false;
                }

                // The id is IDLIST plus the LIST_NAME property. LIST_NAME is also parsed as the
                // list id below, so it must hold a number or the whole screen build fails in the
                // outer catch.
                controlIdForList = OBSConst.IDLIST + index.Properties["LIST_NAME"];


                if (ControlIdExists(controlIdForList, e.Request.SessionID))// workaround: la liste est un index et fait partie de ses enfants
                {
                  controlIdForList = controlIdForList + "-" + _cptIdList;
                  _cptIdList++;
                }

                // Collects the level controls of a fixed-depth list. It is handed to the list's
                // OpenApiControl so later requests see the levels, and it stays empty for
                // variable-depth lists.
                List<OpenApiControl> eachListcontrolList = new List<OpenApiControl>();

                // INCLUDE_ALL_ITEM goes into the constructor position that
                // gServer_InputControlValidate reads as IncludeSublists, turning on discovery of
                // child lists as items are picked. A missing or unparsable property leaves it
                // false.
                bool IncludeAllItem = false;
                try
                {
                  IncludeAllItem = bool.Parse(index.Properties["INCLUDE_ALL_ITEM"]);
                }
                catch (Exception ex)
                {
                  LogFileManager.Info("IndexAPI.IncludeAllItem de liste " + index.Name + " n'a jamais été initialisé", typeof(OBSOpenApiService), ex);
                }

                // FIXED_DEPTH chooses between sublists discovered at run time and level controls
                // built here from SubListIndex entries. It defaults to false.
                bool FixedDepth = false;
                try
                {
                  FixedDepth = bool.Parse(index.Properties["FIXED_DEPTH"]);

                }
                catch (Exception ex)
                {
                  LogFileManager.Info("Niveau fixe : " + FixedDepth.ToString(), GetType(), ex);

                }
                StringControl cntlist;
                // The hidden VALUELIST holder is stored before the list control.
                // gServer_InputControlValidate relies on that order to find it in the response
                // when it writes the path.
                if (FixedDepth)
                {
                  string parentListValues = OBSConst.VALUELIST + Int32.Parse(index.Properties["LIST_NAME"]);
                  cntlist= NewHiddenStringControl(0, parentListValues, "");
                  e.Response.InputControls.Add(cntlist);
                  _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.String, true,0, parentListValues, Int32.Parse(index.Properties["LIST_NAME"]), "", "", 0, 0, "", 0, "", null, false, false, EditType.HIDDEN));

                }

                // An unreadable list leaves listItems empty, so the control is still built with no
                // selections.
                try
                {
                  listItems = LISTDB.GetItemsOfList(Int32.Parse(index.Properties["LIST_NAME"]));
                }
                catch (Exception ex)
                {
                  LogFileManager.Info("Liste non accessible", typeof(OBSOpenApiService), ex);
                }
                // Control kind: a search control when the find-on-device preference is on.
                // Otherwise a dynamic selection when lists are not editable, or a string selection
                // when they are.
                if (FindItemListEnableSocket)
                {
                  SearchStringControl searchControl = NewSearchStringControl(counter, controlIdForList, CustomName, editType, startingIndexlabelTxt, I18n._("SolleLor.msg.Search"), 4);
                  e.Response.InputControls.Add(searchControl);

                  // Variable-depth: one control, recorded with an empty level list and
                  // FixedDepthList false.
                  if (!(FixedDepth))
                  {
                    _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.SearchString, false, counter, controlIdForList,
                        Int32.Parse(index.Properties["LIST_NAME"]), CustomName, startingIndexlabelTxt, 0, 64, "", 4, I18n._("SolleLor.msg.Search"), eachListcontrolList, IncludeAllItem, false, editType));
                    counter++;
                  }
                  else
                  {
                    // Levels are the SubListIndex entries whose PARENT_LIST_NAME equals this
                    // index's display name, in workflow order. Each gets the id controlIdForList +
                    // "Level" + LEVEL, starts READONLY and keeps the top list id as IdDb until
                    // gServer_InputControlValidate resolves its own list.
                    foreach (DRADEZA.Index indexListLevelControl in _sessions[e.Request.SessionID].CurrentWf.WorkflowConfiguration.ListIndex.FindAll(subIndex => (subIndex.Type == "SubListIndex" && subIndex.Properties["PARENT_LIST_NAME"] == CustomName)))
                    {
                      string levelParent = indexListLevelControl.Properties["LEVEL"];
                      String indexNameLevel = controlIdForList + "Level" + levelParent;

                      searchControl = NewSearchStringControl(counter, indexNameLevel, indexListLevelControl.Name, EditType.READONLY, startingIndexlabelTxt, I18n._("SolleLor.msg.Search"), 4);
                      e.Response.InputControls.Add(searchControl);
                      eachListcontrolList.Add(new OpenApiControl(InputControlType.SearchString, false, counter, indexNameLevel,
                         Int32.Parse(index.Properties["LIST_NAME"]), indexListLevelControl.Name, startingIndexlabelTxt, 0, 64, "", 4, I18n._("SolleLor.msg.Search"), null, false, false, EditType.READONLY));
                      counter++;
                    }

                    _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.SearchString, false, counter, controlIdForList,
                        Int32.Parse(index.Properties["LIST_NAME"]), CustomName, startingIndexlabelTxt, 0, 64, "", 4, I18n._("SolleLor.msg.Search"), eachListcontrolList, IncludeAllItem, true, editType));
                  }
                }
                else
                {
                  // Not editable: a dynamic selection whose values are item IDs.
                  if (!_isEditable)
                  {
                    DynamicSelectionControl dynSelControl = NewDynamicSelectionControl(counter, controlIdForList, CustomName, editType, startingIndexlabelTxt, I18n._("SolleLor.msg.Select"), 4);
                    try
                    {
                      foreach (DBITEM item in listItems)
                      {
                        dynSelControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                      }
                    }
                    catch (Exception ex)
                    {
                      LogFileManager.Info("listItems vide", typeof(OBSOpenApiService), ex);
                    }

                    e.Response.InputControls.Add(dynSelControl);

                    // Same layout as the search branch: one recorded control for a variable-depth
                    // list, or level controls followed by the top control with FixedDepthList
                    // true.
                    if (!(FixedDepth))
                    {
                      _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.DynamicSelection, false, counter, controlIdForList,
                  Int32.Parse(index.Properties["LIST_NAME"]), CustomName, startingIndexlabelTxt, 0, 0, "", 4, I18n._("SolleLor.msg.Select"), eachListcontrolList, IncludeAllItem, false, editType));
                      counter++;
                    }
                    else
                    {
                      foreach (DRADEZA.Index indexListLevelControl in _sessions[e.Request.SessionID].CurrentWf.WorkflowConfiguration.ListIndex.FindAll(subIndex => (subIndex.Type == "SubListIndex" && subIndex.Properties["PARENT_LIST_NAME"] == CustomName)))
                      {
                        string levelParent = indexListLevelControl.Properties["LEVEL"];
                        String indexNameLevel = controlIdForList + "Level" + levelParent;

                        dynSelControl = NewDynamicSelectionControl(counter, indexNameLevel, indexListLevelControl.Name, EditType.READONLY, startingIndexlabelTxt, I18n._("SolleLor.msg.Select"), 4);
                        e.Response.InputControls.Add(dynSelControl);
                        eachListcontrolList.Add(new OpenApiControl(InputControlType.DynamicSelection, false, counter, indexNameLevel,
                        Int32.Parse(index.Properties["LIST_NAME"]), indexListLevelControl.Name, startingIndexlabelTxt, 0, 64, "", 4, I18n._("SolleLor.msg.Select"), null, false, false, EditType.READONLY));
                        counter++;
                      }

                      _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.DynamicSelection, false, counter, controlIdForList,
                      Int32.Parse(index.Properties["LIST_NAME"]), CustomName, startingIndexlabelTxt, 0, 64, "", 4, I18n._("SolleLor.msg.Select"), eachListcontrolList, IncludeAllItem, true, editType));
                    }
                  }
                  else
                  {
                    // Editable: a string selection whose values are item names, limited to 64
                    // characters.
                    StringSelectionControl stringSeclControl = NewStringSelectionControl(counter, controlIdForList, CustomName, editType, startingIndexlabelTxt, I18n._("SolleLor.msg.Select"), 64, "", 4);
                    try
                    {
                      foreach (DBITEM item in listItems)
                      {
                        stringSeclControl.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
                      }
                    }
                    catch (Exception ex)
                    {
                      LogFileManager.Info("listItems vide", typeof(OBSOpenApiService), ex);
                    }


                    e.Response.InputControls.Add(stringSeclControl);

                    // Same variable-depth and fixed-depth layout as the branches above, with
                    // string selection levels.
                    if (!(FixedDepth))
                    {
                      _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.StringSelection, false, counter, controlIdForList,
                                                                                                Int32.Parse(index.Properties["LIST_NAME"]), CustomName, startingIndexlabelTxt, 0, 64, "", 4, I18n._("SolleLor.msg.Select"), eachListcontrolList, IncludeAllItem, false, editType));
                      counter++;
                    }
                    else
                    {
                      foreach (DRADEZA.Index indexListLevelControl in _sessions[e.Request.SessionID].CurrentWf.WorkflowConfiguration.ListIndex.FindAll(subIndex => (subIndex.Type == "SubListIndex" && subIndex.Properties["PARENT_LIST_NAME"] == CustomName)))
                      {

                        string levelParent = indexListLevelControl.Properties["LEVEL"];
                        String indexNameLevel = controlIdForList + "Level" + levelParent;

                        stringSeclControl = NewStringSelectionControl(counter, indexNameLevel, indexListLevelControl.Name, EditType.READONLY, startingIndexlabelTxt, I18n._("SolleLor.msg.Select"), 64, "", 4);
                        e.Response.InputControls.Add(stringSeclControl);
                        eachListcontrolList.Add(new OpenApiControl(InputControlType.StringSelection, false, counter, indexNameLevel,
                       Int32.Parse(index.Properties["LIST_NAME"]), indexListLevelControl.Name, startingIndexlabelTxt, 0, 64, "", 4, I18n._("SolleLor.msg.Select"), null, false, false, EditType.READONLY));
                        counter++;
                      }

                      _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.StringSelection, false, counter, controlIdForList,
                      Int32.Parse(index.Properties["LIST_NAME"]), CustomName, startingIndexlabelTxt, 0, 64, "", 4, I18n._("SolleLor.msg.Select"), eachListcontrolList, IncludeAllItem, true, editType));
                    }
                  }
                }


                break;
              // Records the rule "id;INDEX_FORMAT;name;mandatory", which VerifyMask checks at
              // validation. The label shows the format with dots replaced by commas, followed by a
              // legend for A, T and N.
              case "formated":
                {
                  if (index.IsMandatory)
                  {
                    _sessions[e.Request.SessionID].ListAdvancedIndex.Add(customControlId + ";" +
                                                                       index.Properties["INDEX_FORMAT"] + ";" + CustomName + ";true");
                  }
                  else
                  {
                    _sessions[e.Request.SessionID].ListAdvancedIndex.Add(customControlId + ";" +
                                                                       index.Properties["INDEX_FORMAT"] + ";" + CustomName + ";false");
                  }
                  string startingLabeltext = I18n._("SolleLor.msg.FormatIndexValue") + " :\n " +
                                               index.Properties["INDEX_FORMAT"].Replace(".", ",") + "\nNB : A = Alphabetic , T = Alphanumeric , N = Numeric";

                  StringControl customStringControl = NewStringControl(counter, customControlId, CustomName, editType,
                                                                       startingLabeltext,
                                                                       0x00, indexNumberLength, "", 2);
                  e.Response.InputControls.Add(customStringControl);

                  _sessions[e.Request.SessionID].ListOpenApiControls.Add(new OpenApiControl(InputControlType.String, false, counter, customControlId,
                             0, CustomName,startingLabeltext, 0, indexNumberLength, "", 2, "", null, false, false, editType));
                  counter++;
                }
                break;
            }
          }
        }
        LogFileManager.Info("End gServer_CustomSettingScreenItemsRequest", GetType(), null);
      }
      catch (Exception ex)
      {
        LogFileManager.Error("End gServer_CustomSettingScreenItemsRequest : ", GetType(), ex);

      }
    }

    /// <summary>
    /// Handles a tap on a job ticket. gServer_JobTicketScreenItemsRequest used the workflow's list
    /// index as the ticket ID, so a numeric ID selects that workflow as CurrentWf and opens the
    /// custom setting screen. Example: ticket "2" selects Workflows[2]. Any other ID is refused,
    /// and an index past the end throws, so the catch sets Result false.
    /// </summary>
    void gServer_PanelScreenRequest(object sender, PanelScreenRequestEventArgs e)
    {
      try
      {
        LogFileManager.Info("gServer_PanelScreenRequest MFPAdress " + e.IPAddress, GetType(), null);

        e.Response.Result = true;

        int test;
        if (int.TryParse(e.Request.EventSource.ControlID, out test))
        {
          CustomSettingScreen customSettingScreen = new CustomSettingScreen(e.Request.EventSource.ControlID, I18n._("SolleLor.msg.ListOfIndex"));
          customSettingScreen.LinkButton.Enable = false;
          e.Response.PanelScreen = (PanelScreen)customSettingScreen;
          e.Response.Validate = true;

          // CurrentWf must be set here, because gServer_CustomSettingScreenItemsRequest builds its
          // controls from it.
          _sessions[e.Request.SessionID].CurrentWf = _sessions[e.Request.SessionID].Workflows[test];
        }
        else
        {
          e.Response.Result = false;
          e.Response.ErrorMessage = "Unknown Source Control: " + e.Request.EventSource.ControlID;
        }
        LogFileManager.Info("End gServer_PanelScreenRequest", GetType(), null);

      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
        e.Response.Result = false;
      }
    }

    /// <summary>
    /// Adds one ticket per session workflow, with its list index as the ID so
    /// gServer_PanelScreenRequest can map it back. Scan defaults come from the first plugin's
    /// config: format, compact-PDF flag, resolution and color. A workflow missing one of these keys
    /// throws; the catch logs it, keeps the tickets already added and leaves TotalLength and Ended
    /// unset.
    /// </summary>
    void gServer_JobTicketScreenItemsRequest(object sender, JobTicketScreenItemsRequestEventArgs e)
    {
      try
      {
        LogFileManager.Info("gServer_JobTicketScreenItemsRequest", GetType(), null);

        e.Response.Result = true;

        for (int i = 0; i < _sessions[e.Request.SessionID].Workflows.Count; i++)
        {
          string isPdfCompact =
            _sessions[e.Request.SessionID].Workflows[i].WorkflowConfiguration.WorkflowPlugins[0].Config[
              "isPDFcompact"].ToUpper();
          string inputType = _sessions[e.Request.SessionID].Workflows[i].WorkflowConfiguration.WorkflowPlugins[0].Config["format"].ToUpper();
          // An isPDFcompact value of "true", in any case, overrides the configured format with
          // COMPACT-PDF.
          if (isPdfCompact.ToLower() == "true")
          {
            inputType = "COMPACT-PDF";
          }
          string inputResolution =
            _sessions[e.Request.SessionID].Workflows[i].WorkflowConfiguration.WorkflowPlugins[0].Config["resolution"].ToLower();
          string inputColor = _sessions[e.Request.SessionID].Workflows[i].WorkflowConfiguration.WorkflowPlugins[0].Config["color"].
            ToUpper();

          JobTicket jTicket = new JobTicket(i.ToString(), _sessions[e.Request.SessionID].Workflows[i].Name);
          jTicket.CustomSetting.LinkCustomSettingScreen = true;
          jTicket.IconNo = 1;
          // The type and color are upper-cased and the resolution lower-cased to match the
          // literals AddScanSetting compares against.
          jTicket.ScanSetting = AddScanSetting(inputType, inputResolution, inputColor);
          e.Response.JobTicketObjects.Add(jTicket);
        }

        // All tickets are sent in one response, so Ended is always true here.
        e.Response.TotalLength = e.Response.JobTicketObjects.Count;
        e.Response.Ended = true;
        LogFileManager.Info("JobTickets = " + e.Response.JobTicketObjects.Count, GetType(), null);

        LogFileManager.Info("END gServer_JobTicketScreenItemsRequest", GetType(), null);

      }
      catch (Exception err)
      {
        LogFileManager.Error("", GetType(), err);
      }
    }

    private void gServer_InitialPanelScreenRequest(object sender, InitialPanelScreenRequestEventArgs e)
    {
      try
      {
        LogFileManager.Info("gServer_InitialPanelScreenRequest", GetType(), null);

        e.Response.Result = true;

        //choix du workflow
        JobTicketScreen jobTkScreen = new JobTicketScreen("TICKETS", I18n._("SolleLor.msg.ListOfWorkflow"));
        // The first screen the device shows: a job ticket list with compact buttons, with the id
        // TICKETS.
        jobTkScreen.ButtonSize = ButtonSize.COMPACT;
        e.Response.PanelScreen = jobTkScreen;

        LogFileManager.Info("End gServer_InitialPanelScreenRequest", GetType(), null);
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
        e.Response.Result = false;
      }
    }

    /// <summary>
    /// Tells the device to upload scanned images to a WebDAV directory on this host, using the
    /// OPENAPI_PORT preference. That is a different key from OPEN_API_PORT, which BeginListening
    /// uses for the listener. A missing or non-numeric value throws, and the catch returns Result
    /// false with the localized configuration error followed by the exception message.
    /// </summary>
    void gServer_ImageTransferSettingRequest(object sender, ImageTransferSettingRequestEventArgs e)
    {
      try
      {
        LogFileManager.Info("gServer_ImageTransferSettingRequest", GetType(), null);
        e.Response.Result = true;
        WebDavImageTransferSetting transferSetting = new WebDavImageTransferSetting();
        transferSetting.Address = Utility.IpAddress;
        LogFileManager.Info("@IP du serveur OpenAPI : " + transferSetting.Address, GetType(), null);

        transferSetting.PortNo = Int32.Parse(PreferencesManager.GetValueOfAttribute("OPENAPI_PORT"));
        LogFileManager.Info("Port Apache : " + transferSetting.PortNo, GetType(), null);

        transferSetting.Directory = "/webdav/MFP2/";
        LogFileManager.Info("Chemin webdav : " + transferSetting.Directory, GetType(), null);

        transferSetting.UserName = "admin";
        transferSetting.UserPassword = "admin";
        transferSetting.Encryption.Enable = false;
        e.Response.ImageTransferSetting = transferSetting;
        LogFileManager.Info("End gServer_ImageTransferSettingRequest", GetType(), null);

      }
      catch (Exception err)
      {
        e.Response.Result = false;
        e.Response.ErrorMessage = I18n._("SolleLor.msg.ConfigurationError") + err.Message; ;
        LogFileManager.Error("", GetType(), err);
      }
    }

    void gServer_ApplicationAuthenticate(object sender, ApplicationAuthenticateEventArgs e)
    {
      try
      {
        LogFileManager.Info("gServer_ApplicationAuthenticate", GetType(), null);
        e.Response.Result = true;
        e.Response.UserName = e.Request.UserName;

        // An empty or null LoginID falls back to the user ID "999".
        if (!String.IsNullOrEmpty(e.Request.LoginID))
          e.Response.UserID = e.Request.LoginID;
        else
          //select all as default
          e.Response.UserID = "999";

        // No web service access info is requested from the device.
        e.Response.WebServiceAccessInfoRequestType = WebServiceAccessInfoRequestType.None;
        LogFileManager.Info("End gServer_ApplicationAuthenticate", GetType(), null);
      }
      catch (Exception ex)
      {
        LogFileManager.Fatal("", GetType(), ex);
        e.Response.Result = false;
        e.Response.ErrorMessage = ex.Message;
      }
    }

    /// <summary>
    /// Loads every .wf file from the workflows folder and keeps those whose first plugin name
    /// contains "OpenAPI" and that list the calling device. The session is created only if at least
    /// one workflow remains. Otherwise it is refused with the no-workflow message and no entry is
    /// added, so the other handlers cannot find it.
    /// </summary>
    void gServer_SessionBegin(object sender, SessionBeginEventArgs e)
    {
      try
      {
        LogFileManager.Info("gServer_SessionBegin", GetType(), null);

        SessionData localsession = new SessionData();

        DirectoryInfo di = new DirectoryInfo(OBSConst.WORKFLOWS_FOLDER);
        // Only the top folder is searched, and an empty folder refuses the session straight away.
        FileInfo[] wfs = di.GetFiles("*.wf");
        if (wfs.Length > 0)
        {
          foreach (FileInfo t in wfs)
          {
            try
            {
              // A file that fails to load, or that has no plugins, is logged and skipped, and the
              // remaining files are still tried.
              Workflow w = ObjectXMLSerializer<Workflow>.Load(t.FullName);
              if (w.WorkflowConfiguration.WorkflowPlugins[0].Name.Contains("OpenAPI"))
              {
                
                // IsMFPCheckedInWorkflow rereads the device setting files for every candidate
                // workflow.
                if (IsMFPCheckedInWorkflow(w, e.IPAddress))
                {
                  localsession.Workflows.Add(w);
                }
              }
            }
            catch (Exception ex)
            {
              LogFileManager.Error("", GetType(), ex);
            }
          }
          if (localsession.Workflows.Count == 0)
          {
            e.Response.Result = false;
            e.Response.ErrorMessage = I18n._("SolleLor.msg.NoWorkflowfound");
            return;
          }
          localsession.Address = e.IPAddress;
          // Dictionary.Add throws on a session ID that is already present. The catch then refuses
          // the session with the connection error message.
          _sessions.Add(e.Request.SessionID, localsession);
          e.Response.SessionID = e.Request.SessionID;
          e.Response.Result = true;
          LogFileManager.Info("SessionID : " + e.Request.SessionID, GetType(), null);

        }
        else
        {
          e.Response.Result = false;
          e.Response.ErrorMessage = I18n._("SolleLor.msg.NoWorkflowfound");
        }

        LogFileManager.Info("End gServer_SessionBegin", GetType(), null);

      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
        e.Response.ErrorMessage = I18n._("SolleLor.msg.ErrortoConnecttoApp") + ex.Message;
        e.Response.Result = false;

      }
    }

    /// <summary>
    /// Resolves the workflow's checked device aliases to IP addresses through the *.setting files
    /// in the device folder, then tests the caller's IP by exact string equality. The aliases are
    /// in config keys MFP0 to MFPn-1, where n is NumberOfCheckedMFP. Example: NumberOfCheckedMFP
    /// "2", MFP0 "A" and MFP1 "B", with settings mapping A to ip1 and B to ip2, match callers at
    /// ip1 or ip2.
    /// </summary>
    private bool IsMFPCheckedInWorkflow(Workflow workflow, string IpMFP)
    {
      List<Mfp> ListDisplayedMfp = new List<Mfp>();
      // Without the device folder, no workflow can match, so every session is refused.
      if (!Directory.Exists(OBSConst.MFP_FOLDER))
      {
        return false;
      }
      DirectoryInfo di3 = new DirectoryInfo(OBSConst.MFP_FOLDER);

      // A settings file that fails to load is logged and skipped, so its alias resolves to
      // nothing.
      foreach (var file in di3.GetFiles("*.setting").ToList())
      {
        try
        {
          Mfp mfp = new Mfp();
          mfp = ObjectXMLSerializer<Mfp>.Load(file.FullName);
          mfp.Password = Utility.DecryptString(mfp.Password);
          ListDisplayedMfp.Add(mfp);
        }
        catch (Exception ex)
        {
          LogFileManager.Error("", GetType(), ex);
        }
      }

      List<string> listMFPCheckedInWorkflow = new List<string>();
      List<string> completeWorkflowMFP = new List<string>();
      // A missing or non-numeric NumberOfCheckedMFP throws. gServer_SessionBegin's per-file catch
      // then skips this workflow.
      int MFPNumbers = Int32.Parse(workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["NumberOfCheckedMFP"]);

      for (int i = 0; i < MFPNumbers; i++)
      {
        listMFPCheckedInWorkflow.Add(workflow.WorkflowConfiguration.WorkflowPlugins[0].Config["MFP" + i]);
      }
      foreach (string AliasMFPworkflow in listMFPCheckedInWorkflow)
      {
        foreach (Mfp mfpExistant in ListDisplayedMfp)
        {
          // The first setting with a matching alias wins, and later ones with the same alias are
          // ignored. An alias with no setting adds no address.
          if (mfpExistant.Alias == AliasMFPworkflow)
          {
            completeWorkflowMFP.Add(mfpExistant.IpAdress);
            break;
          }
        }
      }
      return completeWorkflowMFP.Contains(IpMFP);
    }
    #endregion

    #region ListElement
    /// <summary>
    /// Returns one page of a list, the same way gServer_SearchSelectionListItemsRequest does.
    /// Example: 120 items with StartIndex 100 gives 100 + 100 &gt; 120, so 20 items (indexes 100 to
    /// 119) are returned, with TotalLength 120 and Ended false because the list has at least
    /// MaxNumber items.
    /// </summary>
    private void LoadListItems(List<DBITEM> listItems, SelectionListItemsRequestEventArgs e)
    {
      try
      {

        int numItemsLoadIncrement = listItems.Count;

        // Ended depends only on the total size, not on StartIndex.
        if (numItemsLoadIncrement < MaxNumber)
        {
          e.Response.Ended = true;
        }
        else
        {
          e.Response.Ended = false;
        }
        if (numItemsLoadIncrement > MaxNumber)
          numItemsLoadIncrement = MaxNumber;

        // Once StartIndex plus a full page would run past the end, the count is cut to the
        // remaining items.
        if (e.Request.StartIndex + MaxNumber > listItems.Count)
          numItemsLoadIncrement = listItems.Count - e.Request.StartIndex;

        e.Response.TotalLength = listItems.Count;
        // Items come from StartIndex onward, each as a selection with its ID as the value and its
        // NAME as the text.
        for (int i = 0; i < numItemsLoadIncrement; i++)
        {
          DBITEM item = listItems.ElementAt(i + e.Request.StartIndex);
          e.Response.Selections.Add(new Selection(item.ID.ToString(), item.NAME));
        }
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);

      }

    }
    #endregion

    #region VerifyMask

    /// <summary>
    /// Turns the index format into an anchored, case-insensitive regex and tests the whole value. A
    /// format that fails to convert or compile is logged and counts as a failed check.
    /// </summary>
    private bool VerifyMask(string value, string mask)
    {
      try
      {
        string conMask = ConstructMask(mask);
        // IgnoreCase makes letter classes match either case, whatever letters the class lists.
        Regex regEx = new Regex(conMask, RegexOptions.IgnoreCase);
        return regEx.IsMatch(value);
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
        return false;
      }
    }

    /// <summary>
    /// Format letters: A is a letter (accented ones included), apostrophe or space. N is a digit. T
    /// is a letter, digit, apostrophe or space. Any other character is copied into the pattern as
    /// is, so it acts as a regex literal or operator. A letter followed by "(n)" may repeat zero to
    /// n times.
    /// </summary>
    private string ConstructMask(string mask)
    {

      string correctMask = "";
      // Splitting on '(' gives one piece per repetition count. The text after each '(' starts with
      // the count, cut at ')'.
      string[] specialCaractere = mask.Split('(');
      for (int i = 0; i < specialCaractere.Length - 1; i++)
      {
        char ch = specialCaractere[i][specialCaractere[i].Length - 1];
        // Example: "AN(3)" splits into "AN" and "3)", so "(3)" becomes "{0,3}" and the mask reads
        // "AN{0,3}". A count that is not a number throws, and VerifyMask then reports failure.
        int nbChars = Int32.Parse(specialCaractere[i + 1].Split(')')[0]);
        mask =
          mask.Replace(
            "(" + nbChars + ")", "{0," + nbChars + "}");
      }

      // The braces and digits added above are not A, N or T, so they pass through unchanged as the
      // regex quantifier.
      foreach (char ch in mask)
      {
        if (ch == 'A')
        {
          correctMask += "[a-zA-Zéèùàã'çâêôîûäüöàÉÈÙÀÃÇÂÊÔÎÛÄÜÖ ]";
        }
        else if (ch == 'N')
        {
          correctMask += "[0-9]";
        }
        else if (ch == 'T')
        {
          correctMask += "[a-zA-z0-9éèùàã'çâêôîûäüöàÉÈÙÀÃÇÂÊÔÎÛÄÜÖ ]";
        }
        else
        {
          correctMask += ch;
        }
      }
      // Anchoring makes the whole value match. Example: "AN(3)" ends as ^, the letter class,
      // [0-9]{0,3}, then $.
      return "^" + correctMask + "$";

    }
    #endregion

    #region ReturnMaxNumber
    /// <summary>
    /// Returns 10 raised to the given power, minus 1, as an int; for example 3 gives 999. The catch
    /// returns 1.
    /// </summary>
    private int ReturnMaxNumber(int indexNumberLength)
    {
      try
      {
        return (int)Math.Pow(10, indexNumberLength) - 1;
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
        return 1;
      }
    }
    #endregion

    #region initScanSetting
    /// <summary>
    /// Builds the ticket's scan defaults from workflow config values. File type, resolution and
    /// color each enable exactly one matching choice and make it the default, falling back to TIFF,
    /// 600x600 and black and white for any value not recognised. The matching is case-sensitive
    /// against upper-case types and colors and lower-case resolutions. A failure is logged and
    /// returns null as the ticket's ScanSetting.
    /// </summary>
    private ScanSetting AddScanSetting(string inputType,
                                       string inputResolution, string inputColor)
    {
      try
      {
        ScanSetting scanSetting = new ScanSetting();

        scanSetting.Enabled = true;

        scanSetting.FileType.Visible = true;
        scanSetting.FileType.AllowEdit = true;
        scanSetting.FileType.PdfEncryption = false;
        scanSetting.FileType.Selectable.Jpeg = false;
        // JPEG is never offered. PDF and compact PDF each disable the other choices.
        if (inputType == "PDF")
        {
          scanSetting.FileType.Selectable.Pdf = true;
          scanSetting.FileType.Default = ScanFileType.PDF;
          scanSetting.FileType.Selectable.CompactPdf = false;
          scanSetting.FileType.Selectable.Tiff = false;
        }
        else if (inputType == "COMPACT-PDF")
        {
          scanSetting.FileType.Selectable.CompactPdf = true;
          scanSetting.FileType.Default = ScanFileType.CompactPDF;
          scanSetting.FileType.Selectable.Pdf = false;
          scanSetting.FileType.Selectable.Tiff = false;
        }
        else
        {
          scanSetting.FileType.Selectable.Tiff = true;
          scanSetting.FileType.Default = ScanFileType.TIFF;
          scanSetting.FileType.Selectable.CompactPdf = false;
          scanSetting.FileType.Selectable.Pdf = false;
        }

        scanSetting.Resolution.Visible = true;
        scanSetting.Resolution.AllowEdit = true;

        // Example: "300x300" enables only that resolution as default. An upper-case "300X300"
        // would fall through to 600x600, which is why the caller lower-cases the value.
        if (inputResolution == "200x100")
        {
          scanSetting.Resolution.Selectable.Dpi200x100 = true;
          scanSetting.Resolution.Default = ScanResolutionType.Resolution200x100;
        }
        else if (inputResolution == "200x200")
        {
          scanSetting.Resolution.Selectable.Dpi200x200 = true;
          scanSetting.Resolution.Default = ScanResolutionType.Resolution200x200;
        }
        else if (inputResolution == "300x300")
        {
          scanSetting.Resolution.Selectable.Dpi300x300 = true;
          scanSetting.Resolution.Default = ScanResolutionType.Resolution300x300;
        }
        else if (inputResolution == "400x400")
        {
          scanSetting.Resolution.Selectable.Dpi400x400 = true;
          scanSetting.Resolution.Default = ScanResolutionType.Resolution400x400;
        }
        else
        {
          scanSetting.Resolution.Selectable.Dpi600x600 = true;
          scanSetting.Resolution.Default = ScanResolutionType.Resolution600x600;
        }


        scanSetting.Color.Visible = true;
        scanSetting.Color.AllowEdit = true;
        // "FULL" and "GRAY" are the only recognised colors, and anything else selects black and
        // white.
        if (inputColor == "FULL")
        {
          scanSetting.Color.Selectable.FullColor = true;
          scanSetting.Color.Default = ScanColorType.FullColor;
        }
        else if (inputColor == "GRAY")
        {
          scanSetting.Color.Selectable.GrayScale = true;
          scanSetting.Color.Default = ScanColorType.GrayScale;
        }
        else
        {
          scanSetting.Color.Selectable.Black = true;
          scanSetting.Color.Default = ScanColorType.BlackWhite;
        }

        // These defaults do not come from the workflow: background removal off, left binding,
        // portrait, text originals and A4. Separate scan, original type and size stay editable on
        // the device.
        scanSetting.BackgroundRemoval.Default = ScanBackgroundRemovalType.Off;

        scanSetting.BindingPosition.Default = ScanBindingPositionType.Left;

        scanSetting.Duplex = null;

        scanSetting.OriginalDirection.Default = ScanOriginalDirectionType.Portrait;

        scanSetting.SeparateScan.Visible = true;
        scanSetting.SeparateScan.AllowEdit = true;

        scanSetting.OriginalType.Visible = true;
        scanSetting.OriginalType.AllowEdit = true;
        scanSetting.OriginalType.Default = ScanOriginalType.Text;

        scanSetting.ScanSize.Visible = true;
        scanSetting.ScanSize.AllowEdit = true;
        scanSetting.ScanSize.Default = ScanSizeType.A4;

        return scanSetting;
      }
      catch (Exception ex)
      {
        LogFileManager.Error("", GetType(), ex);
        return null;
      }
    }
    #endregion

    #region NewControl
    /// <summary>
    /// Builds an alphanumeric, unmasked text input. If setting a property fails, it logs and still
    /// returns the partly set control, so callers never get null.
    /// </summary>
    private StringControl NewStringControl(int counter, string idControl, string nameControl,
                                                    EditType editType, string message, int minLength,
                                                    int maxLength, string value, int numIcone)
    {
      StringControl strControl = new StringControl();
      try
      {
        strControl.Name = String.Format("{0}", (10 + counter));
        strControl.ID = idControl;
        strControl.Name = nameControl;
        strControl.Message = message;
        strControl.KeyBoardType = KeyBoardType.ALPHANUMERIC;
        strControl.AsteriskDisplayType = AsteriskDisplayType.NOMASK;
        strControl.MinLength = minLength;
        strControl.MaxLength = maxLength;
        strControl.IconNo = numIcone;
        strControl.Text = value;
        strControl.EditType = editType;
        strControl.UsageType = UsageType.UNIVERSAL;
        return strControl;
      }
      catch (Exception ex)
      {
        LogFileManager.Error(ex.Message, GetType(), ex);
        return strControl;
      }
    }


    /// <summary>
    /// A hidden text holder. No display name is given, so its Name stays 10 + counter. It carries
    /// WorkflowName and the VALUELIST path.
    /// </summary>
    private StringControl NewHiddenStringControl(int counter, string idControl, string value)
    {
      StringControl strControl = new StringControl();
      try
      {
        strControl.Name = String.Format("{0}", (10 + counter));
        strControl.ID = idControl;
        strControl.KeyBoardType = KeyBoardType.ALPHANUMERIC;
        strControl.AsteriskDisplayType = AsteriskDisplayType.NOMASK;
        strControl.Text = value;
        strControl.EditType = EditType.HIDDEN;
        return strControl;
      }
      catch (Exception ex)
      {
        LogFileManager.Error(ex.Message, GetType(), ex);
        return strControl;
      }
    }

    /// <summary>
    /// Numeric input with MinLength 0. The caller's maxLength is passed unchanged as MaxLength.
    /// </summary>
    private NumericControl NewNumericControl(int counter, string idControl, string nameControl,
                                                  EditType editType, string message, int value,
                                                  int maxLength, int iconNo)
    {
      NumericControl nControl = new NumericControl();
      try
      {
        nControl.Name = String.Format("{0}", (10 + counter));
        nControl.Message = message;
        nControl.ID = idControl;
        nControl.Name = nameControl;
        nControl.UsageType = UsageType.UNIVERSAL;
        nControl.EditType = editType;
        nControl.Value = value;
        nControl.IconNo = iconNo;
        nControl.InputType = InputType.NUMERIC;
        nControl.MinLength = 0;
        nControl.MaxLength = maxLength;
        return nControl;
      }
      catch (Exception ex)
      {
        LogFileManager.Error(ex.Message, GetType(), ex);
        return nControl;
      }
    }

    /// <summary>
    /// The date is fixed to the given day, month and year and shown as DDMMYYYY.
    /// </summary>
    private DateAndTimeControl NewDateAndTimeControl(int counter, string idControl, string nameControl,
                                                          EditType editType, string message,
                                                          int day, int month, int year, int iconNo)
    {
      DateAndTimeControl dControl = new DateAndTimeControl();
      try
      {
        dControl.Name = String.Format("{0}", (10 + counter));
        dControl.ID = idControl;
        dControl.Name = nameControl;
        dControl.Message = message;
        dControl.EditType = editType;
        dControl.IconNo = iconNo;
        dControl.DefaultType = DateTimeDefaultType.SPECIFIED;
        dControl.DateTimeFormat = DateTimeFormat.DDMMYYYY;
        dControl.Day = day;
        dControl.Month = month;
        dControl.Year = year;
        return dControl;
      }
      catch (Exception ex)
      {
        LogFileManager.Error(ex.Message, GetType(), ex);
        return dControl;
      }
    }

    /// <summary>
    /// Every dynamic selection starts with the "UNSELECTED" placeholder as its first choice and
    /// default. The validate handlers treat that value as missing, and the list cases use it as "no
    /// choice". The counter argument is not used.
    /// </summary>
    private DynamicSelectionControl NewDynamicSelectionControl(int counter, string idcontrol, string nameControl, EditType editType, string message, string listButtonName, int iconNo)
    {
      DynamicSelectionControl listControl = new DynamicSelectionControl();
      try
      {
        listControl.ID = idcontrol;
        listControl.Name = nameControl;
        listControl.Message = message;
        listControl.EditType = editType;
        listControl.UsageType = UsageType.UNIVERSAL;
        listControl.ListButtonName = listButtonName;
        listControl.IconNo = iconNo;
        listControl.ButtonSize = ButtonSize.REGULAR;
        listControl.UpdateScreenAfterInput = true;
        listControl.Selections.Add(new Selection("UNSELECTED", I18n._("SolleLor.msg.Select")));
        listControl.DefaultID = "UNSELECTED";


        return listControl;
      }
      catch (Exception ex)
      {
        LogFileManager.Error(ex.Message, GetType(), ex);
        return listControl;
      }
    }



    /// <summary>
    /// Editable selection list with alphanumeric input, minimum length 0 and the caller's maximum.
    /// The counter argument is not used.
    /// </summary>
    private StringSelectionControl NewStringSelectionControl(int counter, string idControl, string nameControl,
                                                             EditType editType, string message,
                                                             string buttonName, int maxLength, string value, int iconNo)
    {
      StringSelectionControl listControl = new StringSelectionControl();
      try
      {
        listControl.ID = idControl;
        listControl.Name = nameControl;
        listControl.Message = message;
        listControl.EditType = editType;
        listControl.UsageType = UsageType.UNIVERSAL;
        listControl.IconNo = iconNo;
        listControl.ListButton.Name = buttonName;
        listControl.KeyBoardType = KeyBoardType.ALPHANUMERIC;
        listControl.MinLength = 0;
        listControl.MaxLength = maxLength;
        listControl.Text = value;
        listControl.UpdateScreenAfterInput = true;
        listControl.ButtonSize = ButtonSize.REGULAR;
        return listControl;
      }
      catch (Exception ex)
      {
        LogFileManager.Error(ex.Message, GetType(), ex);
        return listControl;
      }
    }

    /// <summary>
    /// Search input whose list button has the id SEARCH and shows the caller's text, with the
    /// length capped at 64. The counter argument is not used.
    /// </summary>
    private SearchStringControl NewSearchStringControl(int counter, string idControl, string nameControl, EditType editType, string message, string buttonText, int numIcone)
    {
      SearchStringControl searchControl = new SearchStringControl();
      try
      {
        searchControl.ID = idControl;
        searchControl.Name = nameControl;
        searchControl.Message = message;
        searchControl.EditType = editType;
        searchControl.UsageType = UsageType.UNIVERSAL;
        searchControl.IconNo = numIcone;
        searchControl.ListButton = new ListButton("SEARCH", buttonText);
        searchControl.ButtonSize = ButtonSize.REGULAR;
        searchControl.UpdateScreenAfterInput = true;
        searchControl.MaxLength = 64;
        return searchControl;
      }
      catch (Exception ex)
      {
        LogFileManager.Error(ex.Message, GetType(), ex);
        return searchControl;
      }
    }
    #endregion
    #region ControlIdExists
    /// <summary>
    /// Reports whether any control of the session, or any of its sublist controls, has exactly this
    /// id. The list cases use it to de-duplicate generated list ids. An unknown session is logged
    /// and reported as not existing.
    /// </summary>
    private Boolean ControlIdExists(string idControl, string sessionId)
    {
      try
      {
        foreach (OpenApiControl ctrl in _sessions[sessionId].ListOpenApiControls)
        {
          // Controls built without sublists carry null here, so the null test skips them.
          if (ctrl.SubListControl != null)
          {
            foreach (OpenApiControl subCtrl in ctrl.SubListControl)
            {
              if (subCtrl.IdControl == idControl)
                return true;
            }
          }

          if (ctrl.IdControl == idControl)
            return true;
        }
      }
      catch (Exception ex)
      {
        LogFileManager.Error(ex.Message, GetType(), ex);
      }
      return false;
    }
    #endregion

    #region Component Designer
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Disposes the designer container, if one was set, before the base service.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Sets only the service name, which the constructor needs before the service is registered
    /// with the controller.
    /// </summary>
    private void InitializeComponent()
    {
      ServiceName = "OBSOpenApiService";
    }
    #endregion
  }
}
