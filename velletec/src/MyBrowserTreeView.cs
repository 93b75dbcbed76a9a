using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Forms;
using GuardxCsLib;

namespace velletec
{
    /// <summary>
    /// Tree of the computer's drives, folders and files, each with a three-state check in front of
    /// its icon. A click on the check (or Space) sets the node and everything below it; a parent is
    /// half-checked while only some of its children are checked. Folders are read when first
    /// expanded. Paths use '\' separators, like the rest of the program.
    /// </summary>
    public class MyBrowserTreeView : TreeView
    {
        private enum Kind { MyComputer, HardDisk, CdRom, FloppyDisk, Removable, NetDrive, Folder, File }

        /// <summary>
        /// What a node stands for, kept in its Tag. The placeholder child of an unread folder has
        /// no Entry.
        /// </summary>
        private class Entry
        {
            public Kind Kind;
            public string Path;
            public CheckState State;
            public bool Loaded;
        }

        private const int BOX = 16;
        private const int GAP = 3;
        private const int ICON = 16;

        private readonly bool showFiles;
        private readonly Dictionary<Kind, Image> icons = new Dictionary<Kind, Image>();
        private readonly Dictionary<CheckState, Image> checks = new Dictionary<CheckState, Image>();
        private List<string> attributeList = new List<string>();

        /// <param name="showFiles">List the files in each folder too, not only its subfolders.</param>
        /// <param name="protoHelper">Unused: the tree reads the file system itself.</param>
        public MyBrowserTreeView(bool showFiles, ProtoHelper protoHelper)
        {
            this.showFiles = showFiles;
            foreach (Kind kind in Enum.GetValues(typeof(Kind)))
            {
                icons[kind] = null;
            }
            foreach (CheckState state in Enum.GetValues(typeof(CheckState)))
            {
                checks[state] = null;
            }
            Font = DORLERIAStyle.ProductFont;
            ForeColor = DORLERIAStyle.ProductForeColor;
            BorderStyle = BorderStyle.FixedSingle;
            ItemHeight = 20;
            BuildImages();

            TreeNode computer = AddNode(Nodes, Environment.MachineName, new Entry { Kind = Kind.MyComputer, Loaded = true });
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Empty CD and card drives are not ready; RAM disks (tmpfs) hold no user files.
                if (!drive.IsReady || drive.DriveType == DriveType.Ram || drive.DriveType == DriveType.NoRootDirectory)
                {
                    continue;
                }
                AddNode(computer.Nodes, drive.Name, new Entry { Kind = DriveKind(drive), Path = drive.Name.Replace(Path.DirectorySeparatorChar, '\\') });
            }
            computer.Expand();
        }

        #region Images

        public Image ImageMyComputer
        {
            get { return icons[Kind.MyComputer]; }
            set { icons[Kind.MyComputer] = value; BuildImages(); }
        }

        public Image ImageHardDisk
        {
            get { return icons[Kind.HardDisk]; }
            set { icons[Kind.HardDisk] = value; BuildImages(); }
        }

        public Image ImageCdRom
        {
            get { return icons[Kind.CdRom]; }
            set { icons[Kind.CdRom] = value; BuildImages(); }
        }

        public Image ImageFloppyDisk
        {
            get { return icons[Kind.FloppyDisk]; }
            set { icons[Kind.FloppyDisk] = value; BuildImages(); }
        }

        public Image ImageRemovable
        {
            get { return icons[Kind.Removable]; }
            set { icons[Kind.Removable] = value; BuildImages(); }
        }

        public Image ImageNetDrive
        {
            get { return icons[Kind.NetDrive]; }
            set { icons[Kind.NetDrive] = value; BuildImages(); }
        }

        public Image ImageFolder
        {
            get { return icons[Kind.Folder]; }
            set { icons[Kind.Folder] = value; BuildImages(); }
        }

        public Image ImageFile
        {
            get { return icons[Kind.File]; }
            set { icons[Kind.File] = value; BuildImages(); }
        }

        public Image ImageUnchecked
        {
            get { return checks[CheckState.Unchecked]; }
            set { checks[CheckState.Unchecked] = value; BuildImages(); }
        }

        public Image ImageChecked
        {
            get { return checks[CheckState.Checked]; }
            set { checks[CheckState.Checked] = value; BuildImages(); }
        }

