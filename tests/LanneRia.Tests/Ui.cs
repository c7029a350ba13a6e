using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LanneRia.Tests
{
    /// <summary>
    /// Runs a piece of UI code on its own STA thread and answers the dialogs it opens, as a user
    /// would: every 250 ms the next answer is given the topmost visible form.
    /// </summary>
    public static class Ui
    {
        public static T Run<T>(Func<T> show, params Action<Form>[] answers)
        {
            T result = default(T);
            Exception error = null;
            var thread = new Thread(() =>
            {
                var queue = new Queue<Action<Form>>(answers);
                var timer = new System.Windows.Forms.Timer { Interval = 250 };
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (top == null || queue.Count == 0)
                    {
                        return;
                    }
                    // Posted, so that a dialog the answer opens runs its own loop outside this tick.
                    Action<Form> answer = queue.Dequeue();
                    top.BeginInvoke((MethodInvoker)delegate
                    {
                        try
                        {
                            answer(top);
                        }
                        catch (Exception ex)
                        {
                            error = error ?? ex;
                            top.Close();
                        }
                    });
                };
                timer.Start();
                try
                {
                    result = show();
                }
                catch (Exception ex)
                {
                    error = error ?? ex;
                }
                timer.Stop();
                timer.Dispose();
                // What is left open here would be reached from another thread by the next test:
                // the forms (disabled by its dialogs) and Mono's menu that holds the keyboard.
                // Mono lists a form from its constructor on and knows its thread only once it has a
                // window, so a form another thread is still making is left alone.
                foreach (Form left in Application.OpenForms.Cast<Form>().Where(f => f.IsHandleCreated && !f.InvokeRequired).ToList())
                {
                    left.Dispose();
                }
                FieldInfo capture = typeof(Application).GetField("keyboard_capture", BindingFlags.Static | BindingFlags.NonPublic);
                if (capture != null)
                {
                    capture.SetValue(null, null);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(60000))
            {
                throw new TimeoutException("the dialog was not answered");
            }
            if (error != null)
            {
                throw new Exception("UI run failed", error);
            }
            return result;
        }

        public static void Run(Action show, params Action<Form>[] answers)
        {
            Run<object>(() => { show(); return null; }, answers);
        }

        public static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                {
                    yield return d;
                }
            }
        }

        public static T Find<T>(Control root, Func<T, bool> match = null) where T : Control
        {
            T found = All(root).OfType<T>().FirstOrDefault(c => match == null || match(c));
            if (found == null)
            {
                throw new InvalidOperationException("no " + typeof(T).Name + " on " + root.Text);
            }
            return found;
        }

        public static void Click(Form form, string text)
        {
            ((IButtonControl)Find<Control>(form, b => b is IButtonControl && b.Text.Replace("&", "") == text && b.Visible)).PerformClick();
        }

        /// <summary>A control that the form keeps in a private field.</summary>
        public static T Get<T>(object owner, string field)
        {
            Type type = owner.GetType();
            while (type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Type(Control box, string text)
        {
            box.Focus();
            box.Text = text;
        }
    }
}
