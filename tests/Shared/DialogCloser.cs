// Test helper: while it lives, closes every Windows Forms dialog (MessageBox) the code under test
// shows, so that no test hangs on one, and keeps the dialogs' titles.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public sealed class DialogCloser : IDisposable
{
    private readonly HashSet<Form> closed = new HashSet<Form>();
    private readonly List<string> titles = new List<string>();
    private readonly System.Threading.Timer timer;

    public DialogCloser()
    {
        timer = new System.Threading.Timer(CloseDialogs, null, 100, 100);
    }

    // The titles of the dialogs closed so far.
    public string[] Titles
    {
        get { lock (closed) return titles.ToArray(); }
    }

    private void CloseDialogs(object state)
    {
        try
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                lock (closed)
                {
                    if (form.IsHandleCreated && closed.Add(form))
                    {
                        titles.Add(form.Text);
                        form.BeginInvoke(new MethodInvoker(form.Close));
                    }
                }
            }
        }
        catch (InvalidOperationException)
        {
            // The forms changed while they were read: the next tick tries again.
        }
    }

    public void Dispose()
    {
        timer.Dispose();
    }
}
