/*
 * Lists files or folders found under a path, runs a user-built chain of rename steps over them as
 * a preview, and then applies the renames. Search fills the shared fileList, which both grids show
 * side by side with their scrolling and selection kept in step. RenameTest runs each checked step
 * in spSelectedMethods over one entry and decides whether the entry needs renaming. Rename acts
 * only on entries flagged Selected and Renamed, flags that RenameTest sets, while BatchRename runs
 * RenameTest itself before each rename. Rule files are hand-built XML wrapped around XmlSerializer
 * output, and loading them fills the same view models and panel. In batch mode the grids, the
 * method combo box and the EULA are skipped, and validation errors go to the log.
 */
using System;
using System.Collections.Generic;
using WelvaTix.RenameMethods;
using System.Linq;
using System.Windows;
using MahApps.Metro.Controls.Dialogs;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Threading.Tasks;
using MahApps.Metro.Controls;
using WelvaTix.ReplaceMethods;
using System.Windows.Controls;
using System.Reflection;

namespace WelvaTix
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Set while one grid's scroll position or selection is being copied to the other, so the
        /// handlers this triggers on the other grid return without copying back.
        /// </summary>
        public bool isDataGridSyncing;
        /// <summary>
        /// The scroll viewers inside each grid, taken from the first ScrollChanged event that grid
        /// raises; until both are captured, scrolling one grid does not move the other.
        /// </summary>
        public ScrollViewer sourceScroller = null;
        public ScrollViewer targetScroller = null;
        /// <summary>
        /// Characters that RenameTest rejects in a new name. The backslash is removed from the
        /// platform's list, so a new name containing one passes that check.
        /// </summary>
        char[] invalidFileNameChars;

        /// <summary>
        /// Maps each method's display name, as shown in cbMethods, to the type that is created when
        /// the method is added.
        /// </summary>
        public Dictionary<string, Type> MethodList = new Dictionary<string, Type>();
        /// <summary>
        /// Filled when steps are added or loaded; testing, renaming, validating and saving here
        /// read the steps from the spSelectedMethods panel instead.
        /// </summary>
        public List<BaseRenameMethod> selectedMethods = new List<BaseRenameMethod>();
        public SearchVM _searchVM = new SearchVM();
        public FileList fileList = new FileList();

        /// <summary>
        /// Folder last used by the open or save rule dialogs, so the next dialog opens there; it
        /// starts at the process's current directory.
        /// </summary>
        public string lastFolder = string.Empty;

        public MainWindow()
        {
            InitializeComponent();
            lastFolder = Directory.GetCurrentDirectory();

            // Published on App so code outside this window can reach it, as menuSaveRule_Click
            // does through App.mainWindow.
            App.mainWindow = this;

            // PathSelector shares the SearchVM instance that Search reads its criteria from, which
            // is why OpenSettings copies into that instance instead of replacing it.
            PathSelector.DataContext = searchVM;
            PathSelector.fileList = fileList;

            invalidFileNameChars = Path.GetInvalidFileNameChars().Where(c => c != '\\').ToArray();

            // In batch mode no grids are bound and no terms dialog is shown.
            if (!App.IsBatchMode)
            {
                // Shuts the application down if the terms are declined.
                ShowTerms();

                dgSource.ItemsSource = fileList;
                dgTarget.ItemsSource = fileList;

                // Both grids share one context menu, so its commands act on dgSource's selection
                // even when it is opened from dgTarget; selection syncing keeps the two selections
                // equal.
                dgTarget.ContextMenu = dgSource.ContextMenu;
            }

            LoadMethods();
        }

        /// <summary>
        /// Fills MethodList and binds the combo box to its names. In batch mode nothing is
        /// registered, so the combo box stays empty.
        /// </summary>
        private void LoadMethods()
        {
            if (App.IsBatchMode)
                return;

            AddMethodToMethodsList(typeof(MethodReplaceWhole));
            AddMethodToMethodsList(typeof(MethodChangeCase));
            AddMethodToMethodsList(typeof(MethodReplace));
            AddMethodToMethodsList(typeof(MethodAddText));
            AddMethodToMethodsList(typeof(MethodReplaceFirstNChars));
            AddMethodToMethodsList(typeof(MethodReplaceLastNChars));
            AddMethodToMethodsList(typeof(MethodReplaceNChars));
            AddMethodToMethodsList(typeof(MethodInsertAt));
            AddMethodToMethodsList(typeof(MethodRegexReplace));
            AddMethodToMethodsList(typeof(MethodReplaceExtension));
            AddMethodToMethodsList(typeof(MethodCreationDate));
            AddMethodToMethodsList(typeof(MethodAttribute));
            AddMethodToMethodsList(typeof(MethodTransliterate));

            cbMethods.DataContext = this;
            cbMethods.ItemsSource = MethodList.Keys;
        }

        /// <summary>
        /// Creates an instance only to read its display name. Dictionary.Add throws if two methods
        /// share a name.
        /// </summary>
        private void AddMethodToMethodsList(Type methodType)
        {
            BaseRenameMethod method = (BaseRenameMethod)Activator.CreateInstance(methodType);
            MethodList.Add(method.methodVM.MethodName, methodType);
        }

        /// <summary>
        /// Creates a fresh instance of the type chosen in cbMethods, which
        /// cbMethods_SelectionChanged stored on searchVM, and appends it as the last step.
        /// </summary>
        private void btnAddMethod_Click(object sender, RoutedEventArgs e)
        {
            if (cbMethods.SelectedItem != null)
            {
                BaseRenameMethod method = (BaseRenameMethod)Activator.CreateInstance(searchVM.SelectedMethodType);
                selectedMethods.Add(method);

                if (!App.IsBatchMode)
                {
                    ucMethodContainer methodContainer = new ucMethodContainer(spSelectedMethods.Children, method);
                    spSelectedMethods.Children.Add(methodContainer);
                    methodContainer.ChangeOrder();
                }
            }

        }

        /// <summary>
        /// Looks the chosen name up in MethodList. A missing key makes the indexer throw, and the
        /// error is reported instead of escaping the handler.
        /// </summary>
        private void cbMethods_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbMethods.SelectedItem != null)
            {
                try
                {
                    searchVM.SelectedMethodType = MethodList[(string)cbMethods.SelectedItem];
                }
                catch (Exception ex)
                {
                    App.ShowError("Selected method could not be found", ex);
                }
            }
        }

        /// <summary>
        /// Captures this grid's ScrollViewer on first use and copies its vertical offset to the
        /// other grid. For example, scrolling dgSource to offset 40 calls
        /// ScrollToVerticalOffset(40) on dgTarget, and the flag keeps dgTarget's handler from
        /// copying back while that call runs.
        /// </summary>
        private void dgSource_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (sourceScroller == null)
            {
                sourceScroller = e.OriginalSource as ScrollViewer;
            }

            if (!isDataGridSyncing)
            {
                isDataGridSyncing = true;
                if (targetScroller != null)
                {
                    targetScroller.ScrollToVerticalOffset(e.VerticalOffset);
                }

                isDataGridSyncing = false;
            }
        }

        private void dgTarget_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (targetScroller == null)
            {
                targetScroller = e.OriginalSource as ScrollViewer;
            }

            if (!isDataGridSyncing)
            {
                isDataGridSyncing = true;
                if (sourceScroller != null)
                {
                    sourceScroller.ScrollToVerticalOffset(e.VerticalOffset);
                }

                isDataGridSyncing = false;
            }
        }

        /// <summary>
        /// Copies dgSource's selection into dgTarget. Each Add raises dgTarget_SelectionChanged,
        /// which returns at once because the flag is set.
        /// </summary>
        private void dgSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isDataGridSyncing)
            {
                isDataGridSyncing = true;
                dgTarget.SelectedItems.Clear();
                foreach (var item in dgSource.SelectedItems)
                {
                    dgTarget.SelectedItems.Add(item);
                }
                isDataGridSyncing = false;
            }
        }

        private void dgTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isDataGridSyncing)
            {
                isDataGridSyncing = true;
                dgSource.SelectedItems.Clear();
                foreach (var item in dgTarget.SelectedItems)
                {
                    dgSource.SelectedItems.Add(item);
                }
                isDataGridSyncing = false;
            }
        }

        /// <summary>
        /// Include and Exclude set the Selected flag, which RenameTest and both rename paths check
        /// before acting on an entry.
        /// </summary>
        private void mnInclude_Click(object sender, RoutedEventArgs e)
        {
            foreach (FileEntity item in dgSource.SelectedItems)
            {
                item.Selected = true;
            }
        }

        private void mnExclude_Click(object sender, RoutedEventArgs e)
        {
            foreach (FileEntity item in dgSource.SelectedItems)
            {
                item.Selected = false;
            }
        }

        /// <summary>
        /// Previews only the highlighted rows, after every checked step has been validated.
        /// </summary>
        private void mnTest_Click(object sender, RoutedEventArgs e)
        {
            if (!VerifyMethodEntries())
                return;

            foreach (FileEntity item in dgSource.SelectedItems)
            {
                RenameTest(item);
            }
        }

        /// <summary>
        /// Removing an item from fileList also drops it from the grid's SelectedItems, so index 0
        /// holds a different item on each pass and the loop ends once the selection is empty.
        /// </summary>
        private void mnRemove_Click(object sender, RoutedEventArgs e)
        {
            while (dgSource.SelectedItems.Count > 0)
            {
                fileList.Remove((FileEntity)dgSource.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Asks first; any answer other than Affirmative leaves the list unchanged.
        /// </summary>
        private async void mnClearAll_Click(object sender, RoutedEventArgs e)
        {
            MessageDialogResult messageResult = await DialogManager.ShowMessageAsync(this,
                "Confirmation",
                "Remove all files from the source list?",
                MessageDialogStyle.AffirmativeAndNegative);

            if (messageResult != MessageDialogResult.Affirmative)
                return;

            fileList.Clear();
        }

        /// <summary>
        /// Loading a rule file requires App.IsPro; saving does not check it.
        /// </summary>
        private void menuOpenRule_Click(object sender, RoutedEventArgs e)
        {
            if (!App.IsPro)
            {
                MessageBox.Show("This feature only allowed in Pro Version!", "Save Settings", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            var od = new Microsoft.Win32.OpenFileDialog()
            {
                DefaultExt = ".xml",
                Filter = "Rules Setting File (.xml)|*.xml",
                InitialDirectory = lastFolder
            };

            if (od.ShowDialog() != true)
            {
                return;
            }

            // Remembers the chosen folder so the next open or save dialog starts there.
            lastFolder = Path.GetDirectoryName(od.FileName);

            OpenSettings(od.FileName);
        }

        private void menuSaveRule_Click(object sender, RoutedEventArgs e)
        {
            var sd = new Microsoft.Win32.SaveFileDialog()
            {
                FileName = "RuleSetting",
                DefaultExt = ".xml",
                Filter = "Rules Setting File (.xml)|*.xml",
                OverwritePrompt = true,
                InitialDirectory = lastFolder
            };

            if (sd.ShowDialog() != true)
            {
                return;
            }

            lastFolder = Path.GetDirectoryName(sd.FileName);

            App.mainWindow.SaveSettings(sd.FileName);
        }

        private void menuExit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void menuOnline_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.renamer.example/products/file-renamer/");
        }

        /// <summary>
        /// The version shown is the file version read from the running assembly's file.
        /// </summary>
        private async void menuAbout_Click(object sender, RoutedEventArgs e)
        {
            var ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            string msg = "Telvevex File Renamer";
            msg += string.Format(" v{0}\r\n", ver.FileVersion);
            msg += "Copyright (c) 2014-2017. Telvevex Software.";

            await DialogManager.ShowMessageAsync(this, "About", msg);
        }

        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            Test();
        }

        /// <summary>
        /// Shows the log of SelectedItem, which is the first selected row, in a modal dialog owned
        /// by this window. Does nothing when no row is selected.
        /// </summary>
        private void mnViewLog_Click(object sender, RoutedEventArgs e)
        {
            if (dgSource.SelectedItem != null)
            {
                FileEntity file = (FileEntity)dgSource.SelectedItem;
                DialogLogView dialog = new DialogLogView()
                {
                    Title = "Rename Log : " + file.FileName,
                    Owner = this
                };
                dialog.txtLog.Text = file.Log;
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Marks the event handled when the list is empty, which keeps the context menu from
        /// opening.
        /// </summary>
        private void dgSource_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            e.Handled = fileList.Count == 0;
        }

        /// <summary>
        /// Fills fileList from the current criteria and returns whether anything was found. On an
        /// error, the error is reported and the return value reflects whatever was added before the
        /// failure.
        /// </summary>
        public bool Search()
        {
            try
            {
                fileList.Clear();

                // Must run before selection, because VerifyFileSize compares against
                // CalculatedFileSize.
                CalculateFileSize();
                if (searchVM.ApplyTo == ApplyToIndexTypes.FileOnly)
                {
                    SelectFiles();
                }
                else
                {
                    SelectDirectories();
                }

                if (fileList.Count < 1)
                {
                    App.ShowError("Not any file directory found for the search criteria!");
                }
                else if (App.IsBatchMode == false)
                {
                    // Collapses the search panel only in interactive mode and only when entries
                    // were found.
                    exSearchPanel.IsExpanded = false;
                }
            }
            catch (Exception ex)
            {
                App.ShowError("Searching the path failed", ex);
            }

            return fileList.Count > 0;
        }

        /// <summary>
        /// Lists matching files, either in the top folder only or recursively as SearchIn chooses,
        /// then keeps only those that pass the size, date and attribute filters.
        /// </summary>
        private void SelectFiles()
        {
            foreach (string file in Directory.GetFiles(searchVM.WorkPath, searchVM.SearchFilter, searchVM.SearchIn == SearchInIndexTypes.SearchInFolder ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories))
            {
                FileInfo info = new FileInfo(file);
                if (VerifyFileSize(info.Length) && VerifyCreationDate(info.CreationTime) && VerifyAttributes(info.Attributes))
                {
                    FileEntity entity = new FileEntity();
                    // A 1-based position among the kept entries; for example, the third match gets
                    // 3.
                    entity.Order = fileList.Count + 1;

                    entity.IsFile = true;
                    entity.FileName = Path.GetFileName(info.Name);
                    entity.FileNameOnly = Path.GetFileNameWithoutExtension(info.Name);
                    // Stored without the leading dot, so ".txt" becomes "txt".
                    entity.FileExt = info.Extension.TrimStart('.');
                    entity.FilePath = info.DirectoryName;
                    entity.FileAttr = info.Attributes.ToString();
                    entity.oldFileAttr = info.Attributes;
                    // Formatted with thousands separators, so 1234567 becomes "1,234,567"; the "#"
                    // pattern turns a zero length into an empty string.
                    entity.FileSize = info.Length.ToString("#,###");
                    entity.FileDate = info.CreationTime;
                    entity.Selected = true;
                    entity.Renamed = false;

                    fileList.Add(entity);
                }
            }
        }

        /// <summary>
        /// Works like SelectFiles but for folders. No size filter applies, and FilePath is the
        /// parent folder.
        /// </summary>
        private void SelectDirectories()
        {
            foreach (string directory in Directory.GetDirectories(searchVM.WorkPath, searchVM.SearchFilter, searchVM.SearchIn == SearchInIndexTypes.SearchInFolder ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories))
            {
                DirectoryInfo info = new DirectoryInfo(directory);
                if (VerifyCreationDate(info.CreationTime) && VerifyAttributes(info.Attributes))
                {
                    FileEntity entity = new FileEntity();
                    entity.Order = fileList.Count + 1;

                    entity.IsFile = false;
                    entity.FileName = info.Name;
                    entity.FileNameOnly = info.Name;
                    entity.FilePath = Path.GetDirectoryName(info.FullName);
                    entity.FileAttr = info.Attributes.ToString();
                    entity.oldFileAttr = info.Attributes;
                    entity.FileSize = "";
                    entity.FileDate = info.CreationTime;
                    entity.Selected = true;
                    entity.Renamed = false;

                    fileList.Add(entity);
                }
            }
        }

        /// <summary>
        /// FileSizeType 0 keeps sizes up to the limit, 1 keeps only an exact match and 2 keeps
        /// sizes of at least the limit. Any other type, or an unchecked box, keeps everything. For
        /// example, with a limit of 5120 and type 0, a 4000-byte file is kept and a 6000-byte file
        /// is dropped.
        /// </summary>
        private bool VerifyFileSize(long length)
        {
            if (searchVM.FileSizeCheck)
            {
                switch (searchVM.FileSizeType)
                {
                    case 0:
                        if (length > searchVM.CalculatedFileSize)
                        {
                            return false;
                        }
                        break;
                    case 1:
                        if (length != searchVM.CalculatedFileSize)
                        {
                            return false;
                        }
                        break;
                    case 2:
                        if (length < searchVM.CalculatedFileSize)
                        {
                            return false;
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the same three modes as the size filter. Mode 1 compares yyyyMMdd strings, so only
        /// the calendar day counts: 09:00 and 17:30 on the same day match. Modes 0 and 2 compare
        /// the full date and time.
        /// </summary>
        private bool VerifyCreationDate(DateTime creationDate)
        {
            if (searchVM.FileDateCheck)
            {
                switch (searchVM.FileDateType)
                {
                    case 0:
                        if (creationDate > searchVM.FileDate)
                        {
                            return false;
                        }
                        break;
                    case 1:
                        if (creationDate.ToString("yyyyMMdd") != searchVM.FileDate.ToString("yyyyMMdd"))
                        {
                            return false;
                        }
                        break;
                    case 2:
                        if (creationDate < searchVM.FileDate)
                        {
                            return false;
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Every checked attribute must be present and unchecked ones are ignored, so checking
        /// Hidden and ReadOnly keeps only items that have both.
        /// </summary>
        private bool VerifyAttributes(FileAttributes attr)
        {
            if (searchVM.FileAttrArchive)
            {
                if (!attr.HasFlag(FileAttributes.Archive))
                {
                    return false;
                }
            }

            if (searchVM.FileAttrReadOnly)
            {
                if (!attr.HasFlag(FileAttributes.ReadOnly))
                {
                    return false;
                }
            }

            if (searchVM.FileAttrHidden)
            {
                if (!attr.HasFlag(FileAttributes.Hidden))
                {
                    return false;
                }
            }

            if (searchVM.FileAttrSystem)
            {
                if (!attr.HasFlag(FileAttributes.System))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Converts FileSize from the chosen unit to bytes, using 1024 per step. For example, 5
        /// with unit 2 gives 5 * 1024 * 1024 = 5242880. The cast to long comes before the
        /// multiplications, so they are done in 64-bit arithmetic.
        /// </summary>
        private void CalculateFileSize()
        {
            if (searchVM.FileSizeCheck)
            {
                switch (searchVM.FileSizeUnit)
                {
                    case 1: // KB
                        searchVM.CalculatedFileSize = (long)searchVM.FileSize * 1024;
                        break;

                    case 2: // MB
                        searchVM.CalculatedFileSize = (long)searchVM.FileSize * 1024 * 1024;
                        break;

                    case 3: // GB
                        searchVM.CalculatedFileSize = (long)searchVM.FileSize * 1024 * 1024 * 1024;
                        break;

                    case 4: // TB
                        searchVM.CalculatedFileSize = (long)searchVM.FileSize * 1024 * 1024 * 1024 * 1024;
                        break;

                    default: // bytes
                        searchVM.CalculatedFileSize = searchVM.FileSize;
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the search criteria and each step, in panel order, as one XML document.
        /// Hand-written wrapper elements surround XmlSerializer fragments, in the layout that
        /// OpenSettings reads back.
        /// </summary>
        public async void SaveSettings(string settingsFile)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\"?>");
            sb.AppendLine("<TelvevexFileRenamer>");
            sb.AppendLine("<FileSelection>");
            sb.AppendLine(SerializeObject(searchVM));
            sb.AppendLine("</FileSelection>");
            sb.AppendLine("<Methods>");

            int step = 1;
            BaseRenameMethod rename = null;
            for (int i = 0; i < spSelectedMethods.Children.Count; i++)
            {
                try
                {
                    UIElement child = spSelectedMethods.Children[i];
                    if (child is ucMethodContainer)
                    {
                        // Step numbers count only method containers, starting at 1.
                        sb.AppendLine(string.Format("<Method Step=\"{0}\">", step++));
                        rename = ((ucMethodContainer)child).method;
                        sb.AppendLine("<Find>");
                        sb.AppendLine(SerializeObject(rename.methodVM));
                        sb.AppendLine("</Find>");

                        // A step that has a "ucReplace" part also stores that part's settings
                        // under Replace; other steps have only Find.
                        ucReplaceMethods r = (ucReplaceMethods)rename.FindName("ucReplace");
                        if (r != null)
                        {
                            sb.AppendLine("<Replace>");
                            sb.AppendLine(SerializeObject(r.replaceMethod.replaceVM));
                            sb.AppendLine("</Replace>");
                        }

                        sb.AppendLine("</Method>");
                    }
                }
                catch (Exception ex)
                {
                    // A step that fails is reported, and the loop moves on to the next step.
                    App.ShowError("Save settings file error!", ex);
                }
            }
            sb.AppendLine("</Methods>");
            sb.AppendLine("</TelvevexFileRenamer>");

            // Overwrites an existing file; the save dialog has already asked about that.
            File.WriteAllText(settingsFile, sb.ToString());

            ShowMessage("Save Settings", string.Format("Settings file created : {0}", settingsFile));
        }

        /// <summary>
        /// Reads a file written by SaveSettings: the search settings go into the bound searchVM,
        /// and the loaded steps replace those in the panel, in the order of the file.
        /// </summary>
        public bool OpenSettings(string settingsFile)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(settingsFile);

                // The first child of FileSelection is the serialized SearchVM.
                XmlNode fileSelection = doc.SelectSingleNode("/TelvevexFileRenamer/FileSelection/*");
                SearchVM loadedSearchVM = (SearchVM)DeSerializeObject(typeof(SearchVM), fileSelection.OuterXml);
                // DeSerializeObject has already reported the error when it returns null.
                if (loadedSearchVM == null)
                    return false;

                // The method type chosen in the combo box is not saved, so it is kept.
                loadedSearchVM.SelectedMethodType = searchVM.SelectedMethodType;
                // Copied into the existing instance rather than assigned, so PathSelector, whose
                // DataContext is that instance, shows the loaded values.
                loadedSearchVM.CopyTo(searchVM);

                selectedMethods.Clear();
                // Existing steps are dropped before loading, so the file's steps replace them
                // instead of being added to them.
                spSelectedMethods.Children.Clear();
                foreach (XmlNode methodNode in doc.SelectNodes("/TelvevexFileRenamer/Methods/Method"))
                {
                    // The element name is the view model's type, and the method's type is that name
                    // without "VM".
                    XmlNode find = methodNode.SelectSingleNode("Find/*");
                    string methodVMName = typeof(MethodVM).Namespace + "." + find.Name;
                    // Type.GetType with a namespace-qualified name that has no assembly part
                    // searches only the calling assembly and the core library, so the saved view
                    // model types must be found there.
                    MethodVM loadedMethodVM = (MethodVM)DeSerializeObject(Type.GetType(methodVMName), find.OuterXml);
                    if (loadedMethodVM == null)
                        return false;

                    // For example, a Find element named MethodReplaceVM gives a type name ending
                    // in MethodReplace.
                    Type methodType = Type.GetType(methodVMName.Substring(0, methodVMName.Length - 2));
                    BaseRenameMethod method = (BaseRenameMethod)Activator.CreateInstance(methodType);
                    // The new method's own methodVM object is kept and filled in, not replaced.
                    loadedMethodVM.CopyTo(method.methodVM);

                    XmlNode replace = methodNode.SelectSingleNode("Replace/*");
                    if (replace != null)
                    {
                        // The replace type is resolved the same way, from the element name inside
                        // ReplaceVM's namespace.
                        ReplaceVM loadedReplaceVM = (ReplaceVM)DeSerializeObject(Type.GetType(typeof(ReplaceVM).Namespace + "." + replace.Name), replace.OuterXml);
                        if (loadedReplaceVM == null)
                            return false;

                        ((ucReplaceMethods)method.FindName("ucReplace")).AfterDeSerialize(loadedReplaceVM);
                    }

                    // Added to the panel in batch mode too, because RenameTest and
                    // VerifyMethodEntries read the steps from there.
                    selectedMethods.Add(method);
                    ucMethodContainer methodContainer = new ucMethodContainer(spSelectedMethods.Children, method);
                    spSelectedMethods.Children.Add(methodContainer);
                    methodContainer.ChangeOrder();
                }
            }
            catch (Exception ex)
            {
                App.ShowError("Open settings file error!", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Produces an indented fragment with no XML declaration and without the default xsi and
        /// xsd namespace declarations, so it can be embedded inside SaveSettings's elements. On
        /// failure it reports the error and returns "".
        /// </summary>
        public string SerializeObject(object serializeOb)
        {
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
                XmlSerializer serializer = new XmlSerializer(serializeOb.GetType());
                var settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.OmitXmlDeclaration = true;

                using (StringWriter textWriter = new StringWriter())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                    {
                        serializer.Serialize(xmlWriter, serializeOb, ns);
                        return textWriter.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError("Serialize object failed, Object : {0}", ex, serializeOb.ToString());
            }

            return "";
        }

        /// <summary>
        /// Puts a declaration in front of the fragment and deserializes it as the given type. On
        /// any failure it reports the error and returns null, including when Type.GetType found
        /// nothing and objectType is null, since the XmlSerializer constructor throws on a null
        /// type.
        /// </summary>
        public object DeSerializeObject(Type objectType, string xmlData)
        {
            try
            {
                string headers = "<?xml version=\"1.0\"?>\r\n";
                string fxmlData = headers + xmlData;

                XmlSerializer serializer = new XmlSerializer(objectType);
                using (StringReader reader = new StringReader(fxmlData))
                {
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                App.ShowError("DeSerialize object failed, Object : {0}", ex, objectType.ToString());
            }

            return null;
        }

        private void btnRename_Click(object sender, RoutedEventArgs e)
        {
            Rename();
        }

        /// <summary>
        /// After confirmation, renames the entries that are Selected and Renamed. Each rename runs
        /// on a thread-pool thread while a cancelable progress dialog stays open.
        /// </summary>
        public async void Rename()
        {
            var messageResult = await DialogManager.ShowMessageAsync(this,
                "Rename Confirmation",
                "Have you tested the result first?\r\nContinue the actual renaming?",
                MessageDialogStyle.AffirmativeAndNegative);

            if (messageResult != MessageDialogResult.Affirmative)
                return;

            var controller = await DialogManager.ShowProgressAsync(this, "Renaming", "Please wait ...!", false);
            await Task.Delay(200);

            controller.SetCancelable(true);

            // Held as a double so that i / count is floating-point division: entry 3 of 4 gives
            // 0.75 rather than 0.
            double count = fileList.Count;

            int i = 1;
            foreach (FileEntity entity in fileList)
            {
                // Cancellation is checked before each entry, so a rename that is already running
                // finishes first.
                if (controller.IsCanceled)
                {
                    break;
                }

                if (entity.Selected && entity.Renamed)
                {
                    controller.SetProgress(i / count);
                    controller.SetMessage(string.Format("{0} ... {1}/{2}", entity.FileName, i, count));
                    // Renamed takes the result returned by the rename call.
                    entity.Renamed = await Task.Run(() => entity.Rename());
                }

                // i counts every entry, skipped ones too, so the progress bar follows the position
                // in the list.
                i++;
            }

            await controller.CloseAsync();
        }

        /// <summary>
        /// Previews every entry in the list once the checked steps have been validated.
        /// </summary>
        public void Test()
        {
            if (!VerifyMethodEntries())
                return;

            foreach (FileEntity entity in fileList)
            {
                RenameTest(entity);
            }
        }

        /// <summary>
        /// The non-interactive path: it tests and renames each entry in one pass and writes its
        /// progress to the log instead of showing dialogs.
        /// </summary>
        public void BatchRename()
        {
            if (!VerifyMethodEntries())
                return;

            foreach (FileEntity entity in fileList)
            {
                // Cleared so that each entry's log holds only this run.
                entity.Log = string.Empty;

                App.WriteLog(new string('*', 40));
                App.WriteLog("Renaming : {0}", entity.FileName);

                RenameTest(entity);
                App.WriteLog("New Name : {0}", entity.NewFileName);

                if (entity.Selected && entity.Renamed)
                {
                    if (entity.Rename())
                    {
                        App.WriteLog("Done.");
                    }
                }
                else
                {
                    App.WriteLog("Skipped ...");
                }
            }
        }

        /// <summary>
        /// Runs each checked step over one entry in panel order, then decides whether the entry
        /// needs renaming. Renamed ends up true only when there was no error, the name, date or
        /// attributes differ from the originals, and the new name has no invalid character.
        /// </summary>
        private void RenameTest(FileEntity fileEntity)
        {
            // Called before the Selected check, so unselected entries pass through it too.
            fileEntity.BeforeRename();

            if (fileEntity.Selected == false)
                return;

            if (string.IsNullOrWhiteSpace(fileEntity.FileName))
                return;

            BaseRenameMethod rename = null;
            for (int i = 0; i < spSelectedMethods.Children.Count; i++)
            {
                try
                {
                    UIElement child = spSelectedMethods.Children[i];
                    if (child is ucMethodContainer)
                    {
                        rename = ((ucMethodContainer)child).method;

                        if (rename.IsMethodSelected)
                        {
                            if (rename.Rename(fileEntity))
                            {
                                fileEntity.Renamed = true;
                                // Records which steps changed the entry, by panel position;
                                // changes at positions 1 and 3 give "Step : 1, Step : 3, ".
                                fileEntity.RenamedSteps += string.Format("Step : {0}, ", i + 1);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A step that throws marks the entry as failed and logs the error; the later
                    // steps still run.
                    fileEntity.Renamed = false;
                    fileEntity.Error = true;
                    fileEntity.AddLog("File rename error, File : {0}, Method Step : {1}, Error : {2}",
                        fileEntity.FileName, i + 1, ex.Message);
                }
            }

            if (string.IsNullOrWhiteSpace(fileEntity.NewFileName))
            {
                fileEntity.Error = true;
                fileEntity.AddLog("Renamed file name is empty");
            }

            if (!fileEntity.Error)
            {
                if (!string.IsNullOrWhiteSpace(fileEntity.NewExtension))
                {
                    // For example, the name "Report" with the extension ".txt" becomes
                    // "Report.txt"; trimming the dot keeps it from being doubled.
                    fileEntity.NewFileName += "." + fileEntity.NewExtension.TrimStart('.');
                }

                // Renamed is recomputed here and overrides what the steps set, so a step that
                // reports a change but leaves the name, date and attributes equal ends up with the
                // entry not renamed.
                fileEntity.Renamed = fileEntity.FileName != fileEntity.NewFileName;
                if (!fileEntity.Renamed)
                {
                    fileEntity.Renamed = fileEntity.NewFileDate != fileEntity.FileDate;
                }

                if (!fileEntity.Renamed)
                {
                    fileEntity.Renamed = fileEntity.newFileAttr != fileEntity.oldFileAttr;
                }


                if (fileEntity.Renamed)
                {
                    // Checked only when something changed.
                    int index = fileEntity.NewFileName.IndexOfAny(invalidFileNameChars);
                    if (index > -1)
                    {
                        fileEntity.Error = true;
                        fileEntity.Renamed = false;
                        fileEntity.AddLog("Invalid character [{0}] in new file name", fileEntity.NewFileName[index]);
                    }
                }
            }
            else
            {
                // A step after a failed one, or an empty name, may have left Renamed set. The
                // extension was not appended, so renaming this item would drop it.
                fileEntity.Renamed = false;
            }
        }

        /// <summary>
        /// Validates every checked step and collects all of their messages, not just the first. An
        /// empty panel replaces them with a single message.
        /// </summary>
        public bool VerifyMethodEntries()
        {
            bool result = true;
            string msg = string.Empty;

            BaseRenameMethod rename = null;
            for (int i = 0; i < spSelectedMethods.Children.Count; i++)
            {
                UIElement child = spSelectedMethods.Children[i];
                if (child is ucMethodContainer)
                {
                    rename = ((ucMethodContainer)child).method;

                    if (rename.IsMethodSelected)
                    {
                        if (!rename.VerifyEntry())
                        {
                            // Step numbers are panel positions, so the second child is reported as
                            // "Step : 2, ...".
                            msg += string.Format("Step : {0}, {1}\r\n", i + 1, rename.VerifyMessage);
                            result = false;
                        }
                    }
                }
            }

            if (spSelectedMethods.Children.Count < 1)
            {
                msg = "Select at least one of the Rename Methods!";
                result = false;
            }

            if (!result)
            {
                if (App.IsBatchMode)
                {
                    App.WriteLog("Rules validation error...\r\n{0}", msg);
                }
                else
                {
                    ShowMessage("Rule Validation Error", msg);
                }
            }
            return result;
        }

        public SearchVM searchVM
        {
            get
            {
                return _searchVM;
            }

            set
            {
                _searchVM = value;
            }
        }

        /// <summary>
        /// The caller continues without waiting for the dialog to close.
        /// </summary>
        public async void ShowMessage(string title, string message)
        {
            await DialogManager.ShowMessageAsync(this, title, message);
        }

        /// <summary>
        /// Shows the embedded terms until they are accepted. Accepting writes eula.txt next to the
        /// entry assembly, and that file's presence skips the dialog on later starts; declining
        /// shuts the application down.
        /// </summary>
        public void ShowTerms()
        {
            string eula = string.Empty;
            string eulaFile = "eula.txt";

            string appFolder = System.Reflection.Assembly.GetEntryAssembly().Location;
            if (!string.IsNullOrWhiteSpace(appFolder))
            {
                appFolder = Path.GetDirectoryName(appFolder);
                // If the entry assembly has no location, eulaFile stays the relative "eula.txt",
                // which resolves against the current directory.
                eulaFile = Path.Combine(appFolder, "eula.txt");

                if (File.Exists(eulaFile))
                {
                    return;
                }
            }

            var assembly = Assembly.GetExecutingAssembly();
            var res = "WelvaTix.eula.txt";
            using (var stream = assembly.GetManifestResourceStream(res))
            using (var reader = new StreamReader(stream))
            {
                eula = reader.ReadToEnd();
            }

            if (!string.IsNullOrWhiteSpace(eula))
            {
                DialogEULA eulaDialog = new DialogEULA(eula);
                if (eulaDialog.ShowDialog() == true)
                {
                    File.WriteAllText(eulaFile, eula);
                }
                else
                {
                    App.Current.Shutdown();
                }
            }
        }

        /// <summary>
        /// Double-clicking a row opens the same log view as the menu command.
        /// </summary>
        private void RenamePreviewRow_DoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            mnViewLog_Click(sender, e);
        }
    }
}
