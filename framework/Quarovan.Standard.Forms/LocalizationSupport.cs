using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quarovan.Standard.Language;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// Translates the captions of controls. The first caption of a control is registered as its
    /// text key, so translating it again starts from the key, not from an earlier translation.
    /// </summary>
    public static class LocalizationSupport
    {
        private static readonly Dictionary<Control, string> keys = new Dictionary<Control, string>();

        /// <summary>
        /// Sets the caption of each control to the translation of its key among the texts of the
        /// type's assembly. Child controls are not translated.
        /// </summary>
        public static void RegisterAndTranslate(Type type, params object[] controls)
        {
            foreach (Control control in controls)
            {
                string key;
                if (!keys.TryGetValue(control, out key))
                {
                    key = control.Text;
                    keys.Add(control, key);
                    control.Disposed += (s, e) => keys.Remove((Control)s);
                }
                control.Text = LocalizationManager.GetTranslatedText(type, key);
            }
        }
    }
}
