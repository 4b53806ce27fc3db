using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using Microsoft.Win32;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer
{
    public class ButtonCountEventArgs : EventArgs
    {
        public ButtonCountEventArgs(BarButtonItem button, int count)
        {
            Button = button;
            Count = count;
        }

        public BarButtonItem Button { get; }
        public int Count { get; }
    }

    /// <summary>
    /// Check buttons that filter a grid: the rows shown are those of the base filter or of any button
    /// that is down. Each query counts the rows of each button's filter for its count handler.
    /// </summary>
    public class BarButtonFilterManager
    {
        private readonly string m_baseFilter;
        private readonly List<BarButtonItem> m_buttons = new List<BarButtonItem>();
        private readonly Dictionary<BarButtonItem, string> m_filters = new Dictionary<BarButtonItem, string>();
        private readonly Dictionary<BarButtonItem, EventHandler<ButtonCountEventArgs>> m_countHandlers = new Dictionary<BarButtonItem, EventHandler<ButtonCountEventArgs>>();

        public BarButtonFilterManager(string baseFilter)
        {
            m_baseFilter = baseFilter;
        }

        /// <summary>A button went down or up.</summary>
        public event EventHandler ButtonDownChanged;

        public bool ButtonsVisible { get; private set; } = true;

        public void RegisterButton(BarButtonItem button)
        {
            m_buttons.Add(button);
            button.DownChanged += (s, e) => ButtonDownChanged?.Invoke(button, EventArgs.Empty);
        }

        public void RegisterButtonCountEvent(BarButtonItem button, Type type, EventHandler<ButtonCountEventArgs> handler)
        {
            m_countHandlers[button] = handler;
        }

        public void SetFilterString(BarButtonItem button, string filter)
        {
            m_filters[button] = filter;
        }

        public void SetButtonsVisible(bool visible)
        {
            ButtonsVisible = visible;
            foreach (BarButtonItem button in m_buttons)
                button.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// <summary>The base filter or'ed with the filters of the buttons that are down.</summary>
        public string FilterString
        {
            get
            {
                IEnumerable<string> parts = new[] { m_baseFilter }.Concat(m_buttons.Where(b => b.Down && m_filters.ContainsKey(b)).Select(b => m_filters[b]));
                return string.Join(" Or ", parts.Select(p => "(" + p + ")").ToArray());
            }
        }

        public static string And(string left, string right)
        {
            if (string.IsNullOrEmpty(left))
                return right ?? string.Empty;
            if (string.IsNullOrEmpty(right))
                return left;
            return "(" + left + ") And (" + right + ")";
        }

        /// <summary>Counts the rows of type that fit the filter and each button's filter, and hands each count to its handler.</summary>
        public void UpdateCounts(Type type, string filter)
        {
            DevExpress.Xpo.Session session = XpoDatabaseConnection.Instance.ConnectToDatabase(false);
            if (session == null)
                return;
            using (session)
            {
                foreach (KeyValuePair<BarButtonItem, EventHandler<ButtonCountEventArgs>> count in m_countHandlers)
                {
                    string buttonFilter;
                    if (!m_filters.TryGetValue(count.Key, out buttonFilter))
                        continue;
                    int rows = Convert.ToInt32(session.Evaluate(type, CriteriaOperator.Parse("Count()"), CriteriaOperator.Parse(And(filter, buttonFilter))));
                    count.Value(this, new ButtonCountEventArgs(count.Key, rows));
                }
            }
        }

        /// <summary>No rows to count (no database): each count is 0.</summary>
        public void ClearCounts()
        {
            foreach (KeyValuePair<BarButtonItem, EventHandler<ButtonCountEventArgs>> count in m_countHandlers)
                count.Value(this, new ButtonCountEventArgs(count.Key, 0));
        }

        /// <summary>Each button's state, as "Name.Down" = "True" or "False".</summary>
        public void LoadState(RegistryKey key)
        {
            foreach (BarButtonItem button in m_buttons)
            {
                bool down;
                if (bool.TryParse(key.GetValue(button.Name + ".Down") as string, out down))
                    button.Down = down;
            }
        }

        public void SaveState(RegistryKey key)
        {
            foreach (BarButtonItem button in m_buttons)
                key.SetValue(button.Name + ".Down", button.Down.ToString());
        }
    }
}
