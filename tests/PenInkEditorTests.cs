using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using PenInkEditor;
using Xunit;

/// <summary>
/// Starts the editor as its Main does (Application.StartupPath is PenInkEditor.exe's folder), to drive it;
/// the editor's settings are removed after each test.
/// </summary>
public abstract class EditorTestBase : IDisposable
{
    [DllImport("__Internal")] static extern int mono_runtime_set_main_args(int argc, string[] argv);
    static readonly string[] hostArgs = Environment.GetCommandLineArgs();

    protected EditorTestBase()
    {
        // Only the program path is set, so Application.StartupPath is the editor's folder; Main's
        // own args still come from RunMain's Invoke.
        mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PenInkEditor.exe") });
    }

    public void Dispose()
    {
        // Puts back the host's arguments, captured once when the type loaded, so later tests in
        // the process do not keep the editor's path.
        mono_runtime_set_main_args(hostArgs.Length, hostArgs);
        // false: a missing key is no error, so a test that wrote no settings does not fail here.
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Pellabex Technologies", false);
        Registry.LocalMachine.DeleteSubKeyTree(@"Software\Pellabex Technologies", false);
    }

    /// <summary>
    /// Runs Main with args; onShown runs once the window is up (its dialogs answered with OK), then it closes.
    /// </summary>
    protected static void RunMain(string[] args, Action<Form1> onShown)
    {
        Exception failure = null;
        bool done = false;
        Timer timer = new Timer { Interval = 300 };
        timer.Tick += delegate
        {
            // Dialogs the editor shows first are each answered before the main form is examined.
            foreach (Form open in Application.OpenForms)
            {
                if (open.Modal && open.AcceptButton != null)
                {
                    ((Button)open.AcceptButton).PerformClick();
                    // One click per tick; any further dialog is left for a later tick.
                    return;
                }
            }
            Form1 form = Form1.instance();
            // done stops a tick that arrives while onShown is still running, e.g. while it pumps
            // messages.
            if (done || !form.Visible)
                return;
            done = true;
            timer.Stop();
            try { onShown(form); }
            catch (Exception e) { failure = e; }
            // Marked unmodified so closing has no changes to ask about.
            form.m_scribble.Modified = false;
            form.Close();
        };
        timer.Start();
        // Main runs the message loop and returns only once the form has closed; the timer ticks
        // inside that loop.
        typeof(Form1).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        timer.Dispose();
        if (failure != null)
            throw new Exception("in the editor", failure);
        // Fails when the window never became visible, e.g. when Main returned early.
        Assert.True(done);
    }

    /// <summary>
    /// Answers the next modal dialog that opens with answer(dialog), once it is up (seen at an earlier tick): done
    /// once it returns true.
    /// </summary>
    protected static void Answer(Func<Form, bool> answer)
    {
        Timer timer = new Timer { Interval = 200 };
        System.Collections.Generic.HashSet<Form> up = new System.Collections.Generic.HashSet<Form>();
        timer.Tick += delegate
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
            {
                // Add returns false only from the second tick that sees the dialog, so it is
                // answered after being up at least one full interval.
                if (open.Modal && open.Visible && !up.Add(open) && answer(open))
                {
                    timer.Dispose();
                    return;
                }
            }
        };
        timer.Start();
    }

    /// <summary>Answers the next message box (or other dialog) with its button of that name, else of that result.</summary>
    protected static void AnswerButton(DialogResult result)
    {
        Answer(dialog =>
        {
            // Mono's message box gives its No button the result Cancel: the name decides first
            Button[] buttons = dialog.Controls.OfType<Button>().ToArray();
            Button answer = buttons.FirstOrDefault(button => button.Text.Replace("&", "") == result.ToString()) ?? buttons.FirstOrDefault(button => button.DialogResult == result);
            // Returning false keeps the timer running so a later dialog can be tried.
            if (answer == null)
                return false;
            answer.PerformClick();
            return true;
        });
    }

    /// <summary>
    /// Answers the next file dialog (Mono's own) with that file and, when given, that filter (1-based); it shows the
    /// file's folder first (the dialog fails where the folder it showed last is gone).
    /// </summary>
    protected static void AnswerFileDialog(string fileName, int filterIndex = 0)
    {
        Answer(dialog =>
        {
            // Only the form whose owner field holds a FileDialog is answered; other modals are
            // skipped.
            FieldInfo owner = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
            FileDialog fileDialog = owner == null ? null : owner.GetValue(dialog) as FileDialog;
            if (fileDialog == null)
                return false;
            Func<string, object> field = name => typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
            // in a message of its own: the dialog's folder view does not list pictures from within a timer's tick
            dialog.BeginInvoke((Action)delegate
            {
                object view = field("mwfFileView");
                view.GetType().GetMethod("ChangeDirectory", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(string) }, null)
                    .Invoke(view, new object[] { null, Path.GetDirectoryName(fileName) });
                if (filterIndex > 0)
                    ((ComboBox)field("fileTypeComboBox")).SelectedIndex = filterIndex - 1;
                ((Control)field("fileNameComboBox")).Text = fileName;
                ((Button)field("openSaveButton")).PerformClick();
            });
            // True right away stops the timer, though the posted delegate runs later.
            return true;
        });
    }
}

public class PenInkEditorTests : EditorTestBase
{
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void MainStartsTheEditorInEitherProduct(int product)
    {
        // Product is a DWORD under LocalMachine; 0 is expected to give real-time mode with
        // "Connected" shown.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Pellabex Technologies"))
            key.SetValue("Product", product, RegistryValueKind.DWord);
        RunMain(new string[0], form =>
        {
            Assert.Equal(product == 0, form.m_bRealTime);
            Assert.Equal(1, form.m_scribble.Document.Pages.Count);
            Assert.True(form.m_scribble.Visible && form.toolBarStandard.Visible && form.menuBar1.Visible);
            Assert.Equal("&File", form.menuBar1.Items[0].Text);
            Assert.Equal("Pages 1/1", form.statusBarItemPages.Text.Trim());
            if (product == 0)
                Assert.Equal("Connected", form.statusBarItemConnection.Text);
        });
    }
}
