/*
 * Runs the client side of travel booking against the TravelService web services. Public methods
 * build requests from TravelEngine.DB rows, authenticate as the first traveler, and send the
 * requests either blocking or asynchronously. Async requests sit in pendingReqs until their
 * completion callback runs. Callbacks that report progress put the request into queuedRequests,
 * and a one-shot timer later drains that queue through TravelEngine.PstCtrl and issues follow-up
 * queries, whose replies QueryEventSuccessProc merges into the air, hotel and car rows. Responses
 * reach callers through Post, and a periodic timer started by Start resynchronizes subscriber
 * preferences and confirmed travel under a lock shared with other instances.
 */
namespace SelvoTix {
  using Microsoft.Win32;
  using TravelService;
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Globalization;
  using System.IO;
  using System.Net.Security;
  using System.Runtime.InteropServices;
  using System.Security.Cryptography.X509Certificates;
  using System.Security.Principal;
  using System.Threading;
  using System.Windows.Forms;
  using System.Xml.Serialization;
  
  public class TravelBookingEngine {

    /// <summary>
    /// Sent as the Version field of every request this class builds.
    /// </summary>
    public const string ProtocolVersion = "1.3";

    /// <summary>
    /// Fallback receiver for posted responses: Post calls it when the request has no handler of its
    /// own, or when that handler throws.
    /// </summary>
    public TravelEventRspHandler DefaultRspHandler;

    /// <summary>
    /// Maps each async request still in flight to the proxy carrying it, so CancelPendingRequests
    /// can call CancelAsync on it. A context must be removed before it is added again, because
    /// Dictionary.Add throws on a key already present; each completion callback removes its entry
    /// before it requeues the same context.
    /// </summary>
    private Dictionary<TravelEventReqCtx, TravelServiceImplService> pendingReqs;

    /// <summary>
    /// Follow-up queries waiting for queryTimer; CbkQueryTimer drains the list oldest first.
    /// </summary>
    private List<TravelEventReqCtx> queuedRequests;

    /// <summary>
    /// Seconds between travel syncs. The starting value is the subscriber timer setting. It is set
    /// to SyncTravelTimer on each travel sync and to SyncTravelHoldConfirmedTimer whenever an air
    /// reservation in state HoldConfirmed is seen.
    /// </summary>
    private uint SyncTravelInterval = Properties.Settings.Default.SyncSubscriberTimer;

    /// <summary>
    /// One-shot timer that exists only while requests wait in the queue. QueueRequest creates it,
    /// and CbkQueryTimer or DequeueRequest disposes it. Both swap it out with Interlocked.Exchange,
    /// because the timer callback runs on a thread-pool thread.
    /// </summary>
    private System.Threading.Timer queryTimer;
    /// <summary>
    /// Periodic timer driving CbkServiceTimer; it is created disabled and only Start enables it.
    /// </summary>
    private System.Windows.Forms.Timer serviceTimer;

    /// <summary>
    /// Set only when the named handle can neither be created nor opened. In that case the
    /// TravelCenter module skips its service ticks while a peer's signal handle exists.
    /// </summary>
    private bool useSyncMasterSlave = false;
    private bool useSyncMutex = true;
    /// <summary>
    /// Lock shared by every instance through its global name; signalled means free. CbkServiceTimer
    /// takes it with a zero-timeout WaitOne, which auto-reset turns into exclusive ownership, and
    /// gives it back with Set.
    /// </summary>
    private System.Threading.EventWaitHandle syncHandle = null;

    /// <summary>
    /// This field and the next are in-memory copies of the last sync times stored in DbInfo, so a
    /// tick can return early without loading DbInfo. Both start at MinValue, so the first check
    /// always finds a sync due.
    /// </summary>
    private DateTime utcLastSyncPref = DateTime.MinValue;

    private DateTime utcLastSyncTrav = DateTime.MinValue;

    public TravelBookingEngine() {
      pendingReqs = new Dictionary<TravelEventReqCtx, TravelServiceImplService>();
      queuedRequests = new List<TravelEventReqCtx>();

      // The callback is set on ServicePointManager, so it applies to every HTTPS connection the
      // process opens, not only to these services.
      System.Net.ServicePointManager.ServerCertificateValidationCallback = EldeniaCertificateValidation;

      serviceTimer = new System.Windows.Forms.Timer();
      // Interval in milliseconds: 60 s when the module is EldeniaModule.Outlook, 66 s for any
      // other module.
      serviceTimer.Interval = TravelEngine.RsiMod == EldeniaModule.Outlook ? 60000 : 66000;
      serviceTimer.Tick += CbkServiceTimer;
      serviceTimer.Enabled = false;

      if (useSyncMutex) {
        try {
          // Created signalled, so the first instance to call WaitOne gets the lock. If another
          // instance already created the event, this opens it and the initial state is ignored.
          // Failures such as denied access fall through to OpenExisting.
          syncHandle = new System.Threading.EventWaitHandle(true, EventResetMode.AutoReset, "Global\\EldeniaTravelAssistantSelvoTixSyncHandle");
        } catch (Exception) {
          try {
            syncHandle = System.Threading.EventWaitHandle.OpenExisting("Global\\EldeniaTravelAssistantSelvoTixSyncHandle");
          } catch (Exception e) {
            // With no handle at all, locking across instances is switched off and the master/slave
            // check in CbkServiceTimer is used instead.
            syncHandle = null;
            useSyncMasterSlave = true;
            useSyncMutex = false;
            Logger.Default.Error("Exception in TravelBookingEngine (constructor): " + e.Message);
          }
        }
      }
    }

    /// <summary>
    /// Accepts a server certificate only when the platform reported no SSL policy error at all. A
    /// name mismatch or an untrusted chain returns false, and the connection fails.
    /// </summary>
    private bool EldeniaCertificateValidation(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) {
      return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
    }

    /// <summary>
    /// Produces XML text for debug logging, with the password replaced by asterisks. The real
    /// password is put back in the finally block, so the request is unchanged after the call even
    /// when serialization throws. Null credentials are serialized as they are.
    /// </summary>
    private static string SerializeRequest(object req, Type type, AuthenticationCredentials credentials) {
      string password = credentials != null ? credentials.Password : null;
      if (credentials != null) {
        credentials.Password = "********";
      }
      try {
        return Helper.SerializeXml(req, type);
      } finally {
        if (credentials != null) {
          credentials.Password = password;
        }
      }
    }

