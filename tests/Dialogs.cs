using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CRMAdminDashboard.Tests
{
    /// <summary>
    /// Answers the modal windows an action opens, one after another, as a user does: each answer
    /// gets the next window that shows and may fill it before pressing one of its buttons. A
    /// window that no answer expects, or that an answer left open, is closed after a while and
    /// fails the test, so that nothing waits for a user who isn't there.
    /// </summary>
    public static class Dialogs
    {
        public static void Answering(Action action, params Action<Form>[] answers)
        {
            Queue<Action<Form>> pending = new Queue<Action<Form>>(answers);
            // When each window's last answer returned; MaxValue while it runs. A window still open
            // a while after its answer gets the next one (a refused entry leaves a dialog open).
            Dictionary<Form, DateTime> answeredAt = new Dictionary<Form, DateTime>();
            List<string> stuck = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null || (answeredAt.ContainsKey(dialog) && DateTime.Now - answeredAt[dialog] < TimeSpan.FromSeconds(0.5)))
                {
                    return;
                }
                if (pending.Count > 0)
                {
                    Action<Form> answer = pending.Dequeue();
                    answeredAt[dialog] = DateTime.MaxValue;
                    // Answered from the message loop, not from this tick, so that a window the
                    // answer opens can be answered in its turn.
                    dialog.BeginInvoke((Action)delegate
                    {
                        answer(dialog);
                        answeredAt[dialog] = DateTime.Now;
                    });
                }
                else if (!answeredAt.ContainsKey(dialog) || DateTime.Now - answeredAt[dialog] > TimeSpan.FromSeconds(5))
                {
                    stuck.Add(dialog.Text);
                    answeredAt[dialog] = DateTime.MaxValue;
                    dialog.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            Assert.Empty(stuck);
            Assert.Empty(pending);
        }

        /// <summary>Presses the button whose text, without its access key, is the one given.</summary>
        public static Action<Form> Press(string text)
        {
            return dialog => Buttons(dialog).First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>Types a file name into a file dialog and presses its Save button.</summary>
        public static Action<Form> SaveAs(string path)
        {
            return dialog =>
            {
                All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Press("Save")(dialog);
            };
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                {
                    yield return child;
                }
            }
        }

        private static IEnumerable<Button> Buttons(Form dialog)
        {
            return All(dialog).OfType<Button>();
        }
    }
}
