/*
 * Decides whether device drivers from an earlier installation need migrating, and reports the
 * answer as a validation result with a text for the user. Execute first checks a migration state
 * from the registry; unless it reads "done", it uses a pending migration list file if one holds
 * names, and otherwise starts an FDT container and scans its driver catalog. Scan fills the shared
 * DtmList field. ReadMigrationFile can also fill it, and WriteMigrationFile and FormatDtmList read
 * it. Scan waits on a static event that the catalog's finish handler sets, and forwards catalog
 * progress to the caller. Any found driver turns the result into a warning; a fresh scan result is
 * saved so the next run reports it as pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using EH.C4DC;
using EH.C4DC.Fdt;
using OEMFDTContainer.Runtime;
using EH.C4DC.Fdt.Interfaces;
using EH.C4DC.Fdt.Interfaces.DataCatalog;
using EH.C4DC.EventArguments;

using System.ComponentModel.Composition;
using Pelreria.VisualInstaller.SystemValidation;
using Pelreria.VisualInstaller.Localization;
using RuntimeFrame;

using DTMSetup.Registry;
using Migration = DTMSetup.Migration;
namespace PreviousSetupValidation
{
  /// <summary>
  /// The export lets a MEF composition container find this class as one ISystemValidationItem among
  /// the validation items it collects.
  /// </summary>
  [Export(typeof(ISystemValidationItem))]
  public class PreviousSetupValidation : SystemValidationBase
  {
    /// <summary>
    /// Fixed node name for this item; the getter returns the same literal every time.
    /// </summary>
    public override string ValidationItemNodeName
    {
      get { return "PreviousSetupValidation"; }
    }

    #region Members

    /// <summary>
    /// Names of migratable drivers, set by ReadMigrationFile or replaced by Scan. It stays null
    /// until one of them assigns it, and Execute sets it back to null when a scan throws.
    /// </summary>
    private List<string> DtmList;
    /// <summary>
    /// Localized date of the migration file, set only by ReadMigrationFile and used only in the
    /// pending-migration detail text.
    /// </summary>
    private string _MigrationFileDate;

    #endregion

    /// <summary>
    /// The help button is hidden; the setter ignores any value, so the getter always returns false.
    /// </summary>
    public override bool ShowHelpActionButton
    {
      get { return false; }
      set { /* do nothing */ }
    }

    /// <summary>
    /// Fixed to false, like the other help flags here; assignments are ignored.
    /// </summary>
    public override bool ShowProgressOnHelpAction
    {
      get { return false; }
      set { /* do nothing */ }
    }

    /// <summary>
    /// Fixed to true; assignments are ignored.
    /// </summary>
    public override bool ShowProgressRingOnHelpAction
    {
      get { return true; }
      set { /* do nothing */ }
    }

    /// <summary>
    /// Text shown while help runs, built from a literal and the runtime type name, such as
    /// "Executing help..PreviousSetupValidation.PreviousSetupValidation".
    /// </summary>
    public override string HelpActionExecuteText
    {
      get
      {
        return "Executing help.." + this.GetType().ToString();
      }
      set { /* do nothing */ }
    }

    /// <summary>
    /// Button caption made of a literal followed directly by the full type name; the setter
    /// discards its value.
    /// </summary>
    public override string HelpActionButtonText
    {
      get
      {
        return "Help PreviousSetupValidation" + this.GetType().ToString();
      }
      set { /* do nothing */ }
    }

    /// <summary>
    /// Runs the whole check once and always ends with RaiseCompleted. A registry state of "done"
    /// skips all file and scan work and reports Ok. Otherwise the pending list file is used when it
    /// holds names, a fresh scan runs when it does not, and found names turn the result into a
    /// warning.
    /// </summary>
    public override void Execute()
    {
      // Default log text, kept when nothing is found, for example when a scan completes with an
      // empty list.
      string LogMessage = "PreviousSetupValidation: No DTMs found.";

      // Only the exact, case-sensitive value "done" ends the check early; null, empty or any other
      // text leads into the migration branch.
      string MigrationState = RegistryHelper.GetRegistryMigrationState();      
      // Starts at Ok and only moves to Warning, either through a failed scan or through found
      // drivers.
      ValidationState result = ValidationState.Ok;
      // Moves the progress bar off zero before the slow scan; catalog progress later raises it
      // further through UpdateProgressItem.
      RaiseProgressChanged(5);

      // The null-or-empty test is covered by the inequality as well; either way, every value other
      // than "done" enters this branch.
      if (String.IsNullOrEmpty(MigrationState) || (MigrationState != "done"))
      {
        // True only when the file exists and yields a non-empty list; that list then stands in for
        // a scan.
        bool MigrationFileRead = ReadMigrationFile();
        if (!MigrationFileRead)
        {
          // A scan failure is logged and turns the result into a warning. A partly filled DtmList
          // is dropped, so no incomplete list is reported or written.
          try
          {
            Scan();
          }
          catch (Exception ex)
          {
            result = ValidationState.Warning;
            LogMessage = "PreviousSetupValidation: Scan failed, DTMs unknown.";
            DtmList = null;
            Model.Logger.Log("DTM Scanner: Error while scanning.");
            Model.Logger.Log("Error Message: " + ex.Message + "\r\nStack trace: " + ex.StackTrace);
            if (ex.InnerException != null)
            {
              Model.Logger.Log("Inner Exception: " + ex.InnerException.Message + "\r\nStack trace: " + ex.InnerException.StackTrace);
            }
          }
        }

        // Finding no drivers leaves the result and the log message as they are.
        // Any found driver turns the result into a warning.
        if ((DtmList != null) && (DtmList.Count > 0))
        {          
          result = ValidationState.Warning;
          // Found names come either from a fresh scan or from the pending file, and the two cases
          // get different texts.
          if (!MigrationFileRead)
          {
            // For example, three matched names give "PreviousSetupValidation: 3 DTM(s) found,
            // migration is necessary."
            LogMessage = string.Format("PreviousSetupValidation: {0} DTM(s) found, migration is necessary.", DtmList.Count);

            // The localized result text gets the sorted name list as its first argument.
            // FormatDtmList sorts DtmList in place, so the file written next also receives the
            // sorted order.
            Detail = string.Format(
                                  Localization.GetString("PreviousSetupValidation_Result"),
                                  FormatDtmList()
                                  );

            // Saves the scanned list so the next run reads it through ReadMigrationFile and
            // reports it as pending instead of scanning again.
            WriteMigrationFile();
          }
          else
          {
            // Reached only when the list came from the file; nothing is rewritten, so the stored
            // file and its date stay as they are.
            LogMessage = string.Format("PreviousSetupValidation: {0} DTM(s) found in pending migration, continue migration.", DtmList.Count);

            // The pending text receives the file date as its first argument and the sorted name
            // list as its second.
            Detail = string.Format(
                                  Localization.GetString("PreviousSetupValidation_Pending"),
                                  _MigrationFileDate,
                                  FormatDtmList()
                                  );
          }         
        }
        
        // Logs exactly one summary line: no drivers, scan failed, drivers found, or pending
        // migration.
        Model.Logger.Log(LogMessage);
        // Runs on every path through the migration branch, whether or not a file was written, and
        // is skipped only when the registry state is "done".
        GrantAccesRights();
      }

      // Replaces the "..." placeholder that Initialize passed with an empty string, which marks
      // the item as finished in its title.
      Text = string.Format(Localization.GetString("PreviousSetupValidation_Text"), "");
      
      // Always the final step, so the caller gets exactly one completion per Execute, including
      // when the registry state is "done".
      RaiseCompleted(result);
    }

    /// <summary>
    /// Sets the title before Execute runs; the "..." argument marks the item as still pending.
    /// </summary>
    public override void Initialize()
    {
      // The localized format must accept one argument; Execute uses the same format with an empty
      // string.
      Text = string.Format(Localization.GetString("PreviousSetupValidation_Text"), "...");
    }

    /// <summary>
    /// Reports progress from 0 to 99 with a 50 ms pause per step, about 5 seconds in all, on the
    /// calling thread, then completes with a restart result.
    /// </summary>
    public override void ExecuteHelpAction()
    {
      // This method will be called if you select the help button.
      for (int i = 0; i < 100; i++)
      {
        RaiseHelpActionProgressChanged(i);
        System.Threading.Thread.Sleep(50);
      }

      // The completion text is a literal followed directly by the full type name.
      RaiseHelpActionCompleted(HelpActionResult.Restart, "Finish help" + this.GetType().ToString());
    }

    /// <summary>
    /// Starts a fresh FDT container, waits for its driver catalog to finish updating, and collects
    /// the names that pass the vendor, type and GoodDTMs checks into a new DtmList. A container
    /// that cannot start, or a catalog file that fails its check with an error other than a missing
    /// folder or file, leaves DtmList untouched. Exceptions from the catalog work propagate to
    /// Execute.
    /// </summary>
    private void Scan()
    {
      // Becomes true only after Start succeeds; the file check below can set it back to false.
      bool started = false;
      // The using block disposes the container on every exit, including after exceptions that skip
      // Shutdown.
      using (FdtContainer fdtContainer = new FdtContainer())
      {
        //Start Scanner DTM is is in own cache.
        fdtContainer.Host.ApplicationName = "DTMSetup2";
        // The path is made from the common application data folder, the host manufacturer and the
        // application name, so it depends on ApplicationName being set first.
        string fdtContainerPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), fdtContainer.Host.Manufacturer, fdtContainer.Host.ApplicationName);
        System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(fdtContainerPath);

        // Removing the existing cache folder makes the container build its catalog from scratch,
        // so results of an earlier run are not reused.
        if (dir.Exists)
        {
          // The folder is emptied before the delete, because DirectoryInfo.Delete without
          // arguments fails on a folder that is not empty.
          EH.C4DC.FileHandling.FileHandler.ClearDirectory(dir);
          dir.Delete();
        }

        // A start failure is logged and not rethrown, so Scan returns with DtmList unchanged and
        // Execute sees no exception.
        try
        {
          fdtContainer.Start();
          started = true;
        }
        catch (Exception ex)
        {
          // Keeps the flag false so the catalog steps below are skipped.
          started = false;

          Model.Logger.Log("DTM Scanner: Error starting FDT Container.");
          Model.Logger.Log("Error Message: " + ex.Message + "\r\nStack trace: " + ex.StackTrace);
          if (ex.InnerException != null)
          {
            Model.Logger.Log("Inner Exception: " + ex.InnerException.Message + "\r\nStack trace: " + ex.InnerException.StackTrace);
            // This line is logged only when the start failure carries an inner exception.
            Model.Logger.Log("DTM Scanner: No DTM installation found.");
          }
        }
        
        // A missing catalog folder or file does not change the flag; any other exception from the
        // check sets it to false, which skips the catalog work.
        try
        {
          // Opens the catalog file for reading only to check that it is usable; the result of the
          // call is not kept.
          fdtContainer.Host.FdtDtmCatalogManager.OpenFileCheck(System.IO.FileMode.Open, System.IO.FileAccess.Read);
        }
        catch (System.IO.DirectoryNotFoundException) { /* Folder DTM_ToolKit does not exits, so there is no DTM_ToolKit.db */}
        catch (System.IO.FileNotFoundException) { /* File DTM_ToolKit.db not found */ }
        catch { started = false; }

        // Reached with true only when Start succeeded and the file check did not fail with an
        // unexpected error.
        if (started)
        {
          // The catalog is opened for read and write with the container's user information and log
          // listener.
          IDTMCatalog fdtDTMCatalog = fdtContainer.RuntimeFrame.GetDTMCatalog(DataAccessModeEnum.ReadWrite, fdtContainer.Context.UserInformation.RuntimeFrameUserInformation, fdtContainer.Context.LogEventListener);
          
          //Update the catalog information. This removes all dtm information, which comes from dtms that are NOT installed.
          fdtContainer.Host.FdtDtmCatalogManager.ReloadAdditionalDtmCatalogInformation();

          // Wraps the catalog with the host and container; the finish event and DtmDeviceTypes
          // used below come from this object.
          DtmCatalogOverload dtmCatalogOverload = new DtmCatalogOverload(fdtContainer.Host, fdtContainer, fdtDTMCatalog);
          
          // The finally block disposes the catalog wrapper even when the update, the wait or the
          // listing throws.
          try    
          {
            // start update
            dtmCatalogOverload.UpdateFinished += new EventHandler<AsyncOperationFinishedEventArgs>(DtmCatalogUpdateFinished);
            // The finish handler is attached before the update starts, so a quick finish still
            // sets the event that the wait below depends on.
            dtmCatalogOverload.StartUpdate();

            //Get the progress item
            IProgressItem dtmCatalogUpdateProgressItem = LocateDtmCatalogUpdateProgressItem(dtmCatalogOverload);

            // With no progress item found within the timeout, the bar is not updated, but the scan
            // still waits for the finish event.
            if (dtmCatalogUpdateProgressItem != null)
              dtmCatalogUpdateProgressItem.Changed += new System.EventHandler<ProgressEventArgs>(UpdateProgressItem); 

            // A new empty list replaces any earlier content, so a completed scan with no matches
            // leaves Count at 0 and Execute keeps the result Ok.
            DtmList = new List<string>();
            // WaitOne without a timeout blocks until DtmCatalogUpdateFinished sets the event and
            // returns true once it is set, so the listing runs only after the update has finished.
            if (UpdateFinished.WaitOne())
            {
              string DtmName;

              // Each catalog entry is checked against three conditions and then against GoodDTMs;
              // entries that pass are added in catalog order.
              foreach (IDtmDeviceTypeInfo dtmInfo in dtmCatalogOverload.DtmDeviceTypes)
              {
                // Both lowercased vendor substrings must appear in the vendor name, and the driver
                // type must print as exactly "DeviceDTM"; other driver types are ignored.
                if (
                   (dtmInfo.Vendor.Name.ToLower().Contains("landezo")) &&
                   (dtmInfo.Vendor.Name.ToLower().Contains("dradalio")) &&
                   (dtmInfo.DtmType.ToString() == "DeviceDTM")
                   )
                {
                  // Matching is by whole name, ignoring case, against GoodDTMs only.
                  if (IsDtmMigratable(dtmInfo.Name))
                  {
                    DtmName = dtmInfo.Name;
                    // One exact catalog name, compared with case, is recorded under a different
                    // name; the replacement is also listed in GoodDTMs.
                    if (string.Compare(dtmInfo.Name, "Deltabar / FMD 7x / V1.00.xx") == 0)
                      DtmName = "Deltabar / FMD 7x / HART / FW 1.00.zz / Dev.Rev. 1";
                    
                    // Names are added as they come, so a name that appears twice in the catalog
                    // appears twice in the list.
                    DtmList.Add(DtmName); 
                  }
                }
              }
            }
          }
          finally
          {
            // Disposal runs before any exception reaches Execute, which then marks the result as a
            // warning and drops DtmList.
            if (dtmCatalogOverload != null)
              dtmCatalogOverload.Dispose();
          }

          // Reached only on a normal run; an exception skips this call and leaves cleanup to the
          // using block.
          fdtContainer.Shutdown();
        }
      }
    }

    /// <summary>
    /// Static, so every instance shares one signal. The auto-reset kind clears itself after
    /// releasing one WaitOne, which makes it ready for the next scan.
    /// </summary>
    private static readonly AutoResetEvent UpdateFinished = new AutoResetEvent(false);
    /// <summary>
    /// Attached to the catalog's UpdateFinished event in Scan. It releases the thread blocked in
    /// WaitOne and ignores the event arguments.
    /// </summary>
    private void DtmCatalogUpdateFinished(object sender, AsyncOperationFinishedEventArgs asyncOperationFinishedEventArgs)
    {
      UpdateFinished.Set();
    }

    /// <summary>
    /// Polls the host's active progress items for one whose progress context is the given catalog
    /// and returns the first match. It checks every 500 ms and returns null after 20 failed checks,
    /// so the longest wait is about 10 seconds; an item found on the first check returns at once.
    /// </summary>
    private IProgressItem LocateDtmCatalogUpdateProgressItem(IDtmCatalog dtmCatalog)
    {
      IProgressItem dtmCatalogProgressItem = null;
      // Counts failed lookups; a lookup that succeeds ends the loop before this counter matters.
      int TimeOut = 0;

      while (dtmCatalogProgressItem == null)                                       //Wait until the update action is started, but max 10 seconds.
      {
        // The filter selects items whose provider context refers to the catalog that Scan passed
        // in, so progress items from other work are ignored.
        IEnumerable<IProgressItem> items = dtmCatalog.FdtContainer.Host.ProgressHandler.ActiveItems.Where(item => item.ProgressProvider.ProgressContext == dtmCatalog);
        dtmCatalogProgressItem = items.FirstOrDefault();

        if (dtmCatalogProgressItem == null)
        {
          // The pause and count come only after a failed lookup, so 20 failures add up to 10
          // seconds.
          System.Threading.Thread.Sleep(500);

          TimeOut++;
          if (TimeOut >= 20)                                                        //Max 10 seconds
            return null;
        }
      }

      // Never null when reached here, because the loop exits only on a match; a timeout returns
      // null earlier.
      return dtmCatalogProgressItem;
    }

    /// <summary>
    /// Attached to the progress item's Changed event, so it runs whenever the catalog update
    /// reports new progress.
    /// </summary>
    private void UpdateProgressItem(System.Object sender, ProgressEventArgs progressEventArgs)
    {
      // Passes the item's percentage on unchanged, so the bar follows the catalog update after the
      // initial 5.
      RaiseProgressChanged(progressEventArgs.Item.Percentage);
    }

    /// <summary>
    /// Joins the names into one text, each followed by a new line, after sorting DtmList in place.
    /// For example, names "b" and "a" give "a", new line, "b", new line. A null list gives an empty
    /// string.
    /// </summary>
    private string FormatDtmList()
    {
      string Output = string.Empty;
      if (DtmList != null)
      {
        // Sorting changes the shared field itself, so every later reader, including
        // WriteMigrationFile, sees the sorted order.
        DtmList.Sort();
        foreach (string dtmName in DtmList)
        {
          // Each name gets its own line ending, so the text also ends with one.
          Output = Output + dtmName + Environment.NewLine;
        }
      }
      return Output;
    }

    /// <summary>
    /// Returns true when the name equals an entry of GoodDTMs, ignoring case, and stops at the
    /// first match. For example, a catalog name that differs from an entry only in letter case
    /// still passes. Entries are matched as literal text, with no patterns.
    /// </summary>
    private bool IsDtmMigratable(string name)
    {
      bool result = false;
            
      // Linear search; with several hundred entries a non-matching name is compared against every
      // one.
      foreach (string dtm in GoodDTMs)
      {
        // The third argument of string.Compare makes the comparison ignore case; a return of 0
        // means equal.
        if (string.Compare(name, dtm, true) == 0)
        {
          result = true;
          break;
        }
      }

      return result;
    }

    #region MigrationFile

    /// <summary>
    /// Saves DtmList through the migration file class; a failure is only logged and does not change
    /// the validation result.
    /// </summary>
    private void WriteMigrationFile()
    {
      Migration.MigrationFile migrationFile = new Migration.MigrationFile();
      try
      {
        // Called only after DtmList has been filled and sorted by FormatDtmList, so the file holds
        // a non-empty, sorted list.
        migrationFile.WriteList(DtmList);
      }
      catch (Exception ex)
      {
        Model.Logger.Log("PreviousSetupValidation: Error writing migration list file.");
        Model.Logger.Log("Error Message: " + ex.Message + "\r\nStack trace: " + ex.StackTrace);
      }
    }

    /// <summary>
    /// Fills DtmList and the file date from an existing migration file and returns true only when
    /// the list read back has at least one name. A missing file, a null or empty list, or an
    /// exception gives false, which leads Execute to scan instead.
    /// </summary>
    private bool ReadMigrationFile()
    {
      // Stays false unless a non-empty list is read and the date is obtained without an exception.
      bool result = false;
      
      Migration.MigrationFile migrationFile = new Migration.MigrationFile();
      // Without the file nothing is read, DtmList keeps its value and false is returned.
      if (migrationFile.Exists())
      {
        try
        {
          // This assignment happens before the date is read, so an exception from GetDate leaves
          // the list in DtmList while the method returns false.
          DtmList = migrationFile.ReadList();
          // The date is formatted with the localization culture; Execute later puts it into the
          // pending text.
          _MigrationFileDate = migrationFile.GetDate(Localization.Culture);
          
          // A null or empty list is treated the same as no file at all.
          if (DtmList != null)
          {
            if (DtmList.Count > 0)
            {
              result = true;
            }
          }
          

        }
        catch (Exception ex)
        {
          // The failure is logged and swallowed; the false result makes Execute scan instead.
          Model.Logger.Log("PreviousSetupValidation: Error reading migration list file.");
          Model.Logger.Log("Error Message: " + ex.Message + "\r\nStack trace: " + ex.StackTrace);
        }
      }
      
      // True means DtmList holds at least one name taken from the file.
      return result;
    }
    #endregion
    
    #region GrantAccessRights
    /// <summary>
    /// Calls GrantAccessRights on a new migration file object and a new scanner file object. It
    /// runs after any migration file has been written, and the registry "done" path skips it.
    /// </summary>
    private void GrantAccesRights()
    {
      // A fresh object is created each time; no state from the reading or writing objects is
      // reused.
      Migration.MigrationFile migrationFile = new Migration.MigrationFile();
      Migration.ScannerFile scannerFile = new Migration.ScannerFile();

      if (migrationFile != null)
      {
        // The migration file's rights are granted first and the scanner file's second; an
        // exception from the first call would prevent the second.
        migrationFile.GrantAccessRights();
      }

      if (scannerFile != null)
      {
        scannerFile.GrantAccessRights();
      }

    }

    #endregion

    private string[] TolerableDTMs = new string[] {
      "Internal_*",
      "FT_*",
      "Actuator Profile DTM",
      "Cerabar S Rev 2",
      "Cerabar S Rev 5",
      "Deltabar S Rev 2",
      "Deltabar S Rev 5",
      "Deltapilot S Rev 1",
      "Discrete Input Profile DTM",
      "Discrete Output Profile DTM",
      "Flow Device FXA193/291",
      "Flow Profile DTM",
      "Flow Verification DTM CDI",
      "Flow Verification DTM HART",
      "Flow Verification DTM Profibus DP/V1",
      "FMG60 Gammapilot M Rev 1",
      "Generic HART DTM",
      "Level Profile DTM",
      "Levelflex M Rev 3",
      "Liquiline M CM 42 pH/ORP Rev 1",
      "Liquiline M CM42 Cond Rev 1",
      "Liquiline M CM42 Doxygen Rev 1",
      "Liquiline_Cond Rev 1",
      "Liquiline_Cond Rev 2",
      "Liquiline_Oxygen Rev 1",
      "Liquiline_pHORP Rev 1",
      "Liquiline_pHORP Rev 2",
      "Micropilot M Rev 3",
      "Pressure Profile DTM",
      "PROline Promag 53/55 Rev 2",
      "PROline Promass 83 Rev 2",
      "PROline Prosonic Flow 93 Rev 1",
      "PROline Prosonic Flow 93 Rev 2",
      "Prosonic M Rev 3",
      "Prosonic M Rev 4",
      "RID1x Rev 1",
      "Temperature Profile DTM",
      "TMT125 Rev 1"
      };

    /// <summary>
    /// Names that IsDtmMigratable accepts, compared whole and ignoring case. Text such as "..." or
    /// "*" inside an entry is matched literally, not as a range or pattern. The name that Scan
    /// replaces and its replacement are both listed, so either one passes the check.
    /// </summary>
    private string[] GoodDTMs = new string[] {
      "Cerabar M / PMx 4x / PA / V1.0...V1.2",
      "Cerabar M / PMx 4x / V1.0 ... 1.2",
      "Cerabar M / PMx5x / FF / FW 1.00.zz / Dev.Rev.1",
      "Cerabar M / PMx5x / PA / FW 1.00.zz / Dev.Rev. 1",
      "Cerabar M 5x / PMx 5x / V1.00.xx",
      "Cerabar S / PMx 7x / FF / FW 4.00.zz / Dev.Rev. 7",
      "Cerabar S / PMx 7x / HART / FW 2.20.zz / Dev.Rev. 22",
      "Cerabar S / PMx 7x / IPCFF / V2.00.xx",
      "Cerabar S / PMx 7x / IPCFF / V3.00.xx",
      "Cerabar S / PMx 7x / IPCFF / V4.00.xx",
      "Cerabar S / PMx 7x / IPCHA / FW 2.20.zz / Dev.Rev. 22",
      "Cerabar S / PMx 7x / IPCHA / V1.00.xx",
      "Cerabar S / PMx 7x / IPCHA / V2.00.xx",
      "Cerabar S / PMx 7x / IPCHA / V2.10.xx",
      "Cerabar S / PMx 7x / IPCPA / FW 4.01.zz / Dev.Rev. 3",
      "Cerabar S / PMx 7x / IPCPA / V3.00.xx",
      "Cerabar S / PMx 7x / IPCPA / V4.00.xx",
      "Cerabar S / PMx 7x / PA / FW 4.01.zz / Dev.Rev. 3",
      "Cerabar S / PMx 7x / PA / V03.00.10",
      "Cerabar S / PMx 7x / PA / V4.00.xx",
      "Cerabar S / PMx 7x / V01.00",
      "Cerabar S / PMx 7x / V02.00",
      "Cerabar S / PMx 7x / V02.10.xx",
      "Cerabar S / PMx x3x / PA / V1.0",
      "Cerabar S / PMx x3x / PA / V1.1",
      "Cerabar S / PMx x3x / PA / V2.0...V2.2",
      "Cerabar S / PMx x3x / V1.x",
      "Cerabar S / PMx x3x / V2.x",
      "Cerabar S / PMx x3x / V3.x",
      "Cerabar S / PMx x3x / V5.0",
      "Cerabar S / PMx x3x / V7.1",
      "Cerabar S / PMx7x / FF / V3.00.xx / DevRev6",
      "Ceraphant T / PTx 3x / V1.01.xx",
      "CLD18 / CI / CDI / FW 1.00.zz",
      "CLD18 / CI / CDI / FW 2.00.zz",
      "CM14 / CC / CDI / FW 1.01.zz",
      "CM14 / CC / CDI / FW 2.00.zz",
      "CM14 / CI / CDI / FW 1.01.zz",
      "CM14 / CI / CDI / FW 2.00.zz",
      "CM14 / DO / CDI / FW 1.01.zz",
      "CM14 / DO / CDI / FW 2.00.zz",
      "CM14 / pH / CDI / FW 1.01.zz",
      "CM14 / pH / CDI / FW 2.00.zz",
      "Deltabar / FMD 7x / V1.00.xx",
      "Deltabar / FMD 7x / HART / FW 1.00.zz / Dev.Rev. 1",
      "Deltabar M / PMD5x / FF / FW 1.00.zz / Dev.Rev.1",
      "Deltabar M / PMD5x / PA / FW 1.00.zz / Dev.Rev. 1",
      "Deltabar M 5x / PMD 55 / V1.00.xx",
      "Deltabar S / PMx7x / FF / V3.00.xx / DevRev6",
      "Deltabar S / xMD 7x / FF / FW 4.00.zz / Dev.Rev. 7",
      "Deltabar S / xMD 7x / HART / FW 2.20.zz / Dev.Rev. 22",
      "Deltabar S / xMD 7x / IPCFF / V2.00.xx",
      "Deltabar S / xMD 7x / IPCFF / V3.00.xx",
      "Deltabar S / xMD 7x / IPCFF / V4.00.xx",
      "Deltabar S / xMD 7x / IPCHA / FW 2.20.zz / Dev.Rev. 22",
      "Deltabar S / xMD 7x / IPCHA / V1.00.xx",
      "Deltabar S / xMD 7x / IPCHA / V2.00.xx",
      "Deltabar S / xMD 7x / IPCHA / V2.10.xx",
      "Deltabar S / xMD 7x / IPCPA / FW 4.01.zz / Dev.Rev. 3",
      "Deltabar S / xMD 7x / IPCPA / V3.00.xx",
      "Deltabar S / xMD 7x / IPCPA / V4.00.xx",
      "Deltabar S / xMD 7x / PA / FW 4.01.zz / Dev.Rev. 3",
      "Deltabar S / xMD 7x / PA / V03.00.10",
      "Deltabar S / xMD 7x / PA / V4.00.xx",
      "Deltabar S / xMD 7x / V01.00",
      "Deltabar S / xMD 7x / V02.00",
      "Deltabar S / xMD 7x / V02.10.xx",
      "Deltabar S / xMD x3x / PA / V1.0",
      "Deltabar S / xMD x3x / PA / V1.1",
      "Deltabar S / xMD x3x / V1.x",
      "Deltabar S / xMD x3x / V2.x",
      "Deltabar S / xMD x3x / V5.0",
      "Deltabar S / xMD x3x / V7.1",
      "Deltabar S/ xMx x3x / PA / V2.0...V2.2",
      "Deltapilot M / FMB5x / FF / FW 1.00.zz / Dev.Rev.1",
      "Deltapilot M / FMB5x / PA / FW 1.00.zz / Dev.Rev. 1",
      "Deltapilot M 5x / FMB 5x / V1.00.xx",
      "Deltapilot S / DB 5x / PA / V1.0...V1.1",
      "Deltapilot S / DB 5x / PA / V1.3",
      "Deltapilot S / DB 5x / V1.x",
      "Deltapilot S / DB 5x / V2.0",
      "Deltapilot S / FEB 24 / PA / V2.0...V2.2",
      "Deltapilot S / FMB 70 / FF / FW 4.00.zz / Dev.Rev. 7",
      "Deltapilot S / FMB 70 / HART / FW 2.20.zz / Dev.Rev. 22",
      "Deltapilot S / FMB 70 / IPCFF / V3.00.xx",
      "Deltapilot S / FMB 70 / IPCFF / V4.00.xx",
      "Deltapilot S / FMB 70 / IPCHA / FW 2.20.zz / Dev.Rev. 22",
      "Deltapilot S / FMB 70 / IPCHA / V2.10.xx",
      "Deltapilot S / FMB 70 / IPCPA / FW 4.01.zz / Dev.Rev. 3",
      "Deltapilot S / FMB 70 / IPCPA / V4.00.xx",
      "Deltapilot S / FMB 70 / PA / FW 4.01.zz / Dev.Rev. 3",
      "Deltapilot S / FMB 70 / V02.10.xx",
      "Deltapilot S / FMB70 / FF / V3.00.xx / DevRev6",
      "Deltapilot S / FMB70 / PA / V4.00.xx",
      "Display / RIA45 / CDI / FW 1.03.zz",
      "Display / RIA46 / CDI / FW 1.03.zz",
      "Display / RID1x / CDI / FW 1.00.zz / Dev.Rev. 1",
      "Display / RMA42 / CDI / FW 1.03.zz",
      "Dosimag / 5BH / -- / FW 3.00.zz / Dev.Rev. 1",
      "Dosimag / 5BH / MR4 / FW 3.00.zz / Dev.Rev. 1",
      "Dosimass / 8BE / -- / FW 3.00.zz / Dev.Rev. 1",
      "Dosimass / 8BE / MR4 / FW 3.00.zz / Dev.Rev. 1",
      "Ecograph T / RSG35 / CDI / FW 1.00.zz",
      "Ecograph T / RSG35 / CDI / FW 1.01.zz",
      "Ecograph T / RSG35 / CDI / FW 2.00.zz",
      "EngyCal / RH33 / CDI / FW 1.01.zz",
      "EngyCal / RH33 / CDI / FW 1.02.zz",
      "EngyCal / RH33 / CDI / FW 1.03.zz",
      "EngyCal / RH33 / CDI / FW 1.04.zz",
      "EngyCal / RS33 / CDI / FW 1.01.zz",
      "EngyCal / RS33 / CDI / FW 1.02.zz",
      "EngyCal / RS33 / CDI / FW 1.03.zz",
      "EngyCal / RS33 / CDI / FW 1.04.zz",
      "Flowphant T / DTT 3x / V1.00.xx",
      "Gammapilot / FMG60 / FF / FW 1.03.zz / Dev.Rev. 3",
      "Gammapilot M / FMG 60 / HART / FW 1.04.zz / Dev.Rev. 3",
      "Gammapilot M / FMG 60 / IPCFF / V1.01.xx",
      "Gammapilot M / FMG 60 / IPCFF / V1.03.xx",
      "Gammapilot M / FMG 60 / IPCHA / FW 1.04.zz / Dev.Rev. 3",
      "Gammapilot M / FMG 60 / IPCHA / V1.01.xx",
      "Gammapilot M / FMG 60 / IPCHA / V1.02.xx",
      "Gammapilot M / FMG 60 / IPCPA / V1.01.xx",
      "Gammapilot M / FMG 60 / IPCPA / V1.02.xx",
      "Gammapilot M / FMG 60 / PA / V1.02.xx",
      "Gammapilot M / FMG 60 / PA / V1.xx",
      "Gammapilot M / FMG 60 / V01.xx",
      "Gammapilot M / FMG 60 / V02.xx",
      "iTemp / TMT 122 / V1.1",
      "iTemp / TMT 142 / V1.03.00",
      "iTemp / TMT 162 / V1.00.00 ... 1.02.00",
      "iTemp / TMT 162 / V1.03.00",
      "iTemp / TMT 182 / V1.1",
      "iTemp / TMT 184 / PA / V1.0...1.1",
      "iTemp / TMT 184 / PA / V1.1",
      "iTEMP / TMT162 / FF / FW 1.01.zz / Dev.Rev. 2",
      "iTEMP / TMT162 / FF / FW 2.00.zz / Dev.Rev. 3",
      "iTEMP / TMT162 / FF / V1.00.xx / DevRev1",
      "iTEMP / TMT162 / PA / FW 1.01.zz / Dev.Rev. 2",
      "iTEMP / TMT162 / PA / V1.0",
      "iTEMP / TMT82 / CDI / FW 1.00.zz / Dev.Rev. 1",
      "iTEMP / TMT82 / HART / FW 1.00.zz / Dev.Rev. 1",
      "iTEMP / TMT82 / HART / FW 1.01.zz / Dev.Rev 2",
      "iTEMP / TMT84 / PA / FW 1.01.zz / Dev.Rev. 2",
      "iTEMP / TMT84 / PA / V1.0",
      "iTEMP / TMT85 / FF / FW 2.00.zz / Dev.Rev. 2",
      "iTEMP / TMT85 / FF / V1.00.xx / DevRev1",
      "Levelflex / FMP 2xx / V2.0 ... 2.1",
      "Levelflex / FMP 5x / HART / FW 1.01.zz / Dev.Rev. 2",
      "Levelflex / FMP 5x / HART / FW 1.02.zz / Dev.Rev. 3",
      "Levelflex / FMP 5x / PA / FW 1.00.zz / Dev.Rev. 1",
      "Levelflex / FMP 5x / PA / FW 1.01.zz / Dev.Rev. 2",
      "Levelflex / FMP 5x / V01.00.xx",
      "Levelflex / FMP5x / FF / FW 1.00.zz / Dev.Rev. 1",
      "Levelflex / FMP5x / FF / FW 1.01.zz / Dev.Rev. 2",
      "Levelflex M / FMP 40 / V2.00",
      "Levelflex M / FMP 4x / FF / V4.xx / DevRev4",
      "Levelflex M / FMP 4x / IPCFF / V1.02.xx",
      "Levelflex M / FMP 4x / IPCFF / V1.04.xx",
      "Levelflex M / FMP 4x / IPCHA / V1.02.xx",
      "Levelflex M / FMP 4x / IPCHA / V1.04.xx",
      "Levelflex M / FMP 4x / IPCPA / V1.02.xx",
      "Levelflex M / FMP 4x / IPCPA / V1.04.xx",
      "Levelflex M / FMP 4x / PA / V2.00...2.02",
      "Levelflex M / FMP 4x / PA / V2.04",
      "Levelflex M / FMP 4x / PA / V2.06",
      "Levelflex M / FMP 4x / PA / V4.xx",
      "Levelflex M / FMP 4x / V4.xx",
      "Levelflex M Int / FMP 4x I / IPCHA / V1.08.xx",
      "Levelflex M Int / FMP 4x I / V1.08",
      "Liquicap M / FMI 5x / 1.00.xx",
      "Liquicap M / FMI 5x / 1.03.xx",
      "Liquiline / CM442",
      "Liquiline / CM44x / DP / FW 01.03.zz / Dev.Rev. 1",
      "Liquiline / CM44x / DP / FW 01.04.zz / Dev.Rev. 2",
      "Liquiline / CM44x / DP / FW 01.05.zz / Dev.Rev. 3",
      "Liquiline CA80xx",
      "Liquiline CM44x",
      "Liquiline Cond / CM 42 / HART / FW 2.01.zz / Dev.Rev. 1",
      "Liquiline Cond / CM 42 / PA / FW 02.01.zz",
      "Liquiline M / CM44x / FW 1.02.zz / Dev.Rev. 1",
      "Liquiline M Cci / CM 42 / HART / FW 13.06.zz / Dev.Rev. 10",
      "Liquiline M Cci / CM 42 / HART / FW 13.07.zz / Dev.Rev. 11",
      "Liquiline M Cci / CM 42 / PA / FW V13.06.zz",
      "Liquiline M Cci / CM 42 / PA / FW V13.07.zz",
      "Liquiline M Cci / CM 42 / PA / V13.03.xx",
      "Liquiline M Cci / CM 42 / PA / V13.04.xx",
      "Liquiline M Cci / CM 42 / PA / V13.05.xx",
      "Liquiline M Cci / CM 42 / V13.01.xx",
      "Liquiline M Cci / CM 42 / V13.04.07",
      "Liquiline M Cci / CM 42 / V13.05.xx",
      "Liquiline M DO / CM 42 / HART / FW 20.04.zz / Dev.Rev. 17",
      "Liquiline M DO / CM 42 / HART / FW 20.05.zz / Dev.Rev. 18",
      "Liquiline M DO / CM 42 / PA / FW V20.04.zz",
      "Liquiline M DO / CM 42 / PA / FW V20.05.zz",
      "Liquiline M DO / CM 42 / PA / V20.02.xx",
      "Liquiline M DO / CM 42 / PA / V20.03.xx",
      "Liquiline M DO / CM 42 / V20.02.07",
      "Liquiline M DO / CM 42 / V20.02.xx",
      "Liquiline M DO / CM 42 / V20.03.xx",
      "Liquiline M pH-ORP / CM 42 / HART / FW 10.06.zz / Dev.Rev. 0D",
      "Liquiline M pH-ORP / CM 42 / HART / FW 10.07.zz / Dev.Rev. 0E",
      "Liquiline M pH-ORP / CM 42 / PA / FW 10.06.zz",
      "Liquiline M pH-ORP / CM 42 / PA / FW 10.07.zz",
      "Liquiline M pH-ORP / CM 42 / PA / V10.03.xx",
      "Liquiline M pH-ORP / CM 42 / PA / V10.04.xx",
      "Liquiline M pH-ORP / CM 42 / PA / V10.05.xx",
      "Liquiline M pH-ORP / CM 42 / V10.02.xx",
      "Liquiline M pH-ORP / CM 42 / V10.04.07",
      "Liquiline M pH-ORP / CM 42 / V10.04.xx",
      "Liquiline M pH-ORP / CM 42 / V10.05.xx",
      "Liquiline Oxygen / CM 42 / HART / FW 2.01.zz / Dev.Rev. 1",
      "Liquiline Oxygen / CM 42 / PA / FW 02.01.zz",
      "Liquiline pHORP / CM 42 / HART / FW 2.01.zz / Dev.Rev. 1",
      "Liquiline pHORP / CM 42 / PA / FW 02.01.zz",
      "Liquiphant M / PA / V1.0...V1.2",
      "Liquiphant M/S / FTL 5x/7x / PA / V1.3",
      "Liquiport / CSPxx / HART / FW 01.02.zz / Dev.Rev.1",
      "Liquiport 2010 / CSP44",
      "Liquiport CSPxx",
      "Liquistation / CSF22",
      "Liquistation / CSF48",
      "Liquistation / CSFxx / DP / FW 01.03.zz / Dev.Rev.1",
      "Liquistation / CSFxx / DP / FW 01.04.zz / Dev.Rev. 2",
      "Liquistation / CSFxx / DP / FW 01.05.zz / Dev.Rev. 3",
      "Liquistation / CSFxx / HART / FW 01.02.zz / Dev.Rev.1",
      "Liquistation CSFxx",
      "Liquisys M / CCM 2x3 / DP / V2.20...V2.21",
      "Liquisys M / CCM 2x3 / PA / V2.20...V2.21",
      "Liquisys M / CLM 2x3 cond / DP / V2.30...V2.31",
      "Liquisys M / CLM 2x3 cond / PA / V2.30...V2.31",
      "Liquisys M / CLM 2x3 ind / DP / V2.30...V2.31",
      "Liquisys M / CLM 2x3 ind / PA / V2.30...V2.31",
      "Liquisys M / COM 2x3 / DP / V2.40...V2.41",
      "Liquisys M / COM 2x3 / PA / V2.40...V2.41",
      "Liquisys M / CPM 2x3 / DP / V2.30...V2.31",
      "Liquisys M / CPM 2x3 / PA / V2.30...V2.31",
      "Liquisys M / CUM 2x3 / DP / V2.30...V2.31",
      "Liquisys M / CUM 2x3 / PA / V2.30...V2.31",
      "Liquisys M Chlorine / CCM 2x3 / V2.30",
      "Liquisys M Chlorine / CCM 2x3 / V2.35",
      "Liquisys M CL / CCM2*3 / DP / 2.30",
      "Liquisys M CL / CCM2*3 / PA / 2.30",
      "Liquisys M Cond. C / CLM 2x3 / V2.30",
      "Liquisys M Cond. I / CLM 2x3 / V2.30",
      "Liquisys M DO / COM 2x3 / V2.40",
      "Liquisys M PH / CPM 2x3 / V2.50",
      "Liquisys M Turbidity / CUM 2x3 / V2.40",
      "Memograph M / RSG45 / CDI / FW 2.00.zz",
      "Micropilot / FMR5x / FF / FW 1.00.zz / Dev.Rev. 1",
      "Micropilot / FMR5x / FF / FW 1.01.zz / Dev.Rev. 2",
      "Micropilot / FMR5x / HART / FW 1.00.zz / Dev.Rev. 1",
      "Micropilot / FMR5x / HART / FW 1.01.zz / Dev.Rev. 2",
      "Micropilot / FMR5x / PA / FW 1.00.zz / Dev.Rev. 1",
      "Micropilot / FMR5x / PA / FW 1.01.zz / Dev.Rev. 2",
      "Micropilot I / FMR 13x / V1.4",
      "Micropilot I / FMR 13x / V1.5",
      "Micropilot I / FMR 13x / V2.0",
      "Micropilot I / FMR 13x / V2.1",
      "Micropilot II / FMR 23x / PA / V2.00",
      "Micropilot II / FMR 23x / V2.0",
      "Micropilot M / FMR 25x / IPCHA / V1.01.xx",
      "Micropilot M / FMR 25x / IPCHA / V1.04.xx",
      "Micropilot M / FMR 25x / IPCPA / V1.04.xx",
      "Micropilot M / FMR 25x / PA / V04.00",
      "Micropilot M / FMR 25x / PA / V5.xx",
      "Micropilot M / FMR 25x / V1.00",
      "Micropilot M / FMR 25x / V4.xx",
      "Micropilot M / FMR 25x / V5.xx",
      "Micropilot M / FMR 2xx / FF / FW 1.04.zz / Dev.Rev. 4",
      "Micropilot M / FMR 2xx / FF / FW 1.05.zz / Dev.Rev. 5",
      "Micropilot M / FMR 2xx / IPCFF / V1.01.xx",
      "Micropilot M / FMR 2xx / IPCFF / V1.02.xx",
      "Micropilot M / FMR 2xx / IPCFF / V1.04.xx",
      "Micropilot M / FMR 2xx / IPCFF / V1.05.xx",
      "Micropilot M / FMR 2xx / IPCHA / V1.01.xx",
      "Micropilot M / FMR 2xx / IPCHA / V1.02.xx",
      "Micropilot M / FMR 2xx / IPCHA / V1.04.xx",
      "Micropilot M / FMR 2xx / IPCHA / V1.05.xx",
      "Micropilot M / FMR 2xx / IPCPA / V1.01.xx",
      "Micropilot M / FMR 2xx / IPCPA / V1.02.xx",
      "Micropilot M / FMR 2xx / IPCPA / V1.04.xx",
      "Micropilot M / FMR 2xx / IPCPA / V1.05.xx",
      "Micropilot M / FMR 2xx / PA / V1.0x",
      "Micropilot M / FMR 2xx / PA / V2.00",
      "Micropilot M / FMR 2xx / PA / V2.04",
      "Micropilot M / FMR 2xx / PA / V4.xx",
      "Micropilot M / FMR 2xx / V1.02",
      "Micropilot M / FMR 2xx / V2.00",
      "Micropilot M / FMR 2xx / V4.xx",
      "Micropilot S / FMR 53x / IPCHA / V1.01.xx",
      "Micropilot S / FMR 53x / IPCHA / V1.02.xx",
      "Micropilot S / FMR 53x / IPCHA / V1.03.xx",
      "Micropilot S / FMR 53x / V1.02",
      "Micropilot S / FMR 53x / V2.00",
      "Micropilot S / FMR 53x / V3.00",
      "Micropilot S / FMR 540 / V01.01.xx",
      "Micropilot S / FMR 54x / IPCHA / V1.01.xx",
      "Multicap / FEC 12 / V1.0 ... 1.2",
      "Multicap / FEC 14 / V1.0",
      "Mycom S / CLM153 cond / PA / V1.20",
      "Mycom S / CLM153 ind / PA / V1.20",
      "Mycom S / CPM 153 / PA / V1.20",
      "Mycom S / CPM 153 / PA / V1.30",
      "Mycom S Cond. C / CLM 153 / V1.20",
      "Mycom S Cond. I / CLM 153 / V1.20",
      "Mycom S PH / CPM 153 / V2.30",
      "Mypro Cond. C / CLx 431 / PA / V2.0",
      "Mypro Cond. C / CLx 431 / V2.05",
      "Mypro Cond. I / CLx 431 / PA / V2.1",
      "Mypro Cond. I / CLx 431 / V2.10",
      "Mypro PH / CPM 431 / PA / V2.0",
      "Mypro PH / CPM 431 / V2.02",
      "Nivotester / FTC625 / V1.2",
      "Omnigrad / TMD 832 / V1.1 ... 1.3",
      "Omnigrad / TMD 833 / V1.0 ... 1.1",
      "Omnigrad / TMD 842 / V1.1 ... 1.3",
      "Promag / 10 / V1.00.00 ... V1.00.02",
      "Promag / 10 / V1.01.00",
      "Promag / 10 / V1.02.00",
      "Promag / 10 / V1.03.00",
      "Promag / 23 / V2.00.00 ... 2.01.00",
      "Promag / 23 / V2.02.00 ... 2.03.00",
      "Promag / 33 / V2.04.00",
      "Promag / 33/35 / DP / V2.06.00",
      "Promag / 33/35 / PA / V2.06.00",
      "Promag / 35 S / V2.04.00",
      "Promag / 39 / V2.04.00",
      "Promag / 3x / PA / V2.05.xx",
      "Promag / 50 / DP / V3.01.00",
      "Promag / 50 / DP / V3.02.xx",
      "Promag / 50 / DP / V3.04.xx",
      "Promag / 50 / DP / V3.06.xx",
      "Promag / 50 / HART / FW 2.04.zz / Dev.Rev. 9",
      "Promag / 50 / PA / V1.00.xx...V1.01.xx",
      "Promag / 50 / PA / V2.00.01...V2.02.02",
      "Promag / 50 / PA / V2.03.00",
      "Promag / 50 / PA / V3.04.xx",
      "Promag / 50 / PA / V3.05.xx",
      "Promag / 50 / PA / V3.06.xx",
      "Promag / 50 / V1.02.0x",
      "Promag / 50 / V1.04.0x",
      "Promag / 50 / V1.06.0x",
      "Promag / 50 / V2.00.00",
      "Promag / 50 / V2.01.xx",
      "Promag / 50 / V2.02.xx",
      "Promag / 50 / V2.03.xx",
      "Promag / 51 / HART / FW 2.04.zz / Dev.Rev. 9",
      "Promag / 51 / V1.04.0x",
      "Promag / 51 / V1.06.0x",
      "Promag / 51 / V2.00.0x",
      "Promag / 51 / V2.01.xx",
      "Promag / 51 / V2.02.xx",
      "Promag / 51 / V2.03.xx",
      "Promag / 53 / DP / V1.00.xx...V1.01.xx",
      "Promag / 53 / DP / V2.00.01...V2.02.02",
      "Promag / 53 / DP / V2.03.00",
      "Promag / 53 / DP / V3.01.00",
      "Promag / 53 / DP / V3.02.xx",
      "Promag / 53 / DP / V3.04.xx",
      "Promag / 53 / DP / V3.06.xx",
      "Promag / 53 / HART / FW 2.03.zz / Dev.Rev. 8",
      "Promag / 53 / HART / FW 2.07.zz / Dev.Rev. 9",
      "Promag / 53 / PA / V1.00.xx...V1.01.xx",
      "Promag / 53 / PA / V2.00.01...V2.02.02",
      "Promag / 53 / PA / V2.03.00",
      "Promag / 53 / PA / V3.04.xx",
      "Promag / 53 / PA / V3.05.xx",
      "Promag / 53 / PA / V3.06.xx",
      "Promag / 53 / V1.02.0x",
      "Promag / 53 / V1.04.0x",
      "Promag / 53 / V1.06.00",
      "Promag / 53 / V2.00.00",
      "Promag / 53 / V2.01.xx",
      "Promag / 53 / V2.02.xx",
      "Promag / 53/55 / FF / FW 4.00.zz / Dev.Rev. 5",
      "Promag / 53/55 / FF / V2.00.xx / DevRev3",
      "Promag / 53/55 / FF / V3.00.xx / DevRev4",
      "Promag / 55 / DP / V3.06.xx",
      "Promag / 55 / HART / FW 1.03.zz / Dev.Rev. 4",
      "Promag / 55 / PA / V2.03.00",
      "Promag / 55 / PA / V3.05.xx",
      "Promag / 55 / PA / V3.06.xx",
      "Promag / 55 / V1.00.xx",
      "Promag / 55 / V1.01.xx",
      "Promag / 55 / V1.02.xx",
      "Promag 100 / 5x1B / PNIO-CDIE / FW 1.00.zz / Dev. Rev. 1",
      "Promag 100 / 5x1B / DP / FW 1.01.zz / Dev.Rev. 2",
      "Promag 100 / 5x1B / EIP / FW 1.01.zz / Dev.Rev. 2",
      "Promag 100 / 5x1B / EIP-CDIE/ FW 1.01.zz / Dev.Rev. 2",
      "Promag 100 / 5x1B / HART / FW 1.01.zz / Dev.Rev. 2",
      "Promag 100 / 5x1B / MR4 / FW 1.01.zz / Dev.Rev. 2",
      "Promag 100 / 5x1B / MR4-CDIS / FW 1.01.zz / Dev.Rev. 2",
      "Promag 100 / 5x1Bxx / DP / FW 1.00.zz / Dev.Rev. 1",
      "Promag 100 / 5x1Bxx / EIP / FW 1.00.zz / Dev.Rev. 1",
      "Promag 100 / 5x1Bxx / HART / FW 1.00.zz / Dev.Rev. 1",
      "Promag 100 / 5x1Bxx / MB / FW 1.00.zz / Dev.Rev. 1",
      "Promag 200 / 5x2B / HART / FW 1.01.zz / Dev.Rev. 2",
      "Promag 200 / 5x2B / PA / FW 1.00.zz / Dev.Rev. 1",
      "Promag 200 / 5x2Bxx / HART / FW 1.00.zz / Dev.Rev. 1",
      "Promag 200 / 5x2B / FF / FW 1.00.zz / Dev.Rev. 1",
      "Promag 400 / 5x4Bxx / HART / FW 1.00.zz / Dev.Rev. 1",
      "Promag 400 / 5x4Bxx / HART / FW 1.01.zz / Dev.Rev. 2",
      "Promag 400 / 5x4C / DP / FW 1.00.zz / Dev.Rev. 1",
      "Promag 400 / 5x4C / DP / FW 1.01.zz / Dev.Rev. 2",
      "Promag 400 / 5x4C / EIP/ FW 1.01.zz / Dev.Rev. 2",
      "Promag 400 / 5x4C / HART / FW 1.05.zz / Dev.Rev. 6",
      "Promag 400 / 5x4C / MR4-CDIE / FW 1.00.zz / Dev.Rev. 1",
      "Promag 400 / 5x4Cxx / EIP / FW 1.00.zz / Dev.Rev. 1",
      "Promag 400 / 5x4Cxx / HART / FW 1.04.zz / Dev.Rev. 5",
      "Promass / 40 / V1.02.0x",
      "Promass / 40 / V1.04.0x",
      "Promass / 40 / V1.05.0x",
      "Promass / 40 / V1.06.0x",
      "Promass / 40 / V2.00.0x",
      "Promass / 40 / V2.01.0x",
      "Promass / 40 / V2.02.0x",
      "Promass / 40 / V3.01.0x",
      "Promass / 60 / V3.01.xx",
      "Promass / 60 / V3.02.xx",
      "Promass / 60 / V3.03.01",
      "Promass / 63 / DP / V3.02.00",
      "Promass / 63 / PA / V3.00.xx",
      "Promass / 63 / PA / V3.02.00",
      "Promass / 63 / V2.02.xx",
      "Promass / 63 / V3.00.00",
      "Promass / 63 / V3.02.00",
      "Promass / 63 / V3.03.01",
      "Promass / 80 / PA / V1.01.xx",
      "Promass / 80 / PA / V2.00.01...V2.02.02",
      "Promass / 80 / PA / V2.03.00",
      "Promass / 80 / PA / V3.05.xx",
      "Promass / 80 / PA / V3.06.xx",
      "Promass / 80 / V1.02.0x",
      "Promass / 80 / V1.04.0x",
      "Promass / 80 / V1.05.0x",
      "Promass / 80 / V1.06.0x",
      "Promass / 80 / V2.00.0x",
      "Promass / 80 / V2.01.0x",
      "Promass / 80 / V2.02.0x",
      "Promass / 80 / V3.01.0x",
      "Promass / 83 / DP / V1.01.xx",
      "Promass / 83 / DP / V2.00.01...V2.02.02",
      "Promass / 83 / DP / V2.03.00",
      "Promass / 83 / DP / V3.00.02",
      "Promass / 83 / DP / V3.01.00",
      "Promass / 83 / DP / V3.02.xx",
      "Promass / 83 / DP / V3.04.xx",
      "Promass / 83 / DP / V3.06.xx",
      "Promass / 83 / FF / FW 4.00.zz / Dev.Rev. 5",
      "Promass / 83 / FF / V2.00.xx / DevRev3",
      "Promass / 83 / FF / V3.00.xx / DevRev4",
      "Promass / 83 / HART / FW 3.07.zz / Dev.Rev. 0A",
      "Promass / 83 / PA / V1.01.xx",
      "Promass / 83 / PA / V2.00.01...V2.02.02",
      "Promass / 83 / PA / V2.03.00",
      "Promass / 83 / PA / V3.04.xx",
      "Promass / 83 / PA / V3.05.xx",
      "Promass / 83 / PA / V3.06.xx",
      "Promass / 83 / V1.02.0x",
      "Promass / 83 / V1.04.0x",
      "Promass / 83 / V1.05.0x",
      "Promass / 83 / V1.06.0x",
      "Promass / 83 / V2.00.0x",
      "Promass / 83 / V2.01.0x",
      "Promass / 83 / V2.02.0x",
      "Promass / 83 / V3.01.0x",
      "Promass / 84 / V2.00.0x",
      "Promass / 84 / V2.01.0x",
      "Promass / 84 / V2.02.0x",
      "Promass / 84 / V3.01.0x",
      "Promass 100 / 8x1B / PNIO-CDIE / FW 1.00.zz / Dev.Rev. 1",
      "Promass 100 / 8x1B / DP / FW 1.01.zz / Dev.Rev. 2",
      "Promass 100 / 8x1B / EIP / FW 1.02.zz / Dev.Rev. 3",
      "Promass 100 / 8x1B / EIP-CDIE / FW 1.02.zz / Dev.Rev. 3",
      "Promass 100 / 8x1B / HART / FW 1.01.zz / Dev.Rev. 2",
      "Promass 100 / 8x1B / MR4 / FW 1.03.zz / Dev.Rev. 3",
      "Promass 100 / 8x1Bxx / DP / FW 1.00.zz / Dev.Rev. 1",
      "Promass 100 / 8x1Bxx / EIP / FW 1.00.zz / Dev.Rev. 1",
      "Promass 100 / 8x1Bxx / EIP / FW 1.01.zz / Dev.Rev. 2",
      "Promass 100 / 8x1Bxx / HART / FW 1.00.zz / Dev.Rev. 1",
      "Promass 100 / 8x1Bxx / MB / FW 1.01.zz / Dev.Rev. 1",
      "Promass 100 / 8x1Bxx / MB / FW 1.02.zz / Dev.Rev. 2",
      "Promass 100 / 8x1Bxx / MB / FW 1.03.zz / Dev.Rev. 3",
      "Promass 200 / 8*2B / HART / FW 1.01.zz / Dev.Rev. 2",
      "Promass 200 / 8x2B / FF / FW 1.00.zz / Dev.Rev. 1",
      "Promass 200 / 8x2B / HART / FW 1.02.zz / Dev.Rev. 3",
      "Promass 200 / 8x2B / HART / FW 1.03.zz / Dev.Rev. 4",
      "Promass 200 / 8x2B / HART / FW 1.04.zz / Dev.Rev. 5",
      "Promass 200 / 8x2B / PA / FW 1.01.zz / Dev.Rev. 2",
      "Promass 200 / 8x2Bxx / PA / FW 1.00.zz / Dev.Rev. 1",
      "Promass 2-wire / HART / V01.00.00",
      "Proservo / NMS 530 / V1.0",
      "Prosonic / FMU 860 / V2.1",
      "Prosonic / FMU 860 / V2.2 ... 2.3",
      "Prosonic / FMU 861 / V2.1",
      "Prosonic / FMU 861 / V2.2 ... 2.3",
      "Prosonic / FMU 862 / V2.1",
      "Prosonic / FMU 862 / V2.2 ... 2.3",
      "Prosonic / FMU 86x /  V2.3",
      "Prosonic Flow / 90 / PA / V2.00.01...V2.02.02",
      "Prosonic Flow / 90 / PA / V2.03.00",
      "Prosonic Flow / 90 / V1.04.0x",
      "Prosonic Flow / 90 / V1.06.0x",
      "Prosonic Flow / 90 / V2.00.0x",
      "Prosonic Flow / 90 / V2.01.0x",
      "Prosonic Flow / 91 / HART / FW 1.02.zz / Dev.Rev. 3",
      "Prosonic Flow / 91 / V1.00.xx",
      "Prosonic Flow / 91 / V1.01.xx",
      "Prosonic Flow / 92 / HART / FW 1.01.zz / Dev.Rev. 2",
      "Prosonic Flow / 92 / PA / FW 1.01.zz / Dev.Rev. 2",
      "Prosonic Flow / 92 / PA / V1.00.xx",
      "Prosonic Flow / 92 / V1.00.xx",
      "Prosonic Flow / 92 / V1.00.xx / DevRev1",
      "Prosonic Flow / 93 / DP / V2.00.01...V2.02.02",
      "Prosonic Flow / 93 / DP / V2.03.00",
      "Prosonic Flow / 93 / DP / V3.06.xx",
      "Prosonic Flow / 93 / FF / FW 3.00.zz / Dev.Rev. 3",
      "Prosonic Flow / 93 / FF / FW 4.00.zz / Dev.Rev. 4",
      "Prosonic Flow / 93 / HART / FW 2.03.zz / Dev.Rev. 8",
      "Prosonic Flow / 93 / PA / V2.00.01...V2.02.02",
      "Prosonic Flow / 93 / PA / V2.03.00",
      "Prosonic Flow / 93 / PA / V3.05.xx",
      "Prosonic Flow / 93 / PA / V3.06.xx",
      "Prosonic Flow / 93 / V1.04.0x",
      "Prosonic Flow / 93 / V1.05.0x",
      "Prosonic Flow / 93 / V1.06.0x",
      "Prosonic Flow / 93 / V2.00.0x",
      "Prosonic Flow / 93 / V2.01.0x",
      "Prosonic Flow / 93 / V2.02.0x",
      "Prosonic Flow / DMU93 / V1.00.00",
      "Prosonic Flow / DMU93 / V1.01.00",
      "Prosonic Flow B 200 / 9B2Bxx / HART / FW 1.00.zz / Dev.Rev. 1",
      "Prosonic Flow B 200 / 9B2Bxx / HART / FW 1.01.zz / Dev.Rev. 2",
      "Prosonic Flow B 200 / 9B2B / HART / FW 1.02.zz / Dev.Rev. 3",
      "Prosonic M / FMU 4x / IPCFF / V1.02.xx",
      "Prosonic M / FMU 4x / IPCFF / V1.04.xx",
      "Prosonic M / FMU 4x / IPCHA / V1.02.xx",
      "Prosonic M / FMU 4x / IPCHA / V1.04.xx",
      "Prosonic M / FMU 4x / IPCPA / V1.02.xx",
      "Prosonic M / FMU 4x / IPCPA / V1.04.xx",
      "Prosonic M / FMU 4x / V2.00",
      "Prosonic M / FMU 4x / V4.xx",
      "Prosonic M / FMU4x / PA / V2.00...2.02",
      "Prosonic M / FMU4x / PA / V2.04",
      "Prosonic M / FMU4x / PA / V2.06",
      "Prosonic M / FMU4x / PA / V4.xx",
      "Prosonic S / FMU 90 / DP / V2.00.xx",
      "Prosonic S / FMU 90 / DP / V2.01.xx",
      "Prosonic S / FMU 90 / IPCDP / V1.00.xx",
      "Prosonic S / FMU 90 / IPCDP / V2.00.xx",
      "Prosonic S / FMU 90 / IPCDP / V2.01.xx",
      "Prosonic S / FMU 90 / IPCHA / V1.00.xx",
      "Prosonic S / FMU 90 / IPCHA / V2.00.xx",
      "Prosonic S / FMU 90 / IPCHA / V2.01.xx",
      "Prosonic S / FMU 90 / V2.00.xx",
      "Prosonic S / FMU 90 / V2.01.xx",
      "Prosonic S / FMU 95 / DP / V1.00.xx",
      "Prosonic S / FMU 95 / DP / V1.01.xx",
      "Prosonic S / FMU 95 / IPCDP / V1.00.xx",
      "Prosonic S / FMU 95 / IPCDP / V1.01.xx",
      "Prosonic S / FMU 9x / V01.00.xx",
      "Prosonic S / FMU9x / DP / V1.00.xx",
      "Prosonic T / FMU x3x / V1.3",
      "Prosonic T / FMU x3x / V2.1 ... 2.2",
      "Prosonic T / FMU3x / IPCHA / V1.01.xx",
      "Prothermo / NMT 539(1) / V1.0",
      "Prothermo / NMT 539(2) / V1.0",
      "Prothermo / NMT539(1) / HART / FW 1.5z / Dev.Rev. 5",
      "Prothermo / NMT539(2) / HART / FW 1.5z / Dev.Rev. 5",
      "Prowirl / 70 / ... V1.1.01",
      "Prowirl / 72 / FF / V1.00.xx...V1.01.xx / DevRev1",
      "Prowirl / 72 / HART / FW 1.06.zz / Dev.Rev. 7",
      "Prowirl / 72 / PA / V1.00.00...V1.01.00",
      "Prowirl / 72 / PA / V1.02.00",
      "Prowirl / 72 / PA / V1.03.00",
      "Prowirl / 72 / V1.00.00 ... V1.01.01",
      "Prowirl / 72 / V1.02.00",
      "Prowirl / 72 / V1.03.00",
      "Prowirl / 72 / V1.04.00",
      "Prowirl / 72 / V1.05.00",
      "Prowirl / 73 / FF / V1.00.xx...V1.01.xx / DevRev1",
      "Prowirl / 73 / HART / FW 1.06.zz / Dev.Rev. 7",
      "Prowirl / 73 / PA / V1.01.00",
      "Prowirl / 73 / PA / V1.02.00",
      "Prowirl / 73 / PA / V1.03.00",
      "Prowirl / 73 / V1.00.0x",
      "Prowirl / 73 / V1.01.0x",
      "Prowirl / 73 / V1.02.0x",
      "Prowirl / 73 / V1.03.0x",
      "Prowirl / 73 / V1.04.0x",
      "Prowirl / 73 / V1.05.0x",
      "Prowirl / 77 / ... V1.0.06",
      "Prowirl / 77 / PA / V1.00.00...V1.00.01",
      "Prowirl 200 / 7x2B / FF / FW 1.00.zz / Dev.Rev. 1",
      "Prowirl 200 / 7x2B / HART / FW 1.01.zz / Dev.Rev. 2",
      "Prowirl 200 / 7x2B / HART / FW 1.02.zz / Dev.Rev. 3",
      "Prowirl 200 / 7x2Bxx / HART / FW 1.00.zz / Dev.Rev. 1",
      "Prowirl 200 / 7x2Bxx / PA / FW 1.00.zz / Dev.Rev. 1",
      "Prowirl 200 / 7x2Bxx / PA / FW 1.01.zz / Dev.Rev. 2",
      "RA33 / CDI / FW 1.00.zz",
      "RA33 / CDI / FW 1.01.zz",
      "RA33 / CDI / FW 1.03.zz",
      "RIA14/16 / V1.00.xx",
      "RIA45 V1.01",
      "RIA45 V1.02",
      "RIA46 V1.01",
      "RIA46 V1.02",
      "RMA42 V1.01",
      "RMA42 V1.02",
      "Smartec S / CLD 132 / V1.11",
      "Smartec S / CLD 132 / V1.50",
      "Smartec S DP / CLD 132 / V1.50",
      "Tank Side Monitor / NRF 590 / V2.04.xx",
      "Thermophant T / TTR 3x / V1.01.xx",
      "t-mass / 65 / DP / V3.02.xx",
      "t-mass / 65 / DP / V3.04.xx",
      "t-mass / 65 / DP / V3.06.xx",
      "t-mass / 65 / FF / FW 3.00.zz / Dev.Rev. 1",
      "t-mass / 65 / FF / FW 4.00.zz / Dev.Rev. 2",
      "t-mass / 65 / PA / V3.06.xx",
      "t-mass / 65 / V1.00.xx",
      "t-mass / 65 / V1.01.xx",
      "t-mass / 70 / V2.0",
      "t-mass 150 / 6xABxx / HART / FW 1.00.zz / Dev.Rev. 1",
      "t-mass 150 L T 150 / 6xAB / HART / FW 1.00.zz / Dev.Rev. 1",
      "Waterpilot 2x / FMX 21 / V1.00.xx"
      };
  }
}