    /// <summary>
    /// Registers the client if needed, then enables the service timer and runs one tick at once
    /// with a null sender, which CbkServiceTimer treats as the initial call. A second Start while
    /// the timer is enabled only repeats the registration check.
    /// </summary>
    public void Start() {
      RegisterClient();
      if (!serviceTimer.Enabled) {
        serviceTimer.Enabled = true;
        CbkServiceTimer(null, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Releases the query timer, the service timer and the handle shared across instances, in that
    /// order.
    /// </summary>
    public void Stop() {
      if (queryTimer != null) {
        queryTimer.Dispose();
        queryTimer = null;
      }
      if (serviceTimer != null) {
        serviceTimer.Enabled = false;
        serviceTimer.Dispose();
      }
      if (syncHandle != null) {
        syncHandle.Close();
        syncHandle = null;
      }
    }

    /// <summary>
    /// Delivers a response through TravelEngine.PstCtrl.BeginInvoke instead of on the caller's
    /// stack. The request's own handler is tried first; if it returns normally, DefaultRspHandler
    /// is not called. If that handler is absent or throws, the default handler gets the same
    /// response. Exceptions from either handler are logged and swallowed.
    /// </summary>
    private void Post(TravelEventRspCtx r) {
      Action<TravelEventRspCtx> postCtrl = rsp => {
        if (rsp.req.TravelEventRspHandler != null) {
          try {
            rsp.req.TravelEventRspHandler(rsp);
            return;
          } catch (Exception e) {
            Logger.Default.Error("TravelBE: Post1: Exception:" + e.Message);
          }
        }
        if (DefaultRspHandler != null) {
          try {
            DefaultRspHandler(rsp);
          } catch (Exception e) {
            Logger.Default.Error("TravelBE: Post2: Exception:" + e.Message);
          }
        }
      };
      TravelEngine.PstCtrl.BeginInvoke(postCtrl, r);
    }

    /// <summary>
    /// Throws if a key equal to req is already pending, because it uses Dictionary.Add.
    /// </summary>
    private void AddPendingRequest(TravelEventReqCtx req, TravelServiceImplService svc) {
      pendingReqs.Add(req, svc);
    }

    private void DelPendingRequest(TravelEventReqCtx req) {
      pendingReqs.Remove(req);
    }

    /// <summary>
    /// True when the travel has non-sync work in flight or waiting. A pending SYNC_EVENT and a
    /// queued SYNC_QUERY do not count; SynchronizeTravel's context carries travelId 0 anyway.
    /// </summary>
    public bool ContainsPendingRequest(long travId) {
      foreach (TravelEventReqCtx req in pendingReqs.Keys) {
        if (req.travelId == travId && req.cmd != EldeniaReqCmd.SYNC_EVENT) {
          return true;
        }
      }
      foreach (TravelEventReqCtx req in queuedRequests) {
        if (req.travelId == travId && req.cmd != EldeniaReqCmd.SYNC_QUERY) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Appends the request and arms the one-shot timer if none exists; requests added while a timer
    /// is armed wait for that same firing. Example: a QueryEventTimer setting of 5 fires once after
    /// 5000 ms, and Timeout.Infinite means the timer does not repeat.
    /// </summary>
    private void QueueRequest(TravelEventReqCtx req) {
      queuedRequests.Add(req);
      if (queryTimer == null) {
        int tint = (int)Properties.Settings.Default.QueryEventTimer * 1000;
        queryTimer = new System.Threading.Timer(CbkQueryTimer, null, tint, Timeout.Infinite);
      }
    }

    /// <summary>
    /// When the queue becomes empty, the armed timer is swapped out and disposed so it never fires
    /// on an empty list.
    /// </summary>
    private void DequeueRequest(TravelEventReqCtx req) {
      queuedRequests.Remove(req);
      if (queuedRequests.Count == 0) {
        System.Threading.Timer timer = Interlocked.Exchange(ref queryTimer, null);
        if (timer != null) timer.Dispose();
      }
    }

    /// <summary>
    /// Deletes only if the row still exists; the overload below deletes through TravelEngine.DB.
    /// </summary>
    private void DeleteRow(long travelId) {
      TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(travelId);
      if (travRow != null) {
        DeleteRow(travRow);
      }
    }

    private void DeleteRow(TravelDB.TravelRow travRow) {
      TravelEngine.DB.DeleteTravelRow(travRow);
    }

    /// <summary>
    /// Cancels every in-flight async request whose travel id matches req and clears the row's
    /// current transaction and pending command. Matching keys are collected first and removed after
    /// the loop, because changing a Dictionary during enumeration would invalidate the enumerator.
    /// In the queue, only the first matching entry is removed, and the method returns at once, so
    /// the foreach never continues over the list it just changed.
    /// </summary>
    public void CancelPendingRequests(TravelEventReqCtx req) {
      Dictionary<TravelEventReqCtx, TravelServiceImplService>.Enumerator e;
      TravelEventReqCtx ur;
      TravelServiceImplService svc;
      TravelDB.TravelRow tr;
      List<TravelEventReqCtx> gur = new List<TravelEventReqCtx>();
      e = pendingReqs.GetEnumerator();
      while (e.MoveNext()) {
        ur = e.Current.Key;
        if (ur.travelId == req.travelId) {
          gur.Add(ur);
          Logger.Default.InfoFormat("CanceledRequest: [{0}]", req.travelId);
          svc = e.Current.Value;
          // Callbacks return on Cancelled without removing their entry, so the removal below is
          // what keeps pendingReqs clean.
          svc.CancelAsync(ur);
          tr = TravelEngine.DB.Travel.FindById(req.travelId);
          if (tr != null) {
            tr.TxnIdCurReq = string.Empty;
            tr.ReqPending = 0;
          }
        }
      }
      if (gur.Count > 0) {
        foreach (TravelEventReqCtx r in gur) {
          try {
            DelPendingRequest(r);
          } catch (Exception x) {
            Logger.Default.Error("Exception in CancelPendingRequests: " + x.Message);
          }
        }
      }
      foreach (TravelEventReqCtx r in queuedRequests) {
        if (r.travelId == req.travelId) {
          DequeueRequest(r);
          tr = TravelEngine.DB.Travel.FindById(req.travelId);
          if (tr == null) {
            return;
          }
          tr.TxnIdCurReq = string.Empty;
          tr.ReqPending = 0;
          return;
        }
      }
    }

    /// <summary>
    /// Requeues work recorded on rows whose ReqPending is above zero, casting the stored number
    /// back to a command. It skips INVALID values and travel that is already pending or queued, so
    /// no travel is queued twice.
    /// </summary>
    public void ProcessPendingEvents() {
      TravelDB.TravelRow[] pr;
      pr = TravelEngine.DB.Travel.Select("ReqPending > 0") as TravelDB.TravelRow[];
      foreach (TravelDB.TravelRow e in pr) {
        TravelEventReqCtx r;
        EldeniaReqCmd c = (EldeniaReqCmd)e.ReqPending;
        if (c != EldeniaReqCmd.INVALID && !IsPendingOrQueued(e.Id)) {
          r = new TravelEventReqCtx();
          r = new TravelEventReqCtx();
          r.travelId = e.Id;
          r.cmd = c;
          Logger.Default.InfoFormat("PendingReq: [{0}]", r.travelId);
          QueueRequest(r);
        }
      }
    }

    /// <summary>
    /// Runs on a thread-pool thread. It first swaps out and disposes the fired timer, so the next
    /// QueueRequest arms a fresh one, then hands the draining to PstCtrl. Each query command in the
    /// switch is sent; any other command is taken off the queue without being sent.
    /// </summary>
    private void CbkQueryTimer(object state) {
      System.Threading.Timer timer = Interlocked.Exchange(ref queryTimer, null);
      if (timer != null) timer.Dispose();
      MethodInvoker inv = new MethodInvoker(delegate() {
        // Replies that requeue a request arrive later through their callbacks and arm a new timer,
        // so this loop does not send the same request twice.
        while (queuedRequests.Count > 0) {
          TravelEventReqCtx req = queuedRequests[0];
          queuedRequests.RemoveAt(0);
          switch (req.cmd) {
            case EldeniaReqCmd.CREATE_QUERY:
            case EldeniaReqCmd.PRICE_QUERY:
            case EldeniaReqCmd.CONFIRM_QUERY:
            case EldeniaReqCmd.MODIFY_QUERY:
            case EldeniaReqCmd.DELETE_QUERY:
            case EldeniaReqCmd.SYNC_QUERY:
            case EldeniaReqCmd.QUERY_EVENT:
              QueryTravelEventAsync(req);
              break;
          }
        }
      });
      TravelEngine.PstCtrl.BeginInvoke(inv);
    }

    /// <summary>
    /// Runs on each tick and once from Start, with a null sender. It returns early when there is no
    /// traveler, when any async request is pending, or when neither sync is due by the in-memory
    /// times. Only then does it take the lock, reload the stored times, decide which syncs are due,
    /// store the new times and release the lock; the network calls start afterwards. Storing the
    /// times under the lock keeps two instances from syncing in the same period.
    /// </summary>
    private void CbkServiceTimer(object sender, EventArgs e) {
      if (TravelEngine.DB.Traveler.Count == 0) {
        return;
      }

      int pendingReqCnt = pendingReqs.Count;
      if (pendingReqCnt > 0) {
        Logger.Default.InfoFormat("Skip-Sync - " + pendingReqCnt.ToString() + "req pending");
        return;
      }

      // In master/slave mode the TravelCenter module leaves syncing to the peer whose signal
      // handle exists.
      if (useSyncMasterSlave && TravelEngine.RsiMod == EldeniaModule.TravelCenter && TravelEngine.DB.dbSync.SigHandleExists) {
        return;
      }

      // Example: with SyncTravelInterval at 900 and the last travel sync 1000 s ago, the travel
      // test below is false and the tick continues, even if preferences are fresh.
      DateTime utcNow = DateTime.Now.ToUniversalTime();
      // check if its time to do a subscriber sync
      if ((utcNow - utcLastSyncTrav).TotalSeconds < SyncTravelInterval && (utcNow - utcLastSyncPref).TotalSeconds < Properties.Settings.Default.SyncSubscriberTimer) {
        return;
      }

      // skip if some other app instance is in the middle of a sync op
      if (syncHandle != null && !syncHandle.WaitOne(TimeSpan.Zero, false)) {
        return; ;
      }

      // Another instance may have moved the stored times forward, so they replace the in-memory
      // ones before the due checks.
      TravelEngine.DB.LoadDbInfo();
      DbData dbData = TravelEngine.DB.DbInfo[0].DBData;
      bool dirty = false, doSyncTrav = false, doSyncPref = false;
      utcLastSyncTrav = dbData.utcSyncTrav;
      utcLastSyncPref = dbData.utcSyncPref;

      // on the initial call without a peer app, re-sync
      if (sender == null && !TravelEngine.DB.dbSync.SigHandleExists) {
        // Forcing both times to MinValue makes the travel check below due, and preferences are
        // fetched right here. The preference due check further down still compares against the
        // stored dbData time.
        utcLastSyncTrav = DateTime.MinValue;
        utcLastSyncPref = DateTime.MinValue;
        SynchronizeSubscriberAsync();
      }

      // see where we are at
      if ((utcNow - utcLastSyncTrav).TotalSeconds >= SyncTravelInterval) {
        // The new time goes both into the record that will be saved and into the in-memory copy.
        dbData.utcSyncTrav = utcLastSyncTrav = utcNow;
        dirty = doSyncTrav = true;
      }
      if ((utcNow - dbData.utcSyncPref).TotalSeconds >= Properties.Settings.Default.SyncSubscriberTimer) {
        dbData.utcSyncPref = utcLastSyncPref = utcNow;
        dirty = doSyncPref = true;
      }
      if (!dirty) {
        // Nothing is due, so the lock taken by WaitOne is given back; otherwise every other
        // instance would stay locked out.
        if (syncHandle != null) syncHandle.Set();
        return;
      }

      // commit to database
      TravelEngine.DB.DbInfo[0].DBData = dbData;
      try {
        // The finally block releases the lock whether or not the save works. After a failed save
        // the tick stops before any network sync.
        TravelEngine.DB.SaveDbInfo();
      } catch (Exception ex) {
        Logger.Default.Error("Exception in CbkServiceTimer: " + ex.Message);
        MessageBox.Show("An error occurred during a database write [DbInfo].\nPlease restart the application to resolve this issue!", TravelEngine.RSI_ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      } finally {
        if (syncHandle != null) syncHandle.Set();
      }

      // Enums are fetched only while the FetchEnums setting is still true; a successful fetch sets
      // it to false.
      if (doSyncPref && Properties.Settings.Default.FetchEnums) {
        SubscriberPrefGetEnums(false, -1);
      }

      // find some travel
      if (doSyncTrav) {
        // Reset to the normal travel timer here; SynchronizeTravel may set it to the
        // hold-confirmed timer again.
        SyncTravelInterval = Properties.Settings.Default.SyncTravelTimer;
        List<long> travIds = TravelEngine.DB.Travel.GetFutureConfirmedTravelRows(TimeSpan.Zero);
        if (travIds.Count > 0) {
          SynchronizeTravel(travIds.ToArray());
        }
      }
    }

    /// <summary>
    /// Unlike ContainsPendingRequest, counts every pending or queued request for the travel,
    /// including sync requests.
    /// </summary>
    public bool IsPendingOrQueued(long travId) {
      foreach (TravelEventReqCtx req in pendingReqs.Keys) {
        if (req.travelId == travId) {
          return true;
        }
      }
      foreach (TravelEventReqCtx req in queuedRequests) {
        if (req.travelId == travId) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Sends a client registration once per module. A value named REG under the per-module key in
    /// HKEY_CURRENT_USER marks registration as done. Only CbkRegisterClientCompleted writes it,
    /// after a successful reply, so a failed or cancelled attempt is tried again on the next Start.
    /// </summary>
    public void RegisterClient() {
      if (TravelEngine.DB.Traveler.Count == 0) {
        return;
      }
      bool cont = false;
      // if we are registered already, skip
      try {
        // A registry error is logged and treated as not yet registered.
        RegistryKey regKey = Registry.CurrentUser.OpenSubKey(TravelEngine.RSI_REG_KEY + "\\" + TravelEngine.RsiMod);
        if (regKey != null) {
          cont = regKey.GetValue("REG") != null;
          regKey.Close();
        }
      } catch (Exception e) {
        Logger.Default.Error("Exception in RegisterClient: " + e.Message);
      }
      if (cont) {
        return;
      }
      SubscriberDataServiceImplService svc = new SubscriberDataServiceImplService();
      RegisterClientRequest req = new RegisterClientRequest();
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_SubscriberDataServiceImplService;
      req.Version = ProtocolVersion;
      req.Credentials = new AuthenticationCredentials();
      TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
      req.Credentials.Username = trav.UserName;
      req.Credentials.Password = trav.Password;
      req.clientDetails = new ClientCharacteristic();
      req.clientDetails.ApplicationType = TravelEngine.RsiMod.ToString();
      req.clientDetails.OS = Environment.OSVersion.VersionString;
      // Pointer size gives the process bitness: 4 bytes gives "x32" and 8 bytes gives "x64".
      req.clientDetails.Architecture = "x" + (IntPtr.Size * 8).ToString();
      req.clientDetails.ClientVersion = TravelEngine.RSI_PRODUCT_VERSION;
      req.clientDetails.OutlookCapability = false;
      try {
        // The key's default value is read as the version string, and the capability flag is true
        // only when that string ends in "12". Any failure leaves the flag false.
        RegistryKey regKey = Registry.ClassesRoot.OpenSubKey("Outlook.Application\\CurVer");
        if (regKey != null) {
          req.clientDetails.OutlookVersion = regKey.GetValue(null).ToString();
          req.clientDetails.OutlookCapability = req.clientDetails.OutlookVersion.EndsWith("12");
          regKey.Close();
        }
      } catch (Exception e) {
        Logger.Default.Error("Exception in RegisterClient (2): " + e.Message);
      }
      Logger.Default.Info("RegisterClient");
      if (Properties.Settings.Default.LogWebSvcMsg) {
        // Logging comes before the handler is attached and the call is sent. SerializeRequest
        // masks the password only in the logged text.
        Logger.Default.DebugFormat(SerializeRequest(req, typeof(RegisterClientRequest), req.Credentials));
      }
      svc.RegisterClientCompleted += CbkRegisterClientCompleted;
      // Registration is not tracked in pendingReqs, so it neither holds back service ticks nor can
      // be cancelled.
      svc.RegisterClientAsync(req);
    }

    /// <summary>
    /// Cancelled and failed replies leave the registry untouched, so registration is tried again
    /// later.
    /// </summary>
    public void CbkRegisterClientCompleted(object sender, RegisterClientCompletedEventArgs e) {
      if (e.Cancelled) {
        return;
      }

      if (e.Error != null) {
        Logger.Default.Info("RegisterClientRsp Exception: " + e.Error.Message);
        return;
      }
      // mark reg done
      try {
        RegistryKey regKey = Registry.CurrentUser.CreateSubKey(TravelEngine.RSI_REG_KEY + "\\" + TravelEngine.RsiMod);
        if (regKey != null) {
          regKey.SetValue("REG", "True");
          regKey.Close();
        }
      } catch (Exception ex) {
        Logger.Default.Error("Exception in CbkRegisterClientCompleted: " + ex.Message);
      }
    }

    /// <summary>
    /// Builds a request context; each operation sets cmd itself when the context is passed to it.
    /// </summary>
    public TravelEventReqCtx CreateContext(long travelId, long travelSegId, TravelEventRspHandler cbk) {
      TravelEventReqCtx req = new TravelEventReqCtx();
      req.travelId = travelId;
      req.travelSegId = travelSegId;
      req.TravelEventRspHandler = cbk;
      return req;
    }

    /// <summary>
    /// Starts creating a booking asynchronously. The row is marked with ReqPending CREATE_EVENT
    /// before sending. The request is tracked in pendingReqs and passes the context as user state,
    /// so CbkCreateEventCompleted gets it back. The returned response only says the server is being
    /// contacted; the real result arrives through Post.
    /// </summary>
    public TravelEventRspCtx CreateTravel(TravelEventReqCtx req, bool air, bool hotel, bool auto) {
      req.cmd = EldeniaReqCmd.CREATE_EVENT;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      // Reload makes the service URL and the other settings reflect the last saved values.
      Properties.Settings.Default.Reload();
      TravelServiceImplService svc = new TravelServiceImplService();
      TravelServiceCreateEventRequest trq = new TravelServiceCreateEventRequest();
      List<TravelServiceCreateRequestData> trqData = new List<TravelServiceCreateRequestData>(4);
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
      trq.Version = TravelBookingEngine.ProtocolVersion;
      trq.Credentials = new AuthenticationCredentials();
      TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
      trq.Credentials.Username = trav.UserName;
      trq.Credentials.Password = trav.Password;
      try {
        TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
        TravelEventPreference tp = tr.GetTravelPreference(req.travelSegId);
        TravelServiceCreateRequestData tcrd = new TravelServiceCreateRequestData();
        Logger.Default.InfoFormat("CreateTravel: [{0}][{1}]", tr.Id, tr.EldeniaId);
        // Recording the command on the row shows ProcessPendingEvents that work is outstanding for
        // this travel.
        tr.ReqPending = (int)EldeniaReqCmd.CREATE_EVENT;
        tp.FillTravelCreateContextData(tcrd, air, hotel, auto);
        tcrd.Travelers = tp.Travelers;
        tcrd.ExternalEventContextData = new ExternalCalendarContextData();
        tcrd.ExternalEventContextData.Id = tr.GetOlkId(req.travelSegId);
        tcrd.ExternalEventContextData.Subject = tp.Appt_Subject;
        tcrd.ExternalEventContextData.Location = tp.Travel_Dest != null ? tp.Travel_Dest.Location : string.Empty;
        tcrd.ExternalEventContextData.EventStart = tp.Appt_StartTime;
        tcrd.ExternalEventContextData.EventEnd = tp.Appt_EndTime;
        trqData.Add(tcrd);
        // Requests are made on behalf of the travel's main traveler while authenticating as the
        // first local traveler.
        trq.ProxiedSubscriber = tr.GetMainTravelerId();
      } catch (Exception e) {
        rsp.status.statusType = "Error";
        rsp.status.statusDescription = "There was an error forming your request.";
        Logger.Default.Error("Exception in CreateTravel: " + e.Message);
      }
      trq.RequestData = trqData.ToArray();

      AddPendingRequest(req, svc);
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServiceCreateEventRequest), trq.Credentials));
      }
      svc.CreateEventCompleted += CbkCreateEventCompleted;
      svc.CreateEventAsync(trq, req);
      rsp.status.statusType = "Progress";
      rsp.status.statusDescription = "Contacting Server.";
      return rsp;
    }

    /// <summary>
    /// On success, the server's transaction id becomes the row's current transaction, and also its
    /// EldeniaId if that is still empty. The row moves to STATE_UNCONFIRMED with ReqPending
    /// CREATE_QUERY, and the same context is queued as CREATE_QUERY to poll for options. On any
    /// error, from transport or from the server status, the local row is deleted. The database is
    /// saved and the response posted before the query is queued.
    /// </summary>
    private void CbkCreateEventCompleted(object sender, CreateEventCompletedEventArgs e) {
      bool err = true, cont = false;
      if (e.Cancelled) {
        // A cancelled call leaves its pendingReqs entry for CancelPendingRequests to remove.
        return;
      }
      TravelEventReqCtx req = (TravelEventReqCtx)e.UserState;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      DelPendingRequest(req);
      if (e.Error != null) {
        rsp.status.statusType = "Error";
        rsp.status.statusName = "Error";
        rsp.status.statusDescription = e.Error.Message;
      } else {
        TravelServiceResponse trp = e.Result;
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(Helper.SerializeXml(trp, typeof(TravelServiceResponse)));
        }
        rsp.status.statusType = trp.Status.StatusType;
        rsp.status.statusName = trp.Status.StatusName;
        rsp.status.statusDescription = trp.Status.StatusDescription;
        if (trp.Status.StatusType == "Success") {
          err = false;
          cont = true;
          rsp.status.statusType = "Progress";
          rsp.status.statusName = "Progress";
          rsp.status.statusDescription = "Checking Options.";
          try {
            TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
            if (tr.EldeniaId == String.Empty) {
              tr.EldeniaId = trp.TransactionToken.Id;
            }
            tr.TxnIdCurReq = trp.TransactionToken.Id;
            tr.State = "STATE_UNCONFIRMED";
            tr.ReqPending = (int)EldeniaReqCmd.CREATE_QUERY;
            tr.ModifiedTime = DateTime.Now;
          } catch (Exception ex) {
            Logger.Default.Error("Exception in CbkCreateEventCompleted: " + ex.Message);
          }
        }
      }
      Logger.Default.InfoFormat("CbkCreateEventCompleted: status={0} msg={1}", rsp.status.statusType, rsp.status.statusDescription);
      if (err) {
        DeleteRow(req.travelId);
      }
      TravelEngine.DB.Save(true);
      Post(rsp);
      if (cont) {
        req.cmd = EldeniaReqCmd.CREATE_QUERY;
        QueueRequest(req);
      }
    }

    /// <summary>
    /// Requests one page of results for the given transaction id; the page size comes from
    /// ResultsPerPage. The reply goes through CbkQueryEventCompleted. For PAGE_QUERY,
    /// QueryEventSuccessProc only adds and updates rows and never prunes them.
    /// </summary>
    public TravelEventRspCtx PageQueryEventAsync(TravelEventReqCtx req, string txnId, int pageIndex) {
      req.cmd = EldeniaReqCmd.PAGE_QUERY;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      TravelServiceImplService svc = new TravelServiceImplService();
      TravelServiceQueryEventRequest trq = new TravelServiceQueryEventRequest();
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
      trq.Version = TravelBookingEngine.ProtocolVersion;
      trq.Credentials = new AuthenticationCredentials();
      TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
      trq.Credentials.Username = trav.UserName;
      trq.Credentials.Password = trav.Password;
      uint maxResults = Properties.Settings.Default.ResultsPerPage;
      // The row is used without a null check, so the travel must exist when this is called.
      TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
      // build request
      Logger.Default.InfoFormat("PageQueryEventAsync: [{0}][{1}]", tr.Id, tr.EldeniaId);
      trq.RequestData = new TravelServiceQueryRequestData[1];
      trq.RequestData[0] = new TravelServiceQueryRequestData();
      trq.RequestData[0].ConfirmationId = new TravelServiceConfirmationIdentifier();
      trq.RequestData[0].ConfirmationId.Id = txnId;
      QueryRequestedOption queryOption = new QueryRequestedOption();
      queryOption.ResultsType = "Paginate";
      queryOption.MaxPerPage = (int)maxResults;
      queryOption.MaxPerPageSpecified = true;
      queryOption.PageIndex = pageIndex;
      queryOption.PageIndexSpecified = true;
      trq.RequestData[0].QueryRequestOptions = queryOption;
      AddPendingRequest(req, svc);
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServiceQueryEventRequest), trq.Credentials));
      }
      svc.QueryEventCompleted += CbkQueryEventCompleted;
      svc.QueryEventAsync(trq, req);
      rsp.status.statusType = "Progress";
      rsp.status.statusDescription = "Contacting Server.";
      return rsp;
    }