        public Image ImageHalfchecked
        {
            get { return checks[CheckState.Indeterminate]; }
            set { checks[CheckState.Indeterminate] = value; BuildImages(); }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            BuildImages();
        }

        /// <summary>
        /// One image per kind and check state: the check box, then the kind's icon. The check image
        /// is drawn first and the box with its tick or square over it, so the state shows even
        /// when the check images are blank. The background is filled with BackColor because Mono's
        /// ImageList shows transparent pixels black.
        /// </summary>
        private void BuildImages()
        {
            ImageList list = new ImageList();
            list.ColorDepth = ColorDepth.Depth32Bit;
            list.ImageSize = new Size(BOX + GAP + ICON, ICON);
            foreach (Kind kind in icons.Keys)
            {
                foreach (CheckState state in checks.Keys)
                {
                    Bitmap bmp = new Bitmap(BOX + GAP + ICON, ICON);
                    using (Graphics g = Graphics.FromImage(bmp))
                    using (Pen frame = new Pen(DORLERIAStyle.DarkGrey))
                    using (Pen tick = new Pen(DORLERIAStyle.CoolBlue, 2))
                    using (Brush square = new SolidBrush(DORLERIAStyle.CoolBlue))
                    {
                        g.Clear(BackColor);
                        if (checks[state] != null)
                        {
                            g.DrawImage(checks[state], new Rectangle(0, 0, BOX, BOX));
                        }
                        g.DrawRectangle(frame, 0, 0, BOX - 1, BOX - 1);
                        if (state == CheckState.Checked)
                        {
                            g.DrawLines(tick, new[] { new Point(3, 8), new Point(6, 11), new Point(12, 4) });
                        }
                        else if (state == CheckState.Indeterminate)
                        {
                            g.FillRectangle(square, 4, 4, BOX - 8, BOX - 8);
                        }
                        if (icons[kind] != null)
                        {
                            g.DrawImage(icons[kind], new Rectangle(BOX + GAP, 0, ICON, ICON));
                        }
                    }
                    list.Images.Add(KeyOf(kind, state), bmp);
                }
            }
            ImageList old = ImageList;
            ImageList = list;
            if (old != null)
            {
                old.Dispose();
            }
        }

        private static string KeyOf(Kind kind, CheckState state)
        {
            return kind + "." + state;
        }

        #endregion

        #region Nodes

        private TreeNode AddNode(TreeNodeCollection parent, string text, Entry entry)
        {
            TreeNode node = parent.Add(text);
            node.Tag = entry;
            ShowState(node);
            if (!entry.Loaded)
            {
                node.Nodes.Add(new TreeNode());
            }
            return node;
        }

        private static Kind DriveKind(DriveInfo drive)
        {
            switch (drive.DriveType)
            {
                case DriveType.CDRom:
                    return Kind.CdRom;
                case DriveType.Network:
                    return Kind.NetDrive;
                case DriveType.Removable:
                    return drive.Name.StartsWith("A:") || drive.Name.StartsWith("B:") ? Kind.FloppyDisk : Kind.Removable;
                default:
                    return Kind.HardDisk;
            }
        }

