using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
    /// <summary>For the language notifications.</summary>
    public delegate void DelegateCulture(CultureInfo culture);

    /// <summary>A screen that follows a change of language.</summary>
    public interface ILocalizable
    {
        void Localize(CultureInfo culture);
        void NonResourceManagerLocalize();
    }

    public static partial class UiHelper
    {
        public static ComponentResourceManager GetResourceManager(Type screen)
        {
            return new ComponentResourceManager(screen);
        }

        /// <summary>
        /// Gives the control (when includeSelf) and every control in it the text of its name in the
        /// screen's resources for the culture.
        /// </summary>
        public static void Localize(Control control, Type screen, CultureInfo culture, bool includeSelf)
        {
            ComponentResourceManager resources = GetResourceManager(screen);
            if (includeSelf)
                control.Text = resources.GetString("$this.Text", culture) ?? control.Text;
            LocalizeChildren(control, resources, culture);
        }

        private static void LocalizeChildren(Control parent, ComponentResourceManager resources, CultureInfo culture)
        {
            foreach (Control child in parent.Controls)
            {
                if (!string.IsNullOrEmpty(child.Name))
                {
                    string text = resources.GetString(child.Name + ".Text", culture);
                    if (text != null)
                        child.Text = text;
                }
                LocalizeChildren(child, resources, culture);
            }
        }
    }

    /// <summary>Helpers of the suite's screens.</summary>
    public static class Support
    {
        public delegate void DelegateUpdate();

        /// <summary>The suite's look for a super tooltip: a limited width, the text indented under its title.</summary>
        public static void CustomizeSuperTip(DevExpress.Utils.SuperToolTip tip)
        {
            if (tip == null)
                return;
            tip.MaxWidth = 300;
            foreach (DevExpress.Utils.BaseToolTipItem item in tip.Items)
                if (item is DevExpress.Utils.ToolTipItem text && text.LeftIndent == 0)
                    text.LeftIndent = 6;
        }
    }
}