    /// <summary>
    /// Asks the server to price the selected reservations of one segment when travelSegId is above
    /// zero, or of all segments otherwise.
    /// </summary>
    public TravelEventRspCtx PriceTravel(TravelEventReqCtx req, bool air, bool hotel, bool auto) {
      req.cmd = EldeniaReqCmd.PRICE_EVENT;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      Properties.Settings.Default.Reload();
      TravelServiceImplService svc = new TravelServiceImplService();
      TravelServicePriceEventRequest trq = new TravelServicePriceEventRequest();
      TravelServicePriceRequestedData trqd = new TravelServicePriceRequestedData();
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
      trq.Version = TravelBookingEngine.ProtocolVersion;
      trq.Credentials = new AuthenticationCredentials();
      TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
      trq.Credentials.Username = trav.UserName;
      trq.Credentials.Password = trav.Password;
      // collect selected segments
      TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
      List<string> recLocs = new List<string>(4);
      // The confirmation id starts as the travel's EldeniaId. Matching air rows replace it only
      // once the travel is confirmed, while matching hotel and car rows always replace it, and the
      // last match wins. Example: a confirmed travel with an air row under T1 and a hotel row
      // under T2 sends T2.
      string txnId = tr.EldeniaId;
      if (air) {
        TravelDB.AirResvRow[] dad = tr.GetSelAirRows();
        foreach (TravelDB.AirResvRow a in dad) {
          if (req.travelSegId <= 0 || a.TravelSegId == req.travelSegId) {
            recLocs.Add(a.RecLocator);
            if (tr.State == "STATE_CONFIRMED") {
              txnId = a.TxnId;
            }
          }
        }
      }
      if (hotel) {
        TravelDB.HotelResvRow[] tia = tr.GetSelHotelRows();
        foreach (TravelDB.HotelResvRow h in tia) {
          if (req.travelSegId <= 0 || h.TravelSegId == req.travelSegId) {
            recLocs.Add(h.RecLocator);
            txnId = h.TxnId;
          }
        }
      }
      if (auto) {
        TravelDB.CarResvRow[] a = tr.GetSelCarRows();
        foreach (TravelDB.CarResvRow c in a) {
          if (req.travelSegId <= 0 || c.TravelSegId == req.travelSegId) {
            recLocs.Add(c.RecLocator);
            txnId = c.TxnId;
          }
        }
      }
      // build request
      trqd.Itinerary = new ItineraryGroup[1];
      trqd.Itinerary[0] = new ItineraryGroup();
      trqd.Itinerary[0].ReservationRecordLocator = new TravelServiceRecordLocator[recLocs.Count];
      for (int i = 0; i < recLocs.Count; i++) {
        trqd.Itinerary[0].ReservationRecordLocator[i] = new TravelServiceRecordLocator();
        trqd.Itinerary[0].ReservationRecordLocator[i].Id = recLocs[i];
      }
      trqd.ConfirmationId = new ConfirmationIdentifier(txnId);
      trq.RequestedData = trqd;
      trq.TransactionId = new TravelServiceTransactionIdentifier();

      AddPendingRequest(req, svc);
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServicePriceEventRequest), trq.Credentials));
      }
      svc.PriceEventCompleted += CbkPriceEventCompleted;
      svc.PriceEventAsync(trq, req);
      rsp.status.statusType = "Progress";
      rsp.status.statusDescription = "Contacting Server.";
      return rsp;
    }

    /// <summary>
    /// On success, the row records PRICE_QUERY and the new transaction token, and the context is
    /// requeued as PRICE_QUERY; any other server status clears ReqPending. A transport error leaves
    /// the row untouched and posts an Error.
    /// </summary>
    private void CbkPriceEventCompleted(object sender, PriceEventCompletedEventArgs e) {
      if (e.Cancelled) {
        return;
      }
      TravelEventReqCtx req = (TravelEventReqCtx)e.UserState;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      DelPendingRequest(req);
      if (e.Error != null) {
        rsp.status.statusType = "Error";
        rsp.status.statusName = "Error";
        rsp.status.statusDescription = e.Error.Message;
      } else {
        TravelServiceResponse qrp = e.Result;
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(Helper.SerializeXml(qrp, typeof(TravelServiceResponse)));
        }
        rsp.status.statusType = qrp.Status.StatusType;
        rsp.status.statusName = qrp.Status.StatusName;
        rsp.status.statusDescription = qrp.Status.StatusDescription;
        TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(rsp.req.travelId);
        if (qrp.Status.StatusType == "Success") {
          rsp.status.statusType = "Progress";
          rsp.status.statusName = "Progress";
          rsp.status.statusDescription = "Checking Price.";
          tr.ReqPending = (int)EldeniaReqCmd.PRICE_QUERY;
          tr.TxnIdCurReq = qrp.TransactionToken.Id;
        } else {
          tr.ReqPending = 0;
        }
        TravelEngine.DB.Save(false);
      }
      Logger.Default.InfoFormat("CbkPriceEventCompleted: status={0} msg={1}", rsp.status.statusType, rsp.status.statusDescription);
      Post(rsp);
      if (rsp.status.statusType == "Progress") {
        req.cmd = EldeniaReqCmd.PRICE_QUERY;
        QueueRequest(req);
      }
    }

    /// <summary>
    /// Prices a single room of one hotel reservation. The room id is sent as the RelatedSubId of
    /// the hotel's record locator, under the hotel row's own transaction id. Unlike PriceTravel it
    /// does not reload settings, and the reply also goes through CbkPriceEventCompleted.
    /// </summary>
    public TravelEventRspCtx PriceHotelRoom(TravelEventReqCtx req, TravelDB.HotelResvRow hotelRow, String roomId) {
      req.cmd = EldeniaReqCmd.PRICE_EVENT;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      TravelServiceImplService svc = new TravelServiceImplService();
      TravelServicePriceEventRequest trq = new TravelServicePriceEventRequest();
      TravelServicePriceRequestedData trqd = new TravelServicePriceRequestedData();
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
      trq.Version = TravelBookingEngine.ProtocolVersion;
      trq.Credentials = new AuthenticationCredentials();
      TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
      trq.Credentials.Username = trav.UserName;
      trq.Credentials.Password = trav.Password;
      trqd.Itinerary = new ItineraryGroup[1];
      trqd.Itinerary[0] = new ItineraryGroup();
      trqd.Itinerary[0].ReservationRecordLocator = new TravelServiceRecordLocator[1];
      trqd.Itinerary[0].ReservationRecordLocator[0] = new TravelServiceRecordLocator();
      trqd.Itinerary[0].ReservationRecordLocator[0].Id = hotelRow.RecLocator;
      trqd.Itinerary[0].ReservationRecordLocator[0].RelatedSubId = roomId;
      trqd.ConfirmationId = new ConfirmationIdentifier(hotelRow.TxnId);
      trq.RequestedData = trqd;
      trq.TransactionId = new TravelServiceTransactionIdentifier();

      AddPendingRequest(req, svc);
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServicePriceEventRequest), trq.Credentials));
      }
      svc.PriceEventCompleted += CbkPriceEventCompleted;
      svc.PriceEventAsync(trq, req);
      rsp.status.statusType = "Progress";
      rsp.status.statusDescription = "Contacting Server.";
      return rsp;
    }

    /// <summary>
    /// Confirms the selected options with a blocking call that has a 60 s timeout. On success it
    /// queues a CONFIRM_QUERY to fetch the confirmed itinerary. Travel without pending options is
    /// refused before anything is sent. Exceptions, timeouts included, become an Error response.
    /// Nothing is posted; the caller gets the result directly.
    /// </summary>
    public TravelEventRspCtx ConfirmTravel(TravelEventReqCtx req) {
      req.cmd = EldeniaReqCmd.CONFIRM_EVENT;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      Properties.Settings.Default.Reload();
      TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
      if (!tr.OptionsPending) {
        rsp.status.statusType = "Error";
        rsp.status.statusDescription = "Selected travel event is in invalid state.";
        return rsp;
      }
      try {
        TravelServiceImplService svc = new TravelServiceImplService();
        TravelServiceConfirmEventRequest trq = new TravelServiceConfirmEventRequest();
        svc.Proxy = Helper.SysWebProxy;
        string eldeniaId = tr.EldeniaId;
        svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
        trq.Version = TravelBookingEngine.ProtocolVersion;
        trq.Credentials = new AuthenticationCredentials();
        TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
        trq.Credentials.Username = trav.UserName;
        trq.Credentials.Password = trav.Password;
        trq.ProxiedSubscriber = tr.GetMainTravelerId();
        // Selected rows are grouped by transaction id. Locators are joined with "|", and hotels
        // add "%" followed by the selected room id. Example: air rows A and B under T1 and hotel H
        // with room R under T2 give {T1: "A|B", T2: "H%R"}. That becomes two confirm entries: T1
        // with locators A and B, and T2 with locator H and RelatedSubId R.
        Dictionary<string, string> txLocs = new Dictionary<string, string>();
        // collect selected fares
        TravelDB.AirResvRow[] tbr = tr.GetSelAirRows();
        foreach (TravelDB.AirResvRow a in tbr) {
          txLocs[a.TxnId] = (txLocs.ContainsKey(a.TxnId) ? txLocs[a.TxnId] + "|" : string.Empty) + a.RecLocator;
        }
        TravelDB.HotelResvRow[] tlrs = tr.GetSelHotelRows();
        foreach (TravelDB.HotelResvRow h in tlrs) {
          txLocs[h.TxnId] = (txLocs.ContainsKey(h.TxnId) ? txLocs[h.TxnId] + "|" : string.Empty) + h.RecLocator + "%" + h.HotelResvData.SelRoomId;
        }
        TravelDB.CarResvRow[] tlcrs = tr.GetSelCarRows();
        foreach (TravelDB.CarResvRow c in tlcrs) {
          txLocs[c.TxnId] = (txLocs.ContainsKey(c.TxnId) ? txLocs[c.TxnId] + "|" : string.Empty) + c.RecLocator;
        }
        trq.RequestData = new TravelServiceConfirmRequestData[txLocs.Count];
        Dictionary<string, string>.Enumerator e = txLocs.GetEnumerator();
        int index = 0;
        while (e.MoveNext()) {
          TravelServiceConfirmRequestData tcr = new TravelServiceConfirmRequestData();
          tcr.ConfirmationId = new ConfirmationIdentifier(e.Current.Key);
          trq.RequestData[index] = tcr;
          string[] locTxs = e.Current.Value.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
          tcr.ItineraryId = new ItineraryReservation[locTxs.Length];
          for (int j = 0; j < locTxs.Length; j++) {
            string[] locTx = locTxs[j].Split("%".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            tcr.ItineraryId[j] = new ItineraryReservation();
            tcr.ItineraryId[j].RecordLocator = new TravelServiceRecordLocator(locTx[0]);
            if (locTx.Length > 1) {
              tcr.ItineraryId[j].RecordLocator.RelatedSubId = locTx[1];
            }
          }
          // Payment, the first promotion code, travelers and any replacement list go only on the
          // first entry the dictionary enumeration yields.
          if (index == 0) {
            tcr.ConfirmRequestOptions = new ConfirmRequestedOptions();
            TravelEventPreference tp = tr.GetTravelPreference(req.travelSegId);
            tcr.ConfirmRequestOptions.PaymentOption = tp.Travel_Payment;
            if (tp.Travel_PromoCode != null && tp.Travel_PromoCode.Length != 0) {
              tcr.ConfirmRequestOptions.PaymentPromotion = tp.Travel_PromoCode[0];
            }
            tcr.ConfirmRequestOptions.Travelers = tr.Travelers;
            // For a change, every currently confirmed air, hotel and car locator is listed as
            // replaced.
            if (req.opts == "change") {
              List<TravelServiceRecordLocator> replaces = new List<TravelServiceRecordLocator>();
              Array.ForEach(tr.GetConfAirRows(), dar => replaces.Add(new TravelServiceRecordLocator(dar.RecLocator)));
              Array.ForEach(tr.GetConfHotelRows(), dhr => replaces.Add(new TravelServiceRecordLocator(dhr.RecLocator)));
              Array.ForEach(tr.GetConfCarRows(), dcr => replaces.Add(new TravelServiceRecordLocator(dcr.RecLocator)));

              tcr.Replaces = new ItineraryGroup[1];
              tcr.Replaces[0] = new ItineraryGroup();
              tcr.Replaces[0].ReservationRecordLocator = replaces.ToArray();
            }
          }
          index++;
        }

        Logger.Default.InfoFormat("ConfirmTravel: [{0}][{1}]", tr.Id, tr.EldeniaId);
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServiceConfirmEventRequest), trq.Credentials));
        }
        svc.Timeout = 60000;
        // Blocking call whose reply is checked only for its status; the confirmed itinerary itself
        // comes later through the queued CONFIRM_QUERY.
        TravelServiceQueryEventResponse trp = svc.ConfirmEvent(trq);
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(Helper.SerializeXml(trp, typeof(TravelServiceQueryEventResponse)));
        }
        rsp.status.statusType = trp.Status.StatusType;
        rsp.status.statusName = trp.Status.StatusName;
        rsp.status.statusDescription = trp.Status.StatusDescription;
        if (rsp.status.statusType == "Success") {
          rsp.status.statusType = "Progress";
          // The CONFIRM_QUERY polls with the EldeniaId, which is set as the current transaction. A
          // travel that is already confirmed keeps STATE_CONFIRMED.
          req.cmd = EldeniaReqCmd.CONFIRM_QUERY;
          if (tr.State != "STATE_CONFIRMED") {
            tr.State = "STATE_CONFIRM_QUERY_PENDING";
          }
          tr.ReqPending = (int)EldeniaReqCmd.CONFIRM_QUERY;
          tr.TxnIdCurReq = tr.EldeniaId;
          QueueRequest(req);
        } else {
          tr.ReqPending = 0;
          tr.TxnIdCurReq = string.Empty;
        }
        tr.ModifiedTime = DateTime.Now;
        TravelEngine.DB.Save(true);
      } catch (Exception e) {
        rsp.status.statusType = "Error";
        rsp.status.statusDescription = e.Message;
        Logger.Default.Error("Exception in ConfirmTravel: " + e.Message);
      }
      Logger.Default.InfoFormat("ConfirmTravelRspSync: status={0} msg={1}", rsp.status.statusType, rsp.status.statusDescription);
      return rsp;
    }

    public TravelEventRspCtx DeleteTravel(TravelEventReqCtx req) {
      return DeleteTravel(req, null);
    }

    /// <summary>
    /// First cancels any in-flight or queued work for the travel and clears its options. Travel
    /// holding booked fares (confirmed, or awaiting its confirm query) is deleted with a blocking
    /// call, and the server status decides the result. Otherwise the delete is sent without waiting
    /// and Success is reported at once. The local row is removed only on Success.
    /// </summary>
    public TravelEventRspCtx DeleteTravel(TravelEventReqCtx req, DeleteRequestedOptions delOpts) {
      req.cmd = EldeniaReqCmd.DELETE_EVENT;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      CancelPendingRequests(req);
      bool hasFares = false;
      Properties.Settings.Default.Reload();
      try {
        TravelServiceImplService svc = new TravelServiceImplService();
        TravelServiceDeleteEventRequest trq = new TravelServiceDeleteEventRequest();
        List<String> confLocs = new List<string>(1);
        svc.Proxy = Helper.SysWebProxy;
        svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
        TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
        string eldeniaId = tr.EldeniaId;
        switch (tr.State) {
          case "STATE_CONFIRMED":
          case "STATE_CONFIRM_QUERY_PENDING":
            hasFares = true;
            break;
        }
        Logger.Default.InfoFormat("DeleteTravel: [{0}][{1}]", tr.Id, tr.EldeniaId);
        tr.ClearAllOptions();
        tr.ModifiedTime = DateTime.Now;

        // The list starts empty and only the EldeniaId is added, so exactly one delete entry is
        // sent.
        if (!confLocs.Contains(eldeniaId)) {
          confLocs.Add(eldeniaId);
        }
        trq.ProxiedSubscriber = tr.GetMainTravelerId ();
        trq.Version = TravelBookingEngine.ProtocolVersion;
        trq.Credentials = new AuthenticationCredentials();
        TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
        trq.Credentials.Username = trav.UserName;
        trq.Credentials.Password = trav.Password;
        trq.RequestData = new TravelServiceDeleteRequestData[confLocs.Count];
        for (int i = 0; i < confLocs.Count; i++) {
          trq.RequestData[i] = new TravelServiceDeleteRequestData();
          trq.RequestData[i].ConfirmationId = new ConfirmationIdentifier(confLocs[i]);
          trq.RequestData[i].DeleteRequestOptions = delOpts;
        }
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServiceDeleteEventRequest), trq.Credentials));
        }
        if (hasFares) {
          svc.Timeout = 60000;
          TravelServiceResponse trp = svc.DeleteEvent(trq);
          if (Properties.Settings.Default.LogWebSvcMsg) {
            Logger.Default.DebugFormat(Helper.SerializeXml(trp, typeof(TravelServiceResponse)));
          }
          rsp.status.statusType = trp.Status.StatusType;
          rsp.status.statusName = trp.Status.StatusName;
          rsp.status.statusDescription = trp.Status.StatusDescription;
        } else {
          svc.DeleteEventAsync(trq);
          rsp.status.statusType = "Success";
          rsp.status.statusDescription = String.Empty;
        }
        if (rsp.status.statusType == "Success") {
          DeleteRow(req.travelId);
        }
        TravelEngine.DB.Save(true);
      } catch (Exception e) {
        rsp.status.statusType = "Error";
        rsp.status.statusName = "Error";
        rsp.status.statusDescription = e.Message;
        Logger.Default.Error("Exception in DeleteTravel: " + e.Message);
      }
      Logger.Default.InfoFormat("DeleteTravelRsp: status={0} msg={1}", rsp.status.statusType, rsp.status.statusDescription);
      return rsp;
    }

    /// <summary>
    /// Sends one delete entry per transaction id without waiting for the reply or handling it;
    /// errors while building the request are only logged. For ids T1 and T2 the log line reads
    /// "DeleteOptions, T1, T2".
    /// </summary>
    public void DeleteTxnsAsync(String[] txnIds) {
      try {
        TravelServiceImplService svc = new TravelServiceImplService();
        TravelServiceDeleteEventRequest trq = new TravelServiceDeleteEventRequest();
        svc.Proxy = Helper.SysWebProxy;
        svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
        String ids = string.Empty;
        trq.Version = TravelBookingEngine.ProtocolVersion;
        trq.Credentials = new AuthenticationCredentials();
        TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
        trq.Credentials.Username = trav.UserName;
        trq.Credentials.Password = trav.Password;
        trq.RequestData = new TravelServiceDeleteRequestData[txnIds.Length];
        for (int i = 0; i < txnIds.Length; i++) {
          trq.RequestData[i] = new TravelServiceDeleteRequestData();
          trq.RequestData[i].ConfirmationId = new ConfirmationIdentifier(txnIds[i]);
          ids = ids + ", " + txnIds[i];
        }
        Logger.Default.InfoFormat("DeleteOptions" + ids);
        svc.DeleteEventAsync(trq);
      } catch (Exception e) {
        Logger.Default.Error("Exception in DeleteTxnsAsync: " + e.Message);
      }
    }

    /// <summary>
    /// Asks the server to add reservation kinds to an existing transaction, using the operation
    /// "add". FillTravelCreateContextData is called once per requested kind on the same context
    /// data, so air, hotel and auto requests build up in one entry. A Progress response is posted
    /// now, and CbkModifyEventCompleted posts again when the server replies.
    /// </summary>
    public TravelEventRspCtx AddToTravel(TravelEventReqCtx req, bool air, bool hotel, bool auto) {
      req.cmd = EldeniaReqCmd.MODIFY_EVENT;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      Properties.Settings.Default.Reload();
      try {
        TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
        TravelEventPreference pr = tr.GetTravelPreference(req.travelSegId);
        TravelData td = tr.TravelData;
        TravelServiceImplService svc = new TravelServiceImplService();
        TravelServiceModifyEventRequest trq = new TravelServiceModifyEventRequest();
        svc.Proxy = Helper.SysWebProxy;
        svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
        trq.Version = TravelBookingEngine.ProtocolVersion;
        trq.Credentials = new AuthenticationCredentials();
        TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
        trq.Credentials.Username = trav.UserName;
        trq.Credentials.Password = trav.Password;
        trq.ProxiedSubscriber = tr.GetMainTravelerId();
        trq.RequestData = new TravelServiceModifyRequestData[1];
        TravelServiceModifyRequestData tmd = new TravelServiceModifyRequestData();
        trq.RequestData[0] = tmd;
        tmd.ConfirmationId = new ConfirmationIdentifier(tr.EldeniaId);
        tmd.ModifyReqParameters = new TravelModifyParameter[1];
        tmd.ModifyReqParameters[0] = new TravelModifyParameter();
        tmd.ModifyReqParameters[0].ModifyOperation = "add";
        tmd.ModifyReqParameters[0].ModifyRequestData = new TravelCreateContextData[1];
        TravelCreateContextData tcd = new TravelCreateContextData();
        tmd.ModifyReqParameters[0].ModifyRequestData[0] = tcd;
        if (air) {
          pr.FillTravelCreateContextData(tcd, true, false, false);
        }
        if (hotel) {
          pr.FillTravelCreateContextData(tcd, false, true, false);
        }
        if (auto) {
          pr.FillTravelCreateContextData(tcd, false, false, true);
        }
        // Travelers come from the travel's own data, not from the segment preference.
        tcd.Travelers = td.Travelers;
        tcd.ExternalEventContextData = new ExternalCalendarContextData();
        tcd.ExternalEventContextData.Id = tr.GetOlkId(req.travelSegId);
        tcd.ExternalEventContextData.Subject = pr.Appt_Subject;
        tcd.ExternalEventContextData.Location = pr.Travel_Dest != null ? pr.Travel_Dest.Location : string.Empty;
        Logger.Default.InfoFormat("ModifyAdd: [{0}][{1}] {2},{3},{4}", tr.Id, tr.EldeniaId, air, hotel, auto);
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServiceModifyEventRequest), trq.Credentials));
        }
        AddPendingRequest(req, svc);
        svc.ModifyEventCompleted += CbkModifyEventCompleted;
        svc.ModifyEventAsync(trq, req);
        rsp.status.statusType = "Progress";
        rsp.status.statusDescription = "Contacting Server.";
      } catch (Exception e) {
        rsp.status.statusType = "Error";
        rsp.status.statusDescription = e.Message;
        Logger.Default.Error("Exception in AddToTravel: " + e.Message);
      }
      Post(rsp);
      return rsp;
    }

    /// <summary>
    /// Removes the chosen reservation kinds with a blocking call. If the removal would leave no
    /// confirmed air, hotel or car reservation, the whole transaction is deleted without record
    /// locators and the local row is removed. Otherwise only the listed locators are deleted, and a
    /// DELETE_QUERY is queued to refresh the row.
    /// </summary>
    public TravelEventRspCtx DeleteFromTravel(TravelEventReqCtx req, bool air, bool hotel, bool auto) {
      req.cmd = EldeniaReqCmd.DELETE_EVENT;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      CancelPendingRequests(req);
      Properties.Settings.Default.Reload();
      try {
        TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
        long segId = req.travelSegId;
        TravelServiceImplService svc = new TravelServiceImplService();
        TravelServiceDeleteEventRequest trq = new TravelServiceDeleteEventRequest();
        svc.Proxy = Helper.SysWebProxy;
        svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
        trq.Version = TravelBookingEngine.ProtocolVersion;
        trq.Credentials = new AuthenticationCredentials();
        TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
        trq.Credentials.Username = trav.UserName;
        trq.Credentials.Password = trav.Password;
        trq.ProxiedSubscriber = tr.GetMainTravelerId();
        trq.RequestData = new TravelServiceDeleteRequestData[1];
        TravelServiceDeleteRequestData tdd = new TravelServiceDeleteRequestData();
        trq.RequestData[0] = tdd;
        tdd.ConfirmationId = new ConfirmationIdentifier(tr.EldeniaId);
        List<TravelServiceRecordLocator> locs = new List<TravelServiceRecordLocator>();
        // Each count starts at the number of confirmed rows and drops by one per locator listed
        // below. Example: with two confirmed air rows and one confirmed hotel, deleting air and
        // hotel for all segments gives air 2-2=0, hotel 1-1=0 and car 0, so delTravel is true. The
        // air loop lists every air row regardless of segment, so its count can go below zero,
        // which the <= tests accept.
        int confAirCnt = tr.GetConfAirRows().Length;
        int confHotelCnt = tr.GetConfHotelRows().Length;
        int confCarCnt = tr.GetConfCarRows().Length;
        if (air) {
          TravelDB.AirResvRow[] tblr = tr.GetAirResvRows();
          foreach (TravelDB.AirResvRow a in tblr) {
            TravelServiceRecordLocator loc = new TravelServiceRecordLocator();
            loc.Id = a.RecLocator;
            locs.Add(loc);
            confAirCnt--;
          }
        }
        if (hotel) {
          TravelDB.HotelResvRow[] hrts = tr.GetHotelResvRows();
          foreach (TravelDB.HotelResvRow h in hrts) {
            // Hotel and car rows are limited to the requested segment when segId is above zero.
            if (segId <= 0 || h.TravelSegId == segId) {
              TravelServiceRecordLocator loc = new TravelServiceRecordLocator();
              loc.Id = h.RecLocator;
              locs.Add(loc);
              confHotelCnt--;
            }
          }
        }
        if (auto) {
          TravelDB.CarResvRow[] tlc = tr.GetCarResvRows();
          foreach (TravelDB.CarResvRow c in tlc) {
            if (segId <= 0 || c.TravelSegId == segId) {
              TravelServiceRecordLocator loc = new TravelServiceRecordLocator();
              loc.Id = c.RecLocator;
              locs.Add(loc);
              confCarCnt--;
            }
          }
        }
        bool delTravel = confAirCnt <= 0 && confHotelCnt <= 0 && confCarCnt <= 0;
        if (!delTravel) {
          if (locs.Count == 0) {
            // A partial delete that names no locator is refused before the server is contacted.
            throw new Exception("The record locator(s) you are attempting to delete do not exist or are not valid anymore!");
          }
          tdd.RecordLocators = locs.ToArray();
        }
        Logger.Default.InfoFormat("ModifyDel: [{0}][{1}] {2},{3},{4}", tr.Id, tr.EldeniaId, air, hotel, auto);
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServiceDeleteEventRequest), trq.Credentials));
        }
        // Blocking call; no timeout is set here, so the proxy's own default applies.
        TravelServiceResponse trp = svc.DeleteEvent(trq);
        rsp.status.statusName = trp.Status.StatusName;
        rsp.status.statusType = trp.Status.StatusType;
        rsp.status.statusDescription = trp.Status.StatusDescription;
        if (trp.Status.StatusType == "Success") {
          if (delTravel) {
            if (trp.Status.StatusType == "Success") {
              DeleteRow(req.travelId);
            } else {
              tr.ReqPending = (int)EldeniaReqCmd.INVALID;
            }
          } else {
            rsp.status.statusType = "Progress";
            req.cmd = EldeniaReqCmd.DELETE_QUERY;
            // The row keeps tracking the delete until the DELETE_QUERY reply prunes the removed
            // reservations.
            tr.ReqPending = (int)EldeniaReqCmd.DELETE_QUERY;
            tr.TxnIdCurReq = tr.EldeniaId;
            QueueRequest(req);
          }
        }
      } catch (Exception e) {
        rsp.status.statusType = "Error";
        rsp.status.statusDescription = e.Message;
        Logger.Default.Error("Exception in DeleteFromTravel: " + e.Message);
      }
      // The database is saved and the response posted whether the call succeeded, failed or threw.
      TravelEngine.DB.Save(true);
      Post(rsp);
      return rsp;
    }

    /// <summary>
    /// Same as AddToTravel, except that the operation is "change" and a single
    /// FillTravelCreateContextData call carries all three flags.
    /// </summary>
    public TravelEventRspCtx ChangeTravel(TravelEventReqCtx req, bool air, bool hotel, bool auto) {
      req.cmd = EldeniaReqCmd.MODIFY_EVENT;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      Properties.Settings.Default.Reload();
      try {
        TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
        TravelEventPreference pr = tr.GetTravelPreference(req.travelSegId);
        TravelData td = tr.TravelData;
        TravelServiceImplService svc = new TravelServiceImplService();
        TravelServiceModifyEventRequest trq = new TravelServiceModifyEventRequest();
        svc.Proxy = Helper.SysWebProxy;
        svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
        trq.Version = TravelBookingEngine.ProtocolVersion;
        trq.Credentials = new AuthenticationCredentials();
        TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
        trq.Credentials.Username = trav.UserName;
        trq.Credentials.Password = trav.Password;
        trq.ProxiedSubscriber = tr.GetMainTravelerId();
        trq.RequestData = new TravelServiceModifyRequestData[1];
        TravelServiceModifyRequestData tmd = new TravelServiceModifyRequestData();
        trq.RequestData[0] = tmd;
        tmd.ConfirmationId = new ConfirmationIdentifier(tr.EldeniaId);
        tmd.ModifyReqParameters = new TravelModifyParameter[1];
        tmd.ModifyReqParameters[0] = new TravelModifyParameter();
        tmd.ModifyReqParameters[0].ModifyOperation = "change";
        tmd.ModifyReqParameters[0].ModifyRequestData = new TravelCreateContextData[1];
        TravelCreateContextData tcd = new TravelCreateContextData();
        tmd.ModifyReqParameters[0].ModifyRequestData[0] = tcd;
        pr.FillTravelCreateContextData(tcd, air, hotel, auto);
        tcd.Travelers = td.Travelers;
        tcd.ExternalEventContextData = new ExternalCalendarContextData();
        tcd.ExternalEventContextData.Id = tr.GetOlkId(req.travelSegId);
        tcd.ExternalEventContextData.Subject = pr.Appt_Subject;
        tcd.ExternalEventContextData.Location = pr.Travel_Dest != null ? pr.Travel_Dest.Location : string.Empty;
        Logger.Default.InfoFormat("ModifyChange: [{0}][{1}] {2},{3},{4}", tr.Id, tr.EldeniaId, air, hotel, auto);
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServiceModifyEventRequest), trq.Credentials));
        }
        AddPendingRequest(req, svc);
        svc.ModifyEventCompleted += CbkModifyEventCompleted;
        svc.ModifyEventAsync(trq, req);
        rsp.status.statusType = "Progress";
        rsp.status.statusDescription = "Contacting Server.";
      } catch (Exception e) {
        rsp.status.statusType = "Error";
        rsp.status.statusDescription = e.Message;
        Logger.Default.Error("Exception in ChangeTravel: " + e.Message);
      }
      Post(rsp);
      return rsp;
    }

    /// <summary>
    /// Mirrors CbkCreateEventCompleted using MODIFY_QUERY, but on error it keeps the local row and
    /// leaves its state as it was.
    /// </summary>
    private void CbkModifyEventCompleted(object sender, ModifyEventCompletedEventArgs e) {
      bool cont = false;
      if (e.Cancelled) {
        return;
      }
      TravelEventReqCtx req = (TravelEventReqCtx)e.UserState;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      DelPendingRequest(req);
      if (e.Error != null) {
        rsp.status.statusType = "Error";
        rsp.status.statusName = "Error";
        rsp.status.statusDescription = e.Error.Message;
      } else {
        TravelServiceResponse trp = e.Result;
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(Helper.SerializeXml(trp, typeof(TravelServiceResponse)));
        }
        rsp.status.statusType = trp.Status.StatusType;
        rsp.status.statusName = trp.Status.StatusName;
        rsp.status.statusDescription = trp.Status.StatusDescription;
        if (trp.Status.StatusType == "Success") {
          cont = true;
          rsp.status.statusType = "Progress";
          rsp.status.statusName = "Progress";
          rsp.status.statusDescription = "Checking Options.";
          try {
            TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
            if (tr.EldeniaId == string.Empty) {
              tr.EldeniaId = trp.TransactionToken.Id;
            }
            tr.TxnIdCurReq = trp.TransactionToken.Id;
            tr.ReqPending = (int)EldeniaReqCmd.MODIFY_QUERY;
            tr.ModifiedTime = DateTime.Now;
          } catch (Exception ex) {
            Logger.Default.Error("Exception in CbkModifyEventCompleted: " + ex.Message);
          }
        }
      }
      Logger.Default.InfoFormat("CbkModifyEventCompleted: status={0} msg={1}", rsp.status.statusType, rsp.status.statusDescription);
      TravelEngine.DB.Save(true);
      Post(rsp);
      if (cont) {
        req.cmd = EldeniaReqCmd.MODIFY_QUERY;
        QueueRequest(req);
      }
    }

    /// <summary>
    /// Sends one SYNC_EVENT request for all given ids, each as its EldeniaId plus the stored
    /// SyncTag checksum, so the server can say which ones changed. The context has travelId 0 and
    /// no handler, and no response is posted. Slots for travel that is not confirmed, or has
    /// options pending, stay unset in RequestData.
    /// </summary>
    public void SynchronizeTravel(long[] travIds) {
      if (travIds == null || travIds.Length <= 0) {
        return;
      }
      TravelEventReqCtx req = new TravelEventReqCtx();
      req.travelId = 0;
      req.cmd = EldeniaReqCmd.SYNC_EVENT;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      Properties.Settings.Default.Reload();
      TravelServiceImplService svc = new TravelServiceImplService();
      TravelServiceSyncEventRequest trq = new TravelServiceSyncEventRequest();
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
      trq.Version = TravelBookingEngine.ProtocolVersion;
      trq.ApplicationId = TravelEngine.RSI_PRODUCT_VERSION;
      trq.Credentials = new AuthenticationCredentials();
      TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
      trq.Credentials.Username = trav.UserName;
      trq.Credentials.Password = trav.Password;
      trq.RequestData = new TravelSyncVersion[travIds.Length];
      for (int i = 0; i < travIds.Length; i++) {
        TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(travIds[i]);
        if (tr.State != "STATE_CONFIRMED" || tr.OptionsPending) {
          continue;
        }
        TravelDB.AirResvRow[] dar = tr.GetConfAirRows();
        foreach (TravelDB.AirResvRow a in dar) {
          if (a.State == "HoldConfirmed") {
            // Any hold-confirmed air reservation switches the next interval to the hold-confirmed
            // timer. CbkServiceTimer resets the interval before each travel sync, so it keeps that
            // value only while such reservations remain.
            SyncTravelInterval = Properties.Settings.Default.SyncTravelHoldConfirmedTimer;
            break;
          }
        }
        trq.RequestData[i] = new TravelSyncVersion();
        trq.RequestData[i].ConfirmationId = new ConfirmationIdentifier(tr.EldeniaId);
        trq.RequestData[i].Checksum = tr.SyncTag;
        Logger.Default.InfoFormat("SynchronizeTravel: [{0}][{1}] Tag:{2}", tr.Id, tr.EldeniaId, tr.SyncTag);
      }
      // While this request is pending, CbkServiceTimer skips its ticks.
      AddPendingRequest(req, svc);
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServiceSyncEventRequest), trq.Credentials));
      }
      svc.SynchronizeEventCompleted += CbkSynchronizeEventCompleted;
      svc.SynchronizeEventAsync(trq, req);
    }

    /// <summary>
    /// For each entry the server marks Changed, finds the local travel by EldeniaId and, unless
    /// options are pending there, sends a SYNC_QUERY for it at once instead of queuing it. A status
    /// name of "No Changes" skips the loop. The request leaves pendingReqs even on error, and
    /// nothing is posted.
    /// </summary>
    public void CbkSynchronizeEventCompleted(object sender, SynchronizeEventCompletedEventArgs e) {
      if (e.Cancelled) {
        return;
      }
      TravelEventReqCtx req = (TravelEventReqCtx)e.UserState;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      DelPendingRequest(req);
      if (e.Error != null) {
        rsp.status.statusType = "Error";
        rsp.status.statusName = "Error";
        rsp.status.statusDescription = e.Error.Message;
      } else {
        var trp = e.Result;
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(Helper.SerializeXml(trp, typeof(TravelServiceSyncEventResponse)));
        }
        rsp.status.statusType = trp.Status.StatusType;
        rsp.status.statusName = trp.Status.StatusName;
        rsp.status.statusDescription = trp.Status.StatusDescription;
        if (trp.Status.StatusType == "Success" && trp.Status.StatusName != "No Changes" && trp.ResponseData != null) {
          for (int i = 0; i < trp.ResponseData.Length; i++) {
            var sv = trp.ResponseData[i];
            if (sv.Changed) {
              TravelDB.TravelRow[] rows = TravelEngine.DB.Travel.FindByEldeniaId(sv.ConfirmationId.Id);
              if (rows != null && rows.Length > 0 && !rows[0].OptionsPending) {
                // Each changed travel gets a fresh context; the sync context itself keeps travelId
                // 0.
                req = CreateContext(rows[0].Id, 0, null);
                req.cmd = EldeniaReqCmd.SYNC_QUERY;
                QueryTravelEventAsync(req);
              }
            }
          }
        }
      }
      Logger.Default.InfoFormat("CbkSynchronizeEventCompleted: status={0} statusname={1}", rsp.status.statusType, rsp.status.statusName);
    }

    /// <summary>
    /// Fetches the preference enumeration values, either asynchronously or with a blocking call
    /// whose timeout is in seconds. The blocking path wraps its result in completed-event args, so
    /// both paths end in the same callback. An exception from the blocking call is logged.
    /// </summary>
    private void SubscriberPrefGetEnums(bool synchronous, int timeout) {
      SubscriberDataServiceImplService svc = new SubscriberDataServiceImplService();
      DataServiceRitaPluginPreferenceEnumsRequest prq = new DataServiceRitaPluginPreferenceEnumsRequest();
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_SubscriberDataServiceImplService;
      prq.Version = TravelBookingEngine.ProtocolVersion;
      prq.Credentials = new AuthenticationCredentials();
      TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
      prq.Credentials.Username = trav.UserName;
      prq.Credentials.Password = trav.Password;
      if (!synchronous) {
        svc.GetRitaPluginPreferenceEnumsCompleted += CbkSubscriberPrefGetEnumsCompleted;
        svc.GetRitaPluginPreferenceEnumsAsync(prq);
      } else {
        svc.Timeout = timeout * 1000;
        try {
          CbkSubscriberPrefGetEnumsCompleted(svc, new GetRitaPluginPreferenceEnumsCompletedEventArgs(new object[] { svc.GetRitaPluginPreferenceEnums(prq) }, null, false, null));
        } catch (Exception ex) {
          Logger.Default.Error("Exception in SubscriberPrefGetEnums: " + ex.Message);
        }
      }
    }

    /// <summary>
    /// Merges each returned enum into TravelEngine.TC.Preferences, adding a row for an unknown
    /// preference id and replacing the values of a known one. It then saves and sets FetchEnums to
    /// false, so later ticks skip the fetch. A failed call, or an exception before that point,
    /// leaves FetchEnums set, so the fetch is tried again.
    /// </summary>
    public void CbkSubscriberPrefGetEnumsCompleted(object sender, GetRitaPluginPreferenceEnumsCompletedEventArgs e) {
      if (e.Cancelled) {
        return;
      }
      if (e.Error == null) {
        try {
          DataServiceRitaPluginPreferenceEnumsResponse prp = e.Result;
          if (prp.EnumValues != null) {
            foreach (PreferenceEnumItem e2 in prp.EnumValues) {
              TravelCollections.PreferencesRow preference = TravelEngine.TC.Preferences.FindByPreference(e2.PreferenceId);
              if (preference == null) {
                preference = TravelEngine.TC.Preferences.NewPreferencesRow();
                preference.Preference = e2.PreferenceId;
                TravelEngine.TC.Preferences.AddPreferencesRow(preference);
              }
              preference.Values = e2.Values;
            }
          }
          TravelEngine.TC.SavePreferences();
          Properties.Settings.Default.FetchEnums = false;
          Properties.Settings.Default.Save();
        } catch (Exception ex) {
          Logger.Default.Error("Exception in CbkSubscriberPrefGetEnumsCompleted: " + ex.Message);
        }
      }
    }

    /// <summary>
    /// Checks credentials by requesting subscriber preferences with them, blocking for up to 30 s.
    /// Returns an empty string when the server reports Success, otherwise the server's status
    /// description or the exception message. Nothing is stored locally.
    /// </summary>
    public string AuthenticateUser(string userName, string passwd) {
      string err = string.Empty;
      SubscriberDataServiceImplService svc = new SubscriberDataServiceImplService();
      DataServiceRitaPluginPreferencesRequest prq = new DataServiceRitaPluginPreferencesRequest();
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_SubscriberDataServiceImplService;
      svc.Timeout = 30000;
      prq.Version = TravelBookingEngine.ProtocolVersion;
      prq.ApplicationIdentifier = new DataServiceApplicationIdentifier();
      prq.ApplicationIdentifier.AppVersion = TravelEngine.RSI_PRODUCT_VERSION;
      prq.Credentials = new AuthenticationCredentials();
      prq.Credentials.Username = userName;
      prq.Credentials.Password = passwd;
      Logger.Default.Info("AuthenticateUser: " + userName);
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(SerializeRequest(prq, typeof(DataServiceRitaPluginPreferencesRequest), prq.Credentials));
      }
      try {
        DataServiceRitaPluginPreferencesResponse prp = svc.GetRitaPluginPreferences(prq);
        if (prp.Status.StatusType != "Success") {
          err = prp.Status.StatusDescription;
        }
      } catch (Exception e) {
        err = e.Message;
        Logger.Default.Error("Exception in AuthenticateUser: " + e.Message);
      }
      return err;
    }

    /// <summary>
    /// Blocking sync of the first traveler's preferences. On success (0) it also fetches the enums
    /// synchronously while FetchEnums is set. Return codes are those of
    /// SynchronizeSubscriberInternal1.
    /// </summary>
    public int SynchronizeSubscriberSync(int timeout) {
      int ret = SynchronizeSubscriberInternal1(true, timeout, null, null, null);
      if (ret == 0 && Properties.Settings.Default.FetchEnums) {
        SubscriberPrefGetEnums(true, timeout);
      }
      return ret;
    }

    /// <summary>
    /// Blocking sync for the traveler with this user name, falling back to the first traveler when
    /// none matches; enums are not fetched here.
    /// </summary>
    public int SynchronizeSubscriberSync(int timeout, string userName) {
      return SynchronizeSubscriberInternal1(true, timeout, userName, null, null);
    }

    public void SynchronizeSubscriberAsync() {
      SynchronizeSubscriberInternal1(false, -1, null, null, null);
    }

    /// <summary>
    /// The context gets the command SYNC_SUBSCRIBER, and its handler is called only if the reply
    /// fails.
    /// </summary>
    public void SynchronizeSubscriberAsync(TravelEventReqCtx req) {
      SynchronizeSubscriberInternal1(false, -1, null, req, null);
    }

    /// <summary>
    /// Returns -2 when there is no traveler, when the service URL cannot be read, or when the
    /// blocking call throws. Returns -1 when the call was sent asynchronously or the server status
    /// is not Success, and 0 after a successful blocking sync. It always authenticates as the first
    /// traveler and names the target in SubscriberId.
    /// </summary>
    private int SynchronizeSubscriberInternal1(bool synchronous, int timeout, string subscriberEmail, TravelEventReqCtx req, GetRitaPluginPreferencesCompletedEventArgs e) {
      if (TravelEngine.DB.Traveler.Count == 0) {
        return -2;
      }
      TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
      TravelDB.TravelerRow memberPref;
      if (string.IsNullOrEmpty(subscriberEmail)) {
        memberPref = trav;
      } else {
        memberPref = TravelEngine.DB.Traveler.FindByUserName(subscriberEmail);
        if (memberPref == null) {
          memberPref = trav; 
        }
      }

      SubscriberDataServiceImplService svc = new SubscriberDataServiceImplService();
      DataServiceRitaPluginPreferencesRequest prq = new DataServiceRitaPluginPreferencesRequest();
      svc.Proxy = Helper.SysWebProxy;
      try {
        svc.Url = Properties.Settings.Default.SelvoTix_TravelService_SubscriberDataServiceImplService;
      } catch (Exception exxx) {
        Logger.Default.Error("Exception in SynchronizeSubscriberInternal1: " + exxx.Message);
        return -2;
      }
      prq.Version = TravelBookingEngine.ProtocolVersion;
      prq.ApplicationIdentifier = new DataServiceApplicationIdentifier();
      prq.ApplicationIdentifier.AppVersion = TravelEngine.RSI_PRODUCT_VERSION;
      prq.Credentials = new AuthenticationCredentials();
      prq.Credentials.Username = trav.UserName;
      prq.Credentials.Password = trav.Password;
      prq.SubscriberId = memberPref.UserName;
      Logger.Default.Info("SynchronizeSubscriber: " + memberPref.UserName);
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(SerializeRequest(prq, typeof(DataServiceRitaPluginPreferencesRequest), prq.Credentials));
      }
      TravelEventRspCtx rsp = null;
      // A response context exists only when a request was given; it reaches the async callback as
      // user state.
      if (req != null) {
        rsp = new TravelEventRspCtx();
        rsp.req = req;
        rsp.req.cmd = EldeniaReqCmd.SYNC_SUBSCRIBER;
      }
      if (!synchronous) {
        svc.GetRitaPluginPreferencesCompleted += CbkSynchronizeSusbcriberCompleted;
        svc.GetRitaPluginPreferencesAsync(prq, rsp);
        return -1;
      } else {
        svc.Timeout = timeout * 1000;
        int ret;
        try {
          DataServiceRitaPluginPreferencesResponse prp = svc.GetRitaPluginPreferences(prq);
          ret = SynchronizeSubscriberInternal2(prp, memberPref);
        } catch (Exception ex) {
          Logger.Default.Error("Exception in SynchronizeSubscriberInternal1: " + ex.Message);
          ret = -2;
        }
        return ret;
      }
    }

    /// <summary>
    /// Applies a successful preference reply to the given traveler row and saves traveler info.
    /// When that row is the first traveler and its role is TravelArranger, managed travelers are
    /// first refreshed with a blocking 15 s call. Returns 0 on Success, -1 on another status, and
    /// -2 on a null reply or an exception, including a null traveler.
    /// </summary>
    private int SynchronizeSubscriberInternal2(DataServiceRitaPluginPreferencesResponse prefRsp, TravelDB.TravelerRow traveler) {
      int ret = -2;
      if (prefRsp == null) {
        return ret;
      }
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(Helper.SerializeXml(prefRsp, typeof(DataServiceRitaPluginPreferencesResponse)));
      }
      try {
        ret = prefRsp.Status.StatusType == "Success" ? 0 : -1;
        if (ret == 0) {
          TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
          traveler.SetPreferences(prefRsp);
          if (traveler.Id == trav.Id && trav.Role.Equals("TravelArranger")) {
            UpdateManagedTravelersSync(15, trav);
          }
          TravelEngine.DB.SaveTravelerInfo();
        }
      } catch (Exception e) {
        Logger.Default.Error("Exception in SynchronizeSubscriberInternal2: " + e.Message);
        ret = -2;
      }
      return ret;
    }

    /// <summary>
    /// Finds the local traveler by the subscriber email in the reply. Reading Result on a failed
    /// call throws, so failures land in the catch, which reports the call's own error message when
    /// there is one. The request's handler is called only on that failure path.
    /// </summary>
    public void CbkSynchronizeSusbcriberCompleted(object sender, GetRitaPluginPreferencesCompletedEventArgs e) {
      if (e.Cancelled) {
        return;
      }
      TravelEventRspCtx rsp = e.UserState as TravelEventRspCtx;
      try {
        DataServiceRitaPluginPreferencesResponse prp = e.Result;
        TravelDB.TravelerRow memberPref = TravelEngine.DB.Traveler.FindByUserName(prp.Subscriber.Email);
        SynchronizeSubscriberInternal2(prp, memberPref);
      } catch (Exception ex) {
        string emsg = (e.Error != null ? e.Error.Message : ex.Message);
        Logger.Default.Error("Exception in CbkSynchronizeSusbcriberCompleted: " + emsg);
        if (rsp != null) {
          rsp.status.statusType = "Error";
          rsp.status.statusDescription = emsg;
        }
        if (rsp != null && rsp.req.TravelEventRspHandler != null) {
          rsp.req.TravelEventRspHandler(rsp);
        }
      }
    }

    public void GetSubscriberTravelCreditsAsync(string travelerEmail) {
      GetSubscriberTravelCreditsAsyncInternal(travelerEmail);
    }

    public void GetSubscriberTravelCreditsAsync() {
      GetSubscriberTravelCreditsAsyncInternal(null);
    }

    /// <summary>
    /// Asks for the available travel credits of one traveler, identified by email, name and date of
    /// birth, while authenticating as the first traveler. A null email, or one matching no row,
    /// falls back to the first traveler. A DOB that does not parse leaves DateTime.MinValue.
    /// </summary>
    private void GetSubscriberTravelCreditsAsyncInternal(string travelerEmail) {
      SubscriberDataServiceImplService svc = new SubscriberDataServiceImplService();
      AvailableCreditsRequest acr = new AvailableCreditsRequest();
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_SubscriberDataServiceImplService;
      acr.Version = TravelBookingEngine.ProtocolVersion;
      acr.Credentials = new AuthenticationCredentials();
      TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
      TravelDB.TravelerRow memberPref = null;
      if (travelerEmail != null) {
        memberPref = TravelEngine.DB.Traveler.FindByUserName(travelerEmail);
      }
      if (memberPref == null) {
        memberPref = trav;
      }
      acr.Credentials.Username = trav.UserName;
      acr.Credentials.Password = trav.Password;
      acr.Travelers = new Subscriber[1];
      Subscriber sub = new Subscriber();
      sub.Email = memberPref.UserName;
      sub.Firstname = memberPref.FirstName;
      sub.Middlename = memberPref.MiddleName;
      sub.Lastname = memberPref.LastName;
      DateTime dtDob;
      DateTime.TryParse(memberPref.DOB, out dtDob);
      sub.DateOfBirth = dtDob;
      acr.Travelers[0] = sub;
      Logger.Default.Info("GetSubscriberTravelCreditsAsync:");
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(SerializeRequest(acr, typeof(AvailableCreditsRequest), acr.Credentials));
      }
      TravelEventRspCtx rsp = null;
      svc.GetAvailableCreditsCompleted += CbkGetSubscriberTravelCreditsCompleted;
      // The user state sent here is null, so the callback below finds no response context for this
      // call.
      svc.GetAvailableCreditsAsync(acr, rsp);
    }

    /// <summary>
    /// A Success status stores the credits on the first traveler row and saves traveler info. A
    /// response context, when present, gets the status, and its handler is called after success or
    /// failure alike.
    /// </summary>
    public void CbkGetSubscriberTravelCreditsCompleted(object sender, GetAvailableCreditsCompletedEventArgs e) {
      if (e.Cancelled) {
        return;
      }
      TravelEventRspCtx rsp = e.UserState as TravelEventRspCtx;
      try {
        AvailableCreditsResponse acrsp = e.Result;
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(Helper.SerializeXml(acrsp, typeof(AvailableCreditsResponse)));
        }
        if (acrsp.Status != null) {
          if (rsp != null) {
            rsp.status.statusType = acrsp.Status.StatusType;
            rsp.status.statusName = acrsp.Status.StatusDescription;
          }
          if (acrsp.Status.StatusType == "Success") {
            TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
            trav.SetTravelCredits(acrsp);
            TravelEngine.DB.SaveTravelerInfo();
          }
        }
      } catch (Exception ex) {
        string emsg = (e.Error != null ? e.Error.Message : ex.Message);
        Logger.Default.Info("Exception in CbkGetSubscriberTravelCreditsCompleted: " + emsg);
        if (rsp != null) {
          rsp.status.statusType = "Error";
          rsp.status.statusDescription = emsg;
        }
      }
      if (rsp != null && rsp.req.TravelEventRspHandler != null) {
        rsp.req.TravelEventRspHandler(rsp);
      }
    }

    /// <summary>
    /// Deletes every traveler row after the first whose role is not
    /// CLIENT_CREATED_MANAGED_TRAVELER. Reading a row already marked deleted throws
    /// DeletedRowInaccessibleException, which is skipped.
    /// </summary>
    private void RemoveOldManagedTravelers() {
      if (TravelEngine.DB.Traveler.Count > 0) {
        for (int i = 1; i < TravelEngine.DB.Traveler.Rows.Count; i++) {
          try {
            if (!TravelEngine.DB.Traveler[i].Role.Equals("CLIENT_CREATED_MANAGED_TRAVELER")) {
              TravelEngine.DB.Traveler[i].Delete();
            }
          } catch (System.Data.DeletedRowInaccessibleException) {
          }
        }
      }
    }

    /// <summary>
    /// Blocking refresh of the travelers managed by an arranger, authenticating as that traveler
    /// (the first traveler when null); the timeout is in seconds. Every returned subscriber is
    /// added with role SUBSCRIBER or updated by email, and all touched rows get the same
    /// ModifiedTime string. Rows from the second onward that are not client-created and carry
    /// another ModifiedTime are then deleted. Returns 0, -1 or -2 like the subscriber sync.
    /// </summary>
    private int UpdateManagedTravelersSync(int timeout, TravelDB.TravelerRow traveler) {
      int ret = 0;
      if (TravelEngine.DB.Traveler.Count == 0) {
        return -2;
      }
      if (traveler == null) {
        traveler = TravelEngine.DB.Traveler[0];
      }
      SubscriberDataServiceImplService svc = new SubscriberDataServiceImplService();
      ManagedTravelersRequest manTrvReq = new ManagedTravelersRequest();
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_SubscriberDataServiceImplService;
      svc.Timeout = timeout * 1000;
      manTrvReq.Version = TravelBookingEngine.ProtocolVersion;
      manTrvReq.Credentials = new AuthenticationCredentials();
      manTrvReq.Credentials.Username =  traveler.UserName;
      manTrvReq.Credentials.Password = traveler.Password;
      manTrvReq.TravelArrangerId = new string[1];
      manTrvReq.TravelArrangerId[0] = traveler.UserName;
      Logger.Default.Info("Pulling managed travelers for: " + traveler.UserName);
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(SerializeRequest(manTrvReq, typeof(ManagedTravelersRequest), manTrvReq.Credentials));
      }
      try {
        ManagedTravelersResponse manTrvResp = svc.GetManagedTravelers(manTrvReq);
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(Helper.SerializeXml(manTrvResp, typeof(ManagedTravelersResponse)));
        }

        ret = manTrvResp.Status.StatusType == "Success" ? 0 : -1;
        if (ret == 0) {
          // One timestamp string marks this pass, and rows are compared with it exactly; a row
          // last updated in an earlier pass carries an older string and is removed below.
          DateTime modTime = DateTime.Now;
          string currUser = TravelEngine.DB.Traveler[0].UserName;
          if (manTrvResp.ManagedTravelers != null) {
            foreach (ManagedTravelers tvlr in manTrvResp.ManagedTravelers) {
              if (tvlr.Subscribers != null) {
                foreach (Subscriber sub in tvlr.Subscribers) {
                  TravelDB.TravelerRow memberPref = TravelEngine.DB.Traveler.FindByUserName(sub.Email);
                  if (memberPref == null) {
                    TravelEngine.DB.Traveler.AddTravelerRow(sub.Email, null, sub.FullName, null, null, sub.Title, sub.Firstname, sub.Middlename, sub.Lastname, sub.Suffix, sub.DateOfBirth.ToString(), "SUBSCRIBER", null, modTime.ToString());
                  } else {
                    memberPref.UserName = sub.Email;
                    memberPref.DisplayName = sub.FullName;
                    memberPref.FirstName = sub.Firstname;
                    memberPref.MiddleName = sub.Middlename;
                    memberPref.LastName = sub.Lastname;
                    memberPref.Suffix = sub.Suffix;
                    memberPref.Title = sub.Title;
                    memberPref.DOB = sub.DateOfBirth.ToString();
                    memberPref.ModifiedTime = modTime.ToString();
                  }
                }
              }
            }
          }
          // old managed travelers are removed
          for (int i = 1; i < TravelEngine.DB.Traveler.Rows.Count; i++) {
            try {
              // The loop starts at index 1, so the first traveler, whose credentials every request
              // uses, is never removed.
              TravelDB.TravelerRow memberPref = TravelEngine.DB.Traveler[i];
              if (!memberPref.Role.Equals("CLIENT_CREATED_MANAGED_TRAVELER") && !memberPref.ModifiedTime.Equals(modTime.ToString())) {
                memberPref.Delete();
              }
            } catch (System.Data.DeletedRowInaccessibleException) {}
          }
        }
      } catch (Exception e) {
        Logger.Default.Error("Exception in UpdateManagedTravelersSync: " + e.Message);
        ret = -2;
      }
      return ret;
    }

    /// <summary>
    /// Starts a query on demand and reports Progress; the real result arrives later through Post.
    /// </summary>
    public TravelEventRspCtx QueryTravel(TravelEventReqCtx req) {
      req.cmd = EldeniaReqCmd.QUERY_EVENT;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      QueryTravelEventAsync(req);
      rsp.status.statusType = "Progress";
      return rsp;
    }

    /// <summary>
    /// Sends a query for the travel's current state, tracked in pendingReqs with the context as
    /// user state. If the travel row no longer exists, it returns quietly before anything is
    /// tracked.
    /// </summary>
    private void QueryTravelEventAsync(TravelEventReqCtx req) {
      TravelServiceImplService svc = new TravelServiceImplService();
      TravelServiceQueryEventRequest trq = new TravelServiceQueryEventRequest();
      svc.Proxy = Helper.SysWebProxy;
      svc.Url = Properties.Settings.Default.SelvoTix_TravelService_TravelServiceImplService;
      trq.Version = TravelBookingEngine.ProtocolVersion;
      trq.Credentials = new AuthenticationCredentials();
      TravelDB.TravelerRow trav = TravelEngine.DB.Traveler[0];
      trq.Credentials.Username = trav.UserName;
      trq.Credentials.Password = trav.Password;
      // build request
      TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
      if (tr == null) {
        return;
      }
      Logger.Default.InfoFormat("QueryTravelEventAsync: [{0}][{1}]", tr.Id, tr.EldeniaId);
      trq.RequestData = new TravelServiceQueryRequestData[1];
      trq.RequestData[0] = new TravelServiceQueryRequestData();
      trq.RequestData[0].ConfirmationId = new TravelServiceConfirmationIdentifier();
      // Queries the current transaction while one is set, otherwise the EldeniaId; a SYNC_QUERY
      // always uses the EldeniaId. Example: after CbkCreateEventCompleted stores token T9 in
      // TxnIdCurReq, a CREATE_QUERY asks for T9.
      trq.RequestData[0].ConfirmationId.Id = req.cmd != EldeniaReqCmd.SYNC_QUERY && tr.TxnIdCurReq != String.Empty ? tr.TxnIdCurReq : tr.EldeniaId;
      AddPendingRequest(req, svc);
      if (Properties.Settings.Default.LogWebSvcMsg) {
        Logger.Default.DebugFormat(SerializeRequest(trq, typeof(TravelServiceQueryEventRequest), trq.Credentials));
      }
      svc.QueryEventCompleted += CbkQueryEventCompleted;
      svc.QueryEventAsync(trq, req);
    }

    /// <summary>
    /// Turns a query reply into a response and decides the next step. A transport error is reported
    /// as Progress, which requeues the same request, so polling goes on until the connection works
    /// again. Success, Warning and ResetContent results are merged by QueryEventSuccessProc. Any
    /// other final status clears ReqPending, and an Error may also delete the row or roll back its
    /// state. The response is posted in every case except an Error whose travel row is gone.
    /// </summary>
    private void CbkQueryEventCompleted(object sender, QueryEventCompletedEventArgs e) {
      if (e.Cancelled) {
        return;
      }
      TravelEventReqCtx req = (TravelEventReqCtx)e.UserState;
      TravelEventRspCtx rsp = new TravelEventRspCtx();
      rsp.req = req;
      DelPendingRequest(req);
      if (e.Error != null) {
        rsp.status.statusType = "Progress";
        rsp.status.statusName = "Progress";
        rsp.status.statusDescription = "Your request is being processed. However, there appears to be some problems communicating with the server. Please make sure that you are connected to your network.\n\nCause: " + e.Error.Message;
      } else {
        TravelServiceQueryEventResponse qrp = e.Result;
        if (Properties.Settings.Default.LogWebSvcMsg) {
          Logger.Default.DebugFormat(Helper.SerializeXml(qrp, typeof(TravelServiceQueryEventResponse)));
        }
        // A Success without itineraries counts as an error. A failed confirm query that still
        // returns itineraries becomes ResetContent, so those itineraries are merged too.
        if (qrp.Status.StatusType == "Success" && qrp.Itinerary == null) {
          qrp.Status.StatusType = "Error";
          qrp.Status.StatusDescription = "No itineraries returned!";
        } else if (rsp.req.cmd == EldeniaReqCmd.CONFIRM_QUERY && qrp.Status.StatusType == "Error" && qrp.Itinerary != null && qrp.Itinerary.Length > 0) {
          qrp.Status.StatusType = qrp.Status.StatusName = "ResetContent";
        }
        rsp.status.statusType = qrp.Status.StatusType;
        rsp.status.statusName = qrp.Status.StatusName;
        rsp.status.statusDescription = qrp.Status.StatusDescription;
        if (rsp.status.statusType == "Success" || rsp.status.statusType == "Warning" || rsp.status.statusType == "ResetContent") {
          string linkToken = qrp.TransactionToken.Id;
          try {
            QueryEventSuccessProc(req, qrp);
          } catch (Exception qe) {
            // A merge failure shows a message box and turns the response into an Error, which then
            // runs the error handling below.
            MessageBox.Show("Exception in QueryEventSuccessProc!\n" + qe.Message);
            rsp.status.statusType = "Error";
            rsp.status.statusName = "Error";
            rsp.status.statusDescription = "Error Processing Server Response!";
          }
        }
        // Error handling: a "Transaction Doesnt exist" reply, or a travel still in STATE_INITD,
        // deletes the local row. A pending confirmation falls back to STATE_UNCONFIRMED, and a
        // failed CREATE_QUERY also deletes the row. Any other error keeps the row with ReqPending
        // INVALID.
        if (rsp.status.statusType == "Error") {
          TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
          if (tr == null) {
            return;
          }
          tr.ReqPending = (int)EldeniaReqCmd.INVALID;
          tr.TxnIdCurReq = string.Empty;
          if (rsp.status.statusDescription == "Transaction Doesnt exist") { 
            DeleteRow(req.travelId);
          } else if (tr.State == "STATE_INITD") {
            DeleteRow(tr);
          } else if (tr.State == "STATE_CONFIRM_QUERY_PENDING") {
            tr.State = "STATE_UNCONFIRMED";
          } else if (req.cmd == EldeniaReqCmd.CREATE_QUERY) {
            DeleteRow(tr);
          }
        }
      }
      Logger.Default.InfoFormat("CbkQueryEventCompleted: status={0} msg={1}", rsp.status.statusType, rsp.status.statusDescription);
      // Progress, from a transport error or from the server itself, means the work continues: the
      // same context, with its command unchanged, waits for the next query timer.
      if (rsp.status.statusType == "Progress") {
        QueueRequest(req);
      } else {
        TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
        if (tr != null) {
          tr.ReqPending = (int)EldeniaReqCmd.INVALID;
        }
        // confirm query results are not saved right away
        bool saveDB = req.cmd != EldeniaReqCmd.CONFIRM_QUERY;
        TravelEngine.DB.Save (saveDB);
      }
      Post(rsp);
    }

    /// <summary>
    /// Merges one query reply into the travel row and its air, air-segment, hotel and car rows
    /// between BeginEdit and EndEdit. Every row written in this pass gets the same SyncTag.
    /// Afterwards, rows with another tag are deleted and their calendar entries purged, if they
    /// belong to the replied transaction or the command is CONFIRM_QUERY. PRICE_QUERY and
    /// PAGE_QUERY only add and update rows. Existing reservations are matched by reservation id,
    /// and new ones are attached to the requested segment.
    /// </summary>
    private void QueryEventSuccessProc(TravelEventReqCtx req, TravelServiceQueryEventResponse qRsp) {

      TravelDB.TravelRow tr = TravelEngine.DB.Travel.FindById(req.travelId);
      if (tr == null) {
        return;
      }
      EldeniaReqCmd cmd = req.cmd;
      long segId = req.travelSegId;
      DateTime dtn = DateTime.Now;
      // The pass tag is the current tick count as text.
      long nt = dtn.Ticks; string ts = nt.ToString();
      string txId = qRsp.TransactionToken.Id;
      // err is true for ResetContent and every other status except Success and Warning. On a
      // CONFIRM_QUERY it blocks the confirmed-state change and the pruning.
      bool err = qRsp.Status.StatusType != "Success" && qRsp.Status.StatusType != "Warning";
      tr.BeginEdit();
      TravelData tdata = tr.TravelData;
      tr.ReqPending = (int)EldeniaReqCmd.INVALID;
      tr.TxnIdCurReq = string.Empty;
      tr.ModifiedTime = DateTime.Now;
      // A successful confirm marks the travel confirmed and clears every segment's selected air,
      // hotel and car options.
      if (cmd == EldeniaReqCmd.CONFIRM_QUERY && !err) {
        tr.State = "STATE_CONFIRMED";
        TravelDB.TravelSegRow[] segs = tr.GetTravelSegRows();
        foreach (TravelDB.TravelSegRow ts1 in segs) {
          TravelSegData segData = ts1.TravelSegData;
          segData.selAirDep = string.Empty;
          segData.selAirArv = string.Empty;
          segData.selHotel = string.Empty;
          segData.selCar = string.Empty;
          ts1.TravelSegData = segData;
        }
      } else if (cmd == EldeniaReqCmd.CREATE_QUERY) {
        tr.State = "STATE_UNCONFIRMED";
      }
      foreach (TravelServiceItinerary it in qRsp.Itinerary) {
        PassengerNameRecord pnr = it.PNR;
        string ItiId = it.Reservation.RecordLocator.Id;
        // Each itinerary overwrites the travelers, so the last itinerary in the reply supplies
        // them.
        tdata.Travelers = pnr.Traveler;
        // Only the itinerary of the travel's own transaction sets its record locator and the sync
        // tag that SynchronizeTravel later sends as a checksum.
        if (tr.State == "STATE_CONFIRMED" && tr.EldeniaId == txId) {
          tr.RecLocator = ItiId;
          tr.SyncTag = it.Reservation.UpdateSyncTag;
        }
        //---air ------------
        if (pnr.AirReservation != null) {
          TravelEventPreference pf = tr.GetTravelPreference(segId);
          TravelService.Airport[] depFrom = pf.Air_AirportDep;
          TravelService.Airport[] arvAt = pf.Air_AirportArv;
          foreach (AirServiceReservation air in pnr.AirReservation) {
            // Air reservations with no segments or no requested departure airport are skipped; an
            // existing row for them is not retagged and can be pruned below.
            if (air.AirSegments == null || air.RequestedDepartureAirport == null) {
              continue;
            }
            bool add = false;
            TravelDB.AirResvRow ar = tr.GetAirRowByResvId(air.Id);
            if (ar == null) {
              add = true;
              ar = TravelEngine.DB.AirResv.NewAirResvRow();
              // Direction is decided only when the row is created. A requested departure airport
              // matching one of the preference's departure airports makes the reservation
              // outbound; failing that, a match with an arrival airport makes it the return leg;
              // with no match it stays outbound. Example: for a preference from A to B, a reply
              // requesting departure from B gives IsDeparture false.
              bool isDep = true;
              bool reqOriginFound = false;
              for (int i = 0; i < depFrom.Length; i++) {
                for (int j = 0; j < air.RequestedDepartureAirport.Length; j++) {
                  if (air.RequestedDepartureAirport[j].AirportCode == depFrom[i].AirportCode) {
                    isDep = true;
                    reqOriginFound = true;
                    break;
                  }
                }
              }
              if (!reqOriginFound) {
                for (int i = 0; i < arvAt.Length; i++) {
                  for (int j = 0; j < air.RequestedDepartureAirport.Length; j++) {
                    if (air.RequestedDepartureAirport[j].AirportCode == arvAt[i].AirportCode) {
                      isDep = false;
                      reqOriginFound = true;
                      break;
                    }
                  }
                }
              }
              ar.IsDeparture = isDep;
              ar.TravelSegId = segId;
              ar.ResvId = air.Id;
            }
            // Origin and start come from the first flight segment, destination and end from the
            // last, so a connection A-B-C is stored as A to C.
            ar.Origin = air.AirSegments[0].Departure.Airport.AirportCode;
            ar.StartTime = air.AirSegments[0].Departure.DateTime;
            ar.Dest = air.AirSegments[air.AirSegments.Length - 1].Arrival.Airport.AirportCode;
            ar.EndTime = air.AirSegments[air.AirSegments.Length - 1].Arrival.DateTime;
            ar.Price = air.CostInformation != null ? air.CostInformation.TotalEstimatedCost.Amount : 0.0f;
            ar.TravelRow = tr;
            ar.TravelId = tr.Id;
            ar.ItineraryId = ItiId;
            ar.RecLocator = air.RecordLocator.Id;
            // A price query keeps the transaction id the row already had; every other query moves
            // the row to the replied transaction.
            ar.TxnId = (cmd != EldeniaReqCmd.PRICE_QUERY ? txId : ar.TxnId);
            ar.State = air.Status != null ? air.Status.Status : string.Empty;
            ar.GroupId = air.ReservationFareGroupId;
            AirResvData airData = ar.AirResvData;
            airData.ResFareRules = air.FareRules;
            airData.CostInfo = air.CostInformation;
            airData.Score = air.Score;
            airData.DisplayGroup = air.Group;
            airData.TicketNumber = it.Reservation.TicketNumber;
            airData.Stops = air.NumberOfStops;
            airData.SpecialRequests = air.SpecialRequestInformation;
            ar.AirResvData = airData;
            // Tagging the row as seen in this pass keeps it out of the pruning below.
            ar.SyncTag = ts;
            if (add) {
              TravelEngine.DB.AirResv.AddAirResvRow(ar);
            }
            switch (ar.State) {
              case "HoldConfirmed":
                SyncTravelInterval = Properties.Settings.Default.SyncTravelHoldConfirmedTimer;
                break;
            }
            foreach (AirServiceSegment acs in air.AirSegments) {
              // A segment is keyed by the airline IATA code plus the airplane id when both are
              // present, otherwise by the segment's own id; this key finds the stored segment on
              // later replies.
              String airSegId = ((acs.Airline != null) && (acs.Airplane != null)) ? acs.Airline.IATACode + acs.Airplane.Id : acs.Id;
              TravelDB.AirSegRow[] segrows = ar.GetAirSegRows();
              TravelDB.AirSegRow asg = Array.Find<TravelDB.AirSegRow>(segrows, delegate(TravelDB.AirSegRow r) { return r.AirSegId.Equals(airSegId); });
              // Only a segment that is not stored yet is added to the table.
              bool addSeg = asg == null;
              if (addSeg) {
                asg = TravelEngine.DB.AirSeg.NewAirSegRow();
              }
              AirSegData asegData = asg.AirSegData;
              asegData.seg = acs;
              asg.AirSegData = asegData;
              asg.AirSegId = airSegId;
              asg.AirResvId = ar.Id;
              asg.AirResvRow = ar;
              asg.SyncTag = ts;
              if (addSeg) {
                TravelEngine.DB.AirSeg.AddAirSegRow(asg);
              }
            }
          }
        }
        //--- car --------------
        if (pnr.CarReservation != null) {
          foreach (CarServiceReservation car in pnr.CarReservation) {
            if (car.CarSegments != null) {
              bool add = false;
              // Only the first car segment supplies the row's vendor, times and places.
              CarSegment cs = car.CarSegments[0];
              TravelDB.CarResvRow cr = tr.GetCarRowByResvId(car.Id);
              if (cr == null) {
                add = true;
                cr = TravelEngine.DB.CarResv.NewCarResvRow();
                cr.TravelSegId = segId;
                cr.ResvId = car.Id;
              }
              CarResvData carData = cr.CarResvData;
              carData.seg = cs;
              cr.TravelRow = tr;
              cr.TravelId = tr.Id;
              cr.ItineraryId = ItiId;
              cr.RecLocator = car.RecordLocator.Id;
              cr.TxnId = (cmd != EldeniaReqCmd.PRICE_QUERY ? txId : cr.TxnId);
              cr.Vendor = cs.RentalCompany.Name;
              cr.StartTime = cs.Pickup.DateTime;
              cr.EndTime = cs.DropOff.DateTime;
              cr.Origin = cs.Pickup.Location.Location.Airport;
              // Without a drop-off location, the drop-off place is set to the pick-up place.
              cr.Dest = cs.DropOff.Location != null ? cs.DropOff.Location.Location.Airport : cr.Origin;
              // Car size is title-cased with the current thread's culture; an empty size gives an
              // empty type.
              cr.Type = string.IsNullOrEmpty(cs.Car.Type.CarSize1) ? string.Empty : System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(cs.Car.Type.CarSize1);
              carData.CostInfo = car.CostInformation;
              carData.DisplayGroup = car.Group;
              carData.Score = car.Score;
              carData.SpecialRequests = car.SpecialRequestInformation;
              cr.State = car.Status != null ? car.Status.Status : string.Empty;
              cr.CarResvData = carData;
              cr.SyncTag = ts;
              if (add) {
                TravelEngine.DB.CarResv.AddCarResvRow(cr);
              }
            }
          }
        }
        //--- hotel ------------
        if (pnr.HotelReservation != null) {
          foreach (HotelServiceReservation hotel in pnr.HotelReservation) {
            if (hotel.HotelSegments != null) {
              bool add = false;
              // Only the first hotel segment supplies the row's property, dates and rating.
              HotelSegment hs = hotel.HotelSegments[0];
              TravelDB.HotelResvRow hr = tr.GetHotelRowByResvId(hotel.Id);
              if (hr == null) {
                add = true;
                hr = TravelEngine.DB.HotelResv.NewHotelResvRow();
                hr.TravelSegId = segId;
                hr.ResvId = hotel.Id;
              }
              HotelResvData hotelData = hr.HotelResvData;
              hotelData.seg = hs;
              hr.TravelRow = tr;
              hr.TravelId = tr.Id;
              hr.ItineraryId = ItiId;
              hr.RecLocator = hotel.RecordLocator.Id;
              hr.TxnId = (cmd != EldeniaReqCmd.PRICE_QUERY ? txId : hr.TxnId);
              hr.Vendor = hs.Property.Name;
              hr.StartTime = hs.CheckIn;
              hr.EndTime = hs.CheckOut;
              hr.Chain = hs.Property.Chain != null ? hs.Property.Chain.Name : string.Empty;
              // The rating comes from the first entry and is parsed as the service writes numbers
              // (invariant culture), so a malformed value throws out of the whole merge.
              hr.Rating = (hs.Rating != null ? double.Parse(hs.Rating[0].RatingValue, CultureInfo.InvariantCulture) : 0.0f);
              hr.State = hotel.Status != null ? hotel.Status.Status : string.Empty;
              hotelData.CostInfo = hotel.CostInformation;
              hotelData.Score = hotel.Score;
              hotelData.DisplayGroup = hotel.Group;
              hotelData.SpecialRequests = hotel.SpecialRequestInformation;
              // A room is picked only when none is stored yet, taking the first one marked Priced,
              // so a refresh never replaces a stored selection.
              if (hs.Rooms != null && string.IsNullOrEmpty(hotelData.SelRoomId)) {
                for (int i = 0; i < hs.Rooms.Length; i++) {
                  if (hs.Rooms[i].Priced) {
                    hotelData.SelRoomId = hs.Rooms[i].Id;
                    break;
                  }
                }
              }
              hr.HotelResvData = hotelData;
              hr.SyncTag = ts;
              if (add) {
                TravelEngine.DB.HotelResv.AddHotelResvRow(hr);
              }
            }
          }
        }
      }
      // Pruning step, skipped for PRICE_QUERY, for PAGE_QUERY and for a failed CONFIRM_QUERY.
      switch (cmd) {
        case EldeniaReqCmd.PRICE_QUERY:
        case EldeniaReqCmd.PAGE_QUERY:
          break;
        default:
          if (cmd == EldeniaReqCmd.CONFIRM_QUERY && err) {
            break;
          }
          TravelDB.AirResvRow[] ss = tr.GetAirResvRows();
          foreach (TravelDB.AirResvRow s in ss) {
            // An air reservation not seen in this pass is deleted, with its calendar item purged
            // by direction. A reservation that was seen only loses those flight segments that were
            // not retagged, for example a segment dropped from a rebooked flight.
            if (s.SyncTag != ts && (cmd == EldeniaReqCmd.CONFIRM_QUERY || s.TxnId == txId)) {
              if (s.OlkId != string.Empty) {
                TravelEngine.DB.PurgeOlkId(s.OlkId, tr.Id, (s.IsDeparture ? EldeniaTravelSegType.AIR_DEP : EldeniaTravelSegType.AIR_ARV));
              }
              s.Delete();
            } else {
              TravelDB.AirSegRow[] szs = s.GetAirSegRows();
              foreach (TravelDB.AirSegRow sz in szs) {
                if (sz.SyncTag != ts && (cmd == EldeniaReqCmd.CONFIRM_QUERY || s.TxnId == txId)) {
                  sz.Delete();
                }
              }
            }
          }
          // Hotels and cars have separate calendar ids for the In and Out ends; each one that is
          // not empty is purged before the row is deleted.
          TravelDB.HotelResvRow[] ssSz = tr.GetHotelResvRows();
          foreach (TravelDB.HotelResvRow sSz in ssSz) {
            if (sSz.SyncTag != ts && (cmd == EldeniaReqCmd.CONFIRM_QUERY || sSz.TxnId == txId)) {
              if (sSz.OlkIdIn != string.Empty) {
                TravelEngine.DB.PurgeOlkId(sSz.OlkIdIn, tr.Id, EldeniaTravelSegType.HOTEL_IN);
              }
              if (sSz.OlkIdOut != string.Empty) {
                TravelEngine.DB.PurgeOlkId(sSz.OlkIdOut, tr.Id, EldeniaTravelSegType.HOTEL_OUT);
              }
              sSz.Delete();
            }
          }
          TravelDB.CarResvRow[] ssSzSz = tr.GetCarResvRows();
          foreach (TravelDB.CarResvRow sSzSz in ssSzSz) {
            if (sSzSz.SyncTag != ts && (cmd == EldeniaReqCmd.CONFIRM_QUERY || sSzSz.TxnId == txId)) {
              if (sSzSz.OlkIdIn != string.Empty) {
                TravelEngine.DB.PurgeOlkId(sSzSz.OlkIdIn, tr.Id, EldeniaTravelSegType.CAR_IN);
              }
              if (sSzSz.OlkIdOut != string.Empty) {
                TravelEngine.DB.PurgeOlkId(sSzSz.OlkIdOut, tr.Id, EldeniaTravelSegType.CAR_OUT);
              }
              sSzSz.Delete();
            }
          }
          break;
      }
      // Confirmed travel gets its total recomputed on every merge. Traveler data and segment
      // preferences are refreshed only after a successful confirm or delete query.
      if (tr.State == "STATE_CONFIRMED") {
        tr.ComputeTotalPrice();
        if ((cmd == EldeniaReqCmd.CONFIRM_QUERY || cmd == EldeniaReqCmd.DELETE_QUERY) && !err) {
          tr.UpdateTravelerDB();
          tr.CheckResetTravelSegAndPref();
        }
      }
      // The travel data read at the start, now holding the updated travelers, is written back
      // before EndEdit commits all changes together.
      tr.TravelData = tdata;
      tr.EndEdit();
    }

  }
}
