using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Answers the windows that a call opens (message boxes, file dialogs, ErrorForm), the newest
    /// first, each answer in turn, and returns their texts. The call's own modal loop, or ErrorForm.Wait, pumps the timer
    /// that answers; a window beyond the answers given is closed, so a test fails instead of hanging.
    /// </summary>
    static class Dialogs
    {
        public static List<string> Answer(Action call, params Action<Form>[] answers)
        {
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            List<string> texts = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !before.Contains(f));
                if (form == null) return;
                FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                texts.Add(message != null ? (string)message.GetValue(form) : form.Text);
                (texts.Count <= answers.Length ? answers[texts.Count - 1] : Close)(form);
            };
            timer.Start();
            try { call(); }
            finally { timer.Dispose(); }
            return texts;
        }

        public static void Close(Form form) { form.Close(); }

        public static Action<Form> Click(string text)
        {
            return form => form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>Types a path into a file dialog and opens it.</summary>
        public static Action<Form> Pick(string path)
        {
            return form =>
            {
                form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Click("Open")(form);
            };
        }
    }
}
