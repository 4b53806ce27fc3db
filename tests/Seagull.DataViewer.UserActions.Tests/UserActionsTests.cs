/*
 * Drives the user actions plug-in's main screen on a reseeded database, reaching its private
 * controls by reflection. It checks which events each view lists, the custom expression, grouping
 * and display texts, saved state and a language change. The constructor wipes the saved registry
 * state and inserts three users, two servers and five security events, named in m_events by their
 * role. It then connects XPO and builds the plug-in. ShowView sets the view combo and calls
 * Populate, and Shown turns the listed rows back into those names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.DataAccess.Tests;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.UserActions;
using Seagull.Security;
using Seagull.XpoDataAccess;
using Xunit;

namespace Seagull.DataViewer.UserActions.Tests
{
    /// <summary>
    /// The user-actions screen as the history viewer runs it: the plug-in's main screen on a system
    /// database with security events of several users, computers and applications (one with a login
    /// override, one with a digital signature, one denied, one of no known user).
    /// </summary>
    public class UserActionsTests : IClassFixture<SystemDatabase>, IDisposable
    {
        private ViewerPlugin m_plugin;
        private readonly string m_connection;
        /// <summary>
        /// Maps each event's name to its SecurityEventID; its count also gives Add the next ID and
        /// time offset.
        /// </summary>
        private readonly Dictionary<string, int> m_events = new Dictionary<string, int>();

        public UserActionsTests(SystemDatabase db)
        {
            // Removes state saved by earlier tests so the plug-in starts on its default view.
            Registry.CurrentUser.DeleteSubKeyTree(ViewerPlugin.RegistryPath, false);
            string connection = m_connection = SystemDatabase.ConnectionString(db.Name);
            SystemDatabase.Run(connection, "DELETE FROM ScSecurityEvents", "DELETE FROM Users", "DELETE FROM Servers",
                "INSERT INTO Users (UserID, Name) VALUES (1, N'alice'), (2, N'bob'), (3, N'supervisor')",
                "INSERT INTO Servers (ServerID, ServerDescription, Domain) VALUES (1, N'PRINTHOST', N'factory.local'), (2, N'OFFICE-PC', NULL)");
            // After the name come user, server, login override user, signature ID (raw SQL, so
            // NULL as text), permission and event type; only denied has type 2, and nobody has no
            // user.
            Add(connection, "plain", 1, 1, "NULL", "NULL", SecurityPermission.CreateLabelFormatView, 1);
            Add(connection, "override", 2, 2, "3", "NULL", SecurityPermission.PrintStation_Administer, 1);
            Add(connection, "signature", 1, 1, "NULL", "3", SecurityPermission.ModifyEncryptionKey, 1);
            Add(connection, "denied", 2, 2, "NULL", "NULL", SecurityPermission.PrintStation_Administer, 2);
            Add(connection, "nobody", null, 1, "NULL", "NULL", SecurityPermission.Administer, 1);
            // XPO connects only after the direct SQL inserts and before the plug-in is built.
            XpoDatabaseConnection.Instance.Connect(EntityFactory.DbFactory, connection);
            m_plugin = new ViewerPlugin();
        }

        public void Dispose()
        {
            // The screen stays: like the viewer's own screens, it follows the language for the life of the program.
            XpoDatabaseConnection.Instance.Disconnect();
        }

        private void Add(string connection, string name, int? user, int server, string loginOverride, string signature, SecurityPermission permission, int eventType)
        {
            // Each event is one minute older than the one before it: the first 1 minute back, the
            // fifth 5.
            DateTime time = DateTime.Now.AddMinutes(-m_events.Count - 1);
            int application = (int)SecurityManager.GetSecurityApplication(permission);
            // Times are stored as tick counts, local and UTC. The ID is count + 1, so the first
            // event gets 1.
            SystemDatabase.Run(connection,
                "INSERT INTO ScSecurityEvents (SecurityEventID, Application, DigitalSignatureID, EventDateTime, EventTypeID, EventUTC, LoginOverrideID, Permission, ServerID, UserID) VALUES (" +
                (m_events.Count + 1) + ", " + application + ", " + signature + ", " + time.Ticks + ", " + eventType + ", " + time.ToUniversalTime().Ticks + ", " + loginOverride + ", " +
                (int)permission + ", " + server + ", " + (user.HasValue ? user.ToString() : "NULL") + ")");
            // Recorded after the insert, so the name gets the same count + 1 used as its ID.
            m_events[name] = m_events.Count + 1;
        }

        private T Field<T>(string name)
        {
            // Reads a non-public instance field of the main control by name; an unknown name makes
            // GetValue fail with a null reference.
            return (T)m_plugin.MainControl.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_plugin.MainControl);
        }

        private GridView Events { get { return Field<GridView>("m_eventsView"); } }

        private string[] Shown()
        {
            GridView view = Events;
            Dictionary<int, string> names = m_events.ToDictionary(e => e.Value, e => e.Key);
            // Sorting the names alphabetically makes the assertions independent of the grid's row
            // order.
            return Enumerable.Range(0, view.DataRowCount).Select(i => names[((SecurityEvent)view.GetRow(i)).SecurityEventID]).OrderBy(n => n).ToArray();
        }

        private string[] ShowView(int index)
        {
            Field<ComboBoxEdit>("m_view").SelectedIndex = index;
            m_plugin.Populate();
            return Shown();
        }

        [Fact]
        public void EachViewShowsExactlyItsEvents()
        {
            // View 0 lists all five, 1 only the login override, 2 only the signature, and 3 only
            // the type-2 denied event.
            Assert.Equal(new[] { "denied", "nobody", "override", "plain", "signature" }, ShowView(0));
            Assert.Equal(new[] { "override" }, ShowView(1));
            Assert.Equal(new[] { "signature" }, ShowView(2));
            Assert.Equal(new[] { "denied" }, ShowView(3));
        }

        [Fact]
        public void TheSavedAccessDeniedViewShowsItsEventsAtTheNextStart()
        {
            ShowView(3);
            m_plugin.SaveState();
            // The new plug-in is built with no connection, so the saved denied view must survive
            // loading before the database is back.
            XpoDatabaseConnection.Instance.Disconnect();

            // As the host starts: the plug-in loads its state, then the database connects and it populates.
            m_plugin = new ViewerPlugin();
            XpoDatabaseConnection.Instance.Connect(EntityFactory.DbFactory, m_connection);
            m_plugin.Populate();
            Assert.Equal(new[] { "denied" }, Shown());
        }

        [Fact]
        public void TheCustomViewAppliesTheExpressionAndAnEmptyOneShowsAll()
        {
            ShowView(4);
            // Both of alice's events are on PRINTHOST, so plain and signature match.
            Field<FilterControl>("m_filter").FilterString = "[UserID.Name] = 'alice' And [ServerID.ServerDescription] = 'PRINTHOST'";
            Field<SimpleButton>("simpleButton1").PerformClick();
            Assert.Equal(new[] { "plain", "signature" }, Shown());

            Field<FilterControl>("m_filter").FilterString = string.Empty;
            Field<SimpleButton>("simpleButton1").PerformClick();
            Assert.Equal(5, Shown().Length);
        }

        [Fact]
        public void RowsShowTextsAndGroupByTheChosenView()
        {
            // CurrentFilterType chooses the grouping column that the next Populate applies.
            m_plugin.CurrentFilterType = FilterTypes.ByComputer;
            ShowView(3);
            GridView view = Events;
            Assert.Equal(0, Field<GridColumn>("m_columnComputer").GroupIndex);
            // The denied event's PrintStation_Administer permission shows as action Administer
            // under application Print Station, and its NULL login override as Not available.
            Assert.Equal("Administer", view.GetRowCellDisplayText(0, Field<GridColumn>("m_columnAction")));
            Assert.Equal("Print Station", view.GetRowCellDisplayText(0, Field<GridColumn>("m_columnApplication")));
            Assert.Equal("Not available", view.GetRowCellDisplayText(0, Field<GridColumn>("m_columnLoginOverride")));

            m_plugin.CurrentFilterType = FilterTypes.ByUser;
            ShowView(0);
            Assert.Equal(0, Field<GridColumn>("m_columnUser").GroupIndex);
            // The nobody row is found by its null UserID, and its user shows as Unknown.
            int nobody = Enumerable.Range(0, view.DataRowCount).Single(i => ((SecurityEvent)view.GetRow(i)).UserID == null);
            Assert.Equal("Unknown", view.GetRowCellDisplayText(nobody, Field<GridColumn>("m_columnUser")));
        }

        [Fact]
        public void ALanguageChangeKeepsTheFiveViewsAndTheRangeRunsForward()
        {
            Assert.True(Field<DateEdit>("m_dateFrom").DateTime < Field<DateEdit>("m_dateTo").DateTime);
            ShowView(3);
            GeneralPreferences.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            GeneralPreferences.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            ComboBoxEdit views = Field<ComboBoxEdit>("m_view");
            // After German and back, the combo still holds five views, and view 3 still lists only
            // the denied event.
            Assert.Equal(5, views.Properties.Items.Count);
            Assert.Equal(new[] { "denied" }, ShowView(3));
        }
    }
}
