using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PenSuite.Tests
{
    /// <summary>
    /// A program's main form with a message loop of its own on an STA thread, as the program runs it;
    /// every 300 ms a timer answers the program's open message boxes with answer() and, when boxes is
    /// given, records their texts there.
    /// </summary>
    internal static class UiLoop
    {
        public static Thread Start(Func<Form> create, Func<DialogResult> answer, List<string> boxes)
        {
            Thread ui = new Thread(delegate()
            {
                Form form = create();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += delegate { AnswerDialogs(answer(), boxes); };
                timer.Start();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            return ui;
        }

        private static void AnswerDialogs(DialogResult answer, List<string> boxes)
        {
            List<Form> open = new List<Form>();
            foreach (Form f in Application.OpenForms)
                open.Add(f);
            foreach (Form f in open)
                if (f.Modal && f.GetType().Name.Contains("MessageBox"))
                {
                    if (boxes != null)
                    {
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        boxes.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    }
                    f.DialogResult = answer;
                }
        }
    }
}
