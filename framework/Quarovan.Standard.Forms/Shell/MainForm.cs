using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quarovan.Standard.Attributes;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Logging;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// The main window. Plugins fill it: menus, tool bar, navigator, geometry editor, property
    /// panels, tables, report, validation and output panels, and the handlers that make, open and
    /// save projects and calculate them. After New and Open each plugin is handed the project; the
    /// file in <see cref="FileName"/> is opened at start, else a new project is made. Calculate runs
    /// the calculations registered with <see cref="CalculationManager"/> on a worker thread; Abort
    /// stops them. The commands ask the plugins whether they are enabled.
    /// </summary>
    public class MainForm : Form, IVisibleEnabled
    {
        /// <summary>
        /// Every field below is created once here and lives as long as the window does.
        /// </summary>
        private readonly IProgramInfo programInfo;
        private readonly List<IMainFormPlugin> plugins = new List<IMainFormPlugin>();
        private readonly List<FileHandler> openFileHandlers = new List<FileHandler>();
        private readonly List<FileHandler> saveFileHandlers = new List<FileHandler>();
        private readonly Panel commandPanel = new Panel();
        private readonly SplitContainer navigatorSplit = new SplitContainer { Dock = DockStyle.Fill, Panel1Collapsed = true };
        private readonly SplitContainer workSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Panel2Collapsed = true, FixedPanel = FixedPanel.Panel2 };
        private readonly SplitContainer documentSplit = new SplitContainer { Dock = DockStyle.Fill, Panel2Collapsed = true, FixedPanel = FixedPanel.Panel2 };
        private readonly TabControl documentTabs = new TabControl { Dock = DockStyle.Fill };
        private readonly TabControl sideTabs = new TabControl { Dock = DockStyle.Fill };
        private readonly TabControl bottomTabs = new TabControl { Dock = DockStyle.Fill };
        private Func<object> newFileHandler;
        private object project;
        private string projectFileName;

        /// <summary>
        /// The program type gives the program information (it implements
        /// <see cref="IProgramInfo"/>); the splash is shown while the window starts when asked.
        /// </summary>
        public MainForm(Type programType, Image splash, bool showSplash)
        {
            // The second argument allows a non-public parameterless constructor. The cast throws
            // if the type does not implement IProgramInfo.
            programInfo = (IProgramInfo)Activator.CreateInstance(programType, true);
            About.ProgramInfo = programInfo;
            SplashDialog = new SplashDialog { Splash = splash };
            SplashDialog.ShowInfo(programInfo);
            // The message loop is not running yet, so Update paints the splash at once instead of
            // waiting for the first idle.
            if (showSplash)
            {
                SplashDialog.Show();
                SplashDialog.Update();
            }

            Text = programInfo.Product;
            Size = new Size(1200, 800);
            BindSupport.InvokeControl = this;
            ReloadManager = new ReloadManager();
            MainDockManager = new DockManager();
            GeometryEditor = new GeometryEditor { Dock = DockStyle.Fill };
            DynamicPropertyControl = new DynamicPropertyControl { Dock = DockStyle.Fill };
            DynamicTableControl = new DynamicTableControl { Dock = DockStyle.Fill };
            DynamicReportControl = new DynamicReportControl { Dock = DockStyle.Fill };
            NavigatorControl = new NavigatorControl { Dock = DockStyle.Fill };
            graphicalAssignForm = new GraphicalAssignForm { Dock = DockStyle.Fill };
            // A table asking for attention brings the Tables page to the front of the bottom tabs.
            DynamicTableControl.AttentionAttracted += (s, e) => BringForward(bottomTabs, DynamicTableControl);

            // The layout is the navigator on the left and the work area on the right. The work
            // area holds the document and side tabs above the bottom tabs. Each outer panel stays
            // collapsed until a Use method opens it.
            navigatorSplit.Panel1.Controls.Add(NavigatorControl);
            navigatorSplit.Panel2.Controls.Add(workSplit);
            workSplit.Panel1.Controls.Add(documentSplit);
            workSplit.Panel2.Controls.Add(bottomTabs);
            documentSplit.Panel1.Controls.Add(documentTabs);
            documentSplit.Panel2.Controls.Add(sideTabs);
            Controls.Add(navigatorSplit);
            CreateMenus();
            commandPanel.Assign(this);
            // This is a static event, so it is removed again in Dispose. Otherwise the application
            // would keep a reference to a closed window.
            System.Windows.Forms.Application.ThreadException += OnThreadException;
        }

        public SplashDialog SplashDialog { get; private set; }

        /// <summary>
        /// The project file to open at start.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Whether the window starts with a new project when no file is given.
        /// </summary>
        public bool UseTemplateDialog { get; set; }

        /// <summary>
        /// Whether a plugin shows the project description itself; the window's own Properties item
        /// is then hidden.
        /// </summary>
        public bool PluginSetDescriptionDialog { get; set; }

        public IReloadManager ReloadManager { get; private set; }

        public DockManager MainDockManager { get; private set; }

        public GeometryEditor GeometryEditor { get; private set; }

        public DynamicPropertyControl DynamicPropertyControl { get; private set; }

        public DynamicTableControl DynamicTableControl { get; private set; }

        public DynamicReportControl DynamicReportControl { get; private set; }

        public NavigatorControl NavigatorControl { get; private set; }

        /// <summary>
        /// The resources panel, e.g. the soils to assign.
        /// </summary>
        public GraphicalAssignForm graphicalAssignForm;

        public Bar MenuBar { get; private set; }

        public Bar ToolBar { get; private set; }

        public BarSubItem ImportMenu { get; private set; }

        public BarSubItem ExportMenu { get; private set; }

        public BarSubItem ProjectMenu { get; private set; }

        public BarSubItem ToolsMenu { get; private set; }

        /// <summary>
        /// Adds the plugin and lets it configure the window.
        /// </summary>
        public void Register(IMainFormPlugin plugin)
        {
            plugins.Add(plugin);
            // Configure may register handlers, pages and menu items, so the command states are
            // refreshed afterwards.
            plugin.Configure(this);
            BindSupport.RefreshItems();
        }

        public void RegisterNewFileHandler(Func<object> handler)
        {
            // A later call replaces the earlier handler; only one new-file handler is kept.
            newFileHandler = handler;
        }

        /// <summary>
        /// Registers how files with the extension are opened; the filter is that of the file dialog.
        /// The first handler of an extension opens its files; each filter is offered.
        /// </summary>
        public void RegisterOpenFileHandler(string extension, string filter, Func<string, object> handler)
        {
            // Registration order matters: FindHandler takes the first match, and the dialog lists
            // the filters in this order.
            openFileHandlers.Add(new FileHandler(extension, filter, handler, null));
        }

        /// <summary>
        /// Registers how the project is saved as a file with the extension.
        /// </summary>
        public void RegisterSaveFileHandler(string extension, string filter, Action<string, object> handler)
        {
            // SaveProjectAs maps the dialog's FilterIndex straight onto this list. Each filter
            // must therefore be exactly one "description|pattern" pair, or the indexes shift.
            saveFileHandlers.Add(new FileHandler(extension, filter, null, handler));
        }

        /// <summary>
        /// Shows the table under the name in the tables panel, for the items of the type.
        /// </summary>
        public void RegisterTableControl(Type type, Control control, string name)
        {
            DynamicTableControl.RegisterTableControl(type, control, name);
            // Tables that can reload also follow the reload manager.
            var reloadable = control as IReloadableUI;
            if (reloadable != null)
            {
                reloadable.RegisterUIComponent(ReloadManager);
            }
        }

        public void UseNavigation()
        {
            navigatorSplit.Panel1Collapsed = false;
            // The navigator is 220 pixels wide.
            navigatorSplit.SplitterDistance = 220;
        }

        public void UseSpatialEditor()
        {
            AddPage(documentTabs, "Geometry", GeometryEditor);
        }

        public void UseReport()
        {
            AddPage(documentTabs, "Report", DynamicReportControl);
        }

        public void UseProperties()
        {
            // The side panel opens with its first page. AddPage skips a control that already has a
            // parent, so a repeated call adds nothing.
            documentSplit.Panel2Collapsed = false;
            AddPage(sideTabs, "Properties", DynamicPropertyControl);
        }

        public void UseResources()
        {
            documentSplit.Panel2Collapsed = false;
            AddPage(sideTabs, "Resources", graphicalAssignForm);
        }

        public void UseTables()
        {
            workSplit.Panel2Collapsed = false;
            AddPage(bottomTabs, "Tables", DynamicTableControl);
        }

        public void UseValidation()
        {
            workSplit.Panel2Collapsed = false;
            // A new panel is made on each call, so each call adds another page.
            AddPage(bottomTabs, "Validation", new ValidationPanel { Dock = DockStyle.Fill });
        }

        public void UseOutput()
        {
            workSplit.Panel2Collapsed = false;
            AddPage(bottomTabs, "Output", new OutputPanel { Dock = DockStyle.Fill });
        }

        public bool IsVisible(string property)
        {
            // The window alone decides this item; the plugins are not asked.
            if (property == "ShowProjectProperties")
            {
                return !PluginSetDescriptionDialog;
            }
            // Any plugin can hide an item. With no plugin implementing IVisibleEnabled, everything
            // is visible.
            return plugins.OfType<IVisibleEnabled>().All(p => p.IsVisible(property));
        }

        public bool IsEnabled(string property)
        {
            // Every file command is disabled while a calculation runs.
            bool running = CalculationManager.Instance.IsRunning;
            switch (property)
            {
                case "NewProject":
                    return newFileHandler != null && !running;
                case "OpenProject":
                    return openFileHandlers.Count > 0 && !running;
                case "SaveProject":
                case "SaveProjectAs":
                    return project != null && saveFileHandlers.Count > 0 && !running;
                case "ShowProjectProperties":
                    return project != null;
                case "ExecuteCalculationCommand":
                    if (project == null || running)
                    {
                        return false;
                    }
                    // Past the window's own checks, the plugins may still disable the command.
                    break;
                case "ExecuteCalculationAbortCommand":
                    if (!running)
                    {
                        return false;
                    }
                    break;
            }
            // Names not handled above are decided by the plugins alone, and are enabled when none
            // of them vote.
            return plugins.OfType<IVisibleEnabled>().All(p => p.IsEnabled(property));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // This keeps a 400-pixel side panel but at least 100 pixels for the documents. A width
            // of 1000 gives 600; a width of 450 gives 100.
            documentSplit.SplitterDistance = Math.Max(documentSplit.Width - 400, 100);
            // The same rule applies to the bottom panel, which is 220 pixels high.
            workSplit.SplitterDistance = Math.Max(workSplit.Height - 220, 100);
            // A start file that does not exist falls back to a new project only when
            // UseTemplateDialog is set. Otherwise the window starts with no project.
            if (!string.IsNullOrEmpty(FileName) && File.Exists(FileName))
            {
                Open(FileName);
            }
            else if (UseTemplateDialog)
            {
                // This needs a registered new-file handler.
                NewProject();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // CalculationManager is a single shared instance and would otherwise keep calling
                // into the disposed window.
                CalculationManager.Instance.Finished -= OnCalculationFinished;
                System.Windows.Forms.Application.ThreadException -= OnThreadException;
                BindSupport.EndSession();
            }
            base.Dispose(disposing);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The splash is only hidden, not disposed, because About shows it again.
            if (SplashDialog.Visible)
            {
                SplashDialog.Hide();
            }
        }

        [Label("New")]
        private void NewProject()
        {
            // A new project has no file name, so the first Save asks for one.
            AssignProject(newFileHandler(), null);
        }

        [Label("Open...")]
        private void OpenProject()
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = string.Join("|", openFileHandlers.Select(h => h.Filter));
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Open(dialog.FileName);
                }
            }
        }

        [Label("Save")]
        private void SaveProject()
        {
            // A project that was never saved, or whose extension has no save handler, is saved
            // through the dialog instead.
            FileHandler handler = projectFileName != null ? FindHandler(saveFileHandlers, projectFileName) : null;
            if (handler == null)
            {
                SaveProjectAs();
            }
            else
            {
                handler.Save(projectFileName, project);
            }
        }

        [Label("Save as...")]
        private void SaveProjectAs()
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = string.Join("|", saveFileHandlers.Select(h => h.Filter));
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // FilterIndex is 1-based; saveFileHandlers is 0-based.
                    saveFileHandlers[dialog.FilterIndex - 1].Save(dialog.FileName, project);
                    // A later Save finds its handler again by this name's extension, not by the
                    // filter chosen here.
                    projectFileName = dialog.FileName;
                    UpdateTitle();
                }
            }
        }

        [Label("Properties")]
        private void ShowProjectProperties()
        {
            DataEventPublisher.SelectionChanged(project);
        }

        [Label("Exit")]
        private void Exit()
        {
            Close();
        }

        [Label("Calculate")]
        private void ExecuteCalculationCommand()
        {
            CalculationManager.Instance.Start();
            // Refreshing here disables Calculate and enables Abort as soon as the run starts.
            BindSupport.RefreshItems();
        }

        [Label("Abort")]
        private void ExecuteCalculationAbortCommand()
        {
            CalculationManager.Instance.Abort();
        }

        [Label("About")]
        private void ShowAbout()
        {
            // The splash doubles as the modal About box.
            SplashDialog.ShowDialog(this);
        }

        /// <summary>
        /// Opens the file through the handler of its extension and hands the project to the plugins.
        /// </summary>
        private void Open(string fileName)
        {
            FileHandler handler = FindHandler(openFileHandlers, fileName);
            if (handler == null)
            {
                // An unknown extension leaves the current project as it is.
                MessageBox.Show(this, "No program part opens " + Path.GetFileName(fileName) + ".", programInfo.Product);
                return;
            }
            // If Open throws, AssignProject is never reached, so the old project stays assigned.
            AssignProject(handler.Open(fileName), fileName);
        }

        private void AssignProject(object newProject, string fileName)
        {
            // The project is replaced before the plugins are told. If a plugin throws, the cursor
            // is restored, but the later plugins, the navigator and the title are not updated.
            project = newProject;
            projectFileName = fileName;
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (IMainFormPlugin plugin in plugins)
                {
                    // Plugins receive the project in registration order.
                    plugin.Assign(newProject);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            NavigatorControl.ShowFor(newProject);
            UpdateTitle();
            BindSupport.RefreshItems();
        }

        private static FileHandler FindHandler(List<FileHandler> handlers, string fileName)
        {
            // GetExtension keeps the dot, so handlers are registered without it. The match ignores
            // case: "model.Abc" matches a handler registered as "abc".
            string extension = Path.GetExtension(fileName).TrimStart('.');
            return handlers.FirstOrDefault(h => string.Equals(h.Extension, extension, StringComparison.OrdinalIgnoreCase));
        }

        private void UpdateTitle()
        {
            // For example, "Product - model.abc", or just the product name when there is no file.
            Text = programInfo.Product + (projectFileName != null ? " - " + Path.GetFileName(projectFileName) : string.Empty);
        }

        private void CreateMenus()
        {
            MenuBar = new Bar { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            ToolBar = new Bar { Dock = DockStyle.Top };
            ImportMenu = new BarSubItem { Caption = "Import" };
            ExportMenu = new BarSubItem { Caption = "Export" };
            ProjectMenu = new BarSubItem { Caption = "Project" };
            ToolsMenu = new BarSubItem { Caption = "Tools" };
            var fileMenu = new BarSubItem { Caption = "File" };
            var calculationMenu = new BarSubItem { Caption = "Calculation" };
            var helpMenu = new BarSubItem { Caption = "Help" };

            fileMenu.AddItem(Command("NewProject"));
            fileMenu.AddItem(Command("OpenProject"));
            fileMenu.AddItem(Command("SaveProject"));
            fileMenu.AddItem(Command("SaveProjectAs"));
            // The true flag begins a group, drawing a separator before Import.
            fileMenu.ItemLinks.Add(ImportMenu, true);
            fileMenu.AddItem(ExportMenu);
            fileMenu.ItemLinks.Add(Command("Exit"), true);
            ProjectMenu.AddItem(Command("ShowProjectProperties"));
            calculationMenu.AddItem(Command("ExecuteCalculationCommand"));
            calculationMenu.AddItem(Command("ExecuteCalculationAbortCommand"));
            helpMenu.AddItem(Command("ShowAbout"));
            MenuBar.AddItems(new BarItem[] { fileMenu, ProjectMenu, calculationMenu, ToolsMenu, helpMenu });

            // Each call makes its own item, and all of them are bound to the same method.
            ToolBar.AddItems(new[] { Command("NewProject"), Command("OpenProject"), Command("SaveProject") });
            ToolBar.ItemLinks.Add(Command("ExecuteCalculationCommand"), true);
            ToolBar.AddItem(Command("ExecuteCalculationAbortCommand"));

            Controls.Add(ToolBar);
            Controls.Add(MenuBar);
            // The handler is removed again in Dispose.
            CalculationManager.Instance.Finished += OnCalculationFinished;
        }

        private BarButtonItem Command(string method)
        {
            var item = new BarButtonItem();
            // The method is found by name on this type. The names used match the cases that
            // IsEnabled checks.
            commandPanel.Bind(item, GetType(), method);
            return item;
        }

        private void AddPage(TabControl tabs, string caption, Control control)
        {
            // A control can have only one parent, so a control already shown gets no second page.
            if (control.Parent == null)
            {
                var page = new TabPage(caption);
                page.Controls.Add(control);
                tabs.TabPages.Add(page);
            }
        }

        private void BringForward(TabControl tabs, Control control)
        {
            // Contains also finds the control when it is nested deeper inside the page.
            TabPage page = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Contains(control));
            if (page != null)
            {
                tabs.SelectedTab = page;
            }
            MainDockManager.ActivePanel = control;
        }

        /// <summary>
        /// Shows the failure of a run in the output panel, on the user interface thread.
        /// </summary>
        private void OnCalculationFinished(Exception failure)
        {
            // Finished can be raised on the worker thread. Without a window handle, for example
            // while closing, the result is dropped.
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    // BeginInvoke lets the worker continue without waiting for the user interface
                    // thread.
                    BeginInvoke((Action<Exception>)OnCalculationFinished, failure);
                }
                return;
            }
            // An abort ends the thread with ThreadAbortException, which is not reported as an
            // error.
            if (failure != null && !(failure is ThreadAbortException))
            {
                LogManager.Add(new LogMessage(LogMessageType.Error, project, failure.Message));
                DataEventPublisher.DataListModified(LogManager.Messages);
            }
            // Re-enables Calculate and disables Abort once the run has ended.
            BindSupport.RefreshItems();
        }

        /// <summary>
        /// Shows the exception of a command as an error message, as the Windows Forms host does by
        /// default; the window and its project stay.
        /// </summary>
        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // A command invoked by reflection arrives wrapped in TargetInvocationException, so the
            // inner exception carries the real message.
            Exception exception = (e.Exception as TargetInvocationException)?.InnerException ?? e.Exception;
            MessageBox.Show(this, exception.Message, programInfo.Product, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Each handler is used only for the direction it was registered for; the other delegate is
        /// null.
        /// </summary>
        private class FileHandler
        {
            private readonly Func<string, object> open;
            private readonly Action<string, object> save;

            public FileHandler(string extension, string filter, Func<string, object> open, Action<string, object> save)
            {
                Extension = extension;
                Filter = filter;
                this.open = open;
                this.save = save;
            }

            public string Extension { get; private set; }

            public string Filter { get; private set; }

            public object Open(string fileName)
            {
                return open(fileName);
            }

            public void Save(string fileName, object data)
            {
                save(fileName, data);
            }
        }
    }
}
