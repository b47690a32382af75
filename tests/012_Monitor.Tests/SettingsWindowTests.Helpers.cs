using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELLEDEX.Monitor.Service.Configuration;

/// <summary>The settings window's test set-up and helpers, shared by the 012 test projects.</summary>
public partial class SettingsWindowTests
{
    public SettingsWindowTests()
    {
        WindowsFormsSynchronizationContext.AutoInstall = false;
        // Mono's file-based event log store: its logs are the event-log sources the window lists.
        Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "evlogs", "Application"));
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Path.GetTempPath(), "evlogs"));
        RuntimeSettings.SettingsFile = Path.GetTempFileName();
        File.Delete(RuntimeSettings.SettingsFile);
    }

    static T Field<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static void Invoke(object form, string method)
    {
        form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
    }

    /// <summary>
    /// Runs the action while answering each message box it opens with the given result; returns
    /// the message boxes' texts.
    /// </summary>
    static List<string> AnswerMessageBoxes(DialogResult answer, Action action, params Action<Form>[] fillDialogs)
    {
        Queue<Action<Form>> fills = new Queue<Action<Form>>(fillDialogs);
        List<Form> filled = new List<Form>();
        List<string> texts = new List<string>();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form open in Application.OpenForms)
            {
                if (open.GetType().Name.Contains("MessageBox") && open.Visible)
                {
                    foreach (FieldInfo f in open.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                        if (f.FieldType == typeof(string) && f.GetValue(open) != null) texts.Add((string)f.GetValue(open));
                    open.DialogResult = answer;
                    return;
                }
                if (fills.Count > 0 && open.Modal && open.Visible && !filled.Contains(open))
                {
                    filled.Add(open);
                    fills.Dequeue()(open);
                    return;
                }
            }
        };
        timer.Start();
        try { action(); } finally { timer.Stop(); }
        return texts;
    }
}
