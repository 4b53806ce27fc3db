/*
 * Helpers for tests of the event-configuration dialog. Open builds the form from an XML document,
 * the sample file beside the tests unless one is given, plus the message resources, shows it and
 * pumps messages. Click and Choose call the form's handlers by name and pump again. The other
 * helpers pass private member names to Get from Members to read the target list, select list items
 * and render the filter tree as text, and Saved finds a target's element in the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using static Members;

namespace EventSystem.Configuration.Tests
{
    /// <summary>Opens the dialog as its caller does, and reaches its private parts.</summary>
    static class Ui
    {
        /// <summary>
        /// Resource base name EventConfig.Messages inside the EventConfig assembly, passed to the
        /// dialog for its texts.
        /// </summary>
        public static readonly ResourceManager Messages = new ResourceManager("EventConfig.Messages", Assembly.Load("EventConfig"));

        public static XmlDocument Sample()
        {
            XmlDocument doc = new XmlDocument();
            // Loads EventRouting.xml from the test run's base directory; each call returns a new
            // document, so one test's edits stay in its own copy.
            doc.Load(AppDomain.CurrentDomain.BaseDirectory + "/EventRouting.xml");
            return doc;
        }

        public static EventConfigurationForm Open(XmlDocument doc = null, bool isSDSChannelAllowed = true)
        {
            // A null doc falls back to a fresh sample.
            EventConfigurationForm form = new EventConfigurationForm(doc ?? Sample(), Messages, isSDSChannelAllowed);
            form.Show();
            // Pumping once lets the shown form process its pending window messages before the test
            // inspects it.
            Application.DoEvents();
            return form;
        }

        public static void Click(object owner, string handler)
        {
            // Handlers are called with a null sender and empty event arguments.
            Call(owner, handler, null, EventArgs.Empty);
            Application.DoEvents();
        }

        public static List<TargetItem> Targets(EventConfigurationForm form)
        {
            return Get<List<TargetItem>>(form, "_targets");
        }

        public static TargetItem Target(EventConfigurationForm form, string name)
        {
            // Single throws when no target, or more than one, has the name.
            return Targets(form).Single(t => t.Name == name);
        }

        public static void Select(EventConfigurationForm form, string name)
        {
            // Every item is set, so an earlier selection is cleared and only items with this text
            // stay selected.
            foreach (ListViewItem item in Get<ListView>(form, "targetListView").Items)
                item.Selected = item.Text == name;
            Application.DoEvents();
        }

        public static TreeView Tree(EventConfigurationForm form)
        {
            return Get<TreeView>(form, "eventFilterTreeView");
        }

        /// <summary>The texts of the filter tree, one line a node, indented by depth.</summary>
        public static string TreeText(EventConfigurationForm form)
        {
            List<string> lines = new List<string>();
            Action<TreeNodeCollection, string> add = null;
            // The delegate is first declared as null so the lambda can call itself for child
            // nodes; each level adds two spaces of indent.
            add = (nodes, indent) => { foreach (TreeNode node in nodes) { lines.Add(indent + node.Text); add(node.Nodes, indent + "  "); } };
            add(Tree(form).Nodes, "");
            return string.Join("\n", lines);
        }

        public static XmlElement Saved(XmlDocument doc, string target)
        {
            // Returns null when no Target element has this Name attribute.
            return (XmlElement)doc.SelectSingleNode("/EventRouting/Target[@Name='" + target + "']");
        }

        /// <summary>Picks the item with the text in a list of a dialog and presses its OK.</summary>
        public static void Choose(Form dialog, string list, string text, string ok)
        {
            foreach (ListViewItem item in Get<ListView>(dialog, list).Items)
                item.Selected = item.Text == text;
            // The OK handler is called by name, which also pumps messages.
            Click(dialog, ok);
        }
    }
}
