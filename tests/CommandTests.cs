/*
 * Drives the add-in from end to end. Start writes a model file, passes the add-in file, the model
 * file and a command name to Program.Main, and answers each form that appears with the next queued
 * action from a 100 ms timer. It then returns all console output. The tests cover the about box,
 * the component list and blinking, reuse of the last check, Excel export and append, and the
 * folder check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using NPOI.SS.UserModel;
using WelviVio.DataModule;
using WelviVio.WDPartManage;
using Xunit;

public class CommandTests
{
    /// <summary>
    /// Rows is the expected ID,category,name text for Model, with IDs 1 to 3 in line order.
    /// </summary>
    static readonly string[] Model = { "门,M0921", "窗,C1515", "柱,Z400" };
    static readonly string[] Rows = { "1,门,M0921", "2,窗,C1515", "3,柱,Z400" };
    static StringWriter Output;
    static readonly string Dir = Directory.CreateDirectory("导出").FullName;

    static string Write(string[] model)
    {
        File.WriteAllLines(Path.Combine(Dir, "模型.txt"), model);
        return Path.Combine(Dir, "模型.txt");
    }

    /// <summary>Runs Revit.exe; each dialog gets the next answer, also one left open 5 s, so none waits forever.</summary>
    static string Start(string[] model, string command, params Action<Form>[] answers)
    {
        var queue = new Queue<Action<Form>>(answers);
        Exception error = null;
        Form answered = null;
        int ticks = 0;
        var timer = new Timer { Interval = 100, Enabled = true };
        timer.Tick += (s, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            // Since && binds tighter than ||, ticks count only while the same form stays topmost;
            // a newly visible form is answered on the next tick.
            if (form == null || form == answered && ++ticks < 50) return;
            answered = form;
            ticks = 0;
            // A failed assertion or an empty queue keeps only the first exception and cancels the
            // form, so Main can return and the error is rethrown after it.
            try { queue.Dequeue()(form); }
            catch (Exception ex) { error = error ?? ex; form.DialogResult = DialogResult.Cancel; }
        };
        Console.SetOut(Output = new StringWriter());
        try { Program.Main(new[] { "WelviVio.addin", Write(model), command }); }
        finally { timer.Dispose(); }
        if (error != null) throw error;
        Assert.Empty(queue);
        return Output.ToString();
    }

    /// <summary>
    /// Walks the control tree depth first and clicks every button with that text, including ones
    /// inside nested panels.
    /// </summary>
    static void Click(Control parent, string text)
    {
        foreach (Control control in parent.Controls)
            if (control is Button button && button.Text == text) button.PerformClick();
            else Click(control, text);
    }

    static ListView List(Form form) => form.Controls.OfType<ListView>().Single();

    static string[] Lines(ListView list) => list.Items.Cast<ListViewItem>().Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();

    static IEnumerable<string> Lines(string excel)
    {
        ISheet sheet = WorkbookFactory.Create(excel).GetSheetAt(0);
        return Enumerable.Range(0, sheet.LastRowNum + 1).Select(i => string.Join(",", sheet.GetRow(i).Cells.Select(c => c.StringCellValue)));
    }

    /// <summary>
    /// Writes UserSetting.xml to the working directory, while UserSetting reads it beside the
    /// assembly, so this takes effect only when those are one folder.
    /// </summary>
    static void Setting(string folder) => File.WriteAllText("UserSetting.xml", $"<UserSetting><FilePath>{folder}</FilePath></UserSetting>");

    [Fact]
    public void AboutBoxClosesWithSucceeded()
    {
        Assert.Contains("CmdAbout: Succeeded", Start(Model, "CmdAbout", f => { Assert.Equal("关于", f.Text); Click(f, "确定"); }));
    }

    [Fact]
    public void CheckListsComponentsAndBlinksSelectedUntilPromptIsCancelled()
    {
        string output = Start(Model, "CheckComponentInfo",
            f => { Assert.Equal(Rows, Lines(List(f))); List(f).Items[0].Selected = List(f).Items[2].Selected = true; Click(f, "闪烁"); },
            prompt =>
            {
                // Pumps messages for up to 300 × 10 ms so the blink timer can tick, until the last
                // output line hides elements 1 and 3; then it cancels the prompt, and the final
                // assertion expects those elements shown right after.
                for (int i = 0; i < 300 && !Output.ToString().EndsWith("隐藏: 1,3" + Environment.NewLine); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                prompt.DialogResult = DialogResult.Cancel;
            },
            f => Click(f, "关闭"));
        Assert.EndsWith(string.Join(Environment.NewLine, "隐藏: 1,3", "显示: 1,3", "CheckComponentInfo: Succeeded"), output.TrimEnd());
    }

    [Fact]
    public void ViewLastShowsLastCheckOfAnotherDocument()
    {
        Start(Model, "CheckComponentInfo", f => Click(f, "关闭"));
        // The second model holds only a wall, yet the list must still show the first run's three
        // rows, which the static list keeps.
        Start(new[] { "墙,Q1" }, "ViewLastCheckComponentInfo", f => { Assert.Equal(Rows, Lines(List(f))); f.Close(); });
    }

    [Fact]
    public void ExportWritesNewWorkbookThenAppendsIntoOpenedOneUnderNewName()
    {
        Setting(Dir);
        Start(Model, "ExportComponentInExcel", f => Click(f, "确定"));
        string created = Path.Combine(Dir, "模型.xlsx");
        Assert.Equal(new[] { "ID,类别,名称" }.Concat(Rows), Lines(created));
        Start(Model, "ExportComponentInExcel", f =>
        {
            ((FormSelectExportAddress)f).radioButtonOpenExcel.Checked = true;
            // Text boxes are in the order they were added: sheet name, existing file, folder, file
            // name; so ElementAt(1) is the file path and Last is the file name.
            f.Controls.OfType<TextBox>().ElementAt(1).Text = created;
            f.Controls.OfType<TextBox>().Last().Text = "新.xlsx";
            Click(f, "确定");
        });
        Assert.Equal(Lines(created).Concat(Rows), Lines(Path.Combine(Dir, "新.xlsx")));
    }

    [Fact]
    public void SettingWithMissingFolderIsOff()
    {
        Setting(Path.Combine(Dir, "无"));
        Assert.False(new UserSetting().GetFilePathStatus());
    }
}
