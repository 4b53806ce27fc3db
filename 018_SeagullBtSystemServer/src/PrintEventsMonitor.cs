using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using Maestro.Interface;
using Seagull.Framework.Threading;
using Seagull.Framework.Utility;
using Seagull.BtSystem;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	#region PrintEventsMonitor class

	/// <summary>
	/// This monitor provides events to a Print Job thread that can be used to track the status of the associated print job.
	/// </summary>
	public class PrintEventsMonitor : IDisposable, IThreadWorker
	{
		public class PrintJobData
		{
			private Guid m_guid;
			private string m_printerName;
			private UInt32 m_spoolerId;
			private PrintEventsMonitor m_printEventsMonitor;

		
			/// <summary>
			/// Subscribing happens here, so every instance holds printer subscriptions until
			/// RemoveEventHandlers is called.
			/// </summary>
			public PrintJobData(PrintEventsMonitor printEventsMonitor, string printerName, UInt32 spoolerId, Guid guid)
			{
				m_guid = guid;
				m_printerName = printerName;
				m_spoolerId = spoolerId;
				m_printEventsMonitor = printEventsMonitor;

				AddEventHandlers();
			}

			public Guid Guid
			{
				get { return m_guid; }
				set { m_guid = value; }
			}

			public string PrinterName
			{
				get { return m_printerName; }
				set { m_printerName = value; }
			}

			public UInt32 SpoolerId
			{
				get { return m_spoolerId; }
				set { m_spoolerId = value; }
			}

			private PrintEventsMonitor PrintEventsMonitor
			{
				get { return m_printEventsMonitor; }
				set { m_printEventsMonitor = value; }
			}



			///<summary>
			/// This routine subscribes to printer events with the EventMonitor. 
			/// Printers events to monitor currently are: 
			/// FireJobCompleted
			/// FireJobCancelled
			/// FireJobError
			/// FireJobStarted
			/// FireJobSent
			/// FireJobResumed
			/// FireJobPrinted
			/// FireJobPaused
			/// FireJobSpooled
			/// 
			/// NOTE: This routine could get costly. Thus make sure to unsubscribe in 
			/// the RemoveEventHandlers() 
			///</summary>
			private void AddEventHandlers()
			{
				PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Completed, new JobEventHandler(OnJobCompleted));
				PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Cancelled, new JobEventHandler(OnJobCancelled));
				PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Error, new JobEventHandler(OnJobError));
				PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Paused, new JobEventHandler(OnJobPaused));
				PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Printed, new JobEventHandler(OnJobPrinted));
				PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Resumed, new JobEventHandler(OnJobResumed));
				PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Sent, new JobEventHandler(OnJobSent));
				PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Started, new JobEventHandler(OnJobStarted));
				PrintEventsMonitor.EventMonitor.SubscribeJobEvent(PrinterName, SpoolerId, JobEvent.Spooled, new JobEventHandler(OnJobSpooled));
			}

			///<summary>
			/// Use the UnsubscribeJobEvents function on the EventMonitor to
			/// stop receiving events. 
			///</summary>
			public void RemoveEventHandlers()
			{
				// Drops every subscription for this printer name and spooler id pair at once.
				PrintEventsMonitor.EventMonitor.UnsubscribeJobEvents(PrinterName, SpoolerId);
			}

			#region event hook up

			/// <summary>
			/// A Completed status row is written, then the job is finalized.
			/// </summary>
			public void OnJobCompleted(JobEventInfo eventInfo)
			{
				try
				{
					//Submit the status to the database
					SubmitStatus(PrintEventsMonitor.JobState.Completed, null);

					//Indicate that the print job thread can be closed.
					OnJobFinalized();

					//Trace the status received
					DataServiceTrace.TraceVerbose(MsgNum.IDS_COMPLETED_PRINT_JOB, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_COMPLETED_PRINT_JOB, eventInfo.JobName, SpoolerId.ToString()));
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
				}
			}

			public void OnJobCancelled(JobEventInfo eventInfo)
			{
				try
				{
					//Submit the status to the database
					SubmitStatus(PrintEventsMonitor.JobState.Cancelled, null);
					
					//Indicate that the print job thread can be closed.
					OnJobFinalized();

					//Trace the status received
					DataServiceTrace.TraceVerbose(MsgNum.IDS_CANCELLED_PRINT_JOB, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_CANCELLED_PRINT_JOB, eventInfo.JobName, SpoolerId.ToString()));
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
				}
			}

			private void OnJobStarted(JobEventInfo eventInfo)
			{
				try
				{
					//Submit the status to the database
					SubmitStatus(PrintEventsMonitor.JobState.Started, null);

					//Trace the status received
					DataServiceTrace.TraceVerbose(MsgNum.IDS_JOB_STARTED, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_JOB_STARTED, eventInfo.JobName, SpoolerId.ToString()));
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
				}
			}
			

			private void OnJobSent(JobEventInfo eventInfo)
			{
				try
				{
					//Submit the status to the database
					SubmitStatus(PrintEventsMonitor.JobState.Sent, null);

					//Trace the status received
					DataServiceTrace.TraceVerbose(MsgNum.IDS_JOB_SENT, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_JOB_SENT, eventInfo.JobName, SpoolerId.ToString()));
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
				}
			}

			private void OnJobResumed(JobEventInfo eventInfo)
			{
				try
				{
					//Submit the status to the database
					SubmitStatus(PrintEventsMonitor.JobState.Resumed, null);

					//Trace the status received
					DataServiceTrace.TraceVerbose(MsgNum.IDS_JOB_RESUMED, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_JOB_RESUMED, eventInfo.JobName, SpoolerId.ToString()));
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
				}
			}

			private void OnJobPrinted(JobEventInfo eventInfo)
			{
				try
				{
					//Submit the status to the database
					SubmitStatus(PrintEventsMonitor.JobState.Printed, null);

					//Trace the status received
					DataServiceTrace.TraceVerbose(MsgNum.IDS_JOB_PRINTED, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_JOB_PRINTED, eventInfo.JobName, SpoolerId.ToString()));
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
				}
			}

			private void OnJobPaused(JobEventInfo eventInfo)
			{
				try
				{
					//Submit the status to the database
					SubmitStatus(PrintEventsMonitor.JobState.Paused, null);

					//Trace the status received
					DataServiceTrace.TraceVerbose(MsgNum.IDS_JOB_PAUSED, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_JOB_PAUSED, eventInfo.JobName, SpoolerId.ToString()));
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
				}
			}

			private void OnJobSpooled(JobEventInfo eventInfo)
			{
				try
				{
					// Spooled does not finalize the job, so monitoring continues.
					SubmitStatus(PrintEventsMonitor.JobState.Spooled, null);

					//Trace the status received
					DataServiceTrace.TraceVerbose(MsgNum.IDS_JOB_SPOOLED, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_JOB_SPOOLED, eventInfo.JobName, SpoolerId.ToString()));
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
				}
			}

			private void OnJobError(JobEventInfo eventInfo)
			{
				try
				{
					//Submit the status to the database
					if (eventInfo.PrinterStatusSeverity == PrinterStatusSeverity.None)
						SubmitStatus(PrintEventsMonitor.JobState.Error, BtStrings.IDS_UNKNOWN);
					else
						SubmitStatus(PrintEventsMonitor.JobState.Error, eventInfo.PrinterStatus);


					//Trace the status received
					DataServiceTrace.TraceVerbose(MsgNum.IDS_PRINT_JOB_STATUS_CHANGED, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_JOB_STATUS_CHANGED, eventInfo.JobName, SpoolerId.ToString()) + " " + BtStrings.IDS_PRINTER_STATUS + ": " + eventInfo.PrinterStatus);
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
				}
			}

			///<summary>
			/// Adds the job to the finalize queue and releases the job on the monitoring thread.
			/// Any code added here will be executed on the printer monitoring thread!
			///</summary>
			public void OnJobFinalized() 
			{ 
				try
				{
					PrintEventsMonitor.JobThreadManager.Release(Guid);
				}
				catch(Exception ex)
				{
					DataServiceTrace.TraceWarning(MsgNum.IDS_WARNING_UNABLE_TO_RELEASE_JOB_THREAD, DataServiceTrace.CategoryBtSystemService, ex);
				}
					
				PrintEventsMonitor.AddToFinalizeQueue(this);
				DataServiceTrace.TraceVerbose(MsgNum.IDS_PRINT_JOB_FINALIZED, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_JOB_FINALIZED, PrinterName, SpoolerId.ToString()));
			}

			private void SubmitStatus(string state, string printerState)
			{
				try
				{
					PrintEventsMonitor.SubmitStatus(Guid, state, printerState);
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceError(MsgNum.IDS_ERROR_LOGGING_JOB_STATUS, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_SUBMIT_PRINT_JOB_STATUS_EVENT + ": ", ex);
				}
			}
			#endregion
		}

		/// <summary>
		/// Jobs on one printer, keyed by spooler id.
		/// </summary>
		private class PrintJobCollection : Dictionary<uint, PrintJobData>
		{
			public PrintJobCollection()
				: base()
			{

			}
		}

		private static long m_ticks = 0;
		private static object m_tickLock = new object();
		/// <summary>
		/// Hands out strictly increasing timestamps for the whole process, because the static lock
		/// and counter are shared by every instance. The first call takes the current clock. Later
		/// calls take the clock only if it moved past the last value, else the last value plus one
		/// tick. For example, three calls that all read clock 5000 return 5000, 5001 and 5002, so
		/// events that arrive in the same tick still sort in arrival order.
		/// </summary>
		private static DateTime NextTimestamp()
		{
			DateTime timestamp;
			lock (m_tickLock)
			{
				// Zero marks the counter as not yet seeded.
				if (m_ticks == 0)
				{
					m_ticks = DateTime.Now.Ticks;
				}
				else
				{
					long ticks = DateTime.Now.Ticks;
					if (ticks > m_ticks)
					{
						m_ticks = ticks;
					}
					else
					{
						// The clock did not advance or went backwards, so step one tick (100 ns)
						// past the last value rather than repeat or go back.
						m_ticks++;
					}
				}
				timestamp = new DateTime(m_ticks);
			}
			return timestamp;
		}

		/// <summary>
		/// States that a job may occupy.  The states are directly from the JobState class.
		/// </summary>
		public class JobState
		{
			public const string Creating	= "CREA"; // currently unused
			public const string Spooled		= "SPOO";
			public const string Started		= "STAR";
			public const string Paused		= "PAUS";
			public const string Resumed		= "RESU";
			public const string Cancelled	= "CANC";
			public const string Sent		= "SENT";
			public const string Printed		= "PRIN";
			public const string Completed	= "COMP";
			public const string Error		= "ERRO";
			public const string Unknown		= "UNKO";
		}

		[Serializable]
		private class JobEventWorkItem : BaseUserWorkItem
		{
			public string State
			{
				get { return m_state; }
				set { m_state = value; }
			}

			private string m_state = PrintEventsMonitor.JobState.Spooled;

			public string PrinterStatus
			{
				get { return m_printerStatus; }
				set { m_printerStatus = value; }
			}
			private string m_printerStatus;

			public Guid PrintJobSubmissionGuid
			{
				get { return m_printJobSubmissionGuid; }
				set { m_printJobSubmissionGuid = value; }
			}
			private Guid m_printJobSubmissionGuid;

			public DateTime ChangeDateTime
			{
				get { return m_changeDateTime; }
				set { m_changeDateTime = value; }
			}
			private DateTime m_changeDateTime;

			public DateTime UTC
			{
				get { return m_utc; }
				set { m_utc = value; }
			}
			private DateTime m_utc;

			/// <summary>
			/// Writes one status row and points the print job at it, all in one transaction. A null
			/// argument cancels retries and reports failure.
			/// </summary>
			protected override bool Execute(object stateInfo)
			{
				PrintEventsMonitor.JobEventWorkItem workItem = stateInfo as PrintEventsMonitor.JobEventWorkItem;
				if (workItem == null)
				{
					this.CancelRetryMode();
					this.LogErrorMessage("NULL command arguments");
					return false;
				}
				m_connection = EntityFactory.CreateConnection( true );
				JobStatesEntity jobStatesEntity = EntityFactory.CreateEntity<JobStatesEntity>( m_connection );
				BtPrintJobsEntity printJobsEntity = EntityFactory.CreateEntity<BtPrintJobsEntity>( m_connection );
				BtJobStatusEntity jobStatusEntity = EntityFactory.CreateEntity<BtJobStatusEntity>( m_connection );

				jobStatesEntity.Code = workItem.State;
				printJobsEntity.GUID = workItem.PrintJobSubmissionGuid;

				m_connection.BeginTransaction();

				// A null status is looked up as an empty string.
				if ( workItem.PrinterStatus == null )
				{
					workItem.PrinterStatus = String.Empty;
				}

				PrinterStatusCache printerStatusCache = PrinterStatusCache.Instance;
				jobStatusEntity.PrinterStatusID = printerStatusCache.FindId( workItem.PrinterStatus, m_connection );

				// When the submission guid has no print job row, or the state code has no
				// JobStates row, no status row is saved. Then the current-status update below is
				// skipped too.
				jobStatusEntity.PrintJobID = printJobsEntity.LookupKey( true, false );
				if ( Utils.IsValidID( jobStatusEntity.PrintJobID ) )
				{
					jobStatusEntity.JobStateID = jobStatesEntity.LookupKey( true, false );
					if ( Utils.IsValidID( jobStatusEntity.JobStateID ) )
					{
                        jobStatusEntity.ChangeDateTime = workItem.ChangeDateTime.Ticks;

                        //Hopeless to store ms accuracy time in a DB nvarchar for simplicity sorting by timestamp.  BT 10.0 uses
                        //lock to guarantee order, but that causes identical timestamp for Error and Unknown states.  Using a ticket
                        //controlled by a lock guarantees different times for each event
                        jobStatusEntity.UTC = workItem.UTC.Ticks;

						jobStatusEntity.Save();

					}
				}

				// The job's current status moves only when a status row was actually saved.
				// ErrorOccurred is set by an Error state and never cleared here.
				if ( Utils.IsValidID( jobStatusEntity.JobStatusID ) && Utils.IsValidID( jobStatusEntity.JobStateID ) )
				{
					printJobsEntity.CurrentJobStatusID = jobStatusEntity.JobStatusID;
					printJobsEntity.CurrentJobStateID = jobStatusEntity.JobStateID;

					//update the error flag if this is an error
					if ( workItem.State == PrintEventsMonitor.JobState.Error )
					{
						printJobsEntity.ErrorOccurred = true;
					}
					
					printJobsEntity.Update( true, true );
				}

				m_connection.CommitTransaction();

				return true;
			}

			public override string MessagePrefix
			{
				get
				{
					return BtStrings.IDS_CANNOT_LOG_JOB_EVENT + ": ";
				}
			}

			public override int DataSize
			{
				get
				{
					// Two bytes per UTF-16 char of the state plus the 16-byte Guid. For "SPOO"
					// this is 8 + 16 = 24.
					return (2 * m_state.Length) + System.Runtime.InteropServices.Marshal.SizeOf(m_printJobSubmissionGuid);
				}
			}
		}

		#region PrintEventsMonitor Constructor

		///<summary>
		/// The Maestro Interface Events Monitor monitors only printers connected 
		/// through the printer driver. Other types of printers (such as pdf printers)
		/// need to be assigned a dummy code and a print job status.
		///</summary>
		public PrintEventsMonitor(JobThreadManager jobThreadManager)
		{
			// When the listener is disabled, no event monitor or finalize thread exists, and
			// EventMonitor returns null.
			m_enabled = ServiceProperties.DataServiceSettings.EnableDalListener;
			m_jobThreadManager = jobThreadManager;
			if (m_enabled)
			{

				m_eventMonitor = new EventMonitor();
				m_eventMonitor.ErrorHandler = new ErrorHandler(EventMonitorErrorHandler);

				m_finalizeThread.SyncroTimeout = TimeSpan.FromSeconds(10);
				m_finalizeThread.Worker = this;
				m_finalizeThread.Start();
			}
		}

		#endregion

		~PrintEventsMonitor()
		{
			Dispose(false);
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Only an explicit Dispose on an enabled, undisposed instance does work. The finalizer
		/// path does nothing.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing && m_enabled && !m_disposed)
			{
				try
				{
					lock (m_printers)
					{
						//Signal finalize thread, stop it, then clear all data
						m_finalizeThread.Stop(TimeSpan.FromSeconds(1));
						CollectGarbage(true);

						//Go through and remove all the event handlers for each printer.

						foreach (KeyValuePair<string, PrintJobCollection> pair in m_printers)
						{
							foreach (KeyValuePair<UInt32, PrintJobData> kvp in pair.Value)
							{
								kvp.Value.RemoveEventHandlers();
							}
							pair.Value.Clear();
						}
						m_printers.Clear();
					}

					if (m_eventMonitor != null)
					{
						m_eventMonitor.ErrorHandler = null;
						m_eventMonitor.Dispose();
						m_eventMonitor = null;
					}
				}
				catch (Exception ex)
				{
					DataServiceTrace.TraceVerbose(MsgNum.IDS_DAL_GC_ERROR, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CLOSING_DAL + ": ", ex);
				}

				// This is set even if cleanup threw, so a second Dispose does not run it again.
				m_disposed = true;
				GC.SuppressFinalize(this);
			}
		}



		#endregion

		#region Properties

		public EventMonitor EventMonitor
		{
			get { return m_eventMonitor; }
		}

		public JobThreadManager JobThreadManager
		{
			get { return m_jobThreadManager; }
		}

		#endregion

		#region PrintEventsMonitor Methods

		/// <summary>
		/// Every path that does not start monitoring releases the job thread so it does not wait.
		/// Disabled gives no status row. An ignored printer or any failure gives an Unknown row
		/// first.
		/// </summary>
		public void AddPrintJob(string printerName, string printerModel, string portName, UInt32 spoolerId, Guid printJobSubmissionGuid)
		{
			try
			{
				if ( !m_enabled )
				{
					m_jobThreadManager.Release( printJobSubmissionGuid );
					return;
				}

				if ( this.IgnorePrinter( printerModel, portName ) )
				{
					this.SubmitStatus( printJobSubmissionGuid, PrintEventsMonitor.JobState.Unknown, BtStrings.IDS_UNKNOWN_STATUS );
					m_jobThreadManager.Release( printJobSubmissionGuid );
					return;
				}

				// The private overload traces its own failures, so this catch sees only failures
				// from the checks and status calls above.
				this.AddPrintJob(printerName, spoolerId, printJobSubmissionGuid);
			}
			catch (Exception ex)
			{
				DataServiceTrace.TraceError(MsgNum.IDS_CANNOT_ADD_PRINT_JOB, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_ADD_NEW_PRINT_JOB + ".\n " +
					BtStrings.IDS_PRINTER_NAME + ": " + printerName + "\n" +
					BtStrings.IDS_JOB_ID + ": " + spoolerId + "\n", ex);
				this.SubmitStatus(printJobSubmissionGuid, PrintEventsMonitor.JobState.Unknown, BtStrings.IDS_UNKNOWN_INVALID_JOB);
				m_jobThreadManager.Release(printJobSubmissionGuid);
			}
		}

		private void AddPrintJob(string printerName, UInt32 spoolerId, Guid printJobSubmissionGuid)
		{
			try
			{
				lock (m_printers)
				{
					// A repeated spooler id on the same printer replaces the earlier entry.
					AddPrinter(printerName)[spoolerId] = new PrintJobData(this, printerName, spoolerId, printJobSubmissionGuid);
					
					if (m_publish)
						PublishPerformanceCounters();
				}
			}
			catch (Exception ex)
			{
				// Drops a partial registration, including an empty printer collection just
				// created. The job gets an Unknown row and its thread is released.
				RemovePrintJob(printerName, spoolerId);
				DataServiceTrace.TraceError(MsgNum.IDS_CANNOT_ADD_PRINT_JOB, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_ADD_NEW_PRINT_JOB + ": ", ex);
				this.SubmitStatus(printJobSubmissionGuid, PrintEventsMonitor.JobState.Unknown, BtStrings.IDS_UNKNOWN_INVALID_JOB);
				m_jobThreadManager.Release(printJobSubmissionGuid);
			}
		} 

		/// <summary>
		/// The model match is case-insensitive. The port test is a plain substring search, so
		/// "*.pdf" matches only that literal text, asterisk included.
		/// </summary>
		private bool IgnorePrinter( string printerModel, string portName )
		{
			if ( ServiceProperties.DataServiceOptions.Settings.IgnoreStatusPrinters != null )
			{
				foreach ( DataServiceSettingsPrinter ignorePrinter in ServiceProperties.DataServiceOptions.Settings.IgnoreStatusPrinters )
				{
					if ( StringUtility.EqualInvariantCultureIgnoreCase( printerModel, ignorePrinter.ModelName ) == true )
					{
						return true;
					}
				}
			}

			if ( portName.Contains( "*.pdf" ) == true )
			{
				return true;
			}
	
			return false;
		}

		/// <summary>
		/// Callers must hold the m_printers lock. Printer keys use the default ordinal,
		/// case-sensitive comparer.
		/// </summary>
		private PrintJobCollection AddPrinter(string printerName)
		{
			PrintJobCollection jobs;
			if (!m_printers.TryGetValue(printerName, out jobs))
			{
				jobs = new PrintJobCollection();
				m_printers[printerName] = jobs;
			}
			return jobs;
		}

		/// <summary>
		/// An unknown printer or spooler id does nothing. A failed unsubscribe is only traced and
		/// the entry is still removed. The printer entry goes once its last job is gone.
		/// </summary>
		public void RemovePrintJob(string printerName, UInt32 spoolerId)
		{
			if (!m_enabled)
				return;

			try
			{
				lock (m_printers)
				{
					PrintJobCollection jobs;
					if (m_printers.TryGetValue(printerName, out jobs))
					{
						PrintJobData printJob;
						if (jobs.TryGetValue(spoolerId, out printJob))
						{
							try
							{
								printJob.RemoveEventHandlers();
							}
							catch (Exception ex)
							{
								DataServiceTrace.TraceVerbose(MsgNum.IDS_CANNOT_REMOVE_EVENT_HANDLERS, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_REMOVE_PRINT_JOB_EVENT_HANDLERS + ": ", ex);
							}
							jobs.Remove(spoolerId);
						}

						if (jobs.Count == 0)
						{
							m_printers.Remove(printerName);
						}
					}

					// The lock is re-entrant, so publishing under it here is allowed.
					if (m_publish)
						PublishPerformanceCounters();
				}
			}
			catch (Exception ex)
			{
				DataServiceTrace.TraceError(MsgNum.IDS_CANNOT_REMOVE_PRINT_JOB, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_REMOVE_PRINT_JOB + ": ", ex);
			}
		}

		/// <summary>
		/// Failures are swallowed so counter publishing never affects job tracking.
		/// </summary>
		private void PublishPerformanceCounters()
		{
			try
			{
				lock (m_printers)
				{
					PerformancePublisher performancePublisher = PerformancePublisher.Instance;
					PerformanceMsg performanceMsg = new PerformanceMsg();
					performanceMsg.ThreadID = 0;
					performanceMsg.PrintersInDal = m_printers.Count;
					foreach (KeyValuePair<string, PrintJobCollection> pair in m_printers)
					{
						performanceMsg.PrintJobsInDal += pair.Value.Count;
					}
					performancePublisher.PostResult(performanceMsg);
				}
			}
			catch
			{
			}
		}

		public void AddToFinalizeQueue( PrintJobData printJobData )
		{
			m_finalizeQueue.Send( printJobData );
		}

		#endregion

		#region SubmitStatus

		///<summary>
		/// This gets called when the printer reports a status event. 
		/// We need to only construct a start system command workitem that will log the status.
		/// Let BTWorkerThread handle submitting status events our main database connection.
		///</summary>
		public void SubmitStatus(Guid printJobSubmissionGuid, string state, string printerStatus)
		{
			try
			{
				JobEventWorkItem workItem = new JobEventWorkItem();

				DateTime now = NextTimestamp();

				//10.0 uses lock to guarantee order of events, but this causes identical timestamps for Error and Unknown
				//states.  Using a tick controlled by a lock guarantees different times for each event
				workItem.State = state;
				workItem.PrinterStatus = printerStatus;
				workItem.PrintJobSubmissionGuid = printJobSubmissionGuid;
				workItem.ChangeDateTime = now;
				// Both columns come from the same ordered value. The DateTime built from ticks has
				// Unspecified kind, which ToUniversalTime treats as local, matching the
				// DateTime.Now source.
				workItem.UTC = now.ToUniversalTime();
				
				m_jobThreadManager.QueueUserWorkItem( workItem, workItem.PrintJobSubmissionGuid, 1 );
			}
			catch (Exception ex)
			{
				DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_SUBMIT_PRINT_JOB_STATUS_EVENT + ": ", ex);
			}
		}

		#endregion

		/// <summary>
		/// Every job on printers belonging to the failed computer gets an Unknown row whose text
		/// depends on the error type, and is then finalized.
		/// </summary>
		private void EventMonitorErrorHandler(ErrorInfo errorInfo)
		{
			try
			{
				DataServiceTrace.TraceVerbose(MsgNum.IDS_EVENT_MONITOR_ERROR, DataServiceTrace.CategoryBtSystemService, string.Format(BtStrings.IDS_EVENT_MONITOR_ERROR, errorInfo.ComputerName, errorInfo.Type.ToString(), errorInfo.Message));

				// An error type not listed below keeps the never-received text.
				string unknownStatus = BtStrings.IDS_UNKNOWN_STATUS_NEVER_RECEIVED;
				if (errorInfo.Type == ErrorType.NoMaestroComputer)
					unknownStatus = BtStrings.IDS_UNKNOWN_NO_COMPUTER;
				else if (errorInfo.Type == ErrorType.MaestroNotInstalled)
					unknownStatus = BtStrings.IDS_UNKNOWN_MAESTRO_NOT_INSTALLED;
				else if (errorInfo.Type == ErrorType.MaestroNotResponding)
					unknownStatus = BtStrings.IDS_UNKNOWN_MAESTRO_NOT_RESPONDING;
				else if (errorInfo.Type == ErrorType.MaestroNotRunning)
					unknownStatus = BtStrings.IDS_UNKNOWN_MAESTRO_NOT_RUNNING;

				//Find all the printers in the list that are on this computer and release their print jobs.
				string computerName;
				lock (m_printers)
				{
					foreach (KeyValuePair<string, PrintJobCollection> pair in m_printers)
					{
						//Get the computername from the printername string.
						if (pair.Key.StartsWith("\\\\"))
						{
							string tempName = pair.Key.Substring(2);
							computerName = tempName.Substring(0, tempName.IndexOf('\\'));
						}
						else
						{
							computerName = Utils.LocalMachineName;
						}

						//If this printer is the printer that failed, set all of its print jobs to the unknown status
						//and release the print job objects.
						if (StringUtility.EqualInvariantCultureIgnoreCase(computerName, errorInfo.ComputerName))
						{
							foreach (KeyValuePair<UInt32, PrintJobData> kvp in pair.Value)
							{
								SubmitStatus(kvp.Value.Guid, PrintEventsMonitor.JobState.Unknown, unknownStatus);
								// This only queues removal, so pair.Value is not changed while
								// this loop runs.
								kvp.Value.OnJobFinalized();
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				DataServiceTrace.TraceError(MsgNum.IDS_INTERNAL_DAL_ERROR, DataServiceTrace.CategoryBtSystemService, ex);
			}
		}

		/// <summary>
		/// Finalize every job still in the list, marking each with the unknown status.
		/// </summary>
		private void CollectGarbage(object stateInfo)
		{
			CollectGarbage(false);
		}

		/// <summary>
		/// Every pending job gets an Unknown row and is finalized. The finalizeAll argument does
		/// not change this.
		/// </summary>
		private void CollectGarbage(bool finalizeAll)
		{
			try
			{
				lock (m_printers)
				{
					//Mark each pending print job with the 'unknown' status and finalize it.
					foreach (KeyValuePair<string, PrintJobCollection> pair in m_printers)
					{
						foreach (KeyValuePair<UInt32, PrintJobData> kvp in pair.Value)
						{
							//Submit the status to the database
							SubmitStatus(kvp.Value.Guid, PrintEventsMonitor.JobState.Unknown, BtStrings.IDS_UNKNOWN_STATUS_NEVER_RECEIVED);

							// This only queues removal, so the collections being enumerated stay
							// unchanged.
							kvp.Value.OnJobFinalized();
						}
					}
				}
			}
			catch (Exception ex)
			{
				DataServiceTrace.TraceError(MsgNum.IDS_DAL_GC_ERROR, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_DAL_GC_ERROR + ": ", ex);
			}
		}

		#region IThreadWorker Members

		public bool NeedsReset
		{
			get { return false; }
		}

		public bool Initialize(TemplateThread context)
		{
			// Execute runs whenever the finalize queue signals a waiting item.
			context.AddWaitHandle(m_finalizeQueue.MessageAvailable, false);
			return true;
		}

		public bool Execute(TemplateThread context)
		{
			PrintJobData item = m_finalizeQueue.Receive();
			// An empty receive is not an error. The thread keeps running.
			if (item == null)
				return true;

			RemovePrintJob(item.PrinterName, item.SpoolerId);

			return true;
		}

		public bool Reset(TemplateThread context)
		{
			return false;
		}

		public bool Shutdown(TemplateThread context)
		{
			// Removals still queued at shutdown are dropped.
			m_finalizeQueue.Clear();
			return false;
		}

		public void OnException(Exception ex)
		{
		}

		#endregion

		#region Member Variables

		private JobThreadManager m_jobThreadManager;

		private bool m_disposed;

		private EventMonitor m_eventMonitor;
		private bool m_enabled;

		/// <summary>
		/// This message queue holds print jobs whose monitoring has finished until the finalize thread
		/// removes them from the printer list.
		/// </summary>
		private ThreadMessageQueue<PrintJobData> m_finalizeQueue = new ThreadMessageQueue<PrintJobData>();
		private TemplateThread m_finalizeThread = new TemplateThread();
		private Dictionary<string, PrintJobCollection> m_printers = new Dictionary<string, PrintJobCollection>();

		/// <summary>
		/// This is read once per instance at construction.
		/// </summary>
		private bool m_publish = ServiceProperties.DataServiceSettings.PerformancePublish;
		#endregion
	}

	#endregion
}