        private static string NativePath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Reads a folder or drive the first time it is opened. New children take the parent's
        /// check, so opening a checked folder shows everything in it checked.
        /// </summary>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            Entry entry = (Entry)e.Node.Tag;
            if (!entry.Loaded)
            {
                entry.Loaded = true;
                BeginUpdate();
                e.Node.Nodes.Clear();
                CheckState state = entry.State == CheckState.Checked ? CheckState.Checked : CheckState.Unchecked;
                string prefix = entry.Path.EndsWith("\\") ? entry.Path : entry.Path + "\\";
                try
                {
                    DirectoryInfo dir = new DirectoryInfo(NativePath(entry.Path));
                    DirectoryInfo[] folders = dir.GetDirectories();
                    Array.Sort(folders, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
                    foreach (DirectoryInfo folder in folders)
                    {
                        AddNode(e.Node.Nodes, folder.Name, new Entry { Kind = Kind.Folder, Path = prefix + folder.Name, State = state, Loaded = !CanExpand(folder) });
                    }
                    if (showFiles)
                    {
                        FileInfo[] files = dir.GetFiles();
                        Array.Sort(files, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
                        foreach (FileInfo file in files)
                        {
                            AddNode(e.Node.Nodes, file.Name, new Entry { Kind = Kind.File, Path = prefix + file.Name, State = state, Loaded = true });
                        }
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is SecurityException)
                {
                    // An unreadable folder keeps what was read so far and can still be checked.
                }
                EndUpdate();
            }
            base.OnBeforeExpand(e);
        }

        /// <summary>An unreadable folder counts as empty, so it gets no expand button.</summary>
        private bool CanExpand(DirectoryInfo folder)
        {
            try
            {
                IEnumerable<FileSystemInfo> entries = showFiles ? folder.EnumerateFileSystemInfos() : folder.EnumerateDirectories();
                using (IEnumerator<FileSystemInfo> it = entries.GetEnumerator())
                {
                    return it.MoveNext();
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is SecurityException)
            {
                return false;
            }
        }

        #endregion

        #region Checks

        private void ShowState(TreeNode node)
        {
            Entry entry = (Entry)node.Tag;
            node.ImageKey = KeyOf(entry.Kind, entry.State);
            node.SelectedImageKey = node.ImageKey;
        }

        /// <summary>The check box is the left part of the node's image, just left of its text.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TreeNode node = GetNodeAt(e.X, e.Y);
            if (e.Button == MouseButtons.Left && node != null && node.Tag != null)
            {
                int boxLeft = node.Bounds.Left - ImageList.ImageSize.Width - GAP;
                if (e.X >= boxLeft - 2 && e.X < boxLeft + BOX + 2)
                {
                    Toggle(node);
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Space && SelectedNode != null && SelectedNode.Tag != null)
            {
                Toggle(SelectedNode);
                e.Handled = true;
            }
        }

        /// <summary>A checked node becomes unchecked; an unchecked or half-checked one checked.</summary>
        private void Toggle(TreeNode node)
        {
            SetState(node, ((Entry)node.Tag).State == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
            for (TreeNode parent = node.Parent; parent != null; parent = parent.Parent)
            {
                bool all = true;
                bool none = true;
                foreach (TreeNode child in parent.Nodes)
                {
                    Entry childEntry = child.Tag as Entry;
                    if (childEntry != null)
                    {
                        all &= childEntry.State == CheckState.Checked;
                        none &= childEntry.State == CheckState.Unchecked;
                    }
                }
                ((Entry)parent.Tag).State = all ? CheckState.Checked : none ? CheckState.Unchecked : CheckState.Indeterminate;
                ShowState(parent);
            }
        }

        private void SetState(TreeNode node, CheckState state)
        {
            ((Entry)node.Tag).State = state;
            ShowState(node);
            foreach (TreeNode child in node.Nodes)
            {
                if (child.Tag != null)
                {
                    SetState(child, state);
                }
            }
        }

        /// <summary>
        /// Kind of each path of the last GetCheckedPathList, in the same order: "Drive", "Folder"
        /// or "File".
        /// </summary>
        public List<string> AttributeList
        {
            get { return attributeList; }
        }

        /// <summary>
        /// Checked paths below nodes, in tree order. A fully checked drive or folder gives one
        /// entry and none for its contents. Folders come without a trailing '\', drive roots as
        /// the system names them ("C:\", "\" for the Unix root), files as full paths; callers add
        /// "\*" to folders themselves. Refills AttributeList.
        /// </summary>
        public List<string> GetCheckedPathList(TreeNodeCollection nodes)
        {
            List<string> paths = new List<string>();
            attributeList = new List<string>();
            Collect(nodes, paths);
            return paths;
        }

        private void Collect(TreeNodeCollection nodes, List<string> paths)
        {
            foreach (TreeNode node in nodes)
            {
                Entry entry = node.Tag as Entry;
                if (entry == null || entry.State == CheckState.Unchecked)
                {
                    continue;
                }
                if (entry.State == CheckState.Checked && entry.Kind != Kind.MyComputer)
                {
                    paths.Add(entry.Path);
                    attributeList.Add(entry.Kind == Kind.File ? "File" : entry.Kind == Kind.Folder ? "Folder" : "Drive");
                }
                else
                {
                    Collect(node.Nodes, paths);
                }
            }
        }

        #endregion
    }
}
