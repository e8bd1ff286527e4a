using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Runs code that opens modal forms and answers them from a timer, so that no test waits for a
    /// user. A message box is answered with the given result and its text is kept; any other modal
    /// form is handed once to answer (posted, so the timer keeps running), which may close it.
    /// </summary>
    internal static class FormHelper
    {
        public static List<string> Answer(Action action, DialogResult result = DialogResult.OK, Action<Form> answer = null)
        {
            List<string> texts = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            using (Timer timer = new Timer { Interval = 20 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList())
                    {
                        // Mono's message box keeps its text in this field.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                        {
                            texts.Add((string)text.GetValue(form));
                            form.DialogResult = result;
                        }
                        else
                        {
                            form.BeginInvoke(answer, form);
                        }
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }
    }
}
